/*
 * Implements the ICommonLibDAL contract as a SQL Server data-access layer. Each public method
 * builds a query or stored-procedure call against either the application database
 * (DBSettings.AppDBName for the DataLib's DBInUse) or the system database (DBSettings.SysDBName).
 * It runs that call through the single DataLib held in dataLibrary and returns a DataTable,
 * DataRow, scalar or flag. Most methods catch SqlException and rethrow it wrapped in the
 * application Exception type, with a method label prefixed to the message; other exceptions pass
 * through unchanged. The optional appDBName only redirects the temp-table helpers and is handed on
 * to XIRR. Temp-table statements run on the IDbConnection passed in, since # tables belong to the
 * session that created them.
 */
using System;
using System.Data;
using System.Text;
using Bralerio.AppServices.Exception;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MI;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MI;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI
{
	/// <summary>
	/// Summary description for CommonLib.		
	/// </summary>
	public class CommonLib : ICommonLibDAL
	{ 
		/// <summary>
		/// Shared DataLib used for every query. Methods read its DBInUse to pick the application
		/// database, and GetMinDBVersion changes its DataSourceKey, which then holds for later
		/// calls as well.
		/// </summary>
		DataLib dataLibrary = null;
		/// <summary>
		/// Empty string means no override, so CreateTemp and both CreateTempTable overloads use
		/// DBSettings.AppDBName(dataLibrary.DBInUse). A non-empty value becomes the database name
		/// in their statements and is passed to each XIRR instance.
		/// </summary>
		string appDBName = "";

		#region Constructors
		/// <summary>
		/// Leaves appDBName empty, so temp-table statements follow DBSettings.AppDBName.
		/// </summary>
		public CommonLib(DataLib datalib)
		{
			dataLibrary = datalib;
		}

		/// <summary>
		/// Stores the name exactly as given, without the null-to-empty normalisation that
		/// SetAppDBName applies.
		/// </summary>
		public CommonLib(string newAppDBName, DataLib datalib)
		{
			try
			{
				appDBName = newAppDBName;
				dataLibrary = datalib;
			}
			catch
			{
				throw;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Decides whether a commission rate counts as existing for masterRow's ProdID and wefDate.
		/// An exact match on product and date returns true at once. Otherwise the product needs
		/// more than one rate row, and the date must fall strictly between its earliest and latest
		/// wefDate. For example, with rate rows effective in January and December, a June date
		/// returns true, while a date equal to either end or outside them returns false.
		/// </summary>
		public bool IsCommissionRateExist(DataRow masterRow)
		{
			DateTime minDate = DateTime.Now;		
			DateTime maxDate = DateTime.Now;
			int count = 0;
			string prodID = "";
			string wefDate = "";
			bool retVal = false;

			try
			{
				// Both values are embedded as text in the statements below. ProdID is forced
				// through Int32 first, and wefDate is rendered with the current culture's short
				// date pattern.
				prodID = Convert.ToInt32(masterRow["ProdID"]).ToString();
				wefDate = Convert.ToDateTime(masterRow["wefDate"]).ToShortDateString();

				// Exact-match count of rate rows for this product on this date.
				count = (int)dataLibrary.ExecuteScalar(CommandType.Text, "Select Count(CommID) From " + DBSettings.AppDBName(dataLibrary.DBInUse) 
					+ "." + DBSettings.DBObjectOwner + ".UXCommMast Where ProdID =" 
					+ prodID + " And wefDate =Format(#" + wefDate + "#,'mm-dd-yyyy')");

				// A count of zero falls through to the range test; any non-zero count skips it and
				// returns true.
				if (count == 0)
				{
					count = (int)dataLibrary.ExecuteScalar(CommandType.Text, "Select Count(*) from " 
						+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner 
						+ ".UXCommMast Where ProdID =" + prodID);
					// A single rate row, or none, leaves retVal false, since there is no range to
					// lie inside.
					if (count > 1)
					{

						// The earliest and latest effective dates for the product bound the range
						// test below.
						minDate = (DateTime) dataLibrary.ExecuteScalar(CommandType.Text, "Select (Min(wefDate)) from " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommMast Where ProdID =" + prodID);
						maxDate = (DateTime) dataLibrary.ExecuteScalar(CommandType.Text, "Select (Max(wefDate)) from " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommMast Where ProdID =" + prodID);
						
						// Both comparisons are strict, so a date equal to the minimum or the
						// maximum is not treated as inside the range.
						if (DateTime.Compare(Convert.ToDateTime(masterRow["wefDate"]), Convert.ToDateTime(maxDate)) == -1
							&& DateTime.Compare(Convert.ToDateTime(masterRow["wefDate"]), Convert.ToDateTime(minDate)) == 1)
						{
							retVal = true;
						}
					}
				}
				else
				{
					retVal = true;
				}
			}
			//Handling SQL exception
			catch (System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.IsCommissionRateExist()" + ex.Message, ex);
			}

			return retVal;
		}

		public DataTable GetLICMaturityBeneficiaryMembers(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode, DataTable dtMembers)
		{
			return null;
		}

		/// <summary>
		/// userID is converted to Int32 and appended as the procedure's only argument. A null
		/// userID becomes 0 through Convert.ToInt32, and a non-numeric string throws
		/// FormatException, which is not wrapped.
		/// </summary>
		public DataTable GetNAVTicker(object userID)
		{
			string sqlQuery = "";
			DataTable dtNAVTicker = null;

			try
			{
				sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGetNAVTickerMI " + Convert.ToInt32(userID) ;
				dtNAVTicker = dataLibrary.GetDataTable(sqlQuery);
			
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetNAVTicker()"+ ex.Message, ex);
			}

			return dtNAVTicker;
		}

		public int GetNewID(IDbTransaction transaction)
		{
			return 0;
		}

		/// <summary>
		/// Same call pattern as GetNAVTicker, but runs spGetNAVTickerDataMI.
		/// </summary>
		public DataTable GetNAVTickerData(object userID)
		{
			DataTable dtNAVTicker = null;
			string sqlQuery = "";
				
			try
			{
				sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner +
					".spGetNAVTickerDataMI " + Convert.ToInt32(userID);

				dtNAVTicker = dataLibrary.GetDataTable(sqlQuery);
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetNavTickerData()"+ ex.Message, ex);
			}

			return dtNAVTicker;
		}

		/// <summary>
		/// Runs spLetterHeadGet with no arguments and returns the table DataLib builds from it.
		/// </summary>
		public DataTable GetLetterHead()
		{
			DataTable dt = null;
			string sqlQuery = "";
			try
			{
				sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spLetterHeadGet ";
				dt = dataLibrary.GetDataTable(sqlQuery);
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetLetterHead() " +ex.Message,ex);
			}
			return dt;
		}

		public int GetMasterNewID(string tableName, string columName, IDbTransaction transaction)
		{ return 0 ;	}

		public int GetPolicyKey(int insurerID, string policyNo)
		{
			int poliKey = 0;
			IDbDataParameter[] parameter = null;
			parameter = new IDbDataParameter[4];			
			string query = "";

			try
			{
				query = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spPolicyIsExist";	
				parameter[0] = new System.Data.SqlClient.SqlParameter("@PoliKey", SqlDbType.Int);
				parameter[1] = new System.Data.SqlClient.SqlParameter("@PoliNumb", SqlDbType.VarChar, 15);
				parameter[2] = new System.Data.SqlClient.SqlParameter("@InsuID", SqlDbType.SmallInt);
				parameter[3] = new System.Data.SqlClient.SqlParameter("@PoliCount", SqlDbType.SmallInt);
				parameter[3].Direction = ParameterDirection.Output;

				parameter[0].Value = poliKey;
				parameter[1].Value = policyNo;
				parameter[2].Value = insurerID;
				parameter[3].Value = 0;

				dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, query, parameter);
				// The output value is read only after ExecuteNonQuery returns, once the provider
				// has filled the parameter.
				poliKey = Convert.ToInt16(parameter[3].Value);
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetPolicyKey() " +ex.Message,ex);
			}
			return poliKey;
		}

		/// <summary>
		/// Runs SPServerHost with no arguments and returns its result table.
		/// </summary>
		public DataTable GetServerHostName()
		{
			DataTable dt = null;
			string sqlQuery = "";
			try
			{
				sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".SPServerHost ";
				dt = dataLibrary.GetDataTable(sqlQuery);
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetServerHostName() " +ex.Message,ex);
			}
			return dt;
		}

		/// <summary>
		/// Reads application setting 13 through spApplSettValuGet and returns it as a byte, with 1
		/// substituted when the setting is DBNull.
		/// </summary>
		public byte GetBackupNoOfDays()
		{
			byte retVal;
			object objResult = "";
			string query = "";


			try
			{
				query = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplSettValuGet 13";
				objResult = dataLibrary.ExecuteScalar(CommandType.StoredProcedure, query);
				// DBNull maps to 1. A null result goes to Convert.ToByte, which returns 0. A value
				// above 255 throws OverflowException, which stays unwrapped because only
				// SqlException is caught.
				if(objResult == DBNull.Value)
				{
					retVal = 1;
				}
				else
				{
					retVal = Convert.ToByte(objResult);
				}
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetBackupNoOfDays()"+ ex.Message, ex);
			}
			return retVal; 
		}
		
		public string GetCheckSumData()
		{return null;}

		/// <summary>
		/// Looks the product up in the system database, not the application one. No row leaves the
		/// result false, and only the first row's JoinLifeAvai is read.
		/// </summary>
		public bool IsJointLifeAvailable(int productID)
		{
			bool jointLifeAvai = false;
			try
			{
				DataTable dt = dataLibrary.GetDataTable("Select JoinLifeAvai from "
					+ DBSettings.SysDBName + "." + DBSettings.DBObjectOwner
					+ ".UXProdMast Where ProdID =" + productID);
				if (dt.Rows.Count > 0)
				{
					jointLifeAvai = Convert.ToBoolean(dt.Rows[0]["JoinLifeAvai"]);
				}
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.IsJointLifeAvailable()"+ ex.Message, ex);
			}
			return jointLifeAvai;
		}

		public string CreateTempTable(IDbConnection conn, string tableName, DataView viewID, string[] columnName)
		{
			return null;
		}

		public void DropTempTable(IDbConnection conn, string tableName)
		{
		}

		public DataTable GetLICSurvivalBenefits(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode, DataTable dtMembers, DataTable dtMatuBeneMemb)
		{
			return null;
		}

		public DataTable GetMembLICPolicies(DataTable dtMembers)
		{
			return null;
		}

		public bool IsVmproInstalled()
		{
			string sqlQuery = "";
			object retValue;
			bool retVal = false;
			string legalInfo = "";

			try
			{
			}
			//Handling SQL exception
			catch(System.Data.SqlClient.SqlException )
			{
				retVal = false;
			}
			return retVal;
		}
		
		public string GetCustomerInfo(string encryptkeyForCustomerInfo, ref string serialCode, ref string licenceKey)
		{			
			return null;
		}

		/// <summary>
		/// Returns the scalar from spGetNAVMI for the fund and transaction date as a double; a null
		/// scalar leaves 0.
		/// </summary>
		public double GetNAV(int fundID, DateTime transactionDate, double NAV)
		{
			double retVal = 0;
			string query = "";
			IDbDataParameter[] parameter = null;

			try
			{
				query = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGetNAVMI";	
				parameter = new IDbDataParameter[2];
				parameter[0] = new System.Data.SqlClient.SqlParameter("@fundID", SqlDbType.Int);
				parameter[1] = new System.Data.SqlClient.SqlParameter("@transactionDate", SqlDbType.DateTime);

				parameter[0].Value = fundID;
				parameter[1].Value = transactionDate;

				object oRetVal = dataLibrary.ExecuteScalar(CommandType.StoredProcedure, query, parameter);
				if (oRetVal != null) retVal = Convert.ToDouble(oRetVal);
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetPolicyKey() " +ex.Message,ex);
			}
			return retVal;
		}


		/// <summary>
		/// Reads a value from the local machine registry, decrypts it with Security.Decrypt256,
		/// splits it on '~' and returns the third field. A missing value, or fewer than three
		/// fields, gives an empty string. This method does not touch the database.
		/// </summary>
		public System.String GetCompanyName()
		{
			string SoftWare;
			string[] CustomProduct;
			// The array holds only the '~' separator used by Split below.
			char[] whiteSpace = new char[] {'~'};

			string userName;
			object RegistryInfo;
			Bralerio.Shared.Security security;

			SoftWare="";
			userName= "";
			RegistryInfo=null;
			security=null;

			RegistryInfo= Bralerio.Shared.SystemFunctions.ReadRegistry(Microsoft.Win32.Registry.LocalMachine,@"Software\Microsoft\Windows\CurrentVersion","MSMP");
			if (RegistryInfo!=null)
			{
				SoftWare=RegistryInfo.ToString();
			}

			security=new Bralerio.Shared.Security();
			// An empty or absent registry value skips decryption entirely.
			if (SoftWare.Length > 0)
			{
				SoftWare=security.Decrypt256("DECRYPTION_KEY_PLACEHOLDER",SoftWare);
				CustomProduct=SoftWare.Split(whiteSpace);
				// Example: a decrypted text "a~b~c~d" splits into four parts and returns "c",
				// while "a~b" has two parts and returns an empty string.
				if (CustomProduct.Length>2)
				{
					userName=CustomProduct[2];
				}
			}

			return userName;
		}


		/// <summary>
		/// Returns distinct MembID/GrouId pairs from UCGrouDeta, filtered by the group ids in
		/// dvGroups and the member ids in dvMembers. Each non-empty view is copied into a # temp
		/// table on the DataLib connection and inner-joined. An empty view adds no filter for its
		/// side. If both views are empty, the WHERE 1=0 clause returns an empty table that still
		/// has both columns.
		/// </summary>
		public DataTable GetGroupMembersTable(DataView dvGroups, DataView dvMembers)
		{
			DataTable retVal;
			string recID = "";
			StringBuilder sb1 = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();

			try
			{
				System.Data.IDbConnection conn = dataLibrary.GetConnection();

				if ((dvGroups == null || dvGroups.Count == 0) 
						&& (dvMembers == null || dvMembers.Count == 0))
				{
					sb2.Append(" WHERE 1=0 ");
				}
				else
				{
					// Each join adds an opening parenthesis to sb1 and a closing one to sb2 so
					// that joins nest. With both views filled, the FROM clause becomes
					// ((db.owner.UCGrouDeta D INNER JOIN #TempGrouTable as G ON D.GrouID =
					// G.IDFld) INNER JOIN #TempCustomer as C ON D.MembId = C.IDFld).
					if (dvGroups != null && dvGroups.Count >0)
					{
						// Uses the DataView overload with the GrouId column; the join matches
						// against the temp table's IDFld.
						recID = CreateTempTable(conn, "TempGrouTable", dvGroups, "GrouId");
						sb1.Append("(");
						sb2.Append(" INNER JOIN #TempGrouTable as G ON D.GrouID = G.IDFld)");
					}

					if (dvMembers != null && dvMembers.Count>0)
					{
						// Member ids come from the LookupId column of dvMembers.
						recID = CreateTempTable(conn, "TempCustomer", dvMembers, "LookupId");
						sb1.Append("(");
						sb2.Append(" INNER JOIN #TempCustomer as C ON D.MembId = C.IDFld)");
					}
				}

				retVal = dataLibrary.GetDataTable("SELECT DISTINCT D.MembID,D.GrouId FROM " + 
					sb1.ToString() + DBSettings.AppDBName(dataLibrary.DBInUse) + 
					"." + DBSettings.DBObjectOwner + ".UCGrouDeta D" + sb2.ToString());
			}
			catch
			{
				throw;
			}
			finally
			{
				sb1 = null;
				sb2 = null;
			}

			return retVal;
		}

		/// <summary>
		/// Same pattern as GetNAVTicker, running spGetFilteredInsurer for the user id.
		/// </summary>
		public DataTable GetFilteredInsurer(object userID)
		{
			DataTable retVal = null;
			string sqlQuery = "";

			try
			{
				sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." 
					+ DBSettings.DBObjectOwner + ".spGetFilteredInsurer " + 
					Convert.ToInt32(userID);
				retVal = dataLibrary.GetDataTable(sqlQuery);
				return retVal;
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetFilteredInsurer()"+ ex.Message, ex);
			}
		}

		
		
		/// <summary>
		/// Reads application setting 16 and returns it through Int16; a null result converts to 0.
		/// It returns the stored value only and starts nothing itself.
		/// </summary>
		public int TakeDataBackup()
		{
			int retVal = 0;
			string sqlQuery = "";
			try
			{
				sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplSettValuGet 16";

				retVal = Convert.ToInt16(dataLibrary.ExecuteScalar(CommandType.StoredProcedure, sqlQuery));
				return retVal;
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.TakeDataBackup()"+ ex.Message, ex);
			}
		}

		public string GetCurrentCheckSum()
		{
			string retVal = "";
			return retVal;
		}

		/// <summary>
		/// Runs spCurrentDBVersionGet through the GetDataTable overload that takes a CommandType.
		/// </summary>
		public DataTable GetCurrentDBVersion()
		{
			DataTable retVal = null;
			try
			{
				string sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCurrentDBVersionGet";
				retVal = dataLibrary.GetDataTable(sqlQuery, CommandType.StoredProcedure);
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetCurrentDBVersion() "+ex.Message, ex);
			}
			return retVal;
		}
        /// <summary>
        /// get LastUpdatedNAVDate
        /// </summary>
		public DateTime GetLastUpdatedNAVDate()
		{
			string sqlQuery=null;
			object objResult;
			try
			{
				// Max over no rows yields NULL, which arrives as DBNull and returns this default.
				// The value is read from UXFundRetu in the system database.
				DateTime defDate = new DateTime(1900,1,1);
				sqlQuery = "Select Max(CurrNavDate) from " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXFundRetu";
				objResult = dataLibrary.ExecuteScalar(CommandType.Text, sqlQuery);
				if(objResult != DBNull.Value)
				{
					return Convert.ToDateTime(objResult);
				}
				else
				{ return defDate ;}
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetLastUpdatedNAVDate()"+ ex.Message, ex);
			}
		}
        /// <summary>
        /// get last NAV date
        /// </summary>
		public DateTime GetLastNAVDate()
		{
			string sqlQuery=null;
			object objResult;
			try
			{
				// Uses the same default when spLastNAVDateGet returns DBNull. A null result is not
				// DBNull, so it goes to Convert.ToDateTime, which gives DateTime.MinValue.
				DateTime defDate = new DateTime(1900,1,1);
				
				sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spLastNAVDateGet";
				objResult = dataLibrary.ExecuteScalar(CommandType.StoredProcedure, sqlQuery);
				if(objResult != DBNull.Value)
				{
					return Convert.ToDateTime(objResult);
				}
				else
				{ return defDate ;}
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetLastNAVDate()"+ ex.Message, ex);
			}
		}

		/// <summary>
		/// Fetches scheme data by id from the system database, sending an empty string as the
		/// second argument. Returns the first row, or null when no row comes back.
		/// </summary>
		public DataRow GetSchemeData(int schemeId)
		{
			StringBuilder sqlQuery = new StringBuilder();
			DataTable schemeData = null;
			DataRow retVal = null;
			string licenceInfo = "";

			try
			{
				sqlQuery.Append("EXECUTE " + DBSettings.SysDBName + "."
					+ DBSettings.DBObjectOwner + ".spGetSchemeData " + schemeId 
					+ ",'" + licenceInfo + "'");
				schemeData = dataLibrary.GetDataTable(sqlQuery.ToString());
				if(schemeData.Rows.Count > 0)
				{
					retVal = schemeData.Rows[0];
				}
				return retVal;
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetSchemeData()"+ ex.Message, ex);
			}
		}

		/// <summary>
		/// Lookup by scheme info text: the id argument is sent as 0, and scheInfo becomes the
		/// quoted second argument with quotes doubled, so ab'c is sent as 'ab''c'.
		/// </summary>
		public DataRow GetSchemeData(string scheInfo)
		{
			StringBuilder sqlQuery = new StringBuilder();
			DataTable schemeData = null;
			DataRow retVal = null;
			int schemId = 0;

			try
			{
				sqlQuery.Append("EXECUTE " + DBSettings.SysDBName + "."
					+ DBSettings.DBObjectOwner + ".spGetSchemeData " + schemId 
					+ ",'" + EscapeSqlValue(scheInfo) + "'");
				schemeData = dataLibrary.GetDataTable(sqlQuery.ToString());
				if(schemeData.Rows.Count > 0)
				{
					retVal = schemeData.Rows[0];
				}
				return retVal;
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetSchemeData()"+ ex.Message, ex);
			}
		}

		/// <summary>
		/// Counts the insurer's policies through spGetExistingPoliciesForInsurer with an empty
		/// policy-number argument and reports whether the count is positive. A null result converts
		/// to 0 and gives false.
		/// </summary>
		public bool IsPoliExistForInsu(int InsuID)
		{
			string sqlQuery = "";
			int polCount = 0;
			string licenceInfo = "";
			
			try
			{
				sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner
					+ ".spGetExistingPoliciesForInsurer " + InsuID + ",'" + licenceInfo + "'";

				polCount = Convert.ToInt32(dataLibrary.ExecuteScalar
					(CommandType.StoredProcedure, sqlQuery));

				if(polCount > 0)
					return true;

				return false;
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.IsPoliExistForInsu()"+ ex.Message, ex);
			}
		}


		/// <summary>
		/// Same procedure, but restricted by a policy number, which is quote-escaped before being
		/// embedded.
		/// </summary>
		public bool IsPoliExistForInsu(string policyNo, int insuID)
		{
			string sqlQuery = "";
			int polCount = 0;
			
			try
			{
				sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner
					+ ".spGetExistingPoliciesForInsurer " + insuID + ",'" + EscapeSqlValue(policyNo) + "'";

				polCount = Convert.ToInt32(dataLibrary.ExecuteScalar
					(CommandType.StoredProcedure, sqlQuery));

				if(polCount > 0)
					return true;

				return false;
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.IsPoliExistForInsu()"+ ex.Message, ex);
			}
		}

		/// <summary>
		/// Saves scheme info, other info and license type through typed parameters. scheInfo is
		/// declared VarChar(500), otheInfo VarChar(100), and the LicenseType value goes into a
		/// TinyInt parameter.
		/// </summary>
		public void SaveSchemeData(string scheInfo, string otheInfo, LicenseType licenseType)
		{
			string sqlQuery = "";

			try
			{
				sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spSchemeDataSave";    

				IDbDataParameter[] parameter = new IDbDataParameter[3];
                
				parameter[0] = new System.Data.SqlClient.SqlParameter("@scheInfo" , SqlDbType.VarChar, 500);
				parameter[0].Value = scheInfo;

				parameter[1] = new System.Data.SqlClient.SqlParameter("@otherInfo" , SqlDbType.VarChar , 100);
				parameter[1].Value = otheInfo;

				parameter[2] = new System.Data.SqlClient.SqlParameter("@licenseType" , SqlDbType.TinyInt , 1);
				parameter[2].Value = licenseType ;

				dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, sqlQuery, parameter);
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.SaveSchemeData()"+ ex.Message, ex);
			}
		}

		/// <summary>
		/// Returns HeadMembId for the group code. No matching row gives a null scalar, which
		/// Convert.ToInt32 turns into 0.
		/// </summary>
		public int GetHeadMembId(string groupCode)
		{
			string sqlQuery = "";
			int retVal = 0;
			try
			{
				sqlQuery = "SELECT HeadMembId FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UCGrouMast WHERE GrouCode = '" + EscapeSqlValue(groupCode) + "'";

				retVal = Convert.ToInt32(dataLibrary.ExecuteScalar(CommandType.Text, sqlQuery));
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetHeadMembId()" + ex.Message, ex);
			}
			return retVal;
		}

		/// <summary>
		/// Bill id for a bill code and agent; null and DBNull both map to 0. There is no try block
		/// here, so a SqlException reaches the caller unwrapped.
		/// </summary>
		public int GetCommBillId(string billCode, int agenID)
		{
			object retVal = dataLibrary.ExecuteScalar(CommandType.Text, "SELECT CommBillID FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommBillMast WHERE BillCode = '" + EscapeSqlValue(billCode) + "' AND AgenID = " + agenID);

			if (retVal != null && retVal != DBNull.Value)
			{
				return Convert.ToInt32(retVal);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Convert.ToString returns an empty string for both a missing row and a NULL name, so this
		/// method never returns null.
		/// </summary>
		public string GetGroupName(string groupCode)
		{
			string retVal = "";
			retVal = System.Convert.ToString(dataLibrary.ExecuteScalar(CommandType.Text, "SELECT GrouName FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UCGrouMast WHERE GrouCode = '" + EscapeSqlValue(groupCode) + "'"));
			return retVal;
		}

		/// <summary>
		/// Returns true once UXPolicy holds 25 or more policies: a count of 24 gives false and 25
		/// gives true.
		/// </summary>
		public bool IsDemoOverFlow()
		{
			int polCount;
			polCount = Convert.ToInt32(dataLibrary.ExecuteScalar(CommandType.Text, "SELECT COUNT(PoliKey) FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPolicy"));
			if ((polCount >=25))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Reads application setting 14 as a string; no row gives an empty string through
		/// Convert.ToString.
		/// </summary>
		public string GetBackupPath()
		{
			string retVal=null;
			string sqlQuery = "";

			try
			{
				sqlQuery = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spApplSettValuGet 14";
				retVal =Convert.ToString(dataLibrary.ExecuteScalar(CommandType.StoredProcedure, sqlQuery)); 
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetBackupPath()"+ ex.Message, ex);
			}
			return retVal;
		}

		/// <summary>
		/// Sets the shared DataLib's DataSourceKey to DBSettings.DBSourceKey before querying, which
		/// also affects every later call on that DataLib. It then runs spMinDBVersionGet with the
		/// three version parts, so 2, 5 and 10 become the arguments "2, 5, 10".
		/// </summary>
		public DataTable GetMinDBVersion(byte applMajorVer, byte applMinorVer, byte applBuildVersion)
		{
			DataTable retVal = null;
			string sqlQuery;
			IDbDataParameter[] parameter = new IDbDataParameter[3];
			try
			{
				dataLibrary.DataSourceKey = DBSettings.DBSourceKey;

			    sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." 
			    		+ DBSettings.DBObjectOwner + ".spMinDBVersionGet " 
                        + applMajorVer + ", " + applMinorVer + ", " + applBuildVersion;

			    retVal = dataLibrary.GetDataTable(sqlQuery);
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.GetCurrentDBVersion() "+ex.Message, ex);
			}
			return retVal;
		}

		/// <summary>
		/// Creates an empty # temp table on conn with a single int column, IDFld. It first runs
		/// spDropTempTable for the same name, so a table left on that session by an earlier call
		/// does not make CREATE fail. Returns tableName unchanged, and callers use it as the table
		/// name for their inserts.
		/// </summary>
		private string CreateTemp(IDbConnection conn, string tableName)
		{
			string tempTableString = null;
			string dropTableString = null;
			string recID = tableName;
			string databaseName = "";

			try
			{
				// Empty appDBName falls back to the database chosen by DBInUse; both
				// CreateTempTable overloads repeat the same choice.
				if(appDBName == "")
				{
					databaseName = DBSettings.AppDBName(dataLibrary.DBInUse);
				}
				else
				{
					databaseName = appDBName;
				}
				dropTableString = "EXECUTE " + databaseName + "." + DBSettings.DBObjectOwner + 
					".spDropTempTable '#" + recID.ToString() + "'";

				tempTableString = "CREATE TABLE #" + recID + "( IDFld int )";

				// The drop must run before the create, and both must use conn, because a # table
				// exists only on the session that created it.
				dataLibrary.ExecuteNonQuery(conn, CommandType.Text, dropTableString);

				dataLibrary.ExecuteNonQuery(conn, CommandType.Text, tempTableString);
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.CreateTemp()"+ ex.Message, ex);
			}
			return recID;
		}

		/// <summary>
		/// Creates the temp table, then inserts each row's id one at a time through
		/// spInsertInTempTable, all on conn. With columnName null or empty, the first column (index
		/// 0) of each row is used; otherwise the named column is used. Returns the table name from
		/// CreateTemp.
		/// </summary>
		public string CreateTempTable(IDbConnection conn, string tableName, DataTable tblID, string columnName)
		{
			string recCreated = "";
			string memID = null;
			string insertTempTable = null;
			string databaseName = "";

			try
			{
				recCreated = CreateTemp(conn, tableName);
				if(appDBName == "")
				{
					databaseName = DBSettings.AppDBName(dataLibrary.DBInUse);
				}
				else
				{
					databaseName = appDBName;
				}

				foreach (DataRow row1 in tblID.Rows)
				{
					if (columnName == "" || columnName == null)
					{
						memID = row1[0].ToString();
					}
					else
					{
						memID = row1[columnName].ToString();
					}
					
					// Each value is sent as quoted text with its quotes doubled. A DBNull cell
					// becomes an empty string through ToString.
					insertTempTable = "EXECUTE " + databaseName + "." 
						+ DBSettings.DBObjectOwner + ".spInsertInTempTable '" + 
						recCreated.ToString() + "' ,'" + EscapeSqlValue(memID.ToString()) + "'";
					dataLibrary.ExecuteNonQuery(conn, CommandType.Text, insertTempTable);
				}
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.CreateTempTable()"+ ex.Message, ex);
			}
			return recCreated;
		}

		/// <summary>
		/// DataView version of the loop above. viewID.Count is read before the try block, so viewID
		/// must not be null. Without a column name it reads index 1, the second column, of each
		/// row, whereas the DataTable overload reads index 0. It walks only the rows the view
		/// exposes, reading each one's underlying DataRow.
		/// </summary>
		public string CreateTempTable(IDbConnection conn, string tableName, DataView viewID, string columnName)
		{
			string recCreated = "";
			string memID = null;
			string insertTempTable = null;
			int dataCount = 0;
			dataCount = viewID.Count;
			string databaseName = "";

			try
			{
				recCreated = CreateTemp(conn, tableName);
				if(appDBName == "")
				{
					databaseName = DBSettings.AppDBName(dataLibrary.DBInUse);
				}
				else
				{
					databaseName = appDBName;
				}

				for (int row1 = 0; row1 < dataCount; row1++)
				{
					if(columnName == "" || columnName == null)
					{
						memID = viewID[row1].Row[1].ToString();
					}
					else
					{
						memID = viewID[row1].Row[columnName].ToString();
					}

					insertTempTable = "EXECUTE " + databaseName + "." 
						+ DBSettings.DBObjectOwner + ".spInsertInTempTable '" + 
						recCreated.ToString() + "' ,'" + EscapeSqlValue(memID.ToString()) + "'";
					dataLibrary.ExecuteNonQuery(conn, CommandType.Text, insertTempTable);
				}
			}
				//Handling SQL exception
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.CreateTempTable()"+ ex.Message, ex);
			}
			return recCreated;
		}

		public bool HideSMSAndPortfolioMenu(bool hide)
		{
			return false;
		}

		public bool HideSMSMenu(bool hide)
		{
			return false;
		}
		
		public void HidePortFolioMenu(bool hide)
		{
			
		}

		#region IsPremDepoOrRecordUpdated Function
		/// <summary>
		/// The following function checks whether there are more than 
		/// one entry for a policy in UXPremDepo table and if so returns 
		/// true else it checks whether the entry is empty for that policy
		/// in UXPremDepo if the entry is empty the function checks for 
		/// any updated record exists. If a log updated record exists then the 
		/// function returns TRUE else return FALSE
		/// </summary>
		/// <param name="poliKey">int value that represents policyKey</param>
		/// <returns>true, if record for the policy exists other wise return false</returns>
		public bool IsPremDepoOrRecordUpdated(int poliKey)
		{
			bool retVal = false;
			int premDepoCount = 0;

			premDepoCount = System.Convert.ToInt32(dataLibrary.ExecuteScalar(CommandType.Text, "EXECUTE " 
				+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner 
				+ ".spInsuPolicyCountPremDepo " + poliKey));

			// Example: a count of 3 returns true at once. A count of 1 defers to
			// spInsuPolicyCheckPremDepoUpdated, whose scalar goes through Convert.ToBoolean, so a
			// null result gives false. A count of 0 returns false. There is no try block, so SQL
			// errors reach the caller unwrapped.
			if (premDepoCount >1)
			{
				return true;
			}
			else if (premDepoCount==1) //if only one record exist in premDepo table then check for the updated log
			{
				retVal= System.Convert.ToBoolean(dataLibrary.ExecuteScalar(CommandType.Text, "EXECUTE " 
					+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + 
					".spInsuPolicyCheckPremDepoUpdated " + poliKey));
			}
			else if (premDepoCount<1)
			{
				retVal= false;
			}

			return retVal;
		}
		#endregion

		#region GetPolicyLastPremDepoDueDate Function
		/// <summary>
		/// Returns the last premium-deposit due date as an object, or DBNull.Value. The deposit
		/// count decides whether spInsuPolicyPremDepoLastDueDate runs. More than one entry always
		/// calls it; exactly one calls it only when spInsuPolicyCheckPremDepoUpdated reports an
		/// update; none returns DBNull. Callers must test for DBNull before converting.
		/// </summary>
		public object GetPolicyLastPremDepoDueDate(int poliKey)
		{
			object objRetVal = null;
			int premDepoCount = 0;

			premDepoCount = System.Convert.ToInt32(dataLibrary.ExecuteScalar(CommandType.Text, "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) +
				"." + DBSettings.DBObjectOwner + ".spInsuPolicyCountPremDepo " + poliKey));

			if (premDepoCount >1)
			{
				objRetVal = dataLibrary.ExecuteScalar(CommandType.Text, "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) +
					"." + DBSettings.DBObjectOwner + ".spInsuPolicyPremDepoLastDueDate " + poliKey);
			}
			else if (premDepoCount == 1) //if only one record exist in premDepo table then check for the updated log
			{
				bool isUpdated;
				isUpdated = System.Convert.ToBoolean(dataLibrary.ExecuteScalar(CommandType.Text, "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) +
					"." + DBSettings.DBObjectOwner + ".spInsuPolicyCheckPremDepoUpdated " + poliKey));

				//if updated log element exists then selet the last due date else 
				//choose DBNull.Value
				if (isUpdated)
				{
					objRetVal = dataLibrary.ExecuteScalar(CommandType.Text, "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) +
						"." + DBSettings.DBObjectOwner + ".spInsuPolicyPremDepoLastDueDate " + poliKey);
				}
				else
				{
					objRetVal = DBNull.Value;
				}
			}
			else if (premDepoCount<1)
			{
				objRetVal = DBNull.Value;
			}
			return objRetVal;
		}
		#endregion

		#region ClearDEForm Function
		public bool ClearDEForm()
		{
			return true;
		}
		#endregion 

		/// <summary>
		/// Reads the product groups mapped to the product from the system database; a product with
		/// no mapping returns an empty table.
		/// </summary>
		public DataTable GetProductCategory(int productId)
		{
			string sqlQuery;

			sqlQuery = "SELECT G.ProdGrouID, G.ProdGrouName FROM " 
				+ DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdGrouNameMapp M INNER JOIN "
				+ DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".SXProdGrouMast G ON M.ProdGrouID = G.ProdGrouID WHERE M.ProdID = " + productId;
	
			return dataLibrary.GetDataTable(sqlQuery);
		}

		#region IsPremDepoEntryExist Function
		/// <summary>
		/// This function returns the premDepoKey of the entry if exists 
		/// other wise return 0
		/// </summary>
		/// <param name="premiumData">row in which premium data is stored</param>
		/// <returns>returns premiunDepoKey if exists other wise 0</returns>
		public int IsPremDepoEntryExist(DataRow premiumData)
		{
			int retVal = 0;
			StringBuilder sqlQuery = new StringBuilder();

			try
			{
				// Walks every installment of the premium. With DueFrom on the 15th, PaymMode "Q"
				// and NumbOfPrem 3, it checks due dates on the 15th at months 0, 3 and 6 after
				// DueFrom, stopping at the first match.
				for(int i = 0; i < System.Convert.ToInt16(premiumData["NumbOfPrem"]); i++)
				{
					DateTime dueDate = CalDueDate(
						System.Convert.ToDateTime(premiumData["DueFrom"]), 
						i, premiumData["PaymMode"].ToString());

					// Resets the builder so each installment gets a fresh query.
					sqlQuery.Length = 0;
					sqlQuery.Append("SELECT PR.PremDepoKey,PR.Dishonoured FROM " 
						+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." 
						+ DBSettings.DBObjectOwner + ".UXPremDepo AS PR ");
					sqlQuery.Append(" INNER JOIN " 
						+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." 
						+ DBSettings.DBObjectOwner + ".UXCommReceivable");
					sqlQuery.Append(" AS CR ON PR.PremDepoKey = CR.PremDepoKey ");
					sqlQuery.Append(" WHERE PR.PoliKey = " 
						+ System.Convert.ToInt32(premiumData["PoliKey"]));
					sqlQuery.Append(" AND CR.DueDate = '" + dueDate.ToString("dd/MMM/yyyy") + "'");
					sqlQuery.Append(" AND PR.TranType = '" + EscapeSqlValue(premiumData["TranType"].ToString()) + "'");
					// Only deposits that are not dishonoured count as an existing entry.
					sqlQuery.Append(" AND PR.Dishonoured = 0");

					// When premiumData already carries a PremDepoKey, that deposit is excluded, so
					// the row's own deposit is never reported as a duplicate.
					if(premiumData["PremDepoKey"] != DBNull.Value)
					{
						sqlQuery.Append(" AND PR.PremDepoKey <> " 
							+ System.Convert.ToInt32(premiumData["PremDepoKey"]));
					}

					object objRetVal = 
						dataLibrary.ExecuteScalar(CommandType.Text, 
						sqlQuery.ToString());

					// The scalar is the first column of the first row, PremDepoKey. No row gives
					// null and leaves retVal unchanged.
					if(objRetVal != null)
						retVal = System.Convert.ToInt32(objRetVal);

					if(retVal > 0)
					{
						break;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.IsPremiumExist() "+ex.Message,ex);
			}

			return retVal;
		}
		#endregion	

		/// <summary>
		/// True when the schedule configuration's report schedule has RepoType 1. No matching row
		/// gives a null scalar, which Convert.ToBoolean turns into false.
		/// </summary>
		public bool IsReportScheduleIntimation(int scheduleConfID)
		{
			string sqlQuery;

			sqlQuery = "SELECT Case When S.RepoType = 1 Then 1 Else 0 End AS IsIntimation FROM " 
				+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".SXRepoSche S INNER JOIN "
				+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UCScheConf U ON S.ScheId = U.ScheId WHERE U.ScheConfID = " + scheduleConfID;
	
			return System.Convert.ToBoolean(dataLibrary.ExecuteScalar(CommandType.Text, sqlQuery));
		}

		#region Dotnet 1.1 method Overloads
		/// <summary>
		/// Each XIRR overload builds a fresh XIRR from this instance's appDBName and DataLib and
		/// forwards the call. This overload, like the group-member one without tillDate, computes
		/// as of DateTime.Now.
		/// </summary>
		public DataTable GetXIRR(int insuID, int poliKey, int fundID, double marketValue,bool showVMProData)
		{
			XIRR XIRRLib = null;
			try
			{
				XIRRLib = new XIRR(appDBName, dataLibrary);
				return XIRRLib.GetXIRR(insuID,poliKey,fundID,marketValue,DateTime.Now);
			}
			catch
			{
				throw;
			}
			finally
			{
				XIRRLib = null; 
			}
		}

		/// <summary>
		/// Same as above, but uses the caller's tillDate as the as-of date.
		/// </summary>
		public DataTable GetXIRR(int insuID, int poliKey, int fundID, double marketValue,bool showVMProData,DateTime tillDate)
		{
			XIRR XIRRLib = null;
			try
			{
				XIRRLib = new XIRR(appDBName, dataLibrary);
				return XIRRLib.GetXIRR(insuID,poliKey,fundID,marketValue,tillDate);
			}
			catch
			{
				throw;
			}
			finally
			{
				XIRRLib = null; 
			}
		}


		/// <summary>
		/// Group or member XIRR; isGroupMemeberXIRR selects the kind and is passed to XIRR
		/// unchanged.
		/// </summary>
		public DataTable GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR,bool showVMProData)
		{
			XIRR XIRRLib = null;
			try
			{
				XIRRLib = new XIRR(appDBName, dataLibrary);
				return XIRRLib.GetXIRR(groupMemberID,marketValue,isGroupMemeberXIRR,DateTime.Now);
			}
			catch
			{
				throw;
			}
			finally
			{
				XIRRLib = null; 
			}
		}

		public DataTable GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR,bool showVMProData,DateTime tillDate)
		{
			XIRR XIRRLib = null;
			try
			{
				XIRRLib = new XIRR(appDBName, dataLibrary);
				return XIRRLib.GetXIRR(groupMemberID,marketValue,isGroupMemeberXIRR,tillDate);
			}
			catch
			{
				throw;
			}
			finally
			{
				XIRRLib = null; 
			}
		}
		#endregion

		#region SetAppDBName Function
		/// <summary>
		/// sets the app db name for the current class
		/// </summary>
		/// <param name="newAppDBName">string value of the application DB name</param>
		public void SetAppDBName(string newAppDBName)
		{
			try
			{
				//if it is empty string or null then initialize to the db name
				//that is set in datalib.DBInUse
				if(newAppDBName == null || newAppDBName == "")
				{
					appDBName = "";
				}
				else
				{
					appDBName = newAppDBName;
				}
			}
			catch
			{
				throw;
			}
		}
		#endregion

		#region GetCashOutTillDate Function
		/// <summary>
		/// This function is for generating cashoutwith drawal agents for 
		/// vmpro policies
		/// </summary>
		public DataTable GetCashOutTillDate(long poliKey, bool isVMProPolicy, DateTime tillDate)
		{
			DateTime loopDate;
			DataTable premDueTable = null;
			DataTable ret_ProDuTable = null;
			try
			{
				// The first path generates due dates here from the commencement date; the other
				// path reads stored due dates from UXPoliPremSche. Both return DueDate, PaymMode
				// and InstPrem columns.
				if (isVMProPolicy)
				{

					ret_ProDuTable = new DataTable();
					ret_ProDuTable.Columns.Add("DueDate", typeof(DateTime));
					ret_ProDuTable.Columns.Add("PaymMode", typeof(string));
					ret_ProDuTable.Columns.Add("InstPrem", typeof(double));

					premDueTable = dataLibrary.GetDataTable
						("SELECT P.CommDate AS ComDate, P.PaymMode AS Payment, PS.InstPrem AS Premium " +
						"FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + 
						".UXPolicy AS P " +
						"INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + 
						".UXPoliPremSche AS PS ON P.PoliKey=PS.PoliKey " +
						"WHERE P.PoliKey = " + poliKey);

					// Only the first row of the policy and schedule join is used, so commencement
					// date, payment mode and premium all come from one schedule row. A policy
					// key with no matching row makes Rows[0] throw.
					loopDate = System.Convert.ToDateTime(premDueTable.Rows[0]["ComDate"]);

					// Emits one row per due date up to and including tillDate, then steps by
					// payment mode. For a quarterly policy starting on the 10th, with tillDate
					// eight months later, rows fall at months 0, 3 and 6. Mode "O", and any
					// unknown mode, jumps past tillDate and so yields one row. A commencement date
					// after tillDate yields none.
					while (loopDate <= tillDate)
					{
						ret_ProDuTable.Rows.Add(new object[] {loopDate,premDueTable.Rows[0]["Payment"],premDueTable.Rows[0]["Premium"]});

						switch(System.Convert.ToString(premDueTable.Rows[0]["Payment"]))
						{
							case "Y":
								loopDate = loopDate.AddYears(1);
								break;
							
							case "H":
								loopDate = loopDate.AddMonths(6);
								break;
							
							case "Q":
								loopDate = loopDate.AddMonths(3);
								break;

							case "M":
								// Each step adds to the previous loopDate, so a day clamped by
								// AddMonths stays clamped. A start on the 31st gives the 31st,
								// then the last day of the next month (for example the 28th), and
								// that smaller day from then on.
								loopDate = loopDate.AddMonths(1);
								break;

							case "O":
								loopDate = tillDate.AddDays(1);
								break;

							default:
								loopDate = tillDate.AddDays(1);
								break;
						}
					}
				}
				else
				{
					// Returns stored schedule rows with DueDate on or before tillDate, with the
					// date embedded as dd/MMM/yyyy text.
					ret_ProDuTable = dataLibrary.GetDataTable("SELECT DueDate, " + 
						"PaymMode, InstPrem FROM " 
						+ DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + 
						".UXPoliPremSche " +
						"WHERE PoliKey = " + poliKey 
						+ " AND DueDate <= '" +	tillDate.ToString("dd/MMM/yyyy") + "'");
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				premDueTable = null;
			}

			return ret_ProDuTable;
		}
		#endregion

		/// <summary>
		/// Writes the text into TempEmaiUplo on the UCScheConf rows with the given ScheID, with
		/// quotes doubled. Returns true when the statement completes; any exception reaches the
		/// caller.
		/// </summary>
		public bool SaveTempScheduleConfig(string tempScheduleConfig, int scheduleId)
		{
			try
			{
				dataLibrary.ExecuteNonQuery(CommandType.Text, "UPDATE " + DBSettings.AppDBName(dataLibrary.DBInUse) + 
					"." + DBSettings.DBObjectOwner + ".UCScheConf SET TempEmaiUplo = '" + 
					EscapeSqlValue(tempScheduleConfig) + "' WHERE ScheID = " + scheduleId);
			
				return true;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Inverts the flag and appends it to the command text, where a bool renders as True or
		/// False, so showCustomerLogin false sends "EXECUTE spHideCustomerLogin True". The
		/// procedure name is not qualified with a database, so it resolves in the connection's
		/// current database.
		/// </summary>
		public void ShowHideCustomerLoginMenu(bool showCustomerLogin)
		{
			bool hideCustomerLogin 	= !showCustomerLogin;
			try
			{
				dataLibrary.ExecuteNonQuery(CommandType.Text, "EXECUTE spHideCustomerLogin " + hideCustomerLogin);
			}
			catch
			{
				throw;
			}
		}

		#region CalDueDate Function
		/// <summary>
		/// Due date of installment noOfPremiumPaid, counted from dueDate. Index 0 returns dueDate;
		/// modes M, Q, H and Y add 1, 3, 6 and 12 months per installment, so Y with index 2 adds 24
		/// months. Mode S, and any other mode, returns the initial value, today's date.
		/// </summary>
		private DateTime CalDueDate(DateTime dueDate, int noOfPremiumPaid, string paymMode)
		{
			DateTime retDate = DateTime.Today;

			try
			{
				if (noOfPremiumPaid == 0)
				{
					retDate = dueDate;
					return retDate;
				}
				switch(paymMode)
				{
					case "M":
						retDate = dueDate.AddMonths(noOfPremiumPaid);
						break;

					case "Q":
						retDate = dueDate.AddMonths(3 * noOfPremiumPaid);
						break;
					
					case "H":
						retDate = dueDate.AddMonths(6 * noOfPremiumPaid);
						break;

					case "Y":
						retDate = dueDate.AddMonths(12 * noOfPremiumPaid);
						break;

					case "S":
						break;
				}
				return retDate;
			}
			catch (Bralerio.AppServices.Exception.Exception vmex)
			{
				throw vmex;
			}
			catch (System.Exception ex1)
			{
				throw new Bralerio.AppServices.Exception.Exception(" SYSTEM EXCEPTION Occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.CalDueDate() " + ex1.Message, ex1);
			}
		}
		#endregion

		/// <summary>
		/// Doubles every single quote so a value fits inside a quoted SQL literal: ab'c becomes
		/// ab''c. Null stays null, which concatenates as an empty string.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public DataTable GetAgencyData()
		{
			return null;
		}
		
		/// <summary>
		/// This method will brings the themeName and themeCode
		/// </summary>
		public DataSet GetTheme()
		{
			string sqlQuery = "";
			DataSet themes = null;
			try
			{
				sqlQuery = "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spThemeGet " ;

				themes = dataLibrary.ExecuteDataset(CommandType.Text, sqlQuery);
				// Names the set Themes and its first table UCThemMast so callers can refer to them
				// by those names. A result with no tables makes Tables[0] throw.
				themes.DataSetName = "Themes";
				themes.Tables[0].TableName = "UCThemMast";
			
				return themes;
			}
			catch (System.Data.SqlClient.SqlException)
			{
				throw ;
			}
			catch 
			{
				throw ;
			}
		}
		
		/// <summary>
		/// GetInitialHowToAddress 
		/// </summary>
		public DataRow GetCustomerAddressing(int membID)
		{
			DataTable grouDetaTable=null;
			string strSelectCommand=null;
			
			try
			{
					// IntiHowToAddr is built in the query. Without HowToAddr it is Salutation, a
					// space and ShorName, or ShorName alone when Salutation is null. With
					// HowToAddr it is HowToAddr, a space, then Salutation and a space when
					// present, then ShorName. HowToAddr "Dear", Salutation "Dr" and ShorName X
					// give "Dear Dr X".
					strSelectCommand=	" SELECT MembID, GrouID, IIF(ISNULL(HowToAddr), IIF(ISNULL(Salutation), ShorName, Salutation + ' ' + ShorName), HowToAddr + IIF(ISNULL(Salutation), ' ', ' ' + Salutation + ' ') + ShorName) As IntiHowToAddr " +
						                "FROM UCGrouDeta "+
						                "WHERE MembID = " + membID;

				grouDetaTable = dataLibrary.GetDataTable(strSelectCommand);
				// Only the first matching row is returned; the result is null when the table is
				// null or empty.
				if(grouDetaTable != null && grouDetaTable.Rows.Count > 0)
				{
					return grouDetaTable.Rows[0];
				}
				else
				{
					return null;
				}
			}
			catch( System.Data.OleDb.OleDbException)
			{
				throw;
			}
			catch( System.Data.SqlClient.SqlException)
			{
				throw;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Get flash files
		/// </summary>
		/// <param name="miApplTypeID"> application Type ID</param>
		/// <returns>Data Table Material flash</returns>
		public DataTable GetFlashFilesTable(int miApplTypeID)
		{
			return null;
		}
		
		/// <summary>
		/// Import - Update the lastImportDate of Structure with the date current date.
		/// </summary>
		public bool UpdateLastImportDate(int structureID, DateTime lastImportDate)
		{
			string sqlQuery = null;
			try
			{
				// Stores only the date part, formatted dd/MMM/yyyy, so the time of lastImportDate
				// is dropped. Returns true whenever the statement runs without throwing, whatever
				// number of rows it changed.
				sqlQuery =  "Update UXImpoTranStru SET LastImpoDate = '" + lastImportDate.ToString("dd/MMM/yyyy") + 
							"'  Where StruID =" + structureID;

				dataLibrary.ExecuteNonQuery(CommandType.Text, 	sqlQuery);
			}
			catch
			{
				throw ;
			}
			return true;
		}

		#endregion
	}
}
