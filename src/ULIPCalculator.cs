using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MI;

using Bralerio.AppServices.Exception;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MI;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI
{
    ///<summary>
    /// Class ULIPCalculator which inherits from IULIPCalculatorDAL
    ///</summary>

    public class ULIPCalculator : IULIPCalculatorDAL
    {
        ///<summary>
        /// Overloaded constructor.Initializes DataLib object.
        ///</summary>
        ///<param name="datalib"> DataLib object representing database name,username,password.</param> 
        private DataLib dataLibrary = null;
        public ULIPCalculator(DataLib datalib)
        {
            this.dataLibrary = datalib;
        }

        ///<summary>
        /// Escapes a text value for use inside a quoted SQL literal.
        ///</summary>
        ///<param name="value">Text value.</param>
        ///<returns>Escaped text, or an empty string for null.</returns>
        private static string EscapeSql(string value)
        {
            // Doubling single quotes keeps the value inside its quoted literal. Null becomes an
            // empty string, which matches every row in the LIKE filters.
            return value == null ? "" : value.Replace("'", "''");
        }

        ///<summary>
        ///Method to get Policy Admin Charges for product id
        ///</summary>
        ///<param name="prodId"> Product Id.</param>
        ///<returns> DataTable containing Policy Admin Charges.</returns>
        public DataTable GetPolicyAdminCharges(int prodId)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append("Select * From ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXPoliAdmiChar");

                // build condition
                sqlScript.Append(" Where ProdID = " + prodId);

                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());
            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }

        ///<summary>
        ///Method to get Policy Admin Charges for product id
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<param name="calcDate">(System.DateTime) : Calculation Date</param> 
        ///<param name="mode">mode of payment(single,premium etc.)</param> 
        ///<param name="premium">(double) : Premium</param> 
        ///<param name="payMode">(system.String) :  Payment mode like monthly or quaterly/ half-yearly / yearly </param> 
        ///<param name="sumAssu">(double) : Sum Assured</param> 
        ///<returns>DataTable contianing Policy Admin Charges for product id</returns>
        public DataTable GetPolicyAdminCharges(int prodID, DateTime calcDate, string mode, string payMode, double premium,
            double sumAssu)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append("Select * From  ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXPoliAdmiChar");

                // build condition
                sqlScript.Append(" Where ProdID = " + prodID);
                // The date is written as dd/MMM/yyyy. The month name comes from the current
                // culture, so SQL Server has to be able to parse that culture's month
                // abbreviation.
                sqlScript.Append(" And '" + calcDate.ToString("dd/MMM/yyyy") + "' Between CharStarDate And CharEndDate ");
                sqlScript.Append(" And Mode='" + EscapeSql(mode) + "'");
                // PaymMode is matched as a substring, so one stored row can cover several payment
                // modes.
                sqlScript.Append(" And PaymMode Like '%" + EscapeSql(payMode) + "%'");
                // Doubles are written with the invariant culture's decimal point, whatever the
                // current culture.
                sqlScript.Append(" And " + sumAssu.ToString(CultureInfo.InvariantCulture) + " Between SumFrom and SumTo ");
                sqlScript.Append(" And " + premium.ToString(CultureInfo.InvariantCulture) + " Between PremFrom and PremTo ");

                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }

        ///<summary>
        ///Method to get Premium Allocation Charges for product id
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<returns>DataTable containing Premium Allocation Charges for product id</returns>
        public DataTable GetPremAllocCharges(int prodID)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append("Select * From  ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXPremAllocChar");

                // build condition
                sqlScript.Append(" Where ProdID = " + prodID);

                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }
         ///<summary>
        ///Method to get Premium Allocation Charges for product id
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<param name="calcDate"> Calculation Date.</param>
        ///<returns>DataTable containing Premium Allocation Charges for product id</returns>
        public DataTable  GetPremAllocCharges(int prodID  , System.DateTime   calcDate)
        {
               // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append("EXECUTE " + "spPremAllocChargesDataGet ");
                // These are positional arguments to spPremAllocChargesDataGet, so the product id
                // must come before the date.
                sqlScript.Append(prodID + ", ");
                sqlScript.Append("'" + calcDate.ToString("dd/MMM/yyyy") + "'");
                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }
        ///<summary>
        ///Method to get Fund Management Charges for product id
        ///</summary>
        ///<param name="prodID">(int) Product Id.</param> 
        ///<param name="fundID">(int) Fund Id.</param> 
        ///<param name="calcDate">(System.DateTime) Calculation Date.</param> 
        ///<returns>DataTable containing Fund Management Charges for product id</returns>
        public DataTable GetFundManageCharges(int prodID, int fundID, DateTime calcDate)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append(" Select * from  ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXFundManaChar Where ");
                sqlScript.Append(" ProdID = " + prodID + " And  FundID = " + fundID);
                sqlScript.Append(" And '" + calcDate.ToString("dd/MMM/yyyy") + "' Between CharStarDate and CharEndDate ");
                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }

        ///<summary>
        ///Method to get Mortality Charges for product id
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<param name="payMode">(system.String) :  Premium mode like monthly or quaterly/ half-yearly / yearly</param> 
        ///<param name="term"> (Int) : Term</param> 
        ///<param name="ppt">(int) : Premium paying term</param> 
        ///<returns>DataTable containing Mortality Charges for product id</returns>
        public DataTable GetMortalityCharges(int prodID, string payMode, int term, int ppt)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append(" Select * from  ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXMortChar Where ");
                sqlScript.Append(" ProdID = " + prodID);
                sqlScript.Append(" And PaymMode Like '%" + EscapeSql(payMode) + "%'");
                sqlScript.Append(" And " + term + " Between TermFrom And TermTo ");
                sqlScript.Append(" And " + ppt + " Between PPTFrom And PPTTo ");

                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

                // When the product has no mortality rows of its own, the same filter is run again
                // against ProdID 0, which is shared across products. The result may still be
                // empty.
                if (dt.Rows.Count <= 0)
                {
                    // Clears the builder so the second query starts from an empty string.
                    sqlScript.Length = 0;
                    sqlScript.Append(" Select * from  ");

                    // get system database
                    sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXMortChar Where ");
                    sqlScript.Append(" ProdID = 0 ");
                    sqlScript.Append(" And PaymMode Like '%" + EscapeSql(payMode) + "%'");
                    sqlScript.Append(" And " + term + " Between TermFrom And TermTo ");
                    sqlScript.Append(" And " + ppt + " Between PPTFrom And PPTTo ");

                    // get data
                    dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

                }
            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }

        ///<summary>
        /// Method to get Mortality parameter .R or M
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<returns>Mortality parameter .R or M</returns>
        public string GetMortalityChargePara(int prodID)
        {
            // variable declaration
            string retVal = "";
            object valueObj = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append(" Select MortCharge from  ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXULIPProd Where ");
                sqlScript.Append(" ProdID = " + prodID);

                // get mortality charge parameter
                valueObj = this.dataLibrary.ExecuteScalar(CommandType.Text, sqlScript.ToString());

                // check if value is ok
                if (valueObj != null)
                    retVal = Convert.ToString(valueObj);

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            // return calculated value
            return retVal;
        }


        ///<summary>
        /// Method to Ulip Calculation rule .
        ///</summary>
        ///<param name="ProdID"> Product Id.</param>
        ///<returns>Ulip Calculation rule .</returns>
        public DataTable GetUlipCalcRule(int ProdID)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append(" SELECT PM.ProdID, UCR.* ");

                // get database
                sqlScript.Append(" FROM  " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast PM INNER JOIN  " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXUlipCalcRules UCR ON ");
                sqlScript.Append(" PM.InsuID = UCR.InsuID Where PM.ProdID = " + ProdID);
                // Callers receive the rules in SequOfCalc order, which is the order in which they
                // are applied.
                sqlScript.Append(" order by SequOfCalc");

                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

                // When no calculation rules are linked through the product's InsuID, the rules
                // stored under InsuID 9 are used instead, still in SequOfCalc order.
                if (dt.Rows.Count == 0)
                {
                    sqlScript.Length = 0;
                    sqlScript.Append(" SELECT * ");


                    // get database
                    sqlScript.Append(" FROM  " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXUlipCalcRules Where InsuID = 9 order by SequOfCalc");


                    // get data
                    dt = this.dataLibrary.GetDataTable(sqlScript.ToString());
                }
            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }


        ///<summary>
        /// Method to get Fund Performance.
        ///</summary>
        ///<param name="fundID"> Fund Id.</param>
        ///<param name="month">  Month .</param>
        ///<returns> Fund Performance.</returns>
        public  object GetFundPerformance(int fundID , int month)
        {
            // variable declaration
            object  retVal = null ;
            StringBuilder sqlScript = new StringBuilder();
            string columnName = "";

            try
            {
                // build database query
                columnName =   "Anu1Year";
                
                // The Anu1Year column is always read and month is not used. The result is null
                // when no row matches and DBNull when the column is null.
                sqlScript.Append(" SELECT " + columnName);


                // get database
                sqlScript.Append(" FROM  " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXFundRetu Where FundID = " + fundID);


                 retVal    = dataLibrary.ExecuteScalar(CommandType.Text, sqlScript.ToString());

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

             return retVal;
        }


        ///<summary>
        /// Method to get ProductCashFlow ID.
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<returns> Numeric Value ProductCashFlow ID.</returns>
        public int  GetProdCashFlowID(int prodID)
        {
            // variable declaration
            object retVal = null;
            int cashFlowID = 0;
            StringBuilder sqlScript = new StringBuilder();
            
            try
            {
                // build database query
                sqlScript.Append(" SELECT Max(SC.CashFlowRuleId)");

                // get database
                sqlScript.Append(" FROM  " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner +
                    ".UXProdCashFlowMast UC INNER JOIN  " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + 
                    ".SXProdCashFlowMast SC ON UC.CashFlowRuleId = SC.CashFlowRuleId ");

                // now build where clause
                sqlScript.Append(" WHERE (((UC.ProdID)=" + prodID + ") AND ((UC.CashFlowDesc) In ('Guaranteed Addition','Guaranteed Additions','Survival Benefit','Loyalty Addition','GA','LA')))");

                retVal = dataLibrary.ExecuteScalar(CommandType.Text, sqlScript.ToString());

                // SELECT Max over no matching rows returns DBNull, so 0 means that no cash-flow
                // rule was found.
                if (retVal != DBNull .Value  && retVal.ToString() != "")
                {
                    cashFlowID = Convert.ToInt32(retVal);
                }
            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return cashFlowID;
        }

        ///<summary>
        ///Method to get Misc. Charges for product id
        ///</summary>
        ///<param name="prodID"> Product Id.</param>
        ///<param name="calcDate">(System.DateTime) Calculation Date.</param> 
        ///<returns>DataTable contianing Misc. Charges for product id</returns>
        public DataTable GetMesceCharges(int prodID, DateTime calcDate)
        {
            // variable declaration
            DataTable dt = null;
            StringBuilder sqlScript = new StringBuilder();

            try
            {
                // build database query
                sqlScript.Append(" Select * from  ");

                // get system database
                sqlScript.Append(DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXULIPMiscCharges Where ");
                // Only the product filter is applied; calcDate is not used, so every period's misc
                // charges are returned.
                sqlScript.Append(" ProdID = " + prodID);

                // get data
                dt = this.dataLibrary.GetDataTable(sqlScript.ToString());

            }
            catch
            {
                // re-throw exceptions
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Spreads the premium across the funds in dvFunds and returns the total fund management
        /// charge as a percentage of premium. Example: premium 1000, two funds at 60% and 40% with
        /// charges 1.5 and 1.0 give 9 + 4 = 13, so 1.3 is returned.
        /// </summary>
        public double GetFundManageCharges(int prodID, DataView dvFunds, double premium, DateTime calcDate)
        {
            // variable declaration
            DataTable dt = null;
            double lFundPrem = 0, calcCharges = 0;
            Single fundAlloc = 0;
            int fundID = 0;
            double charges = 0, totalFundMngmtCharges = 0;

            StringBuilder sqlScript = new StringBuilder();

            try
            {
                for (int rowIndex = 0; rowIndex < dvFunds.Count; rowIndex++)
                {
                    // Convert.ToInt16 throws OverflowException for fund ids outside the Int16
                    // range, even though the lookup takes an int.
                    fundID = Convert.ToInt16(dvFunds[rowIndex]["LookUpID"]);

                    try
                    {
                        lFundPrem = Convert.ToDouble(dvFunds[rowIndex]["Premium"]);
                        fundAlloc = Convert.ToSingle(dvFunds[rowIndex]["Allocation"]);
                    }
                    catch (System.Exception)
                    {
                        // When a row has no usable Premium or Allocation value, the whole premium
                        // goes to this fund at 100%. This can count the premium more than once if
                        // several rows fall back this way.
                        lFundPrem = premium;
                        fundAlloc = 100;
                    }
                    if (lFundPrem == 0)
                    {
                        // A zero fund premium falls back to the full premium but keeps the row's
                        // allocation, so the allocation still scales the charge.
                        lFundPrem = premium;
                    }
                    // 'get charges 
                    dt = GetFundManageCharges(prodID, fundID, calcDate);

                    // 'check valid record found 
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first matching row is used. When more than one charge period
                        // covers calcDate, which row comes first depends on the database.
                        charges = Convert.ToDouble(dt.Rows[0]["Charges"]);

                        // Premium, allocation and charge are all held as percentages, so both of
                        // the last two are scaled by 0.01.
                        calcCharges = lFundPrem * (fundAlloc * 0.01) * (charges * 0.01);
                        totalFundMngmtCharges += calcCharges;
                    }
                }
                // Dividing by premium gives a result that is infinite or NaN when premium is 0.
                // When dvFunds is empty the total stays 0, so the result is 0 for any non-zero
                // premium.
                charges = totalFundMngmtCharges / premium * 100;
            }
            catch
            {
                // re-throw exceptions
                throw;
            }
            return charges;
        }


    }
}
