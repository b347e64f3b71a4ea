// Stand-in for System.Data.OleDb with Excel's ACE/Jet provider, which cannot be had off Windows.
// Only the members ExcelFileExtractor calls: the connection opens the workbook named by "Data Source" with
// ExcelDataReader (each sheet a table "Name$", its first row the column names) and runs the extractor's queries,
// "SELECT * FROM [Sheet$]" and "SELECT [a],[b] FROM [Sheet$]".
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        private readonly string _path;
        private Dictionary<string, DataTable> _sheets;

        static OleDbConnection()
        {
            // the code pages of older workbooks
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        public OleDbConnection(string connectionString)
        {
            _path = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public void Open()
        {
            _sheets = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
            // Open loads every sheet into memory at once, so later changes to the file are not
            // seen until the next Open, and Close only drops those tables.
            using (var stream = File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var table = new DataTable(reader.Name + "$");
                    bool header = true;
                    while (reader.Read())
                    {
                        if (header)
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string name = Convert.ToString(reader.GetValue(i));
                                // Columns are added with no type, so each one is a string column
                                // and every cell is kept as text or DBNull, where the ACE provider
                                // guesses typed columns from the first rows.
                                table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "F" + (i + 1) : name);
                            }
                            header = false;
                        }
                        else
                        {
                            table.Rows.Add(Enumerable.Range(0, table.Columns.Count).Select(i => i < reader.FieldCount ? reader.GetValue(i) ?? DBNull.Value : DBNull.Value).ToArray());
                        }
                    }
                    _sheets[table.TableName] = table;
                }
                while (reader.NextResult());
            }
        }

        public void Close()
        {
            _sheets = null;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The sheets: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME ("Sheet1$"), TABLE_TYPE
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // The schema Guid and the restrictions are ignored. The list always has one row per
            // sheet, with only TABLE_NAME and TABLE_TYPE filled, while the provider applies both
            // and returns more columns.
            var tables = new DataTable("Tables");
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
            {
                tables.Columns.Add(column);
            }
            foreach (string sheet in Sheets.Keys)
            {
                tables.Rows.Add(null, null, sheet, "TABLE");
            }
            return tables;
        }

        private Dictionary<string, DataTable> Sheets => _sheets ?? throw new InvalidOperationException("The connection is not open.");

        /// <summary>
        /// Runs "SELECT * | [col],[col]... FROM [sheet]"
        /// </summary>
        internal DataTable Query(string commandText)
        {
            // Only the two query shapes are understood. Any other SQL, such as a query with a
            // WHERE clause, throws InvalidOperationException instead of being run.
            Match match = Regex.Match(commandText, @"^\s*SELECT\s+(.+?)\s+FROM\s+\[((?:[^\]]|\]\])+)\]\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!match.Success)
            {
                throw new InvalidOperationException("Unsupported query: " + commandText);
            }
            string sheetName = match.Groups[2].Value.Replace("]]", "]");
            if (!Sheets.TryGetValue(sheetName, out DataTable sheet))
            {
                throw new InvalidOperationException("No sheet " + sheetName + ".");
            }
            if (match.Groups[1].Value.Trim() == "*")
            {
                return sheet.Copy();
            }

            string[] columns = Regex.Matches(match.Groups[1].Value, @"\[((?:[^\]]|\]\])*)\]").Select(m => m.Groups[1].Value.Replace("]]", "]")).ToArray();
            return new DataView(sheet).ToTable(false, columns);
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly string _commandText;
        private readonly OleDbConnection _connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            _commandText = cmdText;
            _connection = connection;
        }

        public int CommandTimeout { get; set; }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(_connection.Query(_commandText));
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly DataTable _table;
        private int _row = -1;

        internal OleDbDataReader(DataTable table)
        {
            _table = table;
        }

        public bool HasRows => _table.Rows.Count > 0;

        public int FieldCount => _table.Columns.Count;

        public string GetName(int ordinal) => _table.Columns[ordinal].ColumnName;

        public bool Read() => ++_row < _table.Rows.Count;

        public object this[int ordinal] => _table.Rows[_row][ordinal];

        public void Dispose()
        {
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly string _selectCommandText;
        private readonly OleDbConnection _connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _selectCommandText = selectCommandText;
            _connection = selectConnection;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = _connection.Query(_selectCommandText);
            table.TableName = srcTable;
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
