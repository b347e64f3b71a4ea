/*
 * Carries the email notification fields entered in the configuration screen as one command
 * parameter; it mirrors every EmailNotification field except ActivateEmailNotification.
 */
namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// Notification MultiCommandParameter Model
    /// </summary>
    public class ConfigNotificationCommandParameter : BaseMultiCommandParameter
    {
        public string SMTPServer { get; set; }
        public string SMTPPort { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string EmailFrom { get; set; }
        public string SenderName { get; set; }
        public string ReplyTo { get; set; }
        public string CCTo { get; set; }
        public string BccTo { get; set; }
        public string EmailTo { get; set; }
        public bool SSLEnable { get; set; }
    }
}
