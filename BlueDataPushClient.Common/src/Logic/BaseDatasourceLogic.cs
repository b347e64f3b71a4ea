/*
 * Turns sync progress into text for the user: a percentage line while running, and a title,
 * message and success flag once a sync ends. DatasourceFactory returns this class for most
 * datasource types. RelationDatasourceLogic overrides only the percentage text and reuses the
 * result messages.
 */
using BlueDataPushClient.Common.Enums;
using System;

namespace BlueDataPushClient.Common.Logic
{
    public class BaseDatasourceLogic
    {
        public virtual string GetImportExportStatusDescription(int progressValue)
        {
            // Caps the shown value, so 101 (SuccessWithWarnings) reads as 100%; negative values
            // such as -1 pass through unchanged.
            if (progressValue > 100)
            {
                return $"Current progress: 100% completed";
            }

            return $"Current progress: {progressValue}% completed";
        }

        /// <summary>
        /// Item1 is a title, Item2 a message, and Item3 is true for canceled or successful outcomes
        /// and false for failures.
        /// </summary>
        public Tuple<string, string, bool> GetDatasourceSyncResultMessage(TransactionProgressStatus progressStatus)
        {
            if (progressStatus == TransactionProgressStatus.Canceled)
            {
                return new Tuple<string, string, bool>("Canceled!", "Canceled datasource sync.", true);
            }

            if (progressStatus == TransactionProgressStatus.Success)
            {
                return new Tuple<string, string, bool>("Success!", "Datasource synchronized successfully.", true);
            }

            if (progressStatus == TransactionProgressStatus.SuccessWithWarnings)
            {
                return new Tuple<string, string, bool>("Success!", "Datasource synchronized with warnings. Please check the logs in Sync History.", true);
            }

            if (progressStatus == TransactionProgressStatus.FailedSchemaChanged)
            {
                return new Tuple<string, string, bool>("Failed!", "The datasource schema has been changed.  Field mapping must be updated.", false);
            }

            if (progressStatus == TransactionProgressStatus.Failed)
            {
                return new Tuple<string, string, bool>("Failed!", "Datasource sync failed. Please check the error logs.", false);
            }

            // InProgress, or any value with no case above, gives two empty strings and false.
            return new Tuple<string, string, bool>(string.Empty, string.Empty, false);
        }
    }
}
