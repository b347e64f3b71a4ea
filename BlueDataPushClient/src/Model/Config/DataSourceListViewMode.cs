namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// How the data source list is shown
    /// </summary>
    public enum DataSourceListViewMode
    {
        /// <summary>
        /// First member, so default(DataSourceListViewMode) is LargeIcon.
        /// </summary>
        LargeIcon,
        Details
    }
}
