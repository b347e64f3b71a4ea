/*
 * Carries web service settings as one command parameter, matching BlueDataPushService fields
 * except IsWebServiceURLModified.
 */
namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// ConfigWebService MultiCommandParameter Model Class
    /// </summary>
    public class ConfigWebServiceCommandParameter : BaseMultiCommandParameter
    {
        public string BlueWebServiceURL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public string APIKey { get; set; }        
    }
}
