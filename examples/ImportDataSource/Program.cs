// Example: what the Blue Data Sync Windows service (an outside program) does for an import, run from the command line.
// It loads a data source from the settings beside this program (XML\), registers the import with Blue, pushes each
// active data block through its extractor, finishes the import and prints each block's result and the final progress.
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

            TransactionProgressStatus status = Import(args[0], args.Contains("--stream"), Console.WriteLine);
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
            List<DataBlockSettings> blocks = dataSource.DataBlock.Multi_DataBlocks.Where(x => x.IsActive).ToList();

            BlueWebServiceClient client = ApplicationManager.CreateBlueWebServiceClient(ApplicationManager.GetBlueWebServiceURL());
            client.RegisterImport(ref apiKey, dataSource.AbortOnEmpty, dataSourceId, dataSource.ReplaceBlueRole, dataSource.ReplaceDataSourceAccessKey, dataSource.ReplaceLanguagePreferences, out long transactionId);
            DataTransactionLogic.AddOrUpdateDataTransaction(transactionId, dataSourceId, 0, "Import registered.");
            print("Import " + transactionId + " registered for " + dataSource.DataSourceName + ".");

            bool failed = false, warnings = false;
            for (int i = 0; i < blocks.Count && !failed; i++)
            {
                DataBlockSettings block = blocks[i];
                BaseExtractor extractor = ExtractorFactory.GetExtractor(block.ConnectionType.ToString());
                PushDataResponse response = extractor.SendDataToBlueWebService(block, dataSource.GetSchemaByBlockName(block.DataBlockName), client, maxRows, dataSourceId, apiKey,
                    transactionId, dataSource.AbortOnEmpty, stream, true, i == blocks.Count - 1, i * 100 / blocks.Count, (i + 1) * 100 / blocks.Count);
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
