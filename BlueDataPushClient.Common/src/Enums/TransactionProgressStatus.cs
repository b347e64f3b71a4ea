/*
 * Sync status codes kept as integers: negative values mean failure, cancellation or ongoing work,
 * and 100 or above means success.
 */
using System.ComponentModel;

namespace BlueDataPushClient.Common.Enums
{
    [DefaultValue(InProgress)]
    public enum TransactionProgressStatus
    {
        FailedSchemaChanged = -110,
        Failed = -100,
        Canceled = -2,
        InProgress = -1,
        Success = 100,
        SuccessWithWarnings = 101
    }
}
