/*
 * Checks ULIPCalculator's charge tables and product settings against the fixture data, using 1
 * June 2021 as the effective date for most charge queries. The last test works through the fund
 * management charge for a premium that is split across funds.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Xunit;

[Collection("Database")]
public class ULIPCalculatorTests
{
    private readonly ULIPCalculator calculator = new ULIPCalculator(new DataLib(DBSettings.DBSourceKey));
    private readonly DateTime june2021 = new DateTime(2021, 6, 1);

    [Fact]
    public void ChargeTablesOfAProduct()
    {
        Assert.Equal(2, calculator.GetPolicyAdminCharges(3).Rows.Count);
        // With date, "R", premium and sum fixed, mode Q gives a charge of 60 and mode Y gives no
        // row.
        Assert.Equal(60m, calculator.GetPolicyAdminCharges(3, june2021, "R", "Q", 5000, 100000).Rows[0]["Charges"]);
        Assert.Equal(0, calculator.GetPolicyAdminCharges(3, june2021, "R", "Y", 5000, 100000).Rows.Count);
        Assert.Equal(2, calculator.GetPremAllocCharges(3).Rows.Count);
        DataTable allocation = calculator.GetPremAllocCharges(3, june2021);
        Assert.Equal(1, allocation.Rows.Count);
        Assert.Equal(4m, allocation.Rows[0]["Charges"]);
        Assert.Equal(1.5m, calculator.GetFundManageCharges(3, 1, june2021).Rows[0]["Charges"]);
        // A 2019 date comes before any fund management charge for fund 1, so no row is returned.
        Assert.Equal(0, calculator.GetFundManageCharges(3, 1, new DateTime(2019, 6, 1)).Rows.Count);
        Assert.Equal(1.2m, calculator.GetMortalityCharges(3, "Q", 15, 10).Rows[0]["Rate"]);
        Assert.Equal(2m, calculator.GetMortalityCharges(3, "Y", 15, 10).Rows[0]["Rate"]);
        Assert.Equal("Switch", calculator.GetMesceCharges(3, june2021).Rows[0]["CharDesc"]);
    }

    [Fact]
    public void UlipProductSettings()
    {
        Assert.Equal("R", calculator.GetMortalityChargePara(3));
        // A product that is not on file gives an empty string, not null.
        Assert.Equal("", calculator.GetMortalityChargePara(99));
        DataTable rules = calculator.GetUlipCalcRule(1);
        Assert.Equal("Allocation", rules.Rows[0]["CalcRule"]);
        Assert.Equal("Mortality", rules.Rows[1]["CalcRule"]);
        Assert.Equal("Default", calculator.GetUlipCalcRule(2).Rows[0]["CalcRule"]);
        Assert.Equal(12.5m, calculator.GetFundPerformance(1, 12));
        Assert.Equal(10, calculator.GetProdCashFlowID(1));
        Assert.Equal(0, calculator.GetProdCashFlowID(2));
    }

    [Fact]
    public void FundManagementChargeOfAPremium()
    {
        DataTable funds = new DataTable();
        funds.Columns.Add("LookUpID");
        funds.Columns.Add("Premium");
        funds.Columns.Add("Allocation");
        funds.Rows.Add(1, 1000, 60);
        funds.Rows.Add(2, 1000, 40);
        // Fund 1 takes 60% and fund 2 takes 40% of the 1000 premium, and the blended charge is
        // compared to 1.3 within six decimal places.
        Assert.Equal(1.3, calculator.GetFundManageCharges(3, funds.DefaultView, 1000, june2021), 6);
        // A row without a usable premium takes the whole premium at 100%.
        funds.Rows.RemoveAt(1);
        funds.Rows[0]["Premium"] = DBNull.Value;
        // With only fund 1 left at 100%, the charge equals fund 1's own rate of 1.5 from the table
        // query.
        Assert.Equal(1.5, calculator.GetFundManageCharges(3, funds.DefaultView, 1000, june2021), 6);
    }
}
