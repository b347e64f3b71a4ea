/*
 * Adds a phase label to the percentage text for relation datasources, chosen by which band the
 * progress value falls in.
 */
using BlueDataPushClient.Common.Enums;
using System;

namespace BlueDataPushClient.Common.Logic
{
    public class RelationDatasourceLogic : BaseDatasourceLogic
    {
        public override string GetImportExportStatusDescription(int progressValue)
        {
            // Status codes 100 and 101 both read as 100%, so finished syncs never reach the
            // finalizing band.
            if (progressValue == (int)TransactionProgressStatus.Success || progressValue == (int)TransactionProgressStatus.SuccessWithWarnings)
            {
                return $"Current progress: 100% completed";
            }
            else if (progressValue >= 70 && progressValue < 76)
            {
                // 70 to 75 inclusive; for example, 72 gives "72% completed" followed by a
                // checking-duplicates line.
                return $"Current progress: {progressValue}% completed {Environment.NewLine}    (Checking duplicates...)";
            }
            else if (progressValue >= 76)
            {
                // 76 and above; values of 102 or more are shown uncapped.
                return $"Current progress: {progressValue}% completed {Environment.NewLine}    (Finalizing synchronization...)";
            }

            // Below 70, including negative codes such as -1.
            return $"Current progress: {progressValue}% completed {Environment.NewLine}    (Processing synchronization...)";
        }

    }
}
