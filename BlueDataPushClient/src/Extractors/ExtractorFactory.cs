/*
 * Maps a configured extractor name, ignoring case, to a new extractor instance for CSV files,
 * Excel files, Oracle, SQL Server or ODBC.
 */
using System;


namespace BlueDataPushClient.Extractors
{
    public static class ExtractorFactory
    {
        /// <summary>
        /// Returns a new instance on each call, so per-extractor state such as the Excel temp path
        /// is never shared between callers.
        /// </summary>
        public static BaseExtractor GetExtractor(string extractor)
        {
            BaseExtractor result = null;
            // A null or empty name returns null without entering the switch.
            if (string.IsNullOrEmpty(extractor)) return result;
            // An unrecognized name also leaves result null, so callers must check for null in both
            // cases.
            switch (extractor.ToLower())
            {
                case "csvfile":
                    {
                        result = new CsvFileExtractor();
                        break;
                    }
                case "excelfile":
                    {
                        result = new ExcelFileExtractor();
                        break;
                    }
                case "oracle":
                    {
                        result = new OracleExtractor();
                        break;
                    }
                // Both "sql server" and "sqlserver" are accepted for the SQL Server extractor.
                case "sql server":
                case "sqlserver":
                    {
                        result = new SQLServerExtractor();
                        break;
                    }
                case "odbc":
                    {
                        result = new ODBCExtractor();
                        break;
                    }
            }

            return result;
        }
    }
}
