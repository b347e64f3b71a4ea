/*
 * Reads the result of a configured ODBC query and either hands it back as tables or string rows,
 * or pushes it in batches to the web service client. Each call opens its own connection from the
 * block's DSN, with UID and PWD added when they are set. Column names from the reader become
 * sanitized keys, and each key keeps the quoted original name so it can be mapped back to a reader
 * position. SendDataToBlueWebService streams rows batch by batch, checking for cancellation and
 * reporting progress. The other read methods load the whole result into memory through
 * ReadDataTable.
 */
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Common.Model;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;

namespace BlueDataPushClient.Extractors
{
    /// <summary>
    /// ODBC implementation of BaseExtractor; it holds no fields and no open connection between
    /// calls, so every public method can be called on its own.
    /// </summary>
    public class ODBCExtractor : BaseExtractor
    {
        /// <summary>
        /// Parses the DSN text as an ODBC connection string and adds UID and PWD only when they are
        /// non-null and non-empty, so a DSN that carries its own credentials still works when the
        /// settings leave them blank.
        /// </summary>
        private static string AddUidAndPasswordToDSN(string dsn, string uid, string password)
        {
            OdbcConnectionStringBuilder odbcConnectionStringBuilder = new OdbcConnectionStringBuilder(dsn);
            if (uid != null && uid != string.Empty)
            {
                odbcConnectionStringBuilder.Add("UID", uid);
            }

            if (password != null && password != string.Empty)
            {
                odbcConnectionStringBuilder.Add("PWD", password);
            }

            return odbcConnectionStringBuilder.ToString();
        }

        /// <summary>
        /// Maps each sanitized column name to the quoted original name, for example reader column
        /// Unit Price gives key Unit_Price with value "Unit Price" in double quotes. The key
        /// becomes the DataTable column name and the value is later used by GetColumnIndex to find
        /// the reader position again.
        /// </summary>
        private Dictionary<string, string> retrieveColumnNames(OdbcDataReader reader)
        {
            Dictionary<string, string> columnNames = new Dictionary<string, string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                // Spaces become underscores and double quotes are dropped, so a name already
                // quoted by the driver gives the same key as an unquoted one.
                string columnName = name.Replace(" ", "_").Replace("\"", string.Empty);
                columnName = columnName.Replace("@", "_").Replace("'", "_").Replace("-", "_");
                // The check lowercases the key, but the key keeps its case; for example, if
                // AppFields holds id, a column named ID becomes ID_1, so it does not clash with a
                // name from AppFields.
                if (BaseExtractor.AppFields.Contains(columnName.ToLower()))
                {
                    columnName += "_1";
                }

                // Two reader columns that sanitize to the same key, for example a-b and a_b, keep
                // only the first; the later column is not read at all.
                if (!columnNames.ContainsKey(columnName))
                {
                    columnNames.Add(columnName, QuoteColumnName(name));
                }
            }

            return columnNames;
        }

        /// <summary>
        /// The column's name in double quotes, as retrieveColumnNames gives it
        /// </summary>
        private static string QuoteColumnName(string name)
        {
            // All leading and trailing double quotes are trimmed before wrapping, so Name, "Name"
            // and ""Name"" all give "Name" in one pair of quotes.
            return "\"" + name.TrimStart('"').TrimEnd('"') + "\"";
        }

        /// <summary>
        /// The position of the column that retrieveColumnNames named after this original name (the first of that name)
        /// </summary>
        private static int GetColumnIndex(OdbcDataReader reader, string originalName)
        {
            // Compares each position's quoted name with the stored value and takes the first
            // match, so two reader columns with the same name both resolve to the first position;
            // First throws if nothing matches.
            return Enumerable.Range(0, reader.FieldCount).First(i => QuoteColumnName(reader.GetName(i)) == originalName);
        }

