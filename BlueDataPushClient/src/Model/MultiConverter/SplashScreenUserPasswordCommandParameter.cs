/*
 * Carries the credentials entered on the splash screen, with the confirmation kept beside the
 * password.
 */
namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// SplashScreenUserPassword MultiCommandParameter Model class
    /// </summary>
    public class SplashScreenUserPasswordCommandParameter : BaseMultiCommandParameter
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
