using BlueDataPushClient.Extractors;
using BlueDataPushClient.Model;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Which connection types a data block may use
    /// </summary>
    public static class FeatureConsultor
    {
        /// <summary>
        /// A data block of a known type can use any connection type that has an extractor
        /// </summary>
        public static bool IsConnectionTypeSelectable(string dataBlockType, DataSourceConnectionType connectionType)
        {
            // Only a non-empty block type is required. Extractors are looked up by the enum
            // member's name text.
            return !string.IsNullOrEmpty(dataBlockType) && ExtractorFactory.GetExtractor(connectionType.ToString()) != null;
        }
    }
}
