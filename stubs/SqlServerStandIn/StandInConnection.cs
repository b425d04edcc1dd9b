// Stand-in for SQL Server, which cannot be had here: a connection that wraps an Npgsql
// connection to the local PostgreSQL database.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>
    /// Connection of the SQL Server stand-in. Its commands and transactions report this
    /// connection, so every command made from them goes through the stand-in too.
    /// </summary>
    public class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database
        {
            get { return Inner.Database; }
        }

        public override string DataSource
        {
            get { return Inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return Inner.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            Inner.Open();
        }

        public override void Close()
        {
            Inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
