/*
 * Reads a SQL Server table or view named in a data block's settings and hands its rows to the rest
 * of the push client: as string rows, DataSets, DataRows or a row count, and in batches to the
 * Blue web service. Row queries go through ReadDataTable, which opens a connection built from the
 * settings, fills a DataTable and renames its columns with ToBlueColumnName. Callers therefore see
 * the same names that retrieveColumnNames returns as keys. SendDataToBlueWebService also writes
 * progress to the local transaction store and stops when that store marks the import canceled.
 */
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BlueDataPushClient.Extractors
{
    public class SQLServerExtractor : BaseExtractor
    {
        /// <summary>
        /// Connection string of the data block's server and database; Windows authentication when no username is given
        /// </summary>
        private static string GetConnectionString(DataBlockSettings settings)
        {
            // A null SQLDatabase gives an empty catalog, so the connection opens on the login's
            // default database.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = settings.SQLServerInstance,
                InitialCatalog = settings.SQLDatabase ?? string.Empty
            };

            // A null or empty SQLUsername switches to Windows authentication of the account
            // running the process, and SQLPassword is then not used.
            if (string.IsNullOrEmpty(settings.SQLUsername))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = settings.SQLUsername;
                builder.Password = settings.SQLPassword ?? string.Empty;
            }

            return builder.ConnectionString;
        }

        private static string GetTableName(DataBlockSettings settings)
        {
            return new Table(settings.SQLTableView).ToWrappedFrom();
        }

        /// <summary>
        /// The column name Blue is given: spaces and forbidden characters replaced, application field names suffixed
        /// </summary>
        private static string ToBlueColumnName(string columnName)
        {
            // Example: "Order Date" becomes "Order_Date", "e-mail" becomes "e_mail", and a double
            // quote is removed rather than replaced. Different source names can end up equal, as
            // "a b" and "a-b" both give "a_b".
            var newColumnName = columnName.Replace(" ", "_").Replace("\"", "");
            newColumnName = newColumnName.Replace("@", "_").Replace("'", "_").Replace("-", "_");
            // The lowercased name is looked up in AppFields, so a column whose lowercased name is
            // listed there gets "_1" appended.
            if (AppFields.Contains(newColumnName.ToLower()))
            {
                newColumnName += "_1";
            }
            return newColumnName;
        }

        /// <summary>
        /// Runs the query into a table whose columns carry the Blue column names
        /// </summary>
        private DataTable ReadDataTable(DataBlockSettings settings, string query)
        {
            var dataTable = new DataTable();
            // The whole result set is loaded into memory before the connection is closed and
            // disposed, and COMMAND_TIMEOUT bounds each query.
            using (var connection = new SqlConnection(GetConnectionString(settings)))
            {
                connection.Open();
                using (var command = new SqlCommand(query, connection))
                {
                    command.CommandTimeout = COMMAND_TIMEOUT;
                    using (var adapter = new SqlDataAdapter(command))
                    {
                        adapter.Fill(dataTable);
                    }
                }
            }

            // Columns are renamed after the fill, so every table returned here carries Blue names
            // rather than the source names. Renaming changes only the names and not the
            // collection, so the loop can run over it.
            foreach (DataColumn column in dataTable.Columns)
            {
                column.ColumnName = ToBlueColumnName(column.ColumnName);
            }

            return dataTable;
        }

        public override Dictionary<string, string> retrieveColumnNames(DataSourceBlock dsb)
        {
            var columnNames = new Dictionary<string, string>();
            try
            {
                using (var connection = new SqlConnection(GetConnectionString(dsb.DataBlockSettings)))
                {
                    connection.Open();
                    // TOP 1 with SchemaOnly returns only column metadata, so none of the table's
                    // rows are read.
                    using (var command = new SqlCommand("SELECT TOP 1 * FROM " + GetTableName(dsb.DataBlockSettings), connection))
                    {
                        command.CommandTimeout = COMMAND_TIMEOUT;
                        using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // Keys are Blue names and values are the source names. When two
                                // source columns give the same Blue name, only the first is kept.
                                string blueName = ToBlueColumnName(reader.GetName(i));
                                if (!columnNames.ContainsKey(blueName))
                                {
                                    columnNames.Add(blueName, reader.GetName(i));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the dictionary is returned as filled so far, which may be empty.
                ApplicationManager.LogApplicationEvent(ex);
            }

            return columnNames;
        }

        public override List<List<string>> retrieveData(DataSourceBlock dsb)
        {
            var data = new List<List<string>>();
            try
            {
                // A failure is logged to the Windows service log and yields an empty list instead
                // of an exception.
                data = ToStringRows(ReadDataTable(dsb.DataBlockSettings, "SELECT * FROM " + GetTableName(dsb.DataBlockSettings)));
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent("Failed to retrieve data.", ex.ToString());
            }

            return data;
        }

        public override List<List<string>> retrieveData(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            throw new NotSupportedException();
        }

        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb)
        {
            // Returns null when the query fails, as FillDataSet does.
            return FillDataSet(dsb.DataBlockSettings, "SELECT * FROM " + GetTableName(dsb.DataBlockSettings));
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 1, both included), as OracleExtractor numbers them
        /// </summary>
        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            // ROW_NUMBER counts from 1 and BETWEEN includes both ends: startIndex 1 and endIndex
            // 500 give rows 1 to 500, and 501 and 1000 give the next 500. The returned table
            // carries the extra column rn.
            var query = "SELECT * FROM (SELECT *, ROW_NUMBER() OVER (ORDER BY (SELECT NULL)) rn FROM " + GetTableName(dsb.DataBlockSettings)
                        + ") TEMP WHERE rn BETWEEN " + startIndex.ToString() + " AND " + endIndex.ToString();
            return FillDataSet(dsb.DataBlockSettings, query);
        }

        private DataSet FillDataSet(DataBlockSettings settings, string query)
        {
            try
            {
                var dataSet = new DataSet();
                // The result always holds a single table at Tables[0], which GetDataCount reads.
                dataSet.Tables.Add(ReadDataTable(settings, query));
                return dataSet;
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
                return null;
            }
        }

        public override int GetDataCount(DataSourceBlock dsb)
        {
            DataSet dataSet = FillDataSet(dsb.DataBlockSettings, "SELECT COUNT(*) FROM " + GetTableName(dsb.DataBlockSettings));
            // COUNT(*) yields one row with one column, and a failed query (a null DataSet) counts
            // as 0.
            return dataSet == null ? 0 : Convert.ToInt32(dataSet.Tables[0].Rows[0][0]);
        }

        public override IEnumerable<DataRow> RetrieveData(DataSource dataSource)
        {
            // As an iterator this runs nothing until enumeration starts. The whole query result is
            // then read before the first row is yielded, and errors surface on the first MoveNext
            // rather than at the call.
            foreach (DataRow row in ReadDataTable(dataSource.DataBlock.DataBlockSettings, GetQuery(dataSource)).Rows)
            {
                yield return row;
            }
        }

        public override DataTable GetDataTableSchema(DataSource dataSource)
        {
            throw new NotSupportedException();
        }

        public override PushDataResponse SendDataToBlueWebService(DataBlockSettings dsbSettings, MultiDataBlockSchema mdbSchema, BlueWebServiceClient serviceClient, int maxSmallDataNb, string datasourceId, string apiKey, long transactionId, bool abortIfEmpty, bool doesNetTcpWork, bool importRegistered, bool isLastDataBlock, int progressStart, int progressEnd)
        {
            var logMessage = new StringBuilder();
            bool isMessageWarning = false;
            bool result = false;

            try
            {
                // When the import is not registered, nothing is read or pushed, and the response
                // reports Result false with an empty log.
                if (importRegistered)
                {
                    if (dsbSettings == null)
                    {
                        return new PushDataResponse { Result = false, HasWarningMessage = false, LogMessage = "SQL Server Extractor: data block setting is null" };
                    }

                    // The whole table is read at once. Clone copies only its columns, giving an
                    // empty table that is refilled for each batch.
                    DataTable data = ReadDataTable(dsbSettings, "SELECT * FROM " + GetTableName(dsbSettings));
                    DataTable batch = data.Clone();
                    int pushed = 0;

                    // Records progressStart before the first batch is sent.
                    DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart, string.Empty, false);

                    // rows go in batches of maxSmallDataNb; an empty table is pushed once as it is
                    do
                    {
                        // The cancel check runs before each batch against the local transaction
                        // store, so a cancellation recorded by CancelImportProcess stops the push
                        // at the next batch. The result then keeps the outcome of the last batch
                        // sent, or false if none was sent.
                        var transaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                        if (transaction != null && transaction.GetProgressStatus == TransactionProgressStatus.Canceled)
                        {
                            break;
                        }

                        // Example: progressStart 10, progressEnd 50, 1000 rows and 250 pushed give
                        // 10 + 40 * 250 / 1000 = 20. Math.Max keeps an empty table from dividing
                        // by zero.
                        DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId,
                            progressStart + ((progressEnd - progressStart) * pushed) / Math.Max(data.Rows.Count, 1), string.Empty, false);

                        batch.Rows.Clear();
                        // Example: 1200 rows with maxSmallDataNb 500 give batches of 500, 500 and
                        // 200. This needs maxSmallDataNb above zero, because pushed advances only
                        // by the rows copied.
                        for (int i = pushed; i < data.Rows.Count && i < pushed + maxSmallDataNb; i++)
                        {
                            batch.ImportRow(data.Rows[i]);
                        }

                        string[] columns;
                        string serviceMessage;
                        bool hasWarning;
                        bool success;
                        // Both paths map the batch through mdbSchema and return the Blue column
                        // names in columns. doesNetTcpWork chooses PushStreamDataV2 with a stream,
                        // or PushObjectDataV2 with mapped rows.
                        if (doesNetTcpWork)
                        {
                            var stream = MapNetTCPDataFromClientToBlue(mdbSchema, batch, out columns);
                            serviceClient.PushStreamDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, stream, out hasWarning, out serviceMessage, out success);
                        }
                        else
                        {
                            var rows = MapDataFromClientToBlue(mdbSchema, batch, out columns);
                            serviceClient.PushObjectDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, rows, out hasWarning, out serviceMessage, out success);
                        }

                        pushed += batch.Rows.Count;
                        // Warnings accumulate over the batches, while result is the success of the
                        // last batch sent. Service messages are kept only for batches that failed
                        // or warned.
                        isMessageWarning |= hasWarning;
                        result = success;
                        if (!success || hasWarning)
                        {
                            logMessage.AppendLine(serviceMessage);
                        }

                        if (!success)
                        {
                            break;
                        }
                    }
                    while (pushed < data.Rows.Count);
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent(ex);
                // An exception on a block that is not required is reported with Result true. Only
                // required blocks turn an exception into a failed push.
                return new PushDataResponse { Result = !dsbSettings.IsRequired, HasWarningMessage = false, LogMessage = "Failed. " + ex.Message };
            }

            return new PushDataResponse { Result = result, HasWarningMessage = isMessageWarning, LogMessage = logMessage.ToString() };
        }
    }
}
