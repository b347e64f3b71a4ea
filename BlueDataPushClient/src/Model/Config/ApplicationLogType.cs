namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// Which part of the program wrote an application log entry
    /// </summary>
    public enum ApplicationLogType
    {
        /// <summary>
        /// First member, so default(ApplicationLogType) is Application.
        /// </summary>
        Application,
        WindowService
    }
}
