namespace BlueDataPushClient.Core
{
    /// <summary>
    /// Custom commands sent to the Blue Data Sync Windows service (service custom commands are 128 to 255)
    /// </summary>
    public enum CommandsWS
    {
        /// <summary>
        /// Windows services accept custom commands only from 128 to 255.
        /// </summary>
        CancelImport = 128,
        ReloadQueue = 129,
        ManualDataImport = 130
    }
}
