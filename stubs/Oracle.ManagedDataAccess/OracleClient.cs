// Stand-in for Oracle.ManagedDataAccess.Client (no Oracle server can be had here).
// Only the members OracleExtractor calls. Each connection goes to the MariaDB server named by the Oracle
// "Data Source" (host:port/database, or an address DESCRIPTION with HOST, PORT and SERVICE_NAME or SID)
// and runs in sql_mode=ORACLE, where MariaDB takes the extractor's rownum and count queries as they are.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource
        {
            get { return TryGetValue("Data Source", out object value) ? (string)value : null; }
            set { this["Data Source"] = value; }
        }

        public string UserID
        {
            get { return TryGetValue("User Id", out object value) ? (string)value : null; }
            set { this["User Id"] = value; }
        }

        public string Password
        {
            get { return TryGetValue("Password", out object value) ? (string)value : null; }
            set { this["Password"] = value; }
        }

        public bool Pooling
        {
            get { return !TryGetValue("Pooling", out object value) || Convert.ToBoolean(value); }
            set { this["Pooling"] = value; }
        }
    }

    public sealed class OracleConnection : IDisposable
    {
        internal readonly MySqlConnection Connection;

        public OracleConnection(string connectionString)
        {
            var oracle = new OracleConnectionStringBuilder { ConnectionString = connectionString };
            string dataSource = oracle.DataSource ?? string.Empty;
            // Only the host, port and service of "Data Source" are kept. "db1:1522/ORCL" gives
            // server db1, port 1522 and database ORCL, while "db1/ORCL" falls back to port 1521.
            // For a DESCRIPTION, the builder looks for (HOST=…), (PORT=…), SERVICE_NAME and SID,
            // and joins the last two as the database name.
            Match ezConnect = Regex.Match(dataSource, @"^\s*([^:/(]+)(?::(\d+))?(?:/(.+))?\s*$");
            string Part(string name) => Regex.Match(dataSource, @"\(\s*" + name + @"\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase).Groups[1].Value;

            var builder = new MySqlConnectionStringBuilder
            {
                Server = ezConnect.Success ? ezConnect.Groups[1].Value : Part("HOST"),
                Port = uint.Parse(ezConnect.Success ? (ezConnect.Groups[2].Success ? ezConnect.Groups[2].Value : "1521") : Part("PORT")),
                Database = ezConnect.Success ? ezConnect.Groups[3].Value : (Part("SERVICE_NAME") + Part("SID")),
                UserID = oracle.UserID,
                Password = oracle.Password,
                Pooling = oracle.Pooling
            };
            Connection = new MySqlConnection(builder.ConnectionString);
        }

        public void Open()
        {
            Connection.Open();
            // The real Open sends nothing after it connects. Here every session is switched to
            // MariaDB's Oracle mode so that the extractor's Oracle SQL runs as it is.
            using (var command = new MySqlCommand("SET SESSION sql_mode = 'ORACLE'", Connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public OracleCommand CreateCommand()
        {
            return new OracleCommand(null, this);
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public sealed class OracleCommand : IDisposable
    {
        internal readonly MySqlCommand Command;

        public OracleCommand(string cmdText, OracleConnection connection)
        {
            Command = new MySqlCommand(cmdText, connection.Connection);
        }

        public string CommandText
        {
            get { return Command.CommandText; }
            set { Command.CommandText = value; }
        }

        public int CommandTimeout
        {
            get { return Command.CommandTimeout; }
            set { Command.CommandTimeout = value; }
        }

        public OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OracleDataReader(Command.ExecuteReader(behavior));
        }

        public void Dispose()
        {
            Command.Dispose();
        }
    }

    public sealed class OracleDataReader : IDisposable
    {
        private readonly MySqlDataReader _reader;

        internal OracleDataReader(MySqlDataReader reader)
        {
            _reader = reader;
        }

        public int FieldCount => _reader.FieldCount;

        public bool HasRows => _reader.HasRows;

        public string GetName(int i) => _reader.GetName(i);

        public bool Read() => _reader.Read();

        public object this[int i] => _reader[i];

        public void Dispose()
        {
            _reader.Dispose();
        }
    }

    public sealed class OracleDataAdapter : IDisposable
    {
        private readonly MySqlDataAdapter _adapter;

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            _adapter = new MySqlDataAdapter(selectCommand.Command);
        }

        public int Fill(DataSet dataSet)
        {
            return _adapter.Fill(dataSet);
        }

        public void Dispose()
        {
            _adapter.Dispose();
        }
    }
}
