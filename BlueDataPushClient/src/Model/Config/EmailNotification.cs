/*
 * Email settings stored as the EmailNotification element of the application file; Serialize sends
 * it there through its BlueNotification test. Notify is implemented with an empty body, so calling
 * it has no effect.
 */
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData Email Notification Configuration
    /// </summary>
    [System.Serializable]
    public class EmailNotification : BlueNotification
    {
        [XmlElement] public string SMTPServer;
        [XmlElement] public string SMTPPort;
        [XmlElement] public string Username;
        [XmlElement] public string Password;
        [XmlElement] public string EmailFrom;
        [XmlElement] public string SenderName;
        [XmlElement] public string ReplyTo;
        [XmlElement] public string CCTo;
        [XmlElement] public string BccTo;
        [XmlElement] public string EmailTo;
        [XmlElement] public bool ActivateEmailNotification;
        [XmlElement] public bool SSLEnable;

        public override void Notify()
        {
        }
    }
}
