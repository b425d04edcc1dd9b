using System;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Xunit;

[Collection("Database")]
public class CalculatorTests
{
    private readonly Calculator calculator = new Calculator(new DataLib(DBSettings.DBSourceKey));

    [Fact]
    public void GetAgeTakesTheAlbArgumentForProductZero()
    {
        DateTime dob = new DateTime(1980, 1, 10);
        // Two months after the 40th birthday both rules give 40; eight months after, the age
        // nearest birthday is already 41.
        Assert.Equal(40, calculator.GetAge(0, true, new DateTime(2020, 3, 10), dob));
        Assert.Equal(40, calculator.GetAge(0, false, new DateTime(2020, 3, 10), dob));
        Assert.Equal(40, calculator.GetAge(0, true, new DateTime(2020, 9, 10), dob));
        Assert.Equal(41, calculator.GetAge(0, false, new DateTime(2020, 9, 10), dob));
    }
}
