using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

/// <summary>
/// Saves the add-on scheme details given on the command line, reads them back and prints the row.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: Example.exe <scheme type> <details> <NAV up to>");
            return 1;
        }
        AddonLicenseTypeDAL addonLicenseType = new AddonLicenseTypeDAL(new DataLib(DBSettings.DBSourceKey));
        addonLicenseType.SaveAddonLicenseInfo(args[0], args[1], args[2]);
        DataRow row = addonLicenseType.GetAddonLicenseInfo(args[0]);
        foreach (DataColumn column in row.Table.Columns)
        {
            Console.WriteLine(column.ColumnName + ": " + row[column]);
        }
        return 0;
    }
}
