// Stand-in for System.Data.SqlClient (no SQL Server can be had here).
// Only the members SQLServerExtractor calls. Each connection goes to the MariaDB server named by "Data Source"
// (host or host,port) and runs in sql_mode=MSSQL, where MariaDB takes [bracketed] names and ROW_NUMBER() as
// SQL Server does; "SELECT TOP n" becomes a LIMIT. Windows authentication connects as the current user.
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Entity Framework looks this factory up by name when it starts (the progress database itself uses SQL Server Compact)
    /// </summary>
    public sealed class SqlClientFactory : DbProviderFactory
    {
        /// <summary>
        /// DbProviderFactory's create methods are not overridden, so they return null here, where
        /// the real factory makes SqlClient objects.
        /// </summary>
        public static readonly SqlClientFactory Instance = new SqlClientFactory();
    }

    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        private string Get(string keyword) => TryGetValue(keyword, out object value) ? Convert.ToString(value) : null;

        public string DataSource { get => Get("Data Source"); set => this["Data Source"] = value; }
        public string InitialCatalog { get => Get("Initial Catalog"); set => this["Initial Catalog"] = value; }
        public string UserID { get => Get("User ID"); set => this["User ID"] = value; }
        public string Password { get => Get("Password"); set => this["Password"] = value; }
        /// <summary>
        /// Only the exact text "True" counts, so "true", "yes" or "SSPI" give false, though the
        /// real builder takes each of them as Windows authentication.
        /// </summary>
        public bool IntegratedSecurity { get => Get("Integrated Security") == "True"; set => this["Integrated Security"] = value; }
    }

    public sealed class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Connection;

        public SqlConnection(string connectionString)
        {
            var sql = new SqlConnectionStringBuilder { ConnectionString = connectionString };
            string[] server = (sql.DataSource ?? string.Empty).Split(',');
            Connection = new MySqlConnection(new MySqlConnectionStringBuilder
            {
                Server = server[0].Split('\\')[0].Trim(),
                Port = server.Length > 1 ? uint.Parse(server[1].Trim()) : 1433,
                Database = sql.InitialCatalog,
                UserID = sql.IntegratedSecurity ? Environment.UserName : sql.UserID,
                Password = sql.Password
            }.ConnectionString);
        }

        public void Open()
        {
            Connection.Open();
            using (var command = new MySqlCommand("SET SESSION sql_mode = 'MSSQL'", Connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public sealed class SqlCommand : IDisposable
    {
        internal readonly MySqlCommand Command;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Match top = Regex.Match(cmdText, @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Command = new MySqlCommand(top.Success ? "SELECT " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value : cmdText, connection.Connection);
        }

        public int CommandTimeout
        {
            get { return Command.CommandTimeout; }
            set { Command.CommandTimeout = value; }
        }

        public SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new SqlDataReader(Command.ExecuteReader(behavior));
        }

        public void Dispose()
        {
            Command.Dispose();
        }
    }

    public sealed class SqlDataReader : IDisposable
    {
        private readonly MySqlDataReader _reader;

        internal SqlDataReader(MySqlDataReader reader)
        {
            _reader = reader;
        }

        public int FieldCount => _reader.FieldCount;

        public string GetName(int i) => _reader.GetName(i);

        public void Dispose()
        {
            _reader.Dispose();
        }
    }

    public sealed class SqlDataAdapter : IDisposable
    {
        private readonly MySqlDataAdapter _adapter;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            _adapter = new MySqlDataAdapter(selectCommand.Command);
        }

        public int Fill(DataTable dataTable)
        {
            return _adapter.Fill(dataTable);
        }

        public void Dispose()
        {
            _adapter.Dispose();
        }
    }
}