        /// <summary>
        /// Runs the whole configured query just to read its column names. Any failure, whether in
        /// the connection, the query or the reader, is logged, and an empty dictionary is returned,
        /// because columnNames is only replaced after the reader succeeds.
        /// </summary>
        public override Dictionary<string, string> retrieveColumnNames(DataSourceBlock dsb)
        {
            Dictionary<string, string> columnNames = new Dictionary<string, string>();
            try
            {
                string dsn = dsb.DataBlockSettings.ODBCDSN;
                string query = dsb.DataBlockSettings.ODBCQuery;
                string username = dsb.DataBlockSettings.ODBCUsername;
                string password = dsb.DataBlockSettings.ODBCPassword;
                using (OdbcConnection odbcConnection = new OdbcConnection(AddUidAndPasswordToDSN(dsn, username, password)))
                {
                    odbcConnection.Open();
                    using (OdbcCommand odbcCommand = new OdbcCommand(query, odbcConnection))
                    {
                        odbcCommand.CommandTimeout = BaseExtractor.COMMAND_TIMEOUT;
                        using (OdbcDataReader reader = odbcCommand.ExecuteReader())
                        {
                            columnNames = retrieveColumnNames(reader);
                            reader.Close();
                        }
                    }

                    odbcConnection.Close();
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
            }

            return columnNames;
        }

        /// <summary>
        /// Validity here means only that the connection opens; any exception is logged and turns
        /// into false rather than reaching the caller.
        /// </summary>
        private bool IsConnectionValid(string dsn, string query)
        {
            bool result = false;
            try
            {
                using (OdbcConnection odbcConnection = new OdbcConnection(dsn))
                {
                    odbcConnection.Open();
                    odbcConnection.Close();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
            }

            return result;
        }

        public bool IsConnectionValid(DataSourceBlock dsb)
        {
            return IsConnectionValid(dsb.DataBlockSettings);
        }

        /// <summary>
        /// Builds the connection string the same way the read methods do, so a true result means
        /// those methods can at least connect with the same settings.
        /// </summary>
        public bool IsConnectionValid(DataBlockSettings settings)
        {
            string dsn = settings.ODBCDSN;
            string query = settings.ODBCQuery;
            string username = settings.ODBCUsername;
            string password = settings.ODBCPassword;
            dsn = AddUidAndPasswordToDSN(dsn, username, password);
            return IsConnectionValid(dsn, query);
        }

        /// <summary>
        /// Reads the query with a live reader and sends rows in batches of maxSmallDataNb. It
        /// returns Result false with an empty log when importRegistered is false. Result reflects
        /// the last push made, HasWarningMessage is true if any push warned, and LogMessage
        /// collects the service messages of pushes that failed or warned.
        /// </summary>
        public override PushDataResponse SendDataToBlueWebService(DataBlockSettings dsbSettings, MultiDataBlockSchema mdbSchema, BlueWebServiceClient serviceClient, int maxSmallDataNb, string datasourceId, string apiKey, long transactionId, bool abortIfEmpty, bool doesNetTcpWork, bool importRegistered, bool isLastDataBlock, int progressStart, int progressEnd)
        {
            StringBuilder logMessage = new StringBuilder();
            bool hasWarning = false;
            bool result = false;
            // Guessed total of ten batches, used only for progress. With maxSmallDataNb 500,
            // progressStart 10 and progressEnd 50: the first batch reports 10, the second reports
            // 10 + 40 * 500 / 5000 = 14, and after ten batches the estimate grows with
            // processedCount, so progress stays at 50.
            int expectedRowCount = maxSmallDataNb * 10;
            string originalApiKey = apiKey.Clone().ToString();
            try
            {
                if (importRegistered)
                {
                    if (dsbSettings == null)
                    {
                        return new PushDataResponse
                        {
                            Result = false,
                            HasWarningMessage = false,
                            LogMessage = "ODBC Extractor: data block setting is null"
                        };
                    }

                    string dsn = dsbSettings.ODBCDSN;
                    string query = dsbSettings.ODBCQuery;
                    string username = dsbSettings.ODBCUsername;
                    string password = dsbSettings.ODBCPassword;
                    using (OdbcConnection odbcConnection = new OdbcConnection(AddUidAndPasswordToDSN(dsn, username, password)))
                    {
                        odbcConnection.Open();
                        using (OdbcCommand odbcCommand = new OdbcCommand(query, odbcConnection))
                        {
                            odbcCommand.CommandTimeout = BaseExtractor.COMMAND_TIMEOUT;
                            using (OdbcDataReader odbcDataReader = odbcCommand.ExecuteReader())
                            {
                                DataTable dataTable = new DataTable();
                                // Maps each table column to its reader position, so each row is
                                // filled by position and not by the sanitized name.
                                Dictionary<string, int> indexesToRetrieve = new Dictionary<string, int>();
                                Dictionary<string, string> columnNames = retrieveColumnNames(odbcDataReader);
                                foreach (string key in columnNames.Keys)
                                {
                                    // Skips a key the table already reports as present, so
                                    // Columns.Add is never called twice for the same name.
                                    if (!dataTable.Columns.Contains(key))
                                    {
                                        indexesToRetrieve.Add(key, GetColumnIndex(odbcDataReader, columnNames[key]));
                                        dataTable.Columns.Add(key);
                                    }
                                }

                                int processedCount = 0;
                                // Sets progress to progressStart before the first row is read, so
                                // a long query still shows the transaction as started.
                                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart, string.Empty, false);
                                if (odbcDataReader.HasRows)
                                {
                                    while (odbcDataReader.Read())
                                    {
                                        DataRow dataRow = dataTable.NewRow();
                                        foreach (KeyValuePair<string, int> item in indexesToRetrieve)
                                        {
                                            dataRow[item.Key] = odbcDataReader[item.Value];
                                        }

                                        dataTable.Rows.Add(dataRow);
                                        // A batch is sent as soon as it fills. With maxSmallDataNb
                                        // 0 the count never equals it after an Add, so every row
                                        // waits for the final push after the loop.
                                        if (dataTable.Rows.Count == maxSmallDataNb)
                                        {
                                            DataTransaction currentDataTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                            // Cancellation is checked only at batch boundaries.
                                            // Breaking here leaves the full batch in dataTable;
                                            // the check after the loop sees the same canceled
                                            // state and drops those rows unsent.
                                            if ((currentDataTransaction != null) && currentDataTransaction.GetProgressStatus == Common.Enums.TransactionProgressStatus.Canceled)
                                            {
                                                break;
                                            }

                                            string[] userAttributeList;
                                            string serviceMessage = string.Empty;
                                            // Progress uses processedCount before this batch is
                                            // added, so the first batch reports progressStart.
                                            DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart + ((progressEnd - progressStart) * processedCount / expectedRowCount), string.Empty, false);
                                            apiKey = originalApiKey;
                                            bool hasWarningMessage = false;
                                            bool success = false;
                                            // doesNetTcpWork picks a streamed push of the mapped
                                            // table; otherwise the rows are mapped to IDataRow
                                            // objects and sent as an array.
                                            if (doesNetTcpWork)
                                            {
                                                MemoryStream dataTableStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushStreamDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, dataTableStream, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            else
                                            {
                                                IDataRow[] objectForWS = MapDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushObjectDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, objectForWS, out hasWarningMessage, out serviceMessage, out success);
                                            }

                                            // Rows are cleared whether or not the push succeeded,
                                            // so after a failure the break below leaves nothing
                                            // for the final push.
                                            dataTable.Rows.Clear();
                                            processedCount += maxSmallDataNb;
                                            if (expectedRowCount < processedCount)
                                            {
                                                expectedRowCount = processedCount;
                                            }

                                            if (!hasWarning)
                                            {
                                                hasWarning = hasWarningMessage;
                                            }

                                            // result is overwritten by each push, while hasWarning
                                            // above only ever turns true; a failed push ends the
                                            // loop, so result stays false.
                                            result = success;
                                            if (!success || hasWarningMessage)
                                            {
                                                logMessage.AppendLine(serviceMessage);
                                                if (!success)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Sends the last partial batch, for example 1,250 rows with
                                    // maxSmallDataNb 500 give two pushes in the loop and 250 rows
                                    // here.
                                    if (dataTable.Rows.Count != 0)
                                    {
                                        DataTransaction currentDataTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                        // If the transaction was canceled, the remaining rows are
                                        // dropped and result keeps the value of the last push, or
                                        // false if no push was made.
                                        if ((currentDataTransaction == null) || currentDataTransaction.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                        {
                                            apiKey = originalApiKey;
                                            string[] userAttributeList;
                                            string serviceMessage;
                                            bool hasWarningMessage;
                                            bool success;
                                            if (doesNetTcpWork)
                                            {
                                                MemoryStream dataTableStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushStreamDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, dataTableStream, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            else
                                            {
                                                IDataRow[] objectForWS = this.MapDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushObjectDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, objectForWS, out hasWarningMessage, out serviceMessage, out success);
                                            }

                                            if (!hasWarning)
                                            {
                                                hasWarning = hasWarningMessage;
                                            }

                                            result = success;
                                            if (!success || hasWarningMessage)
                                            {
                                                logMessage.AppendLine(serviceMessage);
                                            }
                                        }

                                        dataTable.Rows.Clear();
                                    }
                                }
                                else
                                {
                                    // With no rows at all, one push of the zero-row table is still
                                    // made, unless the transaction was canceled, so the service
                                    // gets the column mapping for this block.
                                    DataTransaction currentDataTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                    if ((currentDataTransaction == null) || currentDataTransaction.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                    {
                                        string[] userAttributeList;
                                        string serviceMessage;
                                        bool hasWarningMessage;
                                        bool success;
                                        if (doesNetTcpWork)
                                        {
                                            MemoryStream dataTableStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                            serviceClient.PushStreamDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, dataTableStream, out hasWarningMessage, out serviceMessage, out success);
                                        }
                                        else
                                        {
                                            IDataRow[] objectForWS = this.MapDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                            serviceClient.PushObjectDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, objectForWS, out hasWarningMessage, out serviceMessage, out success);
                                        }

                                        if (!hasWarning)
                                        {
                                            hasWarning = hasWarningMessage;
                                        }

                                        result = success;
                                        if (!success || hasWarningMessage)
                                        {
                                            logMessage.AppendLine(serviceMessage);
                                        }
                                    }
                                }

                                odbcDataReader.Close();
                            }
                        }

                        odbcConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the connection, query, mapping or service call, ends
                // the push here and discards messages gathered so far. A required block reports
                // failure; an optional one reports success with the failure text.
                ApplicationManager.LogWindowServiceEvent(ex);
                if (dsbSettings.IsRequired)
                {
                    return new PushDataResponse
                    {
                        Result = false,
                        HasWarningMessage = false,
                        LogMessage = "Failed. " + ex.Message
                    };
                }

                return new PushDataResponse
                {
                    Result = true,
                    HasWarningMessage = false,
                    LogMessage = "Failed. " + ex.Message
                };
            }

            return new PushDataResponse
            {
                Result = result,
                HasWarningMessage = hasWarning,
                LogMessage = logMessage.ToString()
            };
        }

        /// <summary>
        /// Runs the query on the data block's DSN into a table whose columns are named as retrieveColumnNames names them
        /// </summary>
        private DataTable ReadDataTable(DataBlockSettings settings, string query)
        {
            // Columns are added without a type, which makes them string columns in the DataTable,
            // and every row is held in memory before returning. Connection, query and reader
            // errors are not caught here but passed to the caller.
            DataTable dataTable = new DataTable();
            using (OdbcConnection odbcConnection = new OdbcConnection(AddUidAndPasswordToDSN(settings.ODBCDSN, settings.ODBCUsername, settings.ODBCPassword)))
            {
                odbcConnection.Open();
                using (OdbcCommand odbcCommand = new OdbcCommand(query, odbcConnection))
                {
                    odbcCommand.CommandTimeout = BaseExtractor.COMMAND_TIMEOUT;
                    using (OdbcDataReader reader = odbcCommand.ExecuteReader())
                    {
                        Dictionary<string, string> columnNames = retrieveColumnNames(reader);
                        // Built from Values in the same order as the Keys loop below adds columns,
                        // so table column i is read from reader position columnIndexes[i].
                        List<int> columnIndexes = columnNames.Values.Select(x => GetColumnIndex(reader, x)).ToList();
                        foreach (string column in columnNames.Keys)
                        {
                            dataTable.Columns.Add(column);
                        }

                        while (reader.Read())
                        {
                            DataRow dataRow = dataTable.NewRow();
                            for (int i = 0; i < dataTable.Columns.Count; i++)
                            {
                                dataRow[i] = reader[columnIndexes[i]];
                            }
                            dataTable.Rows.Add(dataRow);
                        }
                    }
                }
            }

            return dataTable;
        }

        public override List<List<string>> retrieveData(DataSourceBlock dsb)
        {
            List<List<string>> data = new List<List<string>>();
            try
            {
                // Any failure is logged and gives an empty list, so the caller cannot tell a
                // failed read from an empty result.
                data = ToStringRows(ReadDataTable(dsb.DataBlockSettings, dsb.DataBlockSettings.ODBCQuery));
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent("Failed to retrieve data.", ex.ToString());
            }

            return data;
        }

        public override List<List<string>> retrieveData(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            // Paged reads into string rows are not offered by this extractor and always throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns a one-table DataSet holding the full result, or null after logging if reading
        /// fails.
        /// </summary>
        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb)
        {
            try
            {
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(ReadDataTable(dsb.DataBlockSettings, dsb.DataBlockSettings.ODBCQuery));
                return dataSet;
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
                return null;
            }
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 0, both included) of the query's result
        /// </summary>
        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            // Paging is done in memory: the whole result is read, and then rows are copied from
            // index startIndex to endIndex. For example, with 3 rows, startIndex 2 and endIndex 4
            // give only row 2. endIndex below startIndex gives an empty table, and startIndex must
            // not be negative.
            DataSet allData = retrieveDataToDataSet(dsb);
            if (allData == null)
            {
                return null;
            }

            // Clone copies only the schema, so ImportRow can then add the selected rows to an
            // empty table with the same columns.
            DataTable dataTable = allData.Tables[0].Clone();
            for (int i = startIndex; i <= endIndex && i < allData.Tables[0].Rows.Count; i++)
            {
                dataTable.ImportRow(allData.Tables[0].Rows[i]);
            }

            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);
            return dataSet;
        }

        public override int GetDataCount(DataSourceBlock dsb)
        {
            // Counting reads every row of the query, and a failed read counts as 0.
            DataSet data = retrieveDataToDataSet(dsb);
            return data == null ? 0 : data.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Uses GetQuery(dataSource) rather than the block's ODBCQuery. As an iterator it runs the
        /// query only when enumeration starts, and it loads the full table before the first row is
        /// yielded; read errors reach the caller during enumeration.
        /// </summary>
        public override IEnumerable<DataRow> RetrieveData(DataSource dataSource)
        {
            foreach (DataRow dataRow in ReadDataTable(dataSource.DataBlock.DataBlockSettings, GetQuery(dataSource)).Rows)
            {
                yield return dataRow;
            }
        }

        public override DataTable GetDataTableSchema(DataSource dataSource)
        {
            // Schema-only reads are not offered by this extractor and always throw.
            throw new NotSupportedException();
        }
    }
}
