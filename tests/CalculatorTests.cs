/*
 * Runs Calculator against the database through one DataLib, so its calls and the transaction
 * PolicyCommissionRate begins share the single connection DataLib opens on first use. The tests
 * fix which cash-flow rules, ages, commission rates and service tax rates come back for given
 * products, terms, dates and policy values.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Xunit;

/// <summary>
/// Being in the Database collection keeps xunit from running this class in parallel with the other
/// database test class.
/// </summary>
[Collection("Database")]
public class CalculatorTests
{
    /// <summary>
    /// Kept as a field so PolicyCommissionRate can begin its transaction on the same connection the
    /// calculator's commands use.
    /// </summary>
    private readonly DataLib dataLib = new DataLib(DBSettings.DBSourceKey);
    private readonly Calculator calculator;

    public CalculatorTests()
    {
        calculator = new Calculator(dataLib);
    }

    [Fact]
    public void CashFlowRulesOfTheTermElseOfAnyTerm()
    {
        Assert.Equal(10, calculator.GetProductCashFlowRuleID(1));
        // An unknown product gives 0 rather than throwing.
        Assert.Equal(0, calculator.GetProductCashFlowRuleID(99));
        DataTable termRules = calculator.GetProdCashFlowRules(10, 15, 10);
        Assert.Equal(2, termRules.Rows.Count);
        Assert.Equal(6m, termRules.Rows[1]["Percentage"]);
        // Only the second argument changes from 15 to 20, and two rules of that term give way to
        // the single rule that holds for any term.
        DataTable anyTermRules = calculator.GetProdCashFlowRules(10, 20, 10);
        Assert.Equal(1, anyTermRules.Rows.Count);
        Assert.Equal(2.5m, anyTermRules.Rows[0]["Percentage"]);
    }

    [Fact]
    public void GetAgeTakesTheAlbArgumentForProductZero()
    {
        // The 40th birthday is 2020-01-10; six months on is 2020-07-10, which 2020-09-10 passes
        // and 2020-03-10 does not.
        DateTime dob = new DateTime(1980, 1, 10);
        // Two months after the 40th birthday both rules give 40; eight months after, the age
        // nearest birthday is already 41.
        Assert.Equal(40, calculator.GetAge(0, true, new DateTime(2020, 3, 10), dob));
        Assert.Equal(40, calculator.GetAge(0, false, new DateTime(2020, 3, 10), dob));
        Assert.Equal(40, calculator.GetAge(0, true, new DateTime(2020, 9, 10), dob));
        Assert.Equal(41, calculator.GetAge(0, false, new DateTime(2020, 9, 10), dob));
        // A known product's own rule overrides the argument.
        Assert.Equal(40, calculator.GetAge(1, false, new DateTime(2020, 9, 10), dob));
        // Product 2 gives 41 with ALB true, so its own rule is age nearest birthday, while product
        // 1 keeps 40 with ALB false.
        Assert.Equal(41, calculator.GetAge(2, true, new DateTime(2020, 9, 10), dob));
    }

    [Fact]
    public void CommissionRatesInForceOnTheDate()
    {
        Assert.Equal(2, calculator.GetCommissionRate(1, 1, new DateTime(2020, 6, 1)).Rows.Count);
        // A year earlier only CommID 1 is in force, so the second rate starts between the two
        // dates.
        DataTable rates = calculator.GetCommissionRate(1, 1, new DateTime(2019, 6, 1));
        Assert.Equal(1, rates.Rows.Count);
        Assert.Equal(1, rates.Rows[0]["CommID"]);
    }

    [Fact]
    public void ServiceTaxRateInForceOnTheDate()
    {
        // The third argument compares to six decimal places; 1000 at the 10 and 12.5 percent rates
        // below gives 100 and 125, and before any rate, in 2012, the amount is 0.
        Assert.Equal(100, calculator.CalcServiceTaxAmt(1000, new DateTime(2016, 6, 1)), 6);
        Assert.Equal(125, calculator.CalcServiceTaxAmt(1000, new DateTime(2019, 6, 1)), 6);
        Assert.Equal(0, calculator.CalcServiceTaxAmt(1000, new DateTime(2012, 6, 1)));
        Assert.Equal(10, calculator.GetServiceTaxRate(new DateTime(2016, 6, 1), 1, 1));
        Assert.Equal(12.5, calculator.GetServiceTaxRate(new DateTime(2019, 6, 1), 1, 1));
        Assert.Equal(0, calculator.GetServiceTaxRate(new DateTime(2012, 6, 1), 1, 1));
    }

    [Fact]
    public void PolicyCommissionRateIsTheNewestMatchingRow()
    {
        Assert.Equal(20, PolicyCommissionRate("R", null, null));
        Assert.Equal(2, PolicyCommissionRate("T", null, null));
        // A policy year of 5 leaves no matching row, so the rate is 0.
        Assert.Equal(0, PolicyCommissionRate("R", "PoliYear", 5));
    }

    [Fact]
    public void EachCommissionBoundRejectsARowOutsideIt()
    {
        // Row 2 is rejected, so the older open row 1 gives its rate of 10.
        Assert.Equal(10, PolicyCommissionRate("R", "Term", 5));
        Assert.Equal(10, PolicyCommissionRate("R", "Term", 25));
        Assert.Equal(10, PolicyCommissionRate("R", "PremTerm", 3));
        Assert.Equal(10, PolicyCommissionRate("R", "PremTerm", 12));
        Assert.Equal(10, PolicyCommissionRate("R", "SumAssu", 10000));
        Assert.Equal(10, PolicyCommissionRate("R", "SumAssu", 500000));
        Assert.Equal(10, PolicyCommissionRate("R", "AnnuPrem", 1000));
        Assert.Equal(10, PolicyCommissionRate("R", "AnnuPrem", 50000));
        Assert.Equal(10, PolicyCommissionRate("R", "MembBirtDate", new DateTime(2005, 1, 1)));
        Assert.Equal(10, PolicyCommissionRate("R", "MembBirtDate", new DateTime(1960, 1, 1)));
        // Payment mode M is outside row 2 while Q, like the base H, matches it.
        Assert.Equal(10, PolicyCommissionRate("R", "PaymMode", "M"));
        Assert.Equal(20, PolicyCommissionRate("R", "PaymMode", "Q"));
    }

    /// <summary>
    /// Commission rate of a policy that matches CommID 2, with one column changed, worked out
    /// inside a transaction begun on the DataLib's connection.
    /// </summary>
    private double PolicyCommissionRate(string tranType, string column, object value)
    {
        DataTable policy = new DataTable();
        foreach (string name in "ProdID InsuID CommDate MembBirtDate PoliYear Term PremTerm SumAssu AnnuPrem PaymMode".Split(' '))
        {
            // A column added by name alone holds strings, so each value is kept as its text.
            policy.Columns.Add(name);
        }
        DataRow row = policy.Rows.Add(1, 1, new DateTime(2020, 6, 1), new DateTime(1980, 1, 1), 1, 15, 10, 100000, 10000, "H");
        if (column != null)
        {
            row[column] = value;
        }
        // Disposing the transaction without a commit rolls it back, so each call leaves the
        // database as it found it.
        using (IDbTransaction transaction = dataLib.GetConnection().BeginTransaction())
        {
            return calculator.GetCommissionRate(row, tranType, transaction);
        }
    }
}
