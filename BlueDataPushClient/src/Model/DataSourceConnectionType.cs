using System.ComponentModel;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// Where the data of a data block comes from; the name is the key ExtractorFactory takes
    /// </summary>
    public enum DataSourceConnectionType
    {
        /// <summary>
        /// Description holds display text only. Renaming a member changes its name, not this text.
        /// </summary>
        [Description("CSV File")]
        CsvFile,
        [Description("Excel File")]
        ExcelFile,
        [Description("ODBC")]
        ODBC,
        [Description("Oracle")]
        Oracle,
        [Description("SQL Server")]
        SQLServer
    }
}
