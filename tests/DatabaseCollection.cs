using Xunit;

/// <summary>
/// The tests that read the database: they share the loaded data and run one at a time.
/// </summary>
[CollectionDefinition("Database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
{
}
