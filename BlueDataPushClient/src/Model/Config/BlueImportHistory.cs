namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// One entry of a data source's import history log
    /// </summary>
    public class BlueImportHistory
    {
    }
}
