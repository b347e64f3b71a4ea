/*
 * Holds a data source's import schedule: whether to import, the recurrence, the time and the
 * e-mail notice as strings, and the end of the scheduled import as a DateTime.
 */
using System;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// Import schedule of a data source
    /// </summary>
    [Serializable]
    public class ScheduledDataSourceSettings
    {
        public string ScheduleDataSourceImport { get; set; }
        public string ScheduledRecurrence { get; set; }
        public string ScheduledTime { get; set; }
        public string SendEmailNotification { get; set; }
        public DateTime ScheduledImportEndTime { get; set; }
    }
}
