// Stand-in for SQL Server, which cannot be had here: a transaction that wraps an Npgsql
// transaction and reports the stand-in's own connection.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>
    /// Transaction of the SQL Server stand-in.
    /// </summary>
    public class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        private readonly NpgsqlTransaction inner;

        internal StandInTransaction(StandInConnection connection, NpgsqlTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return inner.IsolationLevel; }
        }

        public override void Commit()
        {
            inner.Commit();
        }

        public override void Rollback()
        {
            inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
