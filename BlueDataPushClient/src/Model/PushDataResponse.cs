namespace BlueDataPushClient.Model
{
    /// <summary>
    /// Outcome of pushing one data block to Blue
    /// </summary>
    public class PushDataResponse
    {
        /// <summary>
        /// Result and HasWarningMessage are set independently; nothing here ties them together.
        /// </summary>
        public bool Result { get; set; }
        public bool HasWarningMessage { get; set; }
        public string LogMessage { get; set; }
    }
}
