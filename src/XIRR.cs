using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MI;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI

{
    /// <summary>
    /// Class XIRR
    /// </summary>
    internal class XIRR
    {
        // variable declaration
        private string appDBName = "";
        private DataLib dataLibrary = null;

        ///<summary>
        /// Overloaded constructor . Initializes object. 
        ///</summary>
        ///<param name="newAppDBName">(System.String) Database  object</param>
        ///<param name="datalib">(DataLib) Database data access management object</param>
        internal XIRR(string newAppDBName, DataLib datalib)
        {
            appDBName = newAppDBName;
            dataLibrary = datalib;
        }

        ///<summary>
        ///Method to get XIRR transaction 
        ///</summary>
        ///<param name="insuID">(Int32): Insurance ID</param>
        ///<param name="poliKey">(Int32) : Policy ID</param>
        ///<param name="fundID">(Int32) : Fund ID</param>
        ///<param name="marketValue">(System.Double) : market value</param>
        ///<param name="tillDate">(System.DateTime) : Till Date</param>
        ///<returns>XIRR Transaction data table</returns>
        internal DataTable GetXIRR(Int32 insuID, Int32 poliKey, Int32 fundID, double marketValue, DateTime tillDate)
        {
            // variable declaration
            Int32 LfileUpld = 0;
            Int32 LbatchSl = 0;
            DataTable retVal = null;
            string sqlCmd = "";
            string strDate = "";

            try
            {
                // The date is converted through DateLibrary so that it goes to the procedure as a
                // string.
                strDate = DateLibrary.ConvertDateToInternational(tillDate);

                // The database name is resolved lazily from DBInUse and cached in the field for
                // later calls.
                if (appDBName == "")
                {
                    appDBName = DBSettings.AppDBName(dataLibrary.DBInUse);
                }

                // The six positional arguments are insuID, poliKey, fundID, a file upload value
                // and a batch value, both always 0, then the date.
                sqlCmd = "EXECUTE " + appDBName + "." + DBSettings.DBObjectOwner + ".spXIRRTransactionGet " +
                    insuID + "," + poliKey + "," + fundID + " ," + LfileUpld + " ," + LbatchSl + ",'" + strDate + "'";

                retVal = this.dataLibrary.GetDataTable(sqlCmd);
            }
            catch (System.Data.SqlClient.SqlException )
            {
                // re-throw exceptions
                throw ;
            }
            catch (OleDbException )
            {
                // re-throw exceptions
                throw;
            }
            catch 
            {
                // re-throw exceptions
                throw;
            }

            return retVal;
        }

        ///<summary>
        ///Method to get XIRR transaction 
        ///</summary>
        ///<param name="groupMemberID">(Int32): Group Member ID </param>
        ///<param name="marketValue">(System.Double) : market value</param>
        ///<param name="isGroupMemeberXIRR">(XIRRType)Represents XIRR Calculation Flag used for either a group or an individual member or a consolidated XIRR</param>
        ///<param name="tillDate">(System.DateTime) : Till Date</param>
        ///<returns>XIRR Transaction data table</returns>
        internal DataTable GetXIRR(Int32 groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, DateTime tillDate)
        {
            // variable declaration
            Int32 LfileUpld = 0;
            Int32 insuID = 0;
            Int32 poliKey = 0;
            Int32 fundID = 0;
            Int32 xGroupMemberId = 0;
            DataTable retVal = null;
            string sqlCmd = "";
            string strDate = "";

            try
            {
                if (appDBName == "")
                {
                    appDBName = DBSettings.AppDBName(dataLibrary.DBInUse);
                }
                strDate = DateLibrary.ConvertDateToInternational(tillDate);

                // Group XIRR passes the member id in the fifth position, and member XIRR passes it
                // in the fourth. Insurance, policy and fund are always 0 here.
                if (isGroupMemeberXIRR == XIRRType.GroupXIRR)
                {
                    // Unlike the other overload, this call has no database prefix, so it resolves
                    // in the connection's current database. The appDBName value set above is not
                    // used.
                    sqlCmd = @"EXECUTE  spXIRRTransactionGet " + insuID + " ," + poliKey + " ," + fundID + ","
                        + LfileUpld + " ," + groupMemberID + " ,'" + strDate + "'";
                }
                else if (isGroupMemeberXIRR == XIRRType.MemberXIRR)
                {
                    // Any other XIRRType leaves sqlCmd empty, and GetDataTable is then called with
                    // an empty command.
                    sqlCmd = @"EXECUTE  spXIRRTransactionGet " + insuID + " ," + poliKey + " ," + fundID + "," + groupMemberID
                        + " ," + xGroupMemberId + " ,'" + strDate + "'";
                }

                retVal = dataLibrary.GetDataTable(sqlCmd);

            }
            catch (System.Data.SqlClient.SqlException )
            {
                // re-throw exceptions
                throw ;
            }
            catch (OleDbException )
            {
                // re-throw exceptions
                throw;
            }
            catch 
            {
                // re-throw exceptions
                throw;
            }

            return retVal;
        }
    }
}
