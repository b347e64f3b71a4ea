/*
 * Root of the application log XML file and its entries. Because the list carries XmlElement, each
 * entry is written as a repeated BluePushDataAppLog element directly under the root, with no
 * wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData Application Log xml config file
    /// </summary>
    [XmlRoot]
    public class BluePushDataApplicationLogConfig
    {
        [XmlElement] public List<BluePushDataAppLog> BluePushDataAppLog;
    }

    /// <summary>
    /// BluePushData Application custom log information
    /// </summary>
    public class BluePushDataAppLog
    {
        private DateTime _creationDateTime;

        public string AppLogID { get; set; }
        public ApplicationLogType ApplicationLogType { get; set; }
        public DateTime CreationDateTime
        {
            get { return _creationDateTime; }
            set { _creationDateTime = value; }
        }
        public string AppLogTitle { get; set; }
        public string AppLogDetail { get; set; }
    }
}
