namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Members are numbered in declared order, so inserting one renumbers those after it.
    /// </summary>
    public enum GrowlNotificationType
    {
        SUCCESS,
        FAIL,
        WARNING
    }

    /// <summary>
    /// A notification the main window shows
    /// </summary>
    public class GrowlNotification
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public GrowlNotificationType Type { get; set; }
    }
}
