/*
 * Saves and reads add-on scheme details through a DataLib supplied by the caller.
 * SaveAddonLicenseInfo runs a stored procedure with three VarChar parameters. GetAddonLicenseInfo
 * builds an EXECUTE statement as text and returns the first row of its result. Both name their
 * procedure through the application database picked by the DataLib's DBInUse and the configured
 * object owner, and both wrap SqlException in the application's Exception type.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MI;
using Bralerio.AppServices.Exception;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.DataAccess;
using System.Data.SqlClient;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI
{
    #region AddonLicenseTypeDAL
    public class AddonLicenseTypeDAL:IAddonLicenseTypeDAL
    {
        #region Varriables
        /// <summary>
        /// Set once by the constructor, and every query in the class runs through it, so it must be
        /// non-null before any method is called.
        /// </summary>
        DataLib dataLibrary = null;
        #endregion

        #region Constructor
        public AddonLicenseTypeDAL(DataLib datalib)
        {
            this.dataLibrary = datalib;
        }
        #endregion

        #region Save Addon License Info
        /// <summary>
        /// Method to Save Addon License details
        /// </summary>
        /// <param name="scheType"></param>
        /// <param name="scheDeta"></param>
        /// <param name="nAVUpto"></param>
        /// <returns>Bool</returns>
        public bool SaveAddonLicenseInfo(string scheType, string scheDeta,string nAVUpto)
        {
           
            string strSPName = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spAddOnSchemeDetailSave ";
            IDbDataParameter[] spParam = new IDbDataParameter[3];
            try
            {
                spParam[0] = new SqlParameter("@SchemeType",SqlDbType.VarChar);
                spParam[1] = new SqlParameter("@ExtraInfo", SqlDbType.VarChar);
                spParam[2] = new SqlParameter("@NAVUpto",SqlDbType.VarChar);

                
                spParam[0].Value = scheType;
                spParam[1].Value = scheDeta;
                spParam[2].Value = nAVUpto;
                // True is returned only after the procedure runs without throwing; a failure
                // leaves as an exception, so callers never receive false.
                dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, strSPName, spParam);
                return true;
            }
            catch (SqlException sex)
            {
                // SqlException is caught first so database errors get the SQL prefix, and any
                // other exception is wrapped by the handler below.
                throw new Exception.Exception("SQL EXCEPTION occured in " 
                    + "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.AddonLicenseTypeDAL.SaveSchemeDetails() "
                    + sex.Message, sex);
            }
            catch (System.Exception ex)
            {
                throw new Exception.Exception("SYSTEMs EXCEPTION occured in "
                  + "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.AddonLicenseTypeDAL.SaveSchemeDetails() "
                  + ex.Message, ex);
            }
        }
        #endregion

        #region Get Addon License Info
        public DataRow GetAddonLicenseInfo(string addonKey)
        {
            DataTable dtbProvisions = null;
            DataRow drwProvisions = null;
            try
            {
                // Single quotes in the key are doubled so it stays one quoted literal, e.g. ab'c
                // becomes ab''c; a null key concatenates as nothing, so the procedure receives an
                // empty string.
                string strSPName = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) 
                        + "." + DBSettings.DBObjectOwner + ".spSchemeDetailsGet '"
                        + (addonKey == null ? null : addonKey.Replace("'", "''")) + "'";
                dtbProvisions = dataLibrary.GetDataTable(strSPName);
                    if (dtbProvisions != null)
                    {
                        // The result is null when no table or no rows come back, otherwise the
                        // first row only; later rows are ignored.
                        if (dtbProvisions.Rows.Count != 0)
                        {
                            drwProvisions = dtbProvisions.Rows[0];
                        }
                    }
                    return drwProvisions;
                }
            catch(SqlException sex)
            {
                // Only SqlException is wrapped here; other exceptions reach the caller unchanged.
                throw new Exception.Exception("SQL EXCEPTION occured in "
                	+ "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.AddonLicenseTypeDAL.GetAddonLicenseInfo() "
                	+ sex.Message, sex);
            }     	
            
        }
        #endregion
    }
    #endregion
}
