/*
 * Reads the first worksheet the OLE DB provider lists in an Excel workbook and hands its contents
 * to the BaseExtractor pipeline in several shapes: a map of cleaned-up column names, string rows,
 * DataSets (whole or sliced by row index), row counts, a lazily streamed row sequence, and batched
 * pushes to the Blue web service. Every reader builds its own connection string, using the ACE
 * 12.0 provider for ".xlsx" paths and Jet 4.0 otherwise, and picks the sheet from the provider's
 * table schema. Column headers are made safe by the same character replacements and "_1" suffix
 * rule in three places, so any change must be repeated in each. The push path works on a temporary
 * copy whose path is kept in _tmpCopyFilePath until RemoveTempFile deletes it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.ServiceProcess;
using System.Text;
using BlueDataPushClient.Core;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Common.Model;
using BlueDataPushClient.Model;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Common;

namespace BlueDataPushClient.Extractors
{
    /// <summary>
    /// Extractor for Excel workbooks; each call opens and closes its own OLE DB connection, so the
    /// only state kept between calls is the temp-copy path and the last incremental DataSet.
    /// </summary>
    public class ExcelFileExtractor : BaseExtractor
    {
        /// <summary>
        /// Path of the temporary workbook copy made by SendDataToBlueWebService; RemoveTempFile
        /// deletes whatever file this names, and it stays set after the push.
        /// </summary>
        public string _tmpCopyFilePath;
        /// <summary>
        /// Holds the full sheet most recently loaded by the sliced retrieveDataToDataSet; it is
        /// reloaded on every slice call and set to null once a slice runs past the last row.
        /// </summary>
        private DataSet IncremetalDataSet = null;

        /// <summary>
        /// Builds a map from cleaned column name to the header as it appears in the sheet, by
        /// loading the whole first sheet and walking its columns; on any error it logs and returns
        /// whatever was collected, possibly an empty map.
        /// </summary>
        public override Dictionary<string, string> retrieveColumnNames(DataSourceBlock dsb)
        {
            Dictionary<string, string> retColumns = new Dictionary<string, string>();
            try
            {
                // Only this method wraps its file access in a SoddingNetworkAuth scope built from
                // the block's Excel network username, password and domain; the other readers open
                // the path without it.
                using (new SoddingNetworkAuth(dsb.DataBlockSettings.ExcelNetCredUsername, dsb.DataBlockSettings.ExcelNetCredPassword, dsb.DataBlockSettings.ExcelNetCredDomain))
                {
                    String path = dsb.DataBlockSettings.ExcelFilePath;
                    DataSet ds = new DataSet();
                    string connStr = "";
                    // The extension test is case-sensitive, so a path ending in ".XLSX" falls
                    // through to the Jet 4.0 provider.
                    if (path.EndsWith(".xlsx"))
                        connStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;\"";
                    else
                        connStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=Excel 8.0;";

                    using OleDbConnection conn = new OleDbConnection(connStr);
                    conn.Open();
                    // The Tables schema rowset lists one row per sheet or named range; the code
                    // takes the first row the provider returns, not necessarily the first tab in
                    // the workbook.
                    DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    // Column index 2 of the OLE DB Tables schema rowset is TABLE_NAME, which for
                    // Excel holds the sheet name such as "Sheet1$".
                    String sheetName = dt.Rows[0][dt.Columns[2].ColumnName].ToString();
                    OleDbDataAdapter adap = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "]", conn);
                    adap.Fill(ds, "XLData");
                    conn.Close();

                    foreach (DataColumn colu in ds.Tables[0].Columns)
                    {
                        // Spaces become underscores and double quotes are dropped, and the next
                        // line turns "@", "'" and "-" into underscores, so a header "Unit
                        // Price-EU" becomes "Unit_Price_EU".
                        var stringColumnName = colu.ColumnName.Replace(" ", "_").Replace("\"", "");
                        stringColumnName = stringColumnName.Replace("@", "_").Replace("'", "_").Replace("-", "_");
                        // A cleaned name whose lowercase form is in AppFields gets "_1" appended,
                        // so it cannot clash with those field names.
                        if (AppFields.Contains(stringColumnName.ToLower()))
                            stringColumnName = stringColumnName + "_1";
                        // When two headers clean up to the same name, only the first is kept,
                        // mapped to its own original header.
                        if (!retColumns.ContainsKey(stringColumnName))
                        {
                            retColumns.Add(stringColumnName, colu.ColumnName);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
            }
            return retColumns;
        }

        /// <summary>
        /// Returns every row of the first sheet as a list of cell strings in column order; errors
        /// are logged and the rows gathered so far are returned.
        /// </summary>
        public override List<List<string>> retrieveData(DataSourceBlock dsb)
        {
            List<List<string>> retListData = new List<List<string>>();
            DataSet ds = new DataSet();
            try
            {
                string connStr = "";
                if (dsb.DataBlockSettings.ExcelFilePath.EndsWith(".xlsx"))
                    connStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + dsb.DataBlockSettings.ExcelFilePath + ";Extended Properties=\"Excel 12.0;\"";
                else
                    connStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dsb.DataBlockSettings.ExcelFilePath + ";Extended Properties=Excel 8.0;";

                using OleDbConnection conn = new OleDbConnection(connStr);
                conn.Open();
                DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                String sheetName = dt.Rows[0][dt.Columns[2].ColumnName].ToString();
                OleDbDataAdapter adap = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "]", conn);
                adap.Fill(ds, "XLData");
                conn.Close();
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    List<String> tmpStringSet = new List<String>();
                    for (int i = 0; i < r.ItemArray.Length; i++)
                    {
                        // Empty cells come back as DBNull, whose ToString is an empty string, so
                        // blanks appear as "" rather than null.
                        String tmpItem = r.ItemArray[i].ToString();
                        tmpStringSet.Add(tmpItem);
                    }
                    retListData.Add(tmpStringSet);
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent("Failed to retrieve data.", ex.ToString());
            }
            return retListData;
        }

        /// <summary>
        /// Index-ranged string retrieval is not offered for Excel; callers must use the DataSet
        /// overload that takes a row range.
        /// </summary>
        public override List<List<string>> retrieveData(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads the whole first sheet into a DataSet table named "XLData" and renames its columns
        /// in place with the same cleaning rules as retrieveColumnNames.
        /// </summary>
        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb)
        {
            var ds = new DataSet();
            try
            {
                string connectionString;
                if (dsb.DataBlockSettings.ExcelFilePath.EndsWith(".xlsx"))
                    connectionString =
                        "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + dsb.DataBlockSettings.ExcelFilePath +
                        ";Extended Properties=\"Excel 12.0;\"";
                else
                    connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dsb.DataBlockSettings.ExcelFilePath + ";Extended Properties=Excel 8.0;";
                using OleDbConnection conn = new OleDbConnection(connectionString);
                conn.Open();

                DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                String sheetName = dt.Rows[0][dt.Columns[2].ColumnName].ToString();

                OleDbDataAdapter adap = new OleDbDataAdapter("SELECT * FROM [" + sheetName + "]", conn);

                adap.Fill(ds, "XLData");
                conn.Close();

                foreach (DataColumn colu in ds.Tables[0].Columns)
                {
                    // Unlike retrieveColumnNames, duplicates are not skipped here: if two headers
                    // clean up to the same name, the rename throws, and the catch below logs it
                    // and returns null.
                    var name = colu.ColumnName.Replace(" ", "_").Replace("\"", "");
                    name = name.Replace("@", "_").Replace("'", "_").Replace("-", "_");
                    colu.ColumnName = name;
                    if (AppFields.Contains(name.ToLower()))
                        colu.ColumnName = name + "_1";
                }

                return ds;
            }
            catch (Exception ex)
            {
                // Callers must handle a null DataSet on failure; GetDataCount and the sliced
                // overload both check for it.
                ApplicationManager.LogWindowServiceEvent(ex);
                return null;
            }
            return ds;
        }

        /// <summary>
        /// Returns rows startIndex through endIndex inclusive as a new one-table DataSet whose
        /// columns copy the cleaned names but hold plain string-typed columns.
        /// </summary>
        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            var ds = new DataSet();
            var tbl = new DataTable();
            // The whole sheet is read again on every call, so paging through a large sheet
            // re-reads the file once per page.
            IncremetalDataSet = retrieveDataToDataSet(dsb);
            if (IncremetalDataSet != null)
            {
                foreach (DataColumn colu in IncremetalDataSet.Tables[0].Columns)
                {
                    tbl.Columns.Add(colu.ColumnName);
                }

                // For example, with 25 rows, startIndex 20 and endIndex 29, rows 20 to 24 are
                // copied, then i reaches 25, which equals the row count, so the loop stops.
                for (var i = startIndex; i <= endIndex; i++)
                {
                    if (i == IncremetalDataSet.Tables[0].Rows.Count)
                    {
                        // Reaching the end of the sheet clears the cached DataSet.
                        IncremetalDataSet = null;
                        break;
                    }
                    else
                    {
                        var dr = IncremetalDataSet.Tables[0].Rows[i];
                        tbl.Rows.Add(dr.ItemArray);
                    }
                }
            }
            // When the load fails, the returned DataSet still holds one table, with no columns and
            // no rows.
            ds.Tables.Add(tbl);
            return ds;
        }

        /// <summary>
        /// Counts rows by loading the full sheet through retrieveDataToDataSet; a failed load gives
        /// 0.
        /// </summary>
        public override int GetDataCount(DataSourceBlock dsb)
        {
            var ds = retrieveDataToDataSet(dsb);
            var count = 0;
            if (ds != null)
            {
                count = ds.Tables[0].Rows.Count;
            }
            return count;
        }

        /// <summary>
        /// Counts the data rows of the first sheet of the file at path by reading them one by one,
        /// without building a table.
        /// </summary>
        public int GetDataCount(string path)
        {
            // -1 means the file is missing or reading it threw; 0 means the file opened but the
            // sheet has no data rows.
            int count = -1;
            try
            {
                string connStr;
                if (path.EndsWith(".xlsx"))
                    connStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;\"";
                else
                    connStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=Excel 8.0;";


                if (File.Exists(path))
                {
                    count = 0;

                    using (OleDbConnection conn = new OleDbConnection(connStr))
                    {
                        conn.Open();


                        DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                        string sheetName = dt.Rows[0][dt.Columns[2].ColumnName].ToString();

                        var command = new OleDbCommand("SELECT * FROM [" + sheetName + "]", conn);
                        // The reader command is allowed 300 seconds, here and in the other
                        // reader-based methods.
                        command.CommandTimeout = 300;
                        using (OleDbDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent(ex);
            }
            return count;
        }

        /// <summary>
        /// Deletes the temp copy named by _tmpCopyFilePath if it exists; File.Exists returns false
        /// for a null path, so calling this before any copy was made does nothing.
        /// </summary>
        public void RemoveTempFile()
        {
            if (File.Exists(_tmpCopyFilePath))
                File.Delete(_tmpCopyFilePath);
        }
        
        /// <summary>
        /// Pushes the sheet to the service in batches of maxSmallDataNb rows, updating transaction
        /// progress between progressStart and progressEnd and stopping early on cancellation or a
        /// failed push.
        /// </summary>
        public override PushDataResponse SendDataToBlueWebService(DataBlockSettings dsbSettings, MultiDataBlockSchema mdbSchema, BlueWebServiceClient serviceClient, int maxSmallDataNb, string datasourceId, string apiKey, long transactionId, bool abortIfEmpty, bool doesNetTcpWork, bool importRegistered, bool isLastDataBlock, int progressStart, int progressEnd)
        {
            var logMessage = new StringBuilder();
            var hasWarning = false;
            var result = true;
            try
            {
                // When importRegistered is false, nothing is read and the method returns Result
                // true with no warning and an empty log.
                if (importRegistered)
                {
                    if (dsbSettings == null)
                    {
                        return new PushDataResponse() { Result = false, HasWarningMessage = false, LogMessage = "Excel File Extractor: data block setting is null" };
                    }
                    // The file is read from a temp copy, and its path is stored in the field so
                    // the finally block can delete it even after an early return.
                    var filePath = _tmpCopyFilePath = ApplicationManager.CopyExcelFileToTempFolder(dsbSettings);
                    if (String.IsNullOrEmpty(filePath))
                    {
                        return new PushDataResponse() { Result = false, HasWarningMessage = false, LogMessage = "Excel File Extractor: failed to copy file" };
                    }
                    // This row count serves only as the denominator of the progress formula below;
                    // -1 skips the import and logs the block name.
                    var dataCount = GetDataCount(filePath);
                    if (dataCount != -1)
                    {
                        var initialApiKey = apiKey.Clone().ToString();
                        string connStr;
                        if (filePath.EndsWith(".xlsx"))
                            connStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 12.0;\"";
                        else
                            connStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties=Excel 8.0;";

                        using (OleDbConnection connection = new OleDbConnection(connStr))
                        {
                            connection.Open();

                            DataTable dt = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                            string sheetName = string.Empty;

                            // If the schema table is null, the sheet name stays empty and the
                            // query becomes "SELECT * FROM []".
                            if (dt != null)
                            {
                                sheetName = dt.Rows[0][dt.Columns[2].ColumnName].ToString();
                            }

                            var command = new OleDbCommand("SELECT * FROM [" + sheetName + "]", connection);
                            command.CommandTimeout = 300;
                            using (OleDbDataReader reader = command.ExecuteReader())
                            {
                                var dataTableRows = new DataTable();
                                var indexesToRetrieve = new Dictionary<string, int>();
                                // Builds the outgoing table's columns and the map from each column
                                // to its reader ordinal before any row is read.
                                RetrieveFieldIntoDataTable(reader, dataTableRows, indexesToRetrieve);
                                int processedCount = 0;
                                // Progress is first set to progressStart before any row is sent.
                                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart, String.Empty);
                                if ((reader != null) && (reader.HasRows))
                                {
                                    while (reader.Read())
                                    {
                                        DataRow dr = dataTableRows.NewRow();
                                        foreach (var item in indexesToRetrieve)
                                        {
                                            dr[item.Key] = reader[item.Value];
                                        }
                                        dataTableRows.Rows.Add(dr);
                                        // A batch is sent each time the buffer reaches exactly
                                        // maxSmallDataNb rows; the remainder is handled after the
                                        // loop.
                                        if (dataTableRows.Rows.Count == maxSmallDataNb)
                                        {
                                            var transaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                            // Cancellation is checked only when a batch is full,
                                            // and breaking here leaves the buffered rows in place
                                            // for the check after the loop.
                                            if (transaction?.GetProgressStatus == Common.Enums.TransactionProgressStatus.Canceled)
                                            {
                                                break;
                                            }
                                            // Integer maths, multiplying before dividing: with
                                            // progressStart 10, progressEnd 90, 200 rows processed
                                            // and a count of 1000, progress is 10 + 80 × 200 /
                                            // 1000 = 26.
                                            DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart + (progressEnd - progressStart) * processedCount / dataCount, String.Empty);
                                            apiKey = initialApiKey;
                                            string[] columns;
                                            string serviceMessage;
                                            bool hasWarningMessage, success;
                                            // doesNetTcpWork chooses between a mapped data stream
                                            // sent with PushStreamDataV2 and mapped objects sent
                                            // with PushObjectDataV2; both return the warning flag,
                                            // service message and success flag.
                                            if (doesNetTcpWork)
                                            {
                                                var dataStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTableRows, out columns);
                                                serviceClient.PushStreamDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, dataStream, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            else
                                            {
                                                var dataToSend = MapDataFromClientToBlue(mdbSchema, dataTableRows, out columns);
                                                serviceClient.PushObjectDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, dataToSend, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            // The buffer is cleared before the failure check, so a
                                            // failed batch leaves no rows for the final push after
                                            // the loop.
                                            dataTableRows.Rows.Clear();
                                            processedCount += maxSmallDataNb;
                                            // hasWarning is sticky: once any batch reports a
                                            // warning, the response keeps HasWarningMessage true.
                                            if (!hasWarning)
                                            {
                                                hasWarning = hasWarningMessage;
                                            }
                                            // Service messages are logged only for failures or
                                            // warnings; a failure also sets result to false and
                                            // stops reading.
                                            if (!success || hasWarningMessage)
                                            {
                                                logMessage.AppendLine(serviceMessage);
                                                if (!success)
                                                {
                                                    result = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Progress jumps to progressEnd once the loop ends, whether
                                    // the rows ran out, the run was canceled or a push failed.
                                    DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressEnd, String.Empty);
                                    // Rows left over from a partial batch, or held back by a
                                    // cancellation break, are sent here unless the transaction is
                                    // canceled.
                                    if (dataTableRows.Rows.Count != 0)
                                    {
                                        var transaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                        if (transaction?.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                        {
                                            apiKey = initialApiKey;
                                            string[] columns;
                                            string serviceMessage;
                                            bool hasWarningMessage, success;
                                            if (doesNetTcpWork)
                                            {
                                                var dataStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTableRows, out columns);
                                                serviceClient.PushStreamDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, dataStream, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            else
                                            {
                                                var dataToSend = MapDataFromClientToBlue(mdbSchema, dataTableRows, out columns);
                                                serviceClient.PushObjectDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, dataToSend, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            if (!hasWarning)
                                            {
                                                hasWarning = hasWarningMessage;
                                            }
                                            // The final batch's success becomes the overall
                                            // result; earlier batches that failed have already
                                            // broken out with an empty buffer, so this does not
                                            // hide an earlier failure.
                                            result = success;
                                            if (!success || hasWarningMessage)
                                            {
                                                logMessage.AppendLine(serviceMessage);
                                            }
                                        }
                                        dataTableRows.Rows.Clear();
                                    }
                                }
                                else
                                {
                                    // A sheet with no data rows still sends one push of the empty
                                    // table carrying the column headers, unless the transaction is
                                    // canceled.
                                    var transaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                    if (transaction?.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                    {
                                        string[] columns;
                                        string serviceMessage;
                                        bool hasWarningMessage, success;
                                        if (doesNetTcpWork)
                                        {
                                            var dataStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTableRows, out columns);
                                            serviceClient.PushStreamDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, dataStream, out hasWarningMessage, out serviceMessage, out success);
                                        }
                                        else
                                        {
                                            var dataToSend = MapDataFromClientToBlue(mdbSchema, dataTableRows, out columns);
                                            serviceClient.PushObjectDataV2(apiKey, columns, dsbSettings.DataBlockName, transactionId, dataToSend, out hasWarningMessage, out serviceMessage, out success);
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
                            }
                        }
                    }
                    else
                    {
                        // Reached when GetDataCount on the copy returned -1; the response still
                        // has Result true unless a push elsewhere set it false.
                        logMessage.AppendLine("Failed to load data from " + dsbSettings.DataBlockName);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent(ex);
                // On an exception, only blocks marked IsRequired turn the result into a failure;
                // optional blocks report success with the error text in the log.
                if (dsbSettings.IsRequired)
                {
                    return new PushDataResponse() { Result = false, HasWarningMessage = false, LogMessage = "Failed. " + ex.Message };
                }
                else
                {
                    return new PushDataResponse() { Result = true, HasWarningMessage = false, LogMessage = "Failed. " + ex.Message };
                }
            }
            finally
            {
                // the copy of the workbook read for this push
                RemoveTempFile();
            }
            // Also reached with Result true and an empty log when importRegistered is false.
            return new PushDataResponse() { Result = result, HasWarningMessage = hasWarning, LogMessage = logMessage.ToString() };
        }

        /// <summary>
        /// Lazily yields the rows selected by GetQuery from the first sheet; the connection and
        /// reader stay open until the caller finishes or disposes the enumeration.
        /// </summary>
        public override IEnumerable<DataRow> RetrieveData(DataSource dataSource)
        {
            string connStr;
            if (dataSource.DataBlock.DataBlockSettings.ExcelFilePath.EndsWith(".xlsx"))
                connStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + dataSource.DataBlock.DataBlockSettings.ExcelFilePath + ";Extended Properties=\"Excel 12.0;\"";
            else
                connStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dataSource.DataBlock.DataBlockSettings.ExcelFilePath + ";Extended Properties=Excel 8.0;";

            using (OleDbConnection conn = new OleDbConnection(connStr))
            {
                conn.Open();
                DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                String sheetName = dt.Rows[0][dt.Columns[2].ColumnName].ToString();
                // The SQL comes from GetQuery with the chosen sheet name, so the selection can
                // differ from the plain SELECT * used by the other methods.
                String query = GetQuery(dataSource, sheetName);
                using (OleDbCommand myCommand = new OleDbCommand(query, conn))
                {
                    myCommand.CommandTimeout = 300;
                    // SequentialAccess makes the reader stream each row's fields rather than
                    // buffer the whole row.
                    using (OleDbDataReader reader = myCommand.ExecuteReader(CommandBehavior.SequentialAccess))
                    {
                        if (reader.HasRows)
                        {
                            var dataTable = new DataTable();
                            var indexesToRetrieve = new Dictionary<string, int>();
                            // If the sheet has no rows, the enumeration yields nothing and no
                            // table is built.
                            RetrieveFieldIntoDataTable(reader, dataTable, indexesToRetrieve);
                            while (reader.Read())
                            {
                                // Each yielded row is created from the shared table but never
                                // added to its Rows, so the table itself stays empty.
                                var dr = dataTable.NewRow();
                                foreach (var item in indexesToRetrieve)
                                {
                                    dr[item.Key] = reader[item.Value];
                                }
                                yield return dr;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schema-only retrieval is not offered for Excel.
        /// </summary>
        public override DataTable GetDataTableSchema(DataSource dataSource)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds one string column per distinct cleaned reader field name to dt and records in
        /// indexesToRetrieve which reader ordinal fills it.
        /// </summary>
        private void RetrieveFieldIntoDataTable(OleDbDataReader reader, DataTable dt, Dictionary<string, int> indexesToRetrieve)
        {
            // The ordinal advances for every reader field, including skipped duplicates, so mapped
            // ordinals stay true: fields "A B", "A_B", "C" map A_B to 0, skip the second, and map
            // C to 2.
            var indexNumber = 0;
            var columnNames = new string[reader.FieldCount];
            for (var i = 0; i < reader.FieldCount; i++)
            {
                columnNames[i] = reader.GetName(i);
            }
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var stringColumnName = columnNames[i].Replace(" ", "_").Replace("\"", "");
                stringColumnName = stringColumnName.Replace("@", "_").Replace("'", "_").Replace("-", "_");
                if (AppFields.Contains(stringColumnName.ToLower()))
                    stringColumnName = stringColumnName + "_1";
                // When a cleaned name repeats, the first field wins and later fields with that
                // name are not read at all.
                if (!dt.Columns.Contains(stringColumnName))
                {
                    indexesToRetrieve.Add(stringColumnName, indexNumber);
                    dt.Columns.Add(stringColumnName);
                }
                indexNumber++;
            }
        }
    }
}
