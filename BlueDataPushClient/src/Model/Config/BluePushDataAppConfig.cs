/*
 * The root object of the application XML file. Most flags, including IsConfigSetup, the TLS and
 * SSL switches and IgnoreInvalidDataBlocks, are stored as the strings "true" or "false", while
 * IsEncryptedMultiDSPasswords is a bool; defaults are set in CreateBluePushDataConfigFiles.
 */
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData Application configuration xml config file
    /// </summary>
    [System.Serializable]
    public class BluePushDataAppConfig
    {
        [XmlElement]
        public string IsConfigSetup;
        [XmlElement]
        public bool IsEncryptedMultiDSPasswords;
        [XmlElement]
        public UserProfile UserProfile;
        [XmlElement]
        public BlueDataPushService BlueDataPushService;
        [XmlElement]
        public EmailNotification EmailNotification;

        [XmlElement] public string BlueDataSourceAccessKey;
        [XmlElement] public string MaxRowCountPushedToWebService;

        [XmlElement] public string TLS;
        [XmlElement] public string SSL3;
        [XmlElement] public string TLS11;
        [XmlElement] public string TLS12;

        [XmlElement] public string CurrentCulture;
        [XmlElement] public string IgnoreInvalidDataBlocks;

    }
}
