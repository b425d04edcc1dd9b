// Stand-in for SQL Server, which cannot be had here: the ADO.NET provider factory that the
// application config registers under the invariant name SqlServerStandIn. Its connections pass
// the DAL's T-SQL, turned into PostgreSQL, to a local PostgreSQL database through Npgsql.
using System.Data.Common;

namespace SqlServerStandIn
{
    /// <summary>
    /// Provider factory of the SQL Server stand-in.
    /// </summary>
    public sealed class StandInFactory : DbProviderFactory
    {
        /// <summary>
        /// The instance that DbProviderFactories hands out.
        /// </summary>
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }
    }
}
