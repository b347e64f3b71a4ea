/*
 * Carries the name and company fields entered on the splash screen as one command parameter.
 */
namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// SplashScreenUserProfile MultiCommandParameter Model class
    /// </summary>
    public class SplashScreenUserProfileCommandParameter : BaseMultiCommandParameter
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string CompanyName { get; set; }
    }
}
