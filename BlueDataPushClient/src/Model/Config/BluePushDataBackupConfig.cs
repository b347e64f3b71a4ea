using System.Collections.Generic;
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData Backup Configuration xml file
    /// </summary>
    [XmlRoot]
    public class BluePushDataBackupConfig
    {
        /// <summary>
        /// Each backup is written as a repeated Backup element directly under the root.
        /// </summary>
        [XmlElement]
        public List<BackupModel> Backup;
    }
}
