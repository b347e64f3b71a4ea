/*
 * Reads a CSV file for a data block, detecting its encoding first, and pushes its rows to the Blue
 * web service in batches. SendDataToBlueWebService drives the push: it copies the file to a
 * temporary path stored in _tmpCopyFilePath and counts the records. It then streams them into a
 * DataTable, sends each full batch of maxSmallDataNb rows and then any remainder, updates
 * transaction progress, stops on cancel or failure, and finally deletes the copy. Headers are
 * cleaned the same way in retrieveColumnNames and RetrieveFieldIntoDataTable.
 * retrieveDataToDataSet, GetDataCount(DataSourceBlock) and RetrieveData read the temporary copy,
 * so they need _tmpCopyFilePath to point at an existing file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Common.Model;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Utilities;
using LumenWorks.Framework.IO.Csv;

namespace BlueDataPushClient.Extractors
{
    public class CsvFileExtractor : BaseExtractor
    {
        #region Fields

        /// <summary>
        /// Holds the whole file's table as loaded by the ranged retrieveDataToDataSet. It is set to
        /// null once a range reaches the last row.
        /// </summary>
        DataSet IncremetalDataSet;
        /// <summary>
        /// Path of the temporary copy made by SendDataToBlueWebService. The DataSet and DataRow
        /// readers read it, and RemoveTempFile deletes it.
        /// </summary>
        public string _tmpCopyFilePath;

        #endregion Fields

        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns a dictionary with the names of the columns as keys and the original name as value
        /// </summary>
        public override Dictionary<string, string> retrieveColumnNames(DataSourceBlock dsb)
        {
            // Keys are the cleaned names and values are the trimmed original headers, still with
            // any quotes. This reads the block's configured file, not the temporary copy, and only
            // its first line. On an error the failure is logged and the names gathered so far are
            // returned.
            var columnNames = new Dictionary<string, string>();
            StreamReader reader = null;
            try
            {
                string path = dsb.DataBlockSettings.CsvFilePath;

                reader = GetReader(path);
                if (reader != null)
                {
                    // Read the header line from CSV file
                    var headerLine = reader.ReadLine();

                    // Splits on commas outside double quotes: the lookahead requires an even
                    // number of quote characters between the comma and the line end. For example,
                    // a,"b,c",d splits into a, "b,c" and d.
                    Regex CSVParser = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");

                    //get column names with regex to split into csv column names (not compatible with LumenWorks because the data won't have the "")
                    if (headerLine != null)
                    {
                        var columns = CSVParser.Split(headerLine);
                        var count = columns.Length;
                        for (var i = 0; i < count; i++)
                        {
                            columns[i] = columns[i].Trim();
                            var originalColName = columns[i];

                            if (!string.IsNullOrEmpty(columns[i]))
                            {
                                // "Last Name" becomes Last_Name and "user-id" becomes user_id. A
                                // name whose lowercase form is an AppFields key, such as Status,
                                // gains _1 and becomes Status_1.
                                columns[i] = columns[i].Replace(" ", "_").Replace("\"", "");
                                columns[i] = columns[i].Replace("@", "_").Replace("'", "_").Replace("-", "_");

                                if (AppFields.Contains(columns[i].ToLower()))
                                    columns[i] = columns[i] + "_1";
                                // When headers clean to the same name, only the first one's
                                // original name is kept.
                                if (!columnNames.ContainsKey(columns[i]))
                                {
                                    columnNames.Add(columns[i], originalColName);
                                }
                            }
                        }
                    }
                }

                reader.Close();

            }
            catch (Exception e)
            {
                if (reader != null)
                {
                    reader.Close();
                }

                ApplicationManager.LogApplicationEvent(e);

            }

            return columnNames;
        }


        /// <summary>
        /// Reads the block's configured file directly, not the temporary copy. Returns every record
        /// after the header with all its fields in file order. On any error the failure is logged
        /// and the rows read so far are returned.
        /// </summary>
        public override List<List<string>> retrieveData(DataSourceBlock dsb)
        {
            var data = new List<List<string>>();
            try
            {
                var path = dsb.DataBlockSettings.CsvFilePath;
                using (var reader = GetReader(path))
                {
                    using (var csv = new CsvReader(reader, true))
                    {
                        csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty; //This replaces null field interpretations by string.empty

                        // Fill data to list
                        while (csv.ReadNextRecord())
                        {
                            var list = new List<string>();
                            for (var x = 0; x < csv.FieldCount; x++)
                            {
                                list.Add(csv[x]);
                            }

                            data.Add(list);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationManager.LogWindowServiceEvent("Failed to retrieve data.", ex.ToString());
            }

            return data;
        }

        /// <summary>
        /// Ranged reading as string lists is not offered for CSV files.
        /// </summary>
        public override List<List<string>> retrieveData(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            throw new NotSupportedException();
        }

        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb)
        {
            var data = new DataSet();
            var dt = new DataTable();
            try
            {
                // Columns are limited to the cleaned header names of the block's configured file,
                // but rows are read from _tmpCopyFilePath, so both files are expected to share a
                // header.
                Dictionary<string, string> columnNames = retrieveColumnNames(dsb);
                Dictionary<string, int> indexesToRetrieve = new Dictionary<string, int>();

                if (columnNames != null)
                {
                    using (var reader = GetReader(_tmpCopyFilePath))
                    {
                        using (var csv = new CsvReader(reader, true))
                        {
                            RetrieveFieldIntoDataTable(csv, columnNames.ContainsKey, dt, indexesToRetrieve);

                            csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty; //This replaces null field interpretations by string.empty
                            while (csv.ReadNextRecord())
                            {
                                var dr = dt.NewRow();
                                // indexesToRetrieve maps each kept column to its position in the
                                // record, so skipped or repeated headers do not shift the values.
                                foreach (KeyValuePair<string, int> pair in indexesToRetrieve)
                                {
                                    dr[pair.Key] = csv[pair.Value];
                                }
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationManager.LogWindowServiceEvent(e);
                // Any error, including an unset or missing copy path, gives null rather than an
                // empty set.
                return null;
            }
            data.Tables.Add(dt);
            return data;
        }

        /// <summary>
        /// Loads the whole copy through retrieveDataToDataSet on every call and copies rows
        /// startIndex to endIndex inclusive. Reaching the row count drops the loaded set and stops
        /// further copying. So with 5 rows, a range of 3 to 7 returns rows 3 and 4.
        /// </summary>
        public override DataSet retrieveDataToDataSet(DataSourceBlock dsb, int startIndex, int endIndex)
        {
            var data = new DataSet();
            var dt = new DataTable();

            IncremetalDataSet = this.retrieveDataToDataSet(dsb);
            if (IncremetalDataSet != null)
            {
                foreach (DataColumn column in IncremetalDataSet.Tables[0].Columns)
                {
                    // Columns are recreated by name only, so they are text columns. Values are
                    // copied by position from ItemArray.
                    dt.Columns.Add(column.ColumnName);
                }

                for (int startI = startIndex; startI <= endIndex; startI++)
                {
                    if (IncremetalDataSet != null && startI == IncremetalDataSet.Tables[0].Rows.Count)
                    {
                        IncremetalDataSet = null;
                    }
                    else if (IncremetalDataSet != null)
                    {
                        DataRow currRow = IncremetalDataSet.Tables[0].Rows[startI];
                        dt.Rows.Add(currRow.ItemArray);
                    }

                }
            }
            else
            {
                // Null when the full load failed.
                return null;
            }

            data.Tables.Add(dt);
            return data;
        }

        /// <summary>
        /// Counts by loading every row of the temporary copy into a table. Returns 0 when that load
        /// fails.
        /// </summary>
        public override int GetDataCount(DataSourceBlock dsb)
        {
            var count = 0;
            DataSet data = this.retrieveDataToDataSet(dsb);

            if (data != null)
            {
                count = data.Tables[0].Rows.Count;
            }

            return count;
        }

        /// <summary>
        /// Returns -1 when the file does not exist. Otherwise returns the number of records after
        /// the header line. An error while reading is logged, and the count reached so far is
        /// returned, for example 0 if the reader cannot be opened.
        /// </summary>
        public int GetDataCount(string path)
        {
            var count = -1;
            try
            {
                if (!File.Exists(path))
                    return count;

                count = 0;

                using (var reader = GetReader(path))
                {
                    using (var csv = new CsvReader(reader, true))
                    {
                        csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty; //This replaces null field interpretations by string.empty

                        while (csv.ReadNextRecord())
                        {
                            count++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationManager.LogWindowServiceEvent(e);
            }

            return count;
        }

        /// <summary>
        /// File.Exists returns false for a null or empty path, so this does nothing when no copy
        /// was made.
        /// </summary>
        public void RemoveTempFile()
        {
            if (File.Exists(_tmpCopyFilePath))
                File.Delete(_tmpCopyFilePath);
        }

        /// <summary>
        /// Runs lazily as an iterator: nothing happens, not even the header lookup, until
        /// enumeration starts. The copy stays open until enumeration ends or the enumerator is
        /// disposed. Each yielded row is created from dt but never added to it, so it carries dt's
        /// columns while dt itself stays empty.
        /// </summary>
        public override IEnumerable<DataRow> RetrieveData(DataSource dataSource)
        {
            var dt = new DataTable();
            Dictionary<string, string> columnNames = retrieveColumnNames(dataSource.DataBlock);
            Dictionary<string, int> indexesToRetrieve = new Dictionary<string, int>();

            if (columnNames != null)
            {
                using (var reader = this.GetReader(_tmpCopyFilePath))
                {
                    using (var csv = new CsvReader(reader, true))
                    {
                        RetrieveFieldIntoDataTable(csv, columnNames.ContainsKey, dt, indexesToRetrieve);

                        csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty; //This replaces null field interpretations by string.empty

                        while (csv.ReadNextRecord())
                        {
                            var dr = dt.NewRow();

                            foreach (KeyValuePair<string, int> pair in indexesToRetrieve)
                            {
                                dr[pair.Key] = csv[pair.Value];
                            }

                            yield return dr;
                        }
                    }
                }
            }
        }

        public override DataTable GetDataTableSchema(DataSource dataSource)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Does nothing unless importRegistered is set, and then returns success with an empty log.
        /// Result is false when the latest push fails, and HasWarningMessage stays true once any
        /// push reports a warning. LogMessage gathers the service messages of failed or warned
        /// pushes. An exception gives Result false only for a required block and true otherwise,
        /// with the exception's message either way.
        /// </summary>
        public override PushDataResponse SendDataToBlueWebService(DataBlockSettings dsbSettings, MultiDataBlockSchema mdbSchema, BlueWebServiceClient serviceClient, int maxSmallDataNb, string datasourceId, string apiKey, long transactionId, bool abortIfEmpty, bool doesNetTcpWork, bool importRegistered, bool isLastDataBlock, int progressStart, int progressEnd)
        {
            var sbFailedCopies = new StringBuilder();
            var hasWarning = false;
            var serviceResult = true;

            try
            {
                if (importRegistered)
                {
                    if (dsbSettings == null)
                    {
                        return new PushDataResponse { Result = false, HasWarningMessage = false, LogMessage = "CSV File Extractor: data block setting is null" };
                    }

                    // The copy path is stored in the field so that the finally block deletes
                    // whatever copy was made.
                    string copyPath = _tmpCopyFilePath = ApplicationManager.CopyCSVFileToTempFolder(dsbSettings);

                    if (String.IsNullOrEmpty(copyPath))
                    {
                        return new PushDataResponse { Result = false, HasWarningMessage = false, LogMessage = "CSV File Extractor: failed to copy file" };
                    }

                    var dataCount = this.GetDataCount(copyPath);
                    // -1 means the copy does not exist; that case only adds a log line below.
                    if (dataCount != -1)
                    {
                        using (var reader = GetReader(copyPath))
                        {
                            using (var csv = new CsvReader(reader, true))
                            {
                                csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty; //This replaces null field interpretations by string.empty
                                var dataTable = new DataTable();
                                var indexesToRetrieve = new Dictionary<string, int>();
                                // Unlike retrieveDataToDataSet, every non-empty cleaned header
                                // becomes a column. The mapping helpers then pick the columns the
                                // schema pairs with target fields.
                                RetrieveFieldIntoDataTable(csv, columnName => !string.IsNullOrEmpty(columnName), dataTable, indexesToRetrieve);

                                var processedCount = 0;
                                string originalApiKey = apiKey.Clone().ToString();
                                // Progress is set to progressStart before any rows are read.
                                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart, string.Empty);
                                // A file with a header but no records still sends one push, with
                                // no rows, unless the transaction has been canceled.
                                if (dataCount == 0)
                                {
                                    string[] bcolNames;
                                    var currTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                    if (currTransaction == null || currTransaction.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                    {
                                        bool hasWarningMessage;
                                        string serviceMessage;
                                        bool success;
                                        if (doesNetTcpWork)
                                        {
                                            MemoryStream memStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out bcolNames);
                                            serviceClient.PushStreamDataV2(apiKey, bcolNames, dsbSettings.DataBlockName, transactionId, memStream, out hasWarningMessage, out serviceMessage, out success);
                                        }
                                        else
                                        {
                                            IDataRow[] dataRows = MapDataFromClientToBlue(mdbSchema, dataTable, out bcolNames);
                                            serviceClient.PushObjectDataV2(apiKey, bcolNames, dsbSettings.DataBlockName, transactionId, dataRows, out hasWarningMessage, out serviceMessage, out success);
                                        }

                                        if (!hasWarning)
                                            hasWarning = hasWarningMessage;
                                        serviceResult = success;
                                        if (!serviceResult || hasWarning)
                                        {
                                            sbFailedCopies.AppendLine(serviceMessage);
                                        }
                                    }
                                }
                                else
                                {
                                    while (csv.ReadNextRecord())
                                    {
                                        var dr = dataTable.NewRow();
                                        foreach (KeyValuePair<string, int> pair in indexesToRetrieve)
                                        {
                                            dr[pair.Key] = csv[pair.Value];
                                        }

                                        dataTable.Rows.Add(dr);

                                        // Each time the table holds maxSmallDataNb rows, the batch
                                        // is sent and the table is cleared for the next batch.
                                        if (dataTable.Rows.Count == maxSmallDataNb)
                                        {
                                            string[] bcolNames;
                                            var currTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                            // On cancel, this batch is not sent and its rows stay
                                            // in the table. The remainder step below checks cancel
                                            // again and skips them.
                                            if (currTransaction != null && currTransaction.GetProgressStatus == Common.Enums.TransactionProgressStatus.Canceled)
                                                break;
                                            // Progress reflects the rows sent before this batch,
                                            // with integer division. For example, start 10, end 50
                                            // and 200 of 1000 rows already sent give 10 + 40 * 200
                                            // / 1000 = 18.
                                            DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, (progressStart + ((progressEnd - progressStart) * (processedCount)) / dataCount), string.Empty);
                                            // Every push is given the key value the method
                                            // received.
                                            apiKey = originalApiKey;
                                            bool hasWarningMessage;
                                            string serviceMessage;
                                            bool success;
                                            if (doesNetTcpWork)
                                            {
                                                MemoryStream memStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out bcolNames);
                                                serviceClient.PushStreamDataV2(apiKey, bcolNames, dsbSettings.DataBlockName, transactionId, memStream, out hasWarningMessage, out serviceMessage, out success);
                                            }
                                            else
                                            {
                                                IDataRow[] dataRows = MapDataFromClientToBlue(mdbSchema, dataTable, out bcolNames);
                                                serviceClient.PushObjectDataV2(apiKey, bcolNames, dsbSettings.DataBlockName, transactionId, dataRows, out hasWarningMessage, out serviceMessage, out success);
                                            }

                                            // The table is cleared before the result is checked. A
                                            // failed batch therefore leaves no rows behind, and
                                            // the remainder push is skipped after the break.
                                            dataTable.Rows.Clear();
                                            // processedCount counts whole batches only; it feeds
                                            // the progress figure of the next batch.
                                            processedCount += maxSmallDataNb;
                                            if (!hasWarning)
                                                hasWarning = hasWarningMessage;
                                            if (!success || hasWarningMessage)
                                            {
                                                sbFailedCopies.AppendLine(serviceMessage);
                                                if (!success)
                                                {
                                                    serviceResult = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Progress reaches progressEnd before the last partial batch is
                                // sent.
                                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressEnd, string.Empty);

                                // Rows left over after the last full batch; for example, 2500 rows
                                // in batches of 1000 leave 500 here.
                                if (dataTable.Rows.Count != 0)
                                {
                                    string[] bcolNames;
                                    var currTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                    if (currTransaction == null || currTransaction.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                    {
                                        apiKey = originalApiKey;
                                        bool hasWarningMessage;
                                        string serviceMessage;
                                        bool success;
                                        if (doesNetTcpWork)
                                        {
                                            MemoryStream memStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out bcolNames);
                                            serviceClient.PushStreamDataV2(apiKey, bcolNames, dsbSettings.DataBlockName, transactionId, memStream, out hasWarningMessage, out serviceMessage, out success);
                                        }
                                        else
                                        {
                                            IDataRow[] dataRows = MapDataFromClientToBlue(mdbSchema, dataTable, out bcolNames);
                                            serviceClient.PushObjectDataV2(apiKey, bcolNames, dsbSettings.DataBlockName, transactionId, dataRows, out hasWarningMessage, out serviceMessage, out success);
                                        }

                                        if (!hasWarning)
                                            hasWarning = hasWarningMessage;
                                        // The result of this last push becomes the method's
                                        // Result.
                                        serviceResult = success;
                                        if (!success || hasWarningMessage)
                                        {
                                            sbFailedCopies.AppendLine(serviceMessage);
                                        }
                                    }

                                    dataTable.Rows.Clear();
                                }

                                csv.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // Reached only when the copy was not found after being made.
                        sbFailedCopies.AppendLine("Failed to load file from " + dsbSettings.DataBlockName);
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationManager.LogWindowServiceEvent(e);
                return dsbSettings.IsRequired ? new PushDataResponse { Result = false, HasWarningMessage = false, LogMessage = "Error. " + e.Message } : new PushDataResponse { Result = true, HasWarningMessage = false, LogMessage = "Error. " + e.Message };
            }
            finally
            {
                // the copy of the file read for this push
                RemoveTempFile();
            }

            return new PushDataResponse() { Result = serviceResult, HasWarningMessage = hasWarning, LogMessage = sbFailedCopies.ToString() };
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Adds to dt the file's columns whose cleaned names isRetrieved accepts, with their positions in the file; columns
        /// left out, or repeating a name already added, keep their place
        /// </summary>
        private void RetrieveFieldIntoDataTable(CsvReader csv, Func<string, bool> isRetrieved, DataTable dt, Dictionary<string, int> indexesToRetrieve)
        {
            // x counts every header, kept or not, so each stored index is that field's position
            // within a record.
            int x = 0;
            foreach (string fieldHeader in csv.GetFieldHeaders())
            {
                // Same replacements and AppFields suffix as retrieveColumnNames, without its trim.
                // Keep the two in step, since retrieveColumnNames' keys are used here as the
                // filter.
                var workcolstr = fieldHeader.Replace(" ", "_").Replace("\"", "");
                workcolstr = workcolstr.Replace("@", "_").Replace("'", "_").Replace("-", "_");

                if (AppFields.Contains(workcolstr.ToLower()))
                    workcolstr = workcolstr + "_1";
                if (isRetrieved(workcolstr) && !dt.Columns.Contains(workcolstr))
                {
                    indexesToRetrieve.Add(workcolstr, x);
                    dt.Columns.Add(workcolstr);
                }
                x++;
            }
        }

        /// <summary>
        /// Reads the whole file once only to detect its encoding, then opens a separate reader on
        /// the path. A missing file throws from ReadAllBytes. Because byte order mark detection is
        /// on, a BOM in the file still decides the encoding over the one passed in.
        /// </summary>
        private StreamReader GetReader(string filePath)
        {
            var td = new TextEncodingDetect();
            StreamReader reader;
            var buffer = File.ReadAllBytes(filePath);
            var detectEncoding = td.DetectEncoding(buffer, buffer.Length);

            // UTF-8 with or without a BOM is read as UTF-8; anything else is read with the current
            // culture's ANSI code page.
            if (detectEncoding == TextEncodingDetect.Encoding.UTF8_BOM || detectEncoding == TextEncodingDetect.Encoding.UTF8_NOBOM)
            {
                reader = new StreamReader(filePath, Encoding.UTF8, true);
            }
            else
            {
                // the system's ANSI code page (Encoding.Default on .NET Framework; on .NET it is UTF-8)
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // Registering the code pages provider lets GetEncoding resolve legacy code pages
                // on .NET Core and later, where they are not built in.
                reader = new StreamReader(filePath, Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage), true);
            }

            return reader;
        }
        #endregion

        #endregion Methods

    }
}
