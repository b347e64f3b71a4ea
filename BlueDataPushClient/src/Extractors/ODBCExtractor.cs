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
    public class ODBCExtractor : BaseExtractor
    {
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

        private Dictionary<string, string> retrieveColumnNames(OdbcDataReader reader)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string text = reader.GetName(i);
                string text2 = text.Replace(" ", "_").Replace("\"", string.Empty);
                text2 = text2.Replace("@", "_").Replace("'", "_").Replace("-", "_");
                if (BaseExtractor.AppFields.Contains(text2.ToLower()))
                {
                    text2 += "_1";
                }

                if (!dictionary.ContainsKey(text2))
                {
                    dictionary.Add(text2, "\"" + text.TrimStart('"').TrimEnd('"') + "\"");
                }
            }

            return dictionary;
        }

        /// <summary>
        /// The position of the column that retrieveColumnNames named after this original name (the first of that name)
        /// </summary>
        private static int GetColumnIndex(OdbcDataReader reader, string originalName)
        {
            return Enumerable.Range(0, reader.FieldCount).First(i => "\"" + reader.GetName(i).TrimStart('"').TrimEnd('"') + "\"" == originalName);
        }

        public override Dictionary<string, string> retrieveColumnNames(DataSourceBlock dsb)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            try
            {
                string oDBCDSN = dsb.DataBlockSettings.ODBCDSN;
                string oDBCQuery = dsb.DataBlockSettings.ODBCQuery;
                string oDBCUsername = dsb.DataBlockSettings.ODBCUsername;
                string oDBCPassword = dsb.DataBlockSettings.ODBCPassword;
                using (OdbcConnection odbcConnection = new OdbcConnection(AddUidAndPasswordToDSN(oDBCDSN, oDBCUsername, oDBCPassword)))
                {
                    odbcConnection.Open();
                    using (OdbcCommand odbcCommand = new OdbcCommand(oDBCQuery, odbcConnection))
                    {
                        odbcCommand.CommandTimeout = BaseExtractor.COMMAND_TIMEOUT;
                        using (OdbcDataReader reader = odbcCommand.ExecuteReader())
                        {
                            dictionary = retrieveColumnNames(reader);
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

            return dictionary;
        }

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

        public bool IsConnectionValid(DataBlockSettings settings)
        {
            string oDBCDSN = settings.ODBCDSN;
            string oDBCQuery = settings.ODBCQuery;
            string oDBCUsername = settings.ODBCUsername;
            string oDBCPassword = settings.ODBCPassword;
            oDBCDSN = AddUidAndPasswordToDSN(oDBCDSN, oDBCUsername, oDBCPassword);
            return IsConnectionValid(oDBCDSN, oDBCQuery);
        }

        public override PushDataResponse SendDataToBlueWebService(DataBlockSettings dsbSettings, MultiDataBlockSchema mdbSchema, BlueWebServiceClient serviceClient, int maxSmallDataNb, string datasourceId, string apiKey, long transactionId, bool abortIfEmpty, bool doesNetTcpWork, bool importRegistered, bool isLastDataBlock, int progressStart, int progressEnd)
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool result = false;
            bool result2 = false;
            int num = maxSmallDataNb * 10;
            string text = apiKey.Clone().ToString();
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

                    string oDBCDSN = dsbSettings.ODBCDSN;
                    string oDBCQuery = dsbSettings.ODBCQuery;
                    string oDBCUsername = dsbSettings.ODBCUsername;
                    string oDBCPassword = dsbSettings.ODBCPassword;
                    using (OdbcConnection odbcConnection = new OdbcConnection(AddUidAndPasswordToDSN(oDBCDSN, oDBCUsername, oDBCPassword)))
                    {
                        odbcConnection.Open();
                        using (OdbcCommand odbcCommand = new OdbcCommand(oDBCQuery, odbcConnection))
                        {
                            odbcCommand.CommandTimeout = BaseExtractor.COMMAND_TIMEOUT;
                            using (OdbcDataReader odbcDataReader = odbcCommand.ExecuteReader())
                            {
                                DataTable dataTable = new DataTable();
                                Dictionary<string, int> dictionary = new Dictionary<string, int>();
                                new Dictionary<string, string>();
                                Dictionary<string, string> dictionary2 = retrieveColumnNames(odbcDataReader);
                                foreach (string key in dictionary2.Keys)
                                {
                                    if (!dataTable.Columns.Contains(key))
                                    {
                                        dictionary.Add(key, GetColumnIndex(odbcDataReader, dictionary2[key]));
                                        dataTable.Columns.Add(key);
                                    }
                                }

                                int num3 = 0;
                                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart, string.Empty, false);
                                if (odbcDataReader.HasRows)
                                {
                                    while (odbcDataReader.Read())
                                    {
                                        DataRow dataRow = dataTable.NewRow();
                                        foreach (KeyValuePair<string, int> item in dictionary)
                                        {
                                            dataRow[item.Key] = odbcDataReader[item.Value];
                                        }

                                        dataTable.Rows.Add(dataRow);
                                        if (dataTable.Rows.Count == maxSmallDataNb)
                                        {
                                            DataTransaction currentDataTransaction = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                            if ((currentDataTransaction != null) && currentDataTransaction.GetProgressStatus == Common.Enums.TransactionProgressStatus.Canceled)
                                            {
                                                break;
                                            }

                                            string[] userAttributeList;
                                            string empty = string.Empty;
                                            DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, datasourceId, progressStart + ((progressEnd - progressStart) * num3 / num), string.Empty, false);
                                            apiKey = text;
                                            bool flag = false;
                                            bool flag2 = false;
                                            if (doesNetTcpWork)
                                            {
                                                MemoryStream dataTableStream = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushStreamDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, dataTableStream, out flag, out empty, out flag2);
                                            }
                                            else
                                            {
                                                IDataRow[] objectForWS = MapDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushObjectDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, objectForWS, out flag, out empty, out flag2);
                                            }

                                            dataTable.Rows.Clear();
                                            num3 += maxSmallDataNb;
                                            if (num < num3)
                                            {
                                                num = num3;
                                            }

                                            if (!result)
                                            {
                                                result = flag;
                                            }

                                            result2 = flag2;
                                            if (!flag2 || flag)
                                            {
                                                stringBuilder.AppendLine(empty);
                                                if (!flag2)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (dataTable.Rows.Count != 0)
                                    {
                                        DataTransaction currentDataTransaction2 = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                        if ((currentDataTransaction2 == null) || currentDataTransaction2.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                        {
                                            apiKey = text;
                                            string[] userAttributeList;
                                            string text2;
                                            bool flag3;
                                            bool flag4;
                                            if (doesNetTcpWork)
                                            {
                                                MemoryStream dataTableStream2 = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushStreamDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, dataTableStream2, out flag3, out text2, out flag4);
                                            }
                                            else
                                            {
                                                IDataRow[] objectForWS2 = this.MapDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                                serviceClient.PushObjectDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, objectForWS2, out flag3, out text2, out flag4);
                                            }

                                            if (!result)
                                            {
                                                result = flag3;
                                            }

                                            result2 = flag4;
                                            if (!flag4 || flag3)
                                            {
                                                stringBuilder.AppendLine(text2);
                                            }
                                        }

                                        dataTable.Rows.Clear();
                                    }
                                }
                                else
                                {
                                    DataTransaction currentDataTransaction3 = DataTransactionLogic.GetCurrentDataTransaction(datasourceId);
                                    if ((currentDataTransaction3 == null) || currentDataTransaction3.GetProgressStatus != Common.Enums.TransactionProgressStatus.Canceled)
                                    {
                                        string[] userAttributeList;
                                        string text3;
                                        bool flag5;
                                        bool flag6;
                                        if (doesNetTcpWork)
                                        {
                                            MemoryStream dataTableStream3 = MapNetTCPDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                            serviceClient.PushStreamDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, dataTableStream3, out flag5, out text3, out flag6);
                                        }
                                        else
                                        {
                                            IDataRow[] objectForWS3 = this.MapDataFromClientToBlue(mdbSchema, dataTable, out userAttributeList);
                                            serviceClient.PushObjectDataV2(apiKey, userAttributeList, dsbSettings.DataBlockName, transactionId, objectForWS3, out flag5, out text3, out flag6);
                                        }

                                        if (!result)
                                        {
                                            result = flag5;
                                        }

                                        result2 = flag6;
                                        if (!flag6 || flag5)
                                        {
                                            stringBuilder.AppendLine(text3);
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
                Result = result2,
                HasWarningMessage = result,
                LogMessage = stringBuilder.ToString()
            };
        }

        /// <summary>
        /// Runs the query on the data block's DSN into a table whose columns are named as retrieveColumnNames names them
        /// </summary>
        private DataTable ReadDataTable(DataBlockSettings settings, string query)
        {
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
            throw new NotSupportedException();
        }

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
            DataSet allData = retrieveDataToDataSet(dsb);
            if (allData == null)
            {
                return null;
            }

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
            DataSet data = retrieveDataToDataSet(dsb);
            return data == null ? 0 : data.Tables[0].Rows.Count;
        }

        public override IEnumerable<DataRow> RetrieveData(DataSource dataSource)
        {
            foreach (DataRow dataRow in ReadDataTable(dataSource.DataBlock.DataBlockSettings, GetQuery(dataSource)).Rows)
            {
                yield return dataRow;
            }
        }

        public override DataTable GetDataTableSchema(DataSource dataSource)
        {
            throw new NotSupportedException();
        }
    }
}
