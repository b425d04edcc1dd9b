/*
 * Checks against the database that scheme details saved under a type are read back by that type. A
 * later save for the same type is what the read returns, and a type never saved reads as null.
 */
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Xunit;

[Collection("Database")]
public class AddonLicenseTypeDALTests
{
    private readonly AddonLicenseTypeDAL dal = new AddonLicenseTypeDAL(new DataLib(DBSettings.DBSourceKey));

    [Fact]
    public void SavedSchemeDetailsAreReadBackByType()
    {
        Assert.True(dal.SaveAddonLicenseInfo("Gold", "first", "2020-01-01"));
        Assert.True(dal.SaveAddonLicenseInfo("Gold", "second", "2020-02-01"));
        // The apostrophe checks that a type holding a quote is saved and found again unchanged.
        Assert.True(dal.SaveAddonLicenseInfo("O'Neil", "quoted", "2020-03-01"));

        Assert.Equal("second", dal.GetAddonLicenseInfo("Gold")["ExtraInfo"]);
        Assert.Equal("2020-02-01", dal.GetAddonLicenseInfo("Gold")["NAVUpto"]);
        Assert.Equal("quoted", dal.GetAddonLicenseInfo("O'Neil")["ExtraInfo"]);
        Assert.Null(dal.GetAddonLicenseInfo("Unknown"));
    }
}
