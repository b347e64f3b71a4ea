using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Model;
using BlueDataPushClient.Utilities;

namespace BlueDataPushClient.Core
{
    /// <summary>
    /// Blue's data sources and imports, through the configured Blue web service
    /// </summary>
    public class BlueDataSourceManager
    {
        /// <summary>
        /// Created once when the type is first used; getInstance always returns this same instance.
        /// </summary>
        private static readonly BlueDataSourceManager instance = new BlueDataSourceManager();

        public static BlueDataSourceManager getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Blue's data sources, each with the web service URL it came from; null when Blue cannot be reached
        /// </summary>
        public List<DataSource> GetBlueDataSourceListFromWebService()
        {
            try
            {
                // Kept in a local so that each DataSource records the URL it was listed from.
                string url = ApplicationManager.GetBlueWebServiceURL();
                string apiKey = ApplicationManager.GetBlueWebServiceAPIKey();
                IDataSource[] dataSources = null;
                // If the lambda never runs, dataSources stays null and the ?? below gives an empty
                // list. Null is returned only from the catch, so callers can tell "cannot reach
                // Blue" apart from "no data sources".
                ApplicationManager.CallBlueWebService(url, client => client.GetDataSourceList(ref apiKey, out dataSources));

                return (dataSources ?? new IDataSource[0]).Select(x =>
                {
                    DataSource dataSource = new DataSource
                    {
                        DataSourceID = x.DataSourceID,
                        DataSourceName = x.DataSourceName,
                        DataSourceCaption = x.DataSourceCaption,
                        DataSourceDescription = x.DataSourceDescription,
                        DataSourceTypeAsString = x.DataSourceType,
                        WebServiceURL = url
                    };
                    // Set after the initializer so that it reads the type from the object just
                    // built.
                    dataSource.DataSourceTypeIcon = DatasourceListing.GetDatasourceIcon(dataSource.DataSourceType);
                    return dataSource;
                }).ToList();
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
                // Null, not an empty list, marks that the call failed.
                return null;
            }
        }

        /// <summary>
        /// The import progress (percent; negative for a status such as canceled) of the data source in Blue,
        /// with the import's transaction id in transactionId (-1 when Blue cannot be asked; the result is then -3)
        /// </summary>
        public int GetProgressStatusFromBlueWebService(string sourceId, out long transactionId)
        {
            try
            {
                string apiKey = ApplicationManager.GetBlueWebServiceAPIKey();
                // This local is the ref argument, so sourceId keeps the value it was passed with
                // whatever the service writes back.
                string dataSourceId = sourceId;
                int progressStatus = 0;
                // Stays -1 if the lambda never runs.
                long blueTransactionId = -1;
                ApplicationManager.CallBlueWebService(ApplicationManager.GetBlueWebServiceURL(),
                    client => client.GetProgressStatus(ref apiKey, ref dataSourceId, out progressStatus, out blueTransactionId));
                // Out parameters cannot be assigned inside a lambda, so the results go through
                // locals first.
                transactionId = blueTransactionId;
                return progressStatus;
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
                transactionId = -1;
                // -3 is this method's sentinel for "Blue could not be asked".
                return -3;
            }
        }

        /// <summary>
        /// Cancels the import on Blue (when cancelOnBlue) and records it as canceled, or failed, in the local progress database,
        /// which stops the extractors pushing its data blocks
        /// </summary>
        public bool CancelImportProcess(DataSource dataSource, long transactionId, bool cancelOnBlue, string message, bool isFailure, bool markEndTime)
        {
            try
            {
                // Blue is cancelled first. If that call throws, the local record below is not
                // written and false is returned.
                if (cancelOnBlue)
                {
                    string apiKey = ApplicationManager.GetBlueWebServiceAPIKey();
                    ApplicationManager.CallBlueWebService(ApplicationManager.GetBlueWebServiceURL(), client => client.CancelImport(ref apiKey, transactionId));
                }

                TransactionProgressStatus status = isFailure ? TransactionProgressStatus.Failed : TransactionProgressStatus.Canceled;
                // Written even when cancelOnBlue is false, so the extractors stop on the local
                // status alone.
                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, dataSource.DataSourceID, (int)status, message, markEndTime);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// The import Blue is running now, if any: its transaction id, progress and data source id (empty when none)
        /// </summary>
        public void GetCurrentImportingDataSourceProcess(out int transId, out long progress, out string sourceId)
        {
            // Defaults are assigned before the try because out parameters must be set on every
            // path, including the catch.
            transId = -1;
            progress = -1;
            sourceId = string.Empty;
            try
            {
                string apiKey = ApplicationManager.GetBlueWebServiceAPIKey();
                string dataSourceId = null;
                int progressStatus = -1;
                long transactionId = -1;
                ApplicationManager.CallBlueWebService(ApplicationManager.GetBlueWebServiceURL(),
                    client => client.GetCurrentImportingDataSourceProcess(ref apiKey, out dataSourceId, out progressStatus, out transactionId));
                // Narrowing long to int. In an unchecked build, ids above int.MaxValue wrap.
                transId = (int)transactionId;
                progress = progressStatus;
                // An empty string, never null, means no import is running.
                sourceId = dataSourceId ?? string.Empty;
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
            }
        }

        /// <summary>
        /// Exports the data source's rows from Blue to a file in the export folder (download\)
        /// </summary>
        public bool ExportDataSourceFromWebService(string datasourceId)
        {
            try
            {
                string apiKey = ApplicationManager.GetBlueWebServiceAPIKey();
                DataSource dataSource = ApplicationManager.GetDataSourceByID(datasourceId);
                // Under the application's base directory. CreateDirectory does nothing if the
                // folder already exists.
                string exportFolder = AppDomain.CurrentDomain.BaseDirectory + "download\\";
                Directory.CreateDirectory(exportFolder);
                // The timestamp is 14 digits, down to the second. A second export of the same
                // source within that second gets the same name, and File.Create overwrites the
                // file.
                string exportFilePath = exportFolder + datasourceId + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";

                ApplicationManager.CallBlueWebService(ApplicationManager.GetBlueWebServiceURL(), client =>
                {
                    string message;
                    Stream fileStream;
                    // With no local data source, connection type 0 and null fields and type are
                    // sent.
                    long length = client.ExportData(ref apiKey, (int)(dataSource?.DataBlock?.ConnectionType ?? 0), dataSource?.AvailableFields?.ToArray(),
                                                    datasourceId, dataSource?.DataSourceTypeAsString, false, out message, out fileStream);
                    // Both the service's stream and the file are disposed once the copy ends or
                    // fails.
                    using (fileStream)
                    using (FileStream file = File.Create(exportFilePath))
                    {
                        fileStream.CopyTo(file);
                    }
                    // The exported length goes to CallBlueWebService; this method does not use it.
                    return length;
                });
                return true;
            }
            catch (Exception ex)
            {
                ApplicationManager.LogApplicationEvent(ex);
                return false;
            }
        }
    }
}
