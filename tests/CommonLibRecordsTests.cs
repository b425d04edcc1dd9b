/*
 * Checks CommonLib's record lookups and writes against the rows DatabaseFixture loads, with every
 * test in the Database collection sharing that data and running one at a time. Each test builds
 * DataView inputs or reads DataTable results through small helpers, so that each assertion
 * compares one string, key or count. Some tests also query the database directly through the same
 * DataLib to confirm what a CommonLib write stored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MI;
using Xunit;

[Collection("Database")]
public class CommonLibRecordsTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own DataLib and CommonLib
    /// over the same database.
    /// </summary>
    private readonly DataLib dataLib = new DataLib(DBSettings.DBSourceKey);
    private readonly CommonLib commonLib;

    public CommonLibRecordsTests()
    {
        // CommonLib gets the same DataLib that the tests use for direct SQL checks, so both read
        // one database.
        commonLib = new CommonLib(dataLib);
    }

    [Fact]
    public void GroupMembersByGroupsMembersBothOrNeither()
    {
        // Pairs sorts by member and then group, so "1-1 2-1" means members 1 and 2 of group 1. A
        // null filter leaves that side unrestricted, and giving both filters keeps only the rows
        // that match both.
        Assert.Equal("1-1 2-1", Pairs(commonLib.GetGroupMembersTable(Ids("GrouId", 1), null)));
        Assert.Equal("2-1 2-2", Pairs(commonLib.GetGroupMembersTable(null, Ids("LookupId", 2))));
        Assert.Equal("2-1", Pairs(commonLib.GetGroupMembersTable(Ids("GrouId", 1), Ids("LookupId", 2))));
        // An empty DataView of group IDs is expected to give no rows at all, unlike null, which
        // gives every row.
        Assert.Equal("", Pairs(commonLib.GetGroupMembersTable(Ids("GrouId"), null)));
        // CreateTempTable returns the name it was given. The two IDs from the view's column "ID"
        // come back from #TempIds under the column IDFld.
        Assert.Equal("TempIds", commonLib.CreateTempTable(dataLib.GetConnection(), "TempIds", Ids("ID", 4, 5).Table, "ID"));
        Assert.Equal(2, dataLib.GetDataTable("SELECT IDFld FROM #TempIds").Rows.Count);
    }

    [Fact]
    public void InsurersTheUserMaySee()
    {
        DataTable insurers = commonLib.GetFilteredInsurer(7);
        Assert.Equal(1, insurers.Rows.Count);
        Assert.Equal("Beta Life", insurers.Rows[0]["InsuName"]);
    }

    [Fact]
    public void CurrentAndMinimumDatabaseVersions()
    {
        // The current version row is expected to hold exactly three values, in the order 1, 2, 0.
        Assert.Equal(new object[] { 1, 2, 0 }, commonLib.GetCurrentDBVersion().Rows[0].ItemArray);
        Assert.Equal(2, commonLib.GetMinDBVersion(2, 0, 1).Rows[0]["DBMinorVer"]);
        Assert.Equal(0, commonLib.GetMinDBVersion(3, 0, 0).Rows.Count);
    }

    [Fact]
    public void SavedSchemeDataIsFoundByInfoAndID()
    {
        // The name holds an apostrophe, so both the save and the lookup must carry it without
        // breaking the SQL text.
        commonLib.SaveSchemeData("O'Neil scheme", "other", LicenseType.Licensed);
        DataRow byInfo = commonLib.GetSchemeData("O'Neil scheme");
        // LicenseType.Licensed is read back as the short 1, so the column stores the enum's
        // number.
        Assert.Equal((short)1, byInfo["LicenseType"]);
        // The ID found by name fetches the same row by ID, which ties both overloads to one
        // record. An unknown name gives null rather than throwing.
        Assert.Equal("other", commonLib.GetSchemeData(Convert.ToInt32(byInfo["SchemeID"]))["OtherInfo"]);
        Assert.Null(commonLib.GetSchemeData("none"));
    }

    [Fact]
    public void GroupHeadAndName()
    {
        // Groups that are not on file give 0 for the head member and an empty string for the name,
        // not null.
        Assert.Equal(2, commonLib.GetHeadMembId("G1"));
        Assert.Equal(0, commonLib.GetHeadMembId("G9"));
        Assert.Equal("O'Neil family", commonLib.GetGroupName("G2"));
        Assert.Equal("", commonLib.GetGroupName("G9"));
        // Its given SQL is Access syntax, which SQL Server refuses.
        Assert.Throws<SqlException>(() => commonLib.GetCustomerAddressing(1));
    }

    [Fact]
    public void CommissionBillOfAnAgent()
    {
        // The bill number is matched together with the second argument: B1 with 4 gives 11, and B1
        // with 5 gives 0.
        Assert.Equal(11, commonLib.GetCommBillId("B1", 4));
        Assert.Equal(0, commonLib.GetCommBillId("B1", 5));
    }

    [Fact]
    public void PremiumDepositsUpdatedAndLastDueDate()
    {
        Assert.Equal(new[] { false, false, true, true }, new[] { 20, 21, 22, 23 }.Select(commonLib.IsPremDepoOrRecordUpdated));
        // Policies with no last due date give DBNull.Value rather than a DateTime, so a caller has
        // to check before casting.
        Assert.Equal(DBNull.Value, commonLib.GetPolicyLastPremDepoDueDate(20));
        Assert.Equal(DBNull.Value, commonLib.GetPolicyLastPremDepoDueDate(21));
        Assert.Equal(new DateTime(2020, 5, 1), commonLib.GetPolicyLastPremDepoDueDate(22));
        Assert.Equal(new DateTime(2020, 4, 15), commonLib.GetPolicyLastPremDepoDueDate(23));
    }

    [Fact]
    public void PremiumDepositClashOnALaterInstalment()
    {
        // Policy 23 has deposits 230 due 15-Jan-2020 and 231 due 15-Apr-2020.
        Assert.Equal(230, PremDepoEntry("M", "2019-12-15", 2, null));
        // The expected keys bear out instalments that step by one, three, six and twelve months
        // for M, Q, H and Y. M from 2019-12-15 reaches 15-Jan-2020 (230), and Q from 2019-10-15
        // also reaches 15-Jan-2020 (230). H from 2019-10-15 reaches 15-Apr-2020 (231), and Y from
        // 2019-04-15 reaches 2020-04-15 (231).
        Assert.Equal(230, PremDepoEntry("Q", "2019-10-15", 2, null));
        Assert.Equal(231, PremDepoEntry("H", "2019-10-15", 2, null));
        Assert.Equal(231, PremDepoEntry("Y", "2019-04-15", 2, null));
        // A single yearly instalment covers only 2019-04-15, so nothing clashes.
        Assert.Equal(0, PremDepoEntry("Y", "2019-04-15", 1, null));
        // The only instalment falls on deposit 231's date, yet passing 231 as the premium's own
        // deposit key is expected to keep that deposit from counting as a clash.
        Assert.Equal(0, PremDepoEntry("Q", "2020-04-15", 1, 231));
    }

    [Fact]
    public void ReportScheduleIntimationAndTemporaryConfig()
    {
        Assert.True(commonLib.IsReportScheduleIntimation(10));
        Assert.False(commonLib.IsReportScheduleIntimation(11));
        // The text holds an apostrophe and angle brackets and must read back exactly, from the row
        // with ScheConfID 11.
        Assert.True(commonLib.SaveTempScheduleConfig("it's <config>", 2));
        Assert.Equal("it's <config>", dataLib.ExecuteScalar(CommandType.Text, "SELECT TempEmaiUplo FROM UCScheConf WHERE ScheConfID = 11"));
    }

    [Fact]
    public void XirrTransactionsOfAPolicyMemberOrGroup()
    {
        DateTime tillDate = new DateTime(2020, 3, 31);
        // A till date cuts policy 1's two transactions to one. The XIRRType overloads are expected
        // to return the outflow as a negative amount of -500.
        Assert.Equal(2, commonLib.GetXIRR(1, 1, 1, 0, false).Rows.Count);
        Assert.Equal(1, commonLib.GetXIRR(1, 1, 1, 0, false, tillDate).Rows.Count);
        Assert.Equal(-500m, commonLib.GetXIRR(3, 0, XIRRType.MemberXIRR, false).Rows[0]["Amount"]);
        Assert.Equal(-500m, commonLib.GetXIRR(2, 0, XIRRType.GroupXIRR, false, tillDate).Rows[0]["Amount"]);
        // The name set here stays on the CommonLib instance and feeds GetXIRR's query, so an
        // unknown database makes it throw. Setting "" restores the working lookup for the calls
        // that follow.
        commonLib.SetAppDBName("NoSuchDB");
        Assert.Throws<SqlException>(() => commonLib.GetXIRR(1, 1, 1, 0, false));
        commonLib.SetAppDBName("");
        Assert.Equal(2, commonLib.GetXIRR(1, 1, 1, 0, false).Rows.Count);
    }

    [Fact]
    public void CashOutScheduleStoredForOtherPolicies()
    {
        DataTable schedule = commonLib.GetCashOutTillDate(2, false, new DateTime(2020, 12, 31));
        Assert.Equal(1, schedule.Rows.Count);
        Assert.Equal(5000m, schedule.Rows[0]["InstPrem"]);
    }

    [Fact]
    public void CashOutScheduleGeneratedForQuarterlyAndYearlyPolicies()
    {
        // A quarterly policy gives four dates within 2020. For the yearly policy, 2022-03-01 falls
        // after the till date of 2021-06-30 and is left out.
        Assert.Equal("2020-01-15 2020-04-15 2020-07-15 2020-10-15", DueDates(commonLib.GetCashOutTillDate(5, true, new DateTime(2020, 12, 31))));
        Assert.Equal("2019-03-01 2020-03-01 2021-03-01", DueDates(commonLib.GetCashOutTillDate(6, true, new DateTime(2021, 6, 30))));
    }

    [Fact]
    public void LastImportDateIsUpdated()
    {
        // The 10:30 time is dropped, so the column is expected to hold the date alone.
        Assert.True(commonLib.UpdateLastImportDate(1, new DateTime(2020, 6, 15, 10, 30, 0)));
        Assert.Equal(new DateTime(2020, 6, 15), dataLib.ExecuteScalar(CommandType.Text, "SELECT LastImpoDate FROM UXImpoTranStru WHERE StruID = 1"));
    }

    /// <summary>
    /// Columns.Add with only a name makes a string column, so the IDs go in as text. Passing no IDs
    /// gives an empty view, which CommonLib treats differently from null.
    /// </summary>
    private static DataView Ids(string column, params int[] ids)
    {
        DataTable table = new DataTable();
        table.Columns.Add(column);
        foreach (int id in ids)
        {
            table.Rows.Add(id);
        }
        return table.DefaultView;
    }

    private static string Pairs(DataTable members)
    {
        // An empty filter with the sort "MembID, GrouId" returns all rows in that order, so the
        // result does not depend on the order of the query.
        return string.Join(" ", members.Select("", "MembID, GrouId").Select(r => r["MembID"] + "-" + r["GrouId"]));
    }

    private static string DueDates(DataTable schedule)
    {
        return string.Join(" ", schedule.Rows.Cast<DataRow>().Select(r => ((DateTime)r["DueDate"]).ToString("yyyy-MM-dd")));
    }

    /// <summary>
    /// Key of policy 23's deposit that clashes with one of the premium's instalments.
    /// </summary>
    private int PremDepoEntry(string paymMode, string dueFrom, int numbOfPrem, object premDepoKey)
    {
        // Every column is a string column, so numbers and dates reach IsPremDepoEntryExist as
        // text.
        DataTable premium = new DataTable();
        foreach (string name in "PoliKey TranType PaymMode DueFrom NumbOfPrem PremDepoKey".Split(' '))
        {
            premium.Columns.Add(name);
        }
        // The policy key 23 and the type "P" are fixed. A null deposit key is stored as DBNull,
        // not as a missing value.
        return commonLib.IsPremDepoEntryExist(premium.Rows.Add(23, "P", paymMode, dueFrom, numbOfPrem, premDepoKey ?? DBNull.Value));
    }
}
