namespace BlueDataPushClient.BlueWebService {
    /// <summary>
    /// A row of values pushed to Blue
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class IDataRow {
        /// <summary>
        /// Element names come from the property names, and members serialize alphabetically under
        /// the tempuri.org namespace; renaming a property or the namespace changes the message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDataObj[] IDataRowValue { get; set; }
    }

    /// <summary>
    /// A single value of a pushed row
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class IDataObj {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IDataObjValue { get; set; }
    }

    /// <summary>
    /// A data source as Blue lists it
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class IDataSource {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSourceID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSourceName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSourceCaption { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSourceDescription { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSourceType { get; set; }
    }

    /// <summary>
    /// A data block of a Blue data source: its name, type, whether it is required and its fields
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class DataBlockInfo {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataBlockName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataBlockType { get; set; }
        /// <summary>
        /// A missing element leaves these bools false rather than failing, since IsRequired is not
        /// set.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRequired { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ConsolidateDuplicateOnImport { get; set; }
        /// <summary>
        /// Null when the service sends no Fields element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Fields { get; set; }
    }

    /// <summary>
    /// A relation between two data blocks of a Blue data source
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class DataBlockRelation {
        /// <summary>
        /// The Serializable attribute does not shape the DataContractSerializer output here; the
        /// DataContract members decide the wire form.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentDataBlockName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChildDataBlockName { get; set; }
    }

    /// <summary>
    /// These types have no data members, so any content inside the element is dropped. Only the
    /// object comes through, and for arrays the element count.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class IDataSourceSchema {
    }

    /// <summary>
    /// Like IDataSourceSchema, this carries no values.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class IFileStreamInfo {
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class IFileDownloadStream2Info {
    }
}
