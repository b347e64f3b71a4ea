/*
 * Carries everything a data block command needs in one object: the connection type, credential and
 * location fields for CSV, Excel, SQL Server, Oracle and ODBC sources, and the block's name, type
 * and list view. All text values, port included, are held as strings.
 */
using System.Windows.Controls;

namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// DSDataBlock MultiCommandParameter Model class
    /// </summary>
    public class DSDatablockCommandParameter : BaseMultiCommandParameter
    {
        public DataSourceConnectionType ConnectionType { get; set; }
        public string CSVFilePath { get; set; }
        public string CsvNetCredUsername { get; set; }
        public string CsvNetCredDomain { get; set; }
        public string CsvNetCredPassword { get; set; }
        public string ExcelFilePath { get; set; }
        public string ExcelNetCredUsername { get; set; }
        public string ExcelNetCredDomain { get; set; }
        public string ExcelNetCredPassword { get; set; }
        public string SQLServerInstance { get; set; }
        public string SQLDatabase { get; set; }
        public string SQLTableView { get; set; }
        public string SQLUsername { get; set; }
        public string SQLPassword { get; set; }
        public string OracleServerInstance { get; set; }
        public string OraclePort { get; set; }
        public string OracleDatabase { get; set; }
        public string OracleTableView { get; set; }
        public string OracleUsername { get; set; }
        public string OraclePassword { get; set; }
        public string ODBCDSN { get; set; }
        public string ODBCQuery { get; set; }
        public string ODBCUsername { get; set; }
        public string ODBCPassword { get; set; }

        /// <summary>
        /// A live WPF control, so it belongs to the thread that created it and should only be
        /// touched from that thread.
        /// </summary>
        public ListView DataBlockListView { get; set; }
        public string DataBlockName { get; set; }
        public string DataBlockType { get; set; }
    }
}
