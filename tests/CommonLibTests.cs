/*
 * Checks CommonLib's settings, NAV, product, ticker and policy queries against the shared fixture
 * data, with a fresh DataLib and CommonLib for each test. Tests that empty tables or add rows call
 * DatabaseFixture.Load in a finally block, so later tests in the collection see the original rows
 * again even when an assertion fails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Xunit;

[Collection("Database")]
public class CommonLibTests
{
    private readonly DataLib dataLib = new DataLib(DBSettings.DBSourceKey);
    private readonly CommonLib commonLib;

    public CommonLibTests()
    {
        commonLib = new CommonLib(dataLib);
    }

    [Fact]
    public void CommissionRateCheckEndsInTheWrappedSqlException()
    {
        // The row carries only ProdID and wefDate. CommonLib is expected to wrap the failing
        // SqlException in its own exception, whose message names the method and whose
        // InnerException keeps the SqlException.
        DataTable master = new DataTable();
        master.Columns.Add("ProdID");
        master.Columns.Add("wefDate");
        DataRow row = master.Rows.Add(1, new DateTime(2020, 1, 1));
        var ex = Assert.Throws<Bralerio.AppServices.Exception.Exception>(() => commonLib.IsCommissionRateExist(row));
        Assert.StartsWith("SQL EXCEPTION occured in Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.CommonLib.IsCommissionRateExist()", ex.Message);
        Assert.IsType<SqlException>(ex.InnerException);
    }

    [Fact]
    public void NavTickerOfTheUsersFunds()
    {
        // User 7's ticker lists one fund while the data query returns two rows, and user 8 gets no
        // ticker rows.
        DataTable ticker = commonLib.GetNAVTicker(7);
        Assert.Equal(1, ticker.Rows.Count);
        Assert.Equal("Equity", ticker.Rows[0]["FundName"]);
        Assert.Equal(2, commonLib.GetNAVTickerData(7).Rows.Count);
        Assert.Equal(0, commonLib.GetNAVTicker(8).Rows.Count);
    }

    [Fact]
    public void LetterHeadServerHostAndThemes()
    {
        Assert.Equal("Acme Insurance Brokers", commonLib.GetLetterHead().Rows[0]["CompName"]);
        // The first column holds the host as IP text, which is expected to be a loopback address.
        Assert.True(IPAddress.IsLoopback(IPAddress.Parse((string)commonLib.GetServerHostName().Rows[0][0])));
        DataSet themes = commonLib.GetTheme();
        Assert.Equal("UCThemMast", themes.Tables[0].TableName);
        // This reads the second row, so the test depends on the themes coming back in a fixed
        // order.
        Assert.Equal("Green", themes.Tables[0].Rows[1]["ThemName"]);
    }

    [Fact]
    public void PoliciesOnFile()
    {
        // Policy numbers are looked up per insurer: P1 under insurer 1 gives key 1, and under
        // insurer 2 gives 0.
        Assert.Equal(1, commonLib.GetPolicyKey(1, "P1"));
        Assert.Equal(0, commonLib.GetPolicyKey(2, "P1"));
        Assert.True(commonLib.IsPoliExistForInsu(1));
        Assert.False(commonLib.IsPoliExistForInsu(5));
        Assert.True(commonLib.IsPoliExistForInsu("P2", 1));
        Assert.False(commonLib.IsPoliExistForInsu("P3", 1));
        Assert.False(commonLib.IsDemoOverFlow());
        try
        {
            // Adds policy keys 100 to 120 so that the count crosses the demo limit. The finally
            // reload removes them before other tests run.
            dataLib.ExecuteNonQuery(CommandType.Text, "INSERT INTO UXPolicy (PoliKey) SELECT generate_series(100, 120)");
            Assert.True(commonLib.IsDemoOverFlow());
        }
        finally
        {
            DatabaseFixture.Load();
        }
    }

    [Fact]
    public void ApplicationSettings()
    {
        Assert.Equal(7, commonLib.GetBackupNoOfDays());
        Assert.Equal("/var/backups/vmgold", commonLib.GetBackupPath());
        Assert.Equal(1, commonLib.TakeDataBackup());
        // The stored setting is expected to be the opposite of the argument, written as lowercase
        // text.
        commonLib.ShowHideCustomerLoginMenu(false);
        Assert.Equal("true", dataLib.ExecuteScalar(CommandType.Text, "SELECT SettValu FROM UCApplSett WHERE SettID = 17"));
        commonLib.ShowHideCustomerLoginMenu(true);
        Assert.Equal("false", dataLib.ExecuteScalar(CommandType.Text, "SELECT SettValu FROM UCApplSett WHERE SettID = 17"));
        dataLib.ExecuteNonQuery(CommandType.Text, "DELETE FROM UCApplSett WHERE SettID = 13");
        // With setting 13 deleted, the number of backup days falls back to 1.
        Assert.Equal(1, commonLib.GetBackupNoOfDays());
    }

    [Fact]
    public void ProductJointLifeAndCategory()
    {
        Assert.True(commonLib.IsJointLifeAvailable(1));
        Assert.False(commonLib.IsJointLifeAvailable(2));
        // A product that is not on file gives false rather than an error.
        Assert.False(commonLib.IsJointLifeAvailable(99));
        Assert.Equal("Endowment", commonLib.GetProductCategory(1).Rows[0]["ProdGrouName"]);
    }

    [Fact]
    public void NavOnOrBeforeADateAndLastNavDates()
    {
        // 18:00 on 29 June still finds the NAV of 25 and a later date finds 25.5, while a date
        // before any NAV gives 0.
        Assert.Equal(25, commonLib.GetNAV(1, new DateTime(2020, 6, 29, 18, 0, 0), 0));
        Assert.Equal(25.5, commonLib.GetNAV(1, new DateTime(2020, 7, 5), 0));
        Assert.Equal(0, commonLib.GetNAV(1, new DateTime(2020, 1, 1), 0));
        Assert.Equal(new DateTime(2020, 7, 1), commonLib.GetLastNAVDate());
        Assert.Equal(new DateTime(2020, 6, 30), commonLib.GetLastUpdatedNAVDate());
        try
        {
            dataLib.ExecuteNonQuery(CommandType.Text, "DELETE FROM UXFundNAV; DELETE FROM UXFundRetu");
            // With no NAV rows left, both dates fall back to 1 January 1900 rather than null.
            Assert.Equal(new DateTime(1900, 1, 1), commonLib.GetLastNAVDate());
            Assert.Equal(new DateTime(1900, 1, 1), commonLib.GetLastUpdatedNAVDate());
        }
        finally
        {
            DatabaseFixture.Load();
        }
    }

    [Fact]
    public void UnregisteredMachineHasNoCompanyName()
    {
        Assert.Equal("", commonLib.GetCompanyName());
    }
}
