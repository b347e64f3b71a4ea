/*
 * Web service connection settings kept as the BlueDataPushService element of the application file;
 * Serialize replaces this whole object when it is given one, rather than merging its fields.
 */
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData webservice configuration xml config file
    /// </summary>
    [System.Serializable]
    public class BlueDataPushService
    {
        [XmlElement] public string BlueWebServiceURL;
        [XmlElement] public string BlueWebServiceUsername;
        [XmlElement] public string BlueWebServicePassword;
        [XmlElement] public string BlueWebServiceDomain;
        [XmlElement] public string BlueWebServiceAPIKey;
        [XmlElement] public bool IsWebServiceURLModified;
    }
}
