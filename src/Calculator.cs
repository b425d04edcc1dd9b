/*
 * Reads commission, service-tax, cash-flow and age data for products and policies from SQL Server
 * through a shared DataLib, mostly as text statements with values inlined. The main path starts at
 * GetCommissionRate with a policy DataRow: it fetches candidate rate rows for product, insurer and
 * commission date inside the caller's transaction, then GetCommission computes the insured's age,
 * narrows the rows by policy year, term, premium term, sum assured, annual premium, age and
 * payment mode, and returns the rate of the newest surviving row. Private overloads of GetAge and
 * GetCommissionRate take the IDbTransaction so every read on that path runs on it.
 */
using System;
using System.Data;
using System.Text;

using Bralerio.Shared.VMGold;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MI;
using System.Data.SqlClient;
using Bralerio.Shared;
namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI
{
    public class Calculator : ICalculatorDAL
    {
        #region Private Members
        /// <summary>
        /// Set once by the constructor; its DBInUse selects the application database used by
        /// several statements, while the product master reads go to the system database.
        /// </summary>
        private DataLib dataLibrary = null;
        #endregion

        #region Constructor
        public Calculator(DataLib datalib)
        {
            this.dataLibrary = datalib;
        }

        #endregion

        #region Public Methods

 

        #region GetProductCashFlowRuleID
        /// <summary>
        /// Reads the product's rule id from SXProdCashFlowMast in the system database; a null
        /// scalar, meaning no row came back, gives 0.
        /// </summary>
        public int GetProductCashFlowRuleID(int prodId)
        {
            object cashFlowRuleID=dataLibrary.ExecuteScalar(CommandType.Text,
                                                                   "SELECT CashFlowRuleId FROM "
                                                                   + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner
                                                                   + ".SXProdCashFlowMast WHERE ProdID = " + prodId);
            if (cashFlowRuleID == null)
                return 0;
            return Convert.ToInt32(cashFlowRuleID);
        }
        #endregion

        #region Get Product Cash Flow Rules
        public DataTable GetProdCashFlowRules(int cashFlowRuleID,byte Term,byte PPT)
        {
            DataTable dtbCashFlowRules = null;
            DataSet dstCashFlowRules = null;
            try
            {
                // The rule id and term are inlined as plain numbers, e.g. rule 7 and term 20 give
                // "spProductCashFlowRulesGet 7,20".
                string strSPName = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "."
                                 + DBSettings.DBObjectOwner + ".spProductCashFlowRulesGet " + cashFlowRuleID + "," + Term;
                dstCashFlowRules = dataLibrary.ExecuteDataset(CommandType.Text, strSPName);

                // The procedure is expected to return at least two result sets: the first is used
                // when it has rows, otherwise the second is the fallback even if it is empty too.
                // A single-table result makes Tables[1] throw, and that exception is not wrapped.
                if (dstCashFlowRules.Tables[0].Rows.Count > 0)
                    dtbCashFlowRules = dstCashFlowRules.Tables[0];
                else
                    dtbCashFlowRules = dstCashFlowRules.Tables[1];

                return dtbCashFlowRules;
            }
            catch (SqlException sex)
            {
                throw new Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetProdCashFlowRules()" + sex.Message, sex);
            }
        }
        #endregion

        #region GetAge

        /// <summary>
        /// For a positive ProdID the ALB flag stored on the product in UXProdMast replaces the
        /// argument; for 0 or less the caller's flag is used as given. A ProdID with no product row
        /// makes Rows[0] throw, and only SqlException is wrapped.
        /// </summary>
        public int GetAge(int ProdID, bool ALB, DateTime CalcDate, DateTime DOB)
        {
            int age=0;
            DataTable dtbProduct = null;
            
            try
                {
                    if(ProdID>0)
                    {
                        dtbProduct = dataLibrary.GetDataTable("Select ALB From " + DBSettings.SysDBName + "." 
                            + DBSettings.DBObjectOwner + ".UXProdMast Where ProdID = " + ProdID);
                        ALB=Convert.ToBoolean(dtbProduct.Rows[0]["ALB"]);
                    }
                    // The dates go to CalculateAge in the reverse order of this method's
                    // parameters: birth date first, then calculation date.
                    age = Shared.DateLibrary.CalculateAge(ALB, DOB, CalcDate);
               }
            catch(SqlException sex)
                {
                    throw new Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetAge()" + sex.Message, sex);
                }
            return age;
        }
        #endregion

        #region GetCommissionRate
        /// <summary>
        /// Returns the raw candidate rate rows for a product and insurer on a date, unfiltered; the
        /// DataRow overload below applies the policy filters.
        /// </summary>
        public DataTable GetCommissionRate(int prodID,int insuID,DateTime commDate)
        {
            DataTable dtbResult = null;
            StringBuilder param = new StringBuilder();
            // SqlException derives from SystemException, so its handler has to come first; C#
            // rejects a later catch that an earlier one already covers.
            try
            {
                param.Append("EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner
                               + ".spCommissionRateDataGet ");
                param.Append(prodID + ", ");
                param.Append(insuID + ", ");
                // The date is inlined as a quoted dd/MMM/yyyy literal, and MMM is the current
                // culture's abbreviated month name, so the database must accept that form.
                param.Append("'" + commDate.ToString("dd/MMM/yyyy") + "'");
                dtbResult = dataLibrary.GetDataTable(param.ToString());
            }
            catch (SqlException sex)
            {
                throw new Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetCommissionRate()" + sex.Message, sex);
            }
            catch (System.SystemException ex)
            {
                throw new Exception.Exception("SYSTEM EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetCommissionRate()" + ex.Message, ex);
            }
            return dtbResult;
        }
        #endregion

        #region CalcServiceTaxAmt
        public double CalcServiceTaxAmt(double taxableAmt, DateTime withEffectDate)
        {
            string strSQLQuery ="";
            object serviceTaxRate=null;
            double serviceTaxAmt=0;
            // Only rows for TaxID 2 effective on or before the date qualify, and ordering them
            // newest first makes the scalar the latest such rate. With 1000 taxable and a rate of
            // 12.5 the result is 1000 * 12.5 / 100 = 125; with no row it is 0.
            strSQLQuery = "SELECT TaxRate FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner +
                          ".UCTaxRateMast WHERE TaxID = 2 And WithEffeFrom <= '" + withEffectDate.ToString("dd/MMM/yyyy") +
                          "' ORDER BY WithEffeFrom DESC";
            serviceTaxRate = dataLibrary.ExecuteScalar(CommandType.Text, strSQLQuery);
            if (serviceTaxRate != null)
                serviceTaxAmt = taxableAmt * (Convert.ToDouble(serviceTaxRate) / 100);
            return serviceTaxAmt;
        }
        #endregion

        #region GetServiceTaxRate
        /// <summary>
        /// Gets/Returns the service tax rate.
        /// </summary>
        /// <param name="withEffectDate"></param>
        /// <param name="prodID"></param>
        /// <param name="insuID"></param>
        /// <returns></returns>
        public double GetServiceTaxRate(DateTime withEffectDate,int prodID,int insuID)
        {
            object oTaxRate;
            double taxRate=0.00d;
            // The procedure is named without EXECUTE, which SQL Server accepts when the call is
            // the batch's first statement. The date uses dd-MMM-yyyy here, not the slash form, and
            // a null scalar gives 0.
            oTaxRate=dataLibrary.ExecuteScalar(CommandType.Text,
            DBSettings.AppDBName(dataLibrary.DBInUse) + "."+DBSettings.DBObjectOwner
            +".spServiceTaxGet "+prodID+","+insuID+",'"+withEffectDate.ToString("dd-MMM-yyyy")+"'");       
            
            taxRate=(oTaxRate!=null ? System.Convert.ToDouble(oTaxRate) : 0.00d);
            return taxRate;
        }
        #endregion

        #region GetCommissionRate
        /// <summary>
        /// Reads ProdID, InsuID and CommDate from the policy row, fetches candidate rates inside
        /// the given transaction, and calls GetCommission only when at least one candidate exists;
        /// otherwise the result stays 0.
        /// </summary>
        public double GetCommissionRate(DataRow policydetail, string tranType, IDbTransaction trans)
        {
            double commRate = 0;
            DataTable dtbResult = null;
            try
            {
                dtbResult = GetCommissionRate(Convert.ToInt32(policydetail["ProdID"]), Convert.ToInt32(policydetail["InsuID"]), Convert.ToDateTime(policydetail["CommDate"]), trans);
                if (dtbResult != null)
                {
                    if (dtbResult.Rows.Count > 0)
                        commRate = GetCommission(policydetail, tranType, dtbResult, trans);
                }
            }
            catch (Bralerio.AppServices.Exception.Exception appex)
            {
                // Application exceptions from the helpers already carry their message, so they are
                // rethrown as they are rather than given another prefix.
                throw appex;
            }
            catch (System.SystemException sex)
            {
                throw new Exception.Exception("SYSTEM EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLSErverDAL.VMGold.MI.Calculator.GetCommissionRate()" + sex.Message, sex);
            }
            return commRate;
        }

        /// <summary>
        /// Same statement as the public overload, but GetDataTable receives the transaction so the
        /// read runs on the caller's transaction.
        /// </summary>
        private DataTable GetCommissionRate(int prodID, int insuID, DateTime commDate, IDbTransaction trans)
        {
            DataTable dtbResult = null;
            StringBuilder param = new StringBuilder();
            try
            {
                param.Append("EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner
                               + ".spCommissionRateDataGet ");
                param.Append(prodID + ", ");
                param.Append(insuID + ", ");
                param.Append("'" + commDate.ToString("dd/MMM/yyyy") + "'");
                dtbResult = dataLibrary.GetDataTable(trans, param.ToString());
            }
            catch (SqlException sex)
            {
                throw new Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetCommissionRate()" + sex.Message, sex);
            }
            catch (System.SystemException ex)
            {
                throw new Exception.Exception("SYSTEM EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetCommissionRate()" + ex.Message, ex);
            }
            return dtbResult;
        }


        /// <summary>
        /// Picks one rate for the policy from commissionData. Each bound column is optional: a
        /// null, DBNull or non-positive bound sets no limit, and limits are inclusive. Rows failing
        /// any bound are removed from a working copy, and the survivor with the latest WEFDate
        /// supplies TopUpRate for tranType "T" or CommRate otherwise; a DBNull rate or no survivors
        /// gives 0.
        /// </summary>
        private double GetCommission(DataRow policydetail, string tranType, DataTable commissionData, IDbTransaction trans)
        {
            int age = 0;
            double commCalc = 0;
            bool ALB = true;
            DataTable dtbCommissionRate = null;
            DataRow[] drwSelectedPoliYrs = null;
            DataTable dtbRatesToBeProcess = null;
            DataRow[] drwOrderedRates = null;
            try
            {
                // ALB starts true but is used only when ProdID is 0 or less, because GetAge
                // otherwise reads the product's own flag. Age is computed first since the AgeFrom
                // and AgeTo checks compare against it.
                age = GetAge(Convert.ToInt32(policydetail["ProdID"]), ALB, Convert.ToDateTime(policydetail["CommDate"]), Convert.ToDateTime(policydetail["MembBirtDate"]), trans);

                // Top-ups, tranType "T", keep every candidate whatever the policy year; other
                // types keep only rows whose year band contains the policy's PoliYear.
                if (tranType == "T")
                {
                    dtbCommissionRate = commissionData.Copy();
                }
                else
                {
                    // Example: PoliYear 3 keeps a row banded 2 to 5 and drops one banded 4 to 10.
                    // Clone copies only the schema, so matching rows are imported one by one.
                    drwSelectedPoliYrs = commissionData.Select("PoliYearFrom <= " + Convert.ToInt16(policydetail["PoliYear"])
                        + " AND PoliYearTo >= " + Convert.ToInt16(policydetail["PoliYear"]));
                    dtbCommissionRate = commissionData.Clone();
                    for (int i = 0; i < drwSelectedPoliYrs.Length; i++)
                    {
                        dtbCommissionRate.ImportRow(drwSelectedPoliYrs[i]);
                    }
                }
                // Rows are removed from this copy while dtbCommissionRate is looped over, so the
                // collection being iterated never changes; each removal finds its row by CommID
                // and takes the first match.
                dtbRatesToBeProcess = dtbCommissionRate.Copy();
                // Each check follows one pattern: at the first failing bound the row is removed
                // and continue skips the remaining checks, so no row is removed twice.
                for (int i = 0; i < dtbCommissionRate.Rows.Count; i++)
                {
                    //Term From
                    if (dtbCommissionRate.Rows[i]["TermFrom"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["TermFrom"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt16(dtbCommissionRate.Rows[i]["TermFrom"]) > 0)
                            {
                                if (Convert.ToInt16(policydetail["Term"]) < Convert.ToInt16(dtbCommissionRate.Rows[i]["TermFrom"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Term To
                    if (dtbCommissionRate.Rows[i]["TermTo"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["TermTo"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt16(dtbCommissionRate.Rows[i]["TermTo"]) > 0)
                            {
                                // Example: with TermFrom 10 and TermTo 20, a Term of 25 passes the
                                // lower check but 25 > 20 removes the row; Terms of 10 and 20 both
                                // keep it.
                                if (Convert.ToInt16(policydetail["Term"]) > Convert.ToInt16(dtbCommissionRate.Rows[i]["TermTo"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //PPT From
                    if (dtbCommissionRate.Rows[i]["PPTFrom"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["PPTFrom"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt16(dtbCommissionRate.Rows[i]["PPTFrom"]) > 0)
                            {
                                if (Convert.ToInt16(policydetail["PremTerm"]) < Convert.ToInt16(dtbCommissionRate.Rows[i]["PPTFrom"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //PPT To
                    if (dtbCommissionRate.Rows[i]["PPTTo"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["PPTTo"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt16(dtbCommissionRate.Rows[i]["PPTTo"]) > 0)
                            {
                                if (Convert.ToInt16(policydetail["PremTerm"]) > Convert.ToInt16(dtbCommissionRate.Rows[i]["PPTTo"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Sum Assu From
                    if (dtbCommissionRate.Rows[i]["SumFrom"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["SumFrom"] != System.DBNull.Value)
                        {
                            // Sum assured and annual premium bounds are compared as doubles, while
                            // term, premium term and age bounds go through Int16.
                            if (Convert.ToDouble(dtbCommissionRate.Rows[i]["SumFrom"]) > 0)
                            {
                                if (Convert.ToDouble(policydetail["SumAssu"]) < Convert.ToDouble(dtbCommissionRate.Rows[i]["SumFrom"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Sum Assu To
                    if (dtbCommissionRate.Rows[i]["SumTo"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["SumTo"] != System.DBNull.Value)
                        {
                            if (Convert.ToDouble(dtbCommissionRate.Rows[i]["SumTo"]) > 0)
                            {
                                if (Convert.ToDouble(policydetail["SumAssu"]) > Convert.ToDouble(dtbCommissionRate.Rows[i]["SumTo"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Annu Prem From
                    if (dtbCommissionRate.Rows[i]["AnnuPremFrom"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["AnnuPremFrom"] != System.DBNull.Value)
                        {
                            if (Convert.ToDouble(dtbCommissionRate.Rows[i]["AnnuPremFrom"]) > 0)
                            {
                                if (Convert.ToDouble(policydetail["AnnuPrem"]) < Convert.ToDouble(dtbCommissionRate.Rows[i]["AnnuPremFrom"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Annu Prem To
                    if (dtbCommissionRate.Rows[i]["AnnuPremTo"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["AnnuPremTo"] != System.DBNull.Value)
                        {
                            if (Convert.ToDouble(dtbCommissionRate.Rows[i]["AnnuPremTo"]) > 0)
                            {
                                if (Convert.ToDouble(policydetail["AnnuPrem"]) > Convert.ToDouble(dtbCommissionRate.Rows[i]["AnnuPremTo"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Age From
                    if (dtbCommissionRate.Rows[i]["AgeFrom"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["AgeFrom"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt16(dtbCommissionRate.Rows[i]["AgeFrom"]) > 0)
                            {
                                // The age bounds use the age computed above from MembBirtDate and
                                // CommDate, not a column of the policy row.
                                if (age < Convert.ToInt16(dtbCommissionRate.Rows[i]["AgeFrom"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //Age To
                    if (dtbCommissionRate.Rows[i]["AgeTo"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["AgeTo"] != System.DBNull.Value)
                        {
                            if (Convert.ToInt16(dtbCommissionRate.Rows[i]["AgeTo"]) > 0)
                            {
                                if (age > Convert.ToInt16(dtbCommissionRate.Rows[i]["AgeTo"]))
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }

                    //PaymMode
                    if (dtbCommissionRate.Rows[i]["PaymMode"] != null)
                    {
                        if (dtbCommissionRate.Rows[i]["PaymMode"] != System.DBNull.Value)
                        {
                            // PaymMode lists allowed modes separated by "|": with "Y|H", a policy
                            // mode of "H" keeps the row and "Q" removes it. The match is exact and
                            // case-sensitive against the untrimmed policy value, and a blank list
                            // allows every mode.
                            if (Convert.ToString(dtbCommissionRate.Rows[i]["PaymMode"]).Trim() != "")
                            {
                                string strPaymentmode = dtbCommissionRate.Rows[i]["PaymMode"].ToString().Trim();
                                string[] strMode = strPaymentmode.Split(Convert.ToChar("|"));
                                bool modefound = false;
                                for (int pm = 0; pm < strMode.Length; pm++)
                                {
                                    if (policydetail["PaymMode"].ToString() == strMode[pm])
                                    {
                                        modefound = true;
                                        break;
                                    }
                                }
                                if (!modefound)
                                {
                                    dtbRatesToBeProcess.Rows.Remove(dtbRatesToBeProcess.Select("CommID = " + Convert.ToInt32(dtbCommissionRate.Rows[i]["CommID"]))[0]);
                                    continue;
                                }
                            }
                        }
                    }
                }

                if (dtbRatesToBeProcess.Rows.Count > 0)
                {
                    // An empty filter sorted by "WEFDate DESC" returns all survivors newest first,
                    // so index 0 is the most recently effective rate.
                    drwOrderedRates = dtbRatesToBeProcess.Select("", "WEFDate DESC");

                    // Top-ups read TopUpRate and all other types read CommRate; a DBNull rate
                    // leaves the result at 0.
                    if (tranType == "T")
                    {
                        if (drwOrderedRates[0]["TopUpRate"] != null)
                        {
                            if (drwOrderedRates[0]["TopUpRate"] != System.DBNull.Value)
                                commCalc = Convert.ToDouble(drwOrderedRates[0]["TopUpRate"]);
                        }
                    }
                    else
                    {
                        if (drwOrderedRates[0]["CommRate"] != null)
                        {
                            if (drwOrderedRates[0]["CommRate"] != System.DBNull.Value)
                                commCalc = Convert.ToDouble(drwOrderedRates[0]["CommRate"]);
                        }
                    }
                }
            }
            catch (Bralerio.AppServices.Exception.Exception appex)
            {
                throw appex;
            }
            catch (System.SystemException sex)
            {
                throw new Exception.Exception("SYSTEM EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLSErverDAL.VMGold.MI.Calculator.GetCommission()" + sex.Message, sex);
            }
            return commCalc;
        }

        /// <summary>
        /// Matches the public GetAge, with the ALB lookup run on the caller's transaction and the
        /// same date order passed to CalculateAge.
        /// </summary>
        private int GetAge(int ProdID, bool ALB, DateTime CalcDate, DateTime DOB, IDbTransaction trans)
        {
            int age = 0;
            DataTable dtbProduct = null;

            try
            {
                if (ProdID > 0)
                {
                    dtbProduct = dataLibrary.GetDataTable(trans, "Select ALB From " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast Where ProdID = " + ProdID);
                    ALB = Convert.ToBoolean(dtbProduct.Rows[0]["ALB"]);
                }
                age = Shared.DateLibrary.CalculateAge(ALB, DOB, CalcDate);
            }
            catch (SqlException sex)
            {
                throw new Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.Calculator.GetAge()" + sex.Message, sex);
            }
            return age;
        }
        #endregion
          #endregion
    }

}
