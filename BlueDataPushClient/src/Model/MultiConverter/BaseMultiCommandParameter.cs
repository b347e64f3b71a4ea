namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// Base class of the MultiCommandParameter models
    /// </summary>
    public abstract class BaseMultiCommandParameter
    {
    }
}
