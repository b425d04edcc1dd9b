// Stand-in for SQL Server, which cannot be had here: a command that turns the T-SQL forms the
// DAL sends into PostgreSQL, runs them on the local PostgreSQL database through Npgsql, and
// hands back what PostgreSQL returned. It makes up no answer.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>
    /// Command of the SQL Server stand-in. A procedure call runs as SELECT * FROM name(args);
    /// a # table becomes a quoted temporary table; a procedure that returns cursors gives one
    /// result set per cursor; a PostgreSQL error is thrown as a SqlException.
    /// </summary>
    public class StandInCommand : DbCommand
    {
        // EXECUTE name args, or a text that starts with a dotted name followed by its arguments.
        private static readonly Regex ProcedureCall = new Regex(
            @"^\s*(?:EXEC(?:UTE)?\s+(?<name>[\w.]+)|(?<name>\w+(?:\.\w+)+))(?<args>(?:\s.*)?)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex CreateTempTable = new Regex(@"CREATE\s+TABLE\s+#", RegexOptions.IgnoreCase);
        // A # name outside string literals; literals match first and stay as they are.
        private static readonly Regex TempTableName = new Regex(@"'(?:[^']|'')*'|#\w+");

        // Keeps the SqlParameter objects the DAL adds, as SQL Server's own command would.
        private readonly SqlCommand parameterHolder = new SqlCommand();
        private StandInConnection connection;
        private DbTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (StandInConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameterHolder.Parameters; }
        }

        public override int ExecuteNonQuery()
        {
            int recordsAffected;
            Execute(out recordsAffected);
            return recordsAffected;
        }

        public override object ExecuteScalar()
        {
            int recordsAffected;
            DataTable first = Execute(out recordsAffected)[0];
            return first.Rows.Count > 0 && first.Columns.Count > 0 ? first.Rows[0][0] : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            int recordsAffected;
            return new DataTableReader(Execute(out recordsAffected));
        }

        public override void Cancel()
        {
            throw new NotSupportedException();
        }

        public override void Prepare()
        {
            throw new NotSupportedException();
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// Runs the command on PostgreSQL and returns its result sets. Output parameters take
        /// the values of the first result's columns of their names.
        /// </summary>
        private DataTable[] Execute(out int recordsAffected)
        {
            List<SqlParameter> inputs = parameterHolder.Parameters.Cast<SqlParameter>()
                .Where(p => p.Direction == ParameterDirection.Input).ToList();
            string text = CommandType == CommandType.StoredProcedure ? "EXECUTE " + CommandText : CommandText;
            Match call = ProcedureCall.Match(text);
            if (call.Success)
            {
                string args = call.Groups["args"].Value.Trim();
                if (args.Length == 0)
                {
                    args = string.Join(", ", inputs.Select(p => p.ParameterName));
                }
                text = "SELECT * FROM " + call.Groups["name"].Value + "(" + args + ")";
            }
            text = CreateTempTable.Replace(text, "CREATE TEMP TABLE #");
            text = TempTableName.Replace(text, m => m.Value.StartsWith("#") ? "\"" + m.Value + "\"" : m.Value);

            NpgsqlTransaction own = call.Success && transaction == null ? connection.Inner.BeginTransaction() : null;
            try
            {
                List<DataTable> results = new List<DataTable>();
                List<string> cursors = new List<string>();
                using (NpgsqlCommand command = new NpgsqlCommand(text, connection.Inner))
                {
                    foreach (SqlParameter parameter in inputs)
                    {
                        // A value PostgreSQL cannot take as it is (an enum) goes in as its number.
                        object value = parameter.Value is Enum ? Convert.ToInt32(parameter.Value) : parameter.Value;
                        command.Parameters.Add(new NpgsqlParameter(parameter.ParameterName, value));
                    }
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount == 1 && reader.GetDataTypeName(0) == "refcursor")
                            {
                                while (reader.Read())
                                {
                                    cursors.Add(reader.GetString(0));
                                }
                            }
                            else
                            {
                                results.Add(Load(reader));
                            }
                        }
                        while (reader.NextResult());
                        recordsAffected = reader.RecordsAffected;
                    }
                }
                foreach (string cursor in cursors)
                {
                    using (NpgsqlCommand fetch = new NpgsqlCommand("FETCH ALL IN \"" + cursor.Replace("\"", "\"\"") + "\"", connection.Inner))
                    using (NpgsqlDataReader reader = fetch.ExecuteReader())
                    {
                        results.Add(Load(reader));
                    }
                }
                if (own != null)
                {
                    own.Commit();
                }
                foreach (SqlParameter parameter in parameterHolder.Parameters)
                {
                    if (parameter.Direction == ParameterDirection.Output)
                    {
                        parameter.Value = results[0].Rows[0][parameter.ParameterName.TrimStart('@')];
                    }
                }
                return results.ToArray();
            }
            catch (PostgresException ex)
            {
                throw CreateSqlException(ex.Message, connection.ServerVersion);
            }
            finally
            {
                if (own != null)
                {
                    own.Dispose();
                }
            }
        }

        private static DataTable Load(NpgsqlDataReader reader)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // A void result (a procedure that returns nothing) has no .NET type of its own.
                Type type = reader.GetFieldType(i);
                table.Columns.Add(reader.GetName(i), type == typeof(DBNull) ? typeof(object) : type);
            }
            object[] values = new object[reader.FieldCount];
            while (reader.Read())
            {
                reader.GetValues(values);
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Makes a SqlException through SqlClient's own internal factory, so the DAL's
        /// catch (SqlException) handlers run.
        /// </summary>
        private static SqlException CreateSqlException(string message, string serverVersion)
        {
            const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Instance;
            // SqlError's internal constructors share their first seven parameters: info number,
            // state, class, server, message, procedure, line number.
            ConstructorInfo errorConstructor = typeof(SqlError).GetConstructors(Internal)
                .OrderBy(c => c.GetParameters().Length).First();
            object[] errorArguments = errorConstructor.GetParameters()
                .Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            errorArguments[2] = (byte)16;
            errorArguments[4] = message;
            SqlErrorCollection errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
            typeof(SqlErrorCollection).GetMethod("Add", Internal).Invoke(errors, new[] { errorConstructor.Invoke(errorArguments) });
            MethodInfo create = typeof(SqlException).GetMethod("CreateException", BindingFlags.NonPublic | BindingFlags.Static,
                null, new[] { typeof(SqlErrorCollection), typeof(string) }, null);
            return (SqlException)create.Invoke(null, new object[] { errors, serverVersion });
        }
    }
}
