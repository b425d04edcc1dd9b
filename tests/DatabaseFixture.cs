using System;
using System.Data;
using System.IO;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

/// <summary>
/// Loads tests/data.sql through DataLib once, before the tests of the Database collection run.
/// </summary>
public class DatabaseFixture
{
    public DatabaseFixture()
    {
        Load();
    }

    /// <summary>
    /// Loads the rows afresh; a test that empties a table calls it when it is done.
    /// </summary>
    public static void Load()
    {
        new DataLib(DBSettings.DBSourceKey).ExecuteNonQuery(CommandType.Text,
            File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql")));
    }
}
