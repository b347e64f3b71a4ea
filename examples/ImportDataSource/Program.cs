// Example: what the Blue Data Sync Windows service (an outside program) does for an import, run from the command line.
// It loads a data source from the settings beside this program (XML\), registers the import with Blue, pushes each
// active data block (the required ones and those the client validated) through its extractor, finishes the import
// (or cancels it when a block fails) and prints each block's result and the final progress; at the end the data
// source's manual import request is cleared.
// Usage: ImportDataSource DATASOURCE_ID [--stream]
using System;
using System.Collections.Generic;
using System.Linq;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Core;
using BlueDataPushClient.Extractors;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;

namespace ImportDataSource
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: ImportDataSource DATASOURCE_ID [--stream]");
                return 2;
            }

            TransactionProgressStatus status;
            try
            {
                status = Import(args[0], args.Contains("--stream"), Console.WriteLine);
            }
            finally
            {
                // the import has ended: the client's "Import now" (IsAskedToManualImport) can be asked again
                BluePushDataMultiDSConfig config = ApplicationManager.GetBluePushDataMultiDSConfig();
                config.BlueDataSource.Where(x => string.Equals(x.DataSourceID, args[0], StringComparison.OrdinalIgnoreCase)).ToList().ForEach(x => x.IsAskedToManualImport = false);
                ApplicationManager.SetBluePushDataMultiDSConfig(config);
            }
            return status == TransactionProgressStatus.Success || status == TransactionProgressStatus.SuccessWithWarnings ? 0 : 1;
        }

        /// <summary>
        /// Imports the data source into Blue; returns the import's final status as the progress database records it
        /// </summary>
        public static TransactionProgressStatus Import(string dataSourceId, bool stream, Action<string> print)
        {
            DataSource dataSource = ApplicationManager.GetDataSourceByID(dataSourceId) ?? throw new ArgumentException("No data source " + dataSourceId + " in the settings.");
            string apiKey = ApplicationManager.GetBlueWebServiceAPIKey();
            int maxRows = int.Parse(ApplicationManager.GetBluePushDataAppConfig().MaxRowCountPushedToWebService ?? "1000");
            // the active data blocks: the required ones and those whose settings the client has validated
            List<DataBlockSettings> blocks = dataSource.DataBlock.Multi_DataBlocks.Where(x => x.IsActive && (x.IsRequired || x.IsValidDataBlock)).ToList();

            BlueWebServiceClient client = ApplicationManager.CreateBlueWebServiceClient(ApplicationManager.GetBlueWebServiceURL());
            client.RegisterImport(ref apiKey, dataSource.AbortOnEmpty, dataSourceId, dataSource.ReplaceBlueRole, dataSource.ReplaceDataSourceAccessKey, dataSource.ReplaceLanguagePreferences, out long transactionId);
            DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, dataSourceId, 0, "Import registered.");
            print("Import " + transactionId + " registered for " + dataSource.DataSourceName + ".");

            bool failed = false, warnings = false;
            for (int i = 0; i < blocks.Count && !failed; i++)
            {
                DataBlockSettings block = blocks[i];
                PushDataResponse response;
                try
                {
                    BaseExtractor extractor = ExtractorFactory.GetExtractor(block.ConnectionType.ToString());
                    response = extractor.SendDataToBlueWebService(block, dataSource.GetSchemaByBlockName(block.DataBlockName), client, maxRows, dataSourceId, apiKey,
                        transactionId, dataSource.AbortOnEmpty, stream, true, i == blocks.Count - 1, i * 100 / blocks.Count, (i + 1) * 100 / blocks.Count);
                }
                catch (Exception ex)
                {
                    // an extractor that throws (a source that cannot be reached) fails its block
                    ApplicationManager.LogWindowServiceEvent(ex);
                    response = new PushDataResponse { Result = false, LogMessage = ex.Message };
                }
                print(block.DataBlockName + ": Result=" + response.Result + " HasWarningMessage=" + response.HasWarningMessage + " " + response.LogMessage?.Trim());
                failed = !response.Result;
                warnings |= response.HasWarningMessage;
            }

            if (DataTransactionLogic.GetCurrentDataTransaction(dataSourceId).GetProgressStatus == TransactionProgressStatus.Canceled)
            {
                client.Abort();
            }
            else if (failed)
            {
                BlueDataSourceManager.getInstance().CancelImportProcess(dataSource, transactionId, true, "A data block failed.", true, true);
                client.Abort();
            }
            else
            {
                client.FinalizeImport(ref apiKey, transactionId);
                client.Close();
                TransactionProgressStatus done = warnings ? TransactionProgressStatus.SuccessWithWarnings : TransactionProgressStatus.Success;
                DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, dataSourceId, (int)done, "Import finalized.", true);
            }

            TransactionProgressStatus status = DataTransactionLogic.GetCurrentDataTransaction(dataSourceId).GetProgressStatus;
            var message = DatasourceFactory.GetDatasourceInstance(dataSource.DataSourceType).GetDatasourceSyncResultMessage(status);
            print("Progress: " + (int)status + " " + message.Item1 + " " + message.Item2);
            return status;
        }
    }
}
