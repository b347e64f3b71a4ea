/*
 * Describes one data source: connection and import flags, per-block settings in
 * DataBlock.Multi_DataBlocks and per-block schemas in MultiDataBlockSchema, both matched to blocks
 * by name ignoring case. UpdateDataBlocks merges a block list received from the web service into
 * those two lists and flags local blocks the service no longer returns. The derived properties and
 * validation methods read those settings, and DeepClone copies the whole object graph through
 * BinaryFormatter with ConfigSerializationBinder. DataSourceColumn is a separate pair of field
 * name and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BlueDataPushClient.Common.Enums;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// DataSource metadata model class
    /// </summary>
    [Serializable]
    public class DataSource
    {
        /// <summary>
        /// Replaced by a copy of the relation list each time UpdateDataBlocks receives a non-null
        /// one.
        /// </summary>
        public List<BlueWebService.DataBlockRelation> RelatonList;
        public DateTime DataImportStart;
        public DateTime DataImportEnd;
        public int DataImportStatus;
        public string DataImportErrorCause;
        public long TransactionID;
        public bool IsSynStarted { get; set; }
        public string WebServiceURL { get; set; }
        public string DataSourceID { get; set; }
        public string DataSourceName { get; set; }
        public string DataSourceCaption { get; set; }
        public string DataSourceDescription { get; set; }
        [XmlIgnore]
        public DatasourceType DataSourceType { get; set; }
        [XmlElement("DataSourceType")]
        public string DataSourceTypeAsString
        {
            get
            {
                return this.DataSourceType.ToString();
            }

            set
            {
                // A null or empty value maps to Unknown; otherwise parsing ignores case, so
                // "unknown" also gives Unknown, and a name with no matching enum member makes
                // Enum.Parse throw.
                if (String.IsNullOrEmpty(value))
                {
                    this.DataSourceType = DatasourceType.Unknown;
                }
                else
                {
                    this.DataSourceType = (DatasourceType)Enum.Parse(typeof(DatasourceType), value, true);
                }
            }
        }

        public bool IsUpdateExistingDataSource
        {
            get
            {
                DataSourceBlock mdataBlock = this.DataBlock;
                // Looks at the first block whose DataBlockType is "Primary", ignoring case; false
                // when there is no DataBlock, no block list or no such block.
                DataBlockSettings blockSettings = mdataBlock == null ? null :
                        (mdataBlock.Multi_DataBlocks == null ? null : mdataBlock.Multi_DataBlocks.FirstOrDefault(x => x.DataBlockType.Equals("Primary", StringComparison.OrdinalIgnoreCase)));

                return blockSettings != null && blockSettings.IsUpdateDataSource;
            }
        }

        public bool IsSelectedInConfiguration { get; set; }
        public bool ReplaceBlueRole { get; set; }
        public bool ReplaceDataSourceAccessKey { get; set; }
        public bool ReplaceLanguagePreferences { get; set; }
        public bool AbortOnEmpty { get; set; }
        public bool ConsolidateOnImport { get; set; }
        public string DataSourceTypeIcon { get; set; }
        public DataSourceBlock DataBlock { get; set; }
        public ScheduledDataSourceSettings ScheduledDataSourceSettings { get; set; }
        public List<string> AvailableFields { get; set; }
        public List<string> OriginalFields { get; set; }

        public List<BlueDataPushClient.Model.Schema> Schema { get; set; }
        public List<MultiDataBlockSchema> MultiDataBlockSchema { get; set; }
        public List<MultiValue_Schema> MultiValue_Schema { get; set; }

        public bool IsAskedToManualImport { get; set; }
        public bool IsScheduledImport { get; set; }

        public bool IsValidDataBlockSettings
        {
            get
            {
                // An empty block list counts as valid because All returns true on no elements. For
                // blocks {required and valid, optional and invalid} the result is true; one
                // required invalid block makes it false.
                return this.DataBlock != null && this.DataBlock.Multi_DataBlocks != null
                        && this.DataBlock.Multi_DataBlocks.All(x => x.IsRequired == false || x.IsValidDataBlock);
            }
        }

        public bool IsDeprecated { get; set; }
        public bool IsInterrupted { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataSource()
        {
            // The schema list, the block container and its block list start non-null, since the
            // methods below iterate them without null checks.
            this.MultiDataBlockSchema = new List<Model.MultiDataBlockSchema>();
            this.DataBlock = new DataSourceBlock();
            this.DataBlock.Multi_DataBlocks = new List<DataBlockSettings>();
        }

        public MultiDataBlockSchema GetSchemaByBlockName(string dataBlockName)
        {
            // Returns the first schema whose name matches ignoring case, or null when none does.
            for (int i = 0; i < MultiDataBlockSchema.Count; i++)
            {
                MultiDataBlockSchema schema = MultiDataBlockSchema[i];
                if (string.Equals(schema.DataBlockName, dataBlockName, StringComparison.OrdinalIgnoreCase))
                {
                    return schema;
                }
            }
            return null;
        }

        public DataSource DeepClone()
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binaryFormatter.Binder = new Config.ConfigSerializationBinder();
                // Every object reachable from this instance must be serializable and pass the
                // binder; otherwise serializing or reading back throws. The clone shares no
                // references with the original.
                binaryFormatter.Serialize(memoryStream, this);
                memoryStream.Position = 0;
                return (DataSource)binaryFormatter.Deserialize(memoryStream);
            }
        }

        internal List<string> GetValidationMessages()
        {
            List<string> validationList = new List<string>();
            foreach (DataBlockSettings dataBlockSettings in this.DataBlock.Multi_DataBlocks)
            {
                // Only required blocks are checked; each non-empty message is prefixed with its
                // block name, so block Users with message X gives "Users: X".
                if (dataBlockSettings != null && dataBlockSettings.IsRequired)
                {
                    string message = dataBlockSettings.GetValidationMessage();
                    if(!string.IsNullOrEmpty(message))
                    {
                        validationList.Add(dataBlockSettings.DataBlockName + ": " +  message);
                    }
                }
            }
            return validationList;
        }

        internal void UpdateDataBlocks(List<BlueWebService.DataBlockInfo> blueDataBlockList, List<BlueWebService.DataBlockRelation> dataBlockRelationList)
        {
            // ConsolidateOnImport comes from the first received block only. blueDataBlockList must
            // not be null, since the loop below enumerates it.
            if(blueDataBlockList != null & blueDataBlockList.Count > 0)
            {
                this.ConsolidateOnImport = blueDataBlockList[0].ConsolidateDuplicateOnImport;
            }

            foreach (var blueDataBlock in blueDataBlockList)
            {
                // Existing settings are updated from the received block; a block not yet known
                // gets new settings and, below, a new schema, so after this loop every received
                // name also has local settings.
                DataBlockSettings settings = this.DataBlock.Multi_DataBlocks.FirstOrDefault(x => x.DataBlockName.Equals(blueDataBlock.DataBlockName, StringComparison.OrdinalIgnoreCase));

                if (settings != null)
                {
                    settings.SynchronizeFrom(blueDataBlock);
                }
                else
                {
                    settings = new DataBlockSettings(blueDataBlock);
                    this.DataBlock.Multi_DataBlocks.Add(settings);
                }

                var schema = this.MultiDataBlockSchema.FirstOrDefault(x => x.DataBlockName.Equals(blueDataBlock.DataBlockName, StringComparison.OrdinalIgnoreCase));
                if(schema != null)
                {
                    schema.SynchronizeFrom(blueDataBlock);
                }
                else
                {
                    var multiSchema = new MultiDataBlockSchema(blueDataBlock);
                    this.MultiDataBlockSchema.Add(multiSchema);
                }
            }

            // A null relation list keeps the previous RelatonList.
            if(dataBlockRelationList != null)
            {
                this.RelatonList = dataBlockRelationList.ToList();
            }

            // Starts with every local block name; each name matched by a received block is taken
            // out, and the names left are flagged as removed remotely. Example: local A and B,
            // received A and C; C is added above, the list starts as A, B, C and ends as B.
            List<string> removedList = new List<string>();

            if (this.DataBlock != null && this.DataBlock.Multi_DataBlocks != null)
            {
                foreach (DataBlockSettings settings in this.DataBlock.Multi_DataBlocks)
                {
                    removedList.Add(settings.DataBlockName);
                }

                foreach (var blueDataBlock in blueDataBlockList)
                {
                    foreach (DataBlockSettings settings in this.DataBlock.Multi_DataBlocks)
                    {
                        if (string.Equals(blueDataBlock.DataBlockName, settings.DataBlockName, StringComparison.OrdinalIgnoreCase))
                        {
                            // A block flagged as removed on an earlier sync that now comes back is
                            // deactivated and invalidated rather than restored; the flag is then
                            // cleared so the next sync does not repeat this.
                            if (string.Equals(settings.IsRemovedFromBlue, "true", StringComparison.OrdinalIgnoreCase))
                            {
                                settings.IsActive = false;
                                settings.IsValidDataBlock = false;
                                settings.ValidationStatus = ValidationStatus.Remotely_Removed;
                            }

                            settings.IsRemovedFromBlue = "false";

                            if (removedList.Contains(blueDataBlock.DataBlockName))
                            {
                                removedList.Remove(blueDataBlock.DataBlockName);
                            }
                            break;
                        }
                    }
                }

                // Leftover blocks keep their IsActive value; only the removed flag and validation
                // status change.
                if(removedList.Count > 0)
                {
                    foreach(string removedBlock in removedList)
                    {
                        foreach (DataBlockSettings settings in this.DataBlock.Multi_DataBlocks)
                        {
                            if (string.Equals(settings.DataBlockName, removedBlock, StringComparison.OrdinalIgnoreCase))
                            {
                                settings.IsRemovedFromBlue = "true";
                                settings.ValidationStatus = ValidationStatus.Remotely_Removed;
                                break;
                            }
                        }
                    }
                }
            }
        }

        internal DataBlockSettings GetDataBlocSettingsByName(string datablockName)
        {
            // Skips null entries and returns the first case-insensitive name match, or null.
            for(int i = 0; i < this.DataBlock.Multi_DataBlocks.Count; i++)
            {
                DataBlockSettings settings = this.DataBlock.Multi_DataBlocks[i];
                if(settings != null && string.Equals(settings.DataBlockName,datablockName,StringComparison.OrdinalIgnoreCase))
                {
                    return settings;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// DataSourceColumn Model class
    /// </summary>
    public class DataSourceColumn
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
    }
}
