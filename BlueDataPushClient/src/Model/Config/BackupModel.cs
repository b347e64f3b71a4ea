namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// One entry of the backup configuration
    /// </summary>
    public class BackupModel
    {
    }
}
