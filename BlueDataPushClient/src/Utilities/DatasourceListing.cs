/*
 * Maps a data source type to the pack URI of its list icon in the application's Resources/Icons
 * folder.
 */
using BlueDataPushClient.Common.Enums;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// How data sources are shown in the lists
    /// </summary>
    public static class DatasourceListing
    {
        private const string IconFolder = "pack://application:,,,/Resources/Icons/";

        public static string GetDatasourceIcon(DatasourceType datasourceType)
        {
            switch (datasourceType)
            {
                case DatasourceType.User:
                    return IconFolder + "userds.png";
                // Both relation kinds share one icon; any other value, User aside, gets the object
                // icon.
                case DatasourceType.Relation:
                case DatasourceType.AdvancedRelation:
                    return IconFolder + "relationds.jpg";
                default:
                    return IconFolder + "objectds.png";
            }
        }
    }
}
