/*
 * Carries the scheduled import form as one command parameter. Every value, including yes/no
 * choices, the time and the start and end dates, is held as a string.
 */
namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// DSSchedule MultiCommandParameter Model class
    /// </summary>
    public class DSScheduledImportCommandParameter : BaseMultiCommandParameter
    {
        public string ScheduleDataSourceImport { get; set; }
        public string ScheduledRecurrence { get; set; }
        public string SendEmailNotification { get; set; }
        public string ScheduledTime { get; set; }
        public string ReplaceExistingBlueRoles { get; set; }
        public string ReplaceDataSourceAccessKeys { get; set; }
        public string ReplaceLanguagePreferences { get; set; }
        public string AbortOnEmpty { get; set; }

        public string ScheduleDayDataSourceImport { get; set; }
        public string IsAnalyzeDataDifferenceON { get; set; }
        public string ScheduledStartDate { get; set; }
        public string ScheduledEndDate { get; set; }
    }
}
