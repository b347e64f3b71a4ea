using System.Collections.Generic;
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BlueDataPushImportHistory import log xml config file
    /// </summary>
    public class BlueDataPushImportHistoryLog
    {
        /// <summary>
        /// Each entry is written as a repeated ImportHistory element, with no wrapping list
        /// element.
        /// </summary>
        [XmlElement] public List<BlueImportHistory> ImportHistory;
    }
}
