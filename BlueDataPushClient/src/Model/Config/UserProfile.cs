/*
 * An XML-serialized user profile: username, password, an authentication switch kept as a string,
 * and the user's name and company.
 */
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData user profile configuration
    /// </summary>
    [System.Serializable]
    public class UserProfile
    {
        [XmlElement] public string Username;
        [XmlElement] public string Password;
        [XmlElement] public string ActivateAuthentication;
        [XmlElement] public string FirstName;
        [XmlElement] public string LastName;
        [XmlElement] public string Company;
    }
}
