using System;
using System.Collections.Generic;
using System.Linq;
using BlueDataPushClient.BlueWebService;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// Mapping of one source field to one Blue field
    /// </summary>
    [Serializable]
    public class Schema
    {
        /// <summary>
        /// SourceField is empty while no source is mapped to the Blue field.
        /// </summary>
        public string SourceField { get; set; }
        public string TargetField { get; set; }
    }

    /// <summary>
    /// Mapping of a multi-value field
    /// </summary>
    [Serializable]
    public class MultiValue_Schema
    {
    }

    /// <summary>
    /// Field mappings of one data block: a Schema entry for each Blue field of the block
    /// </summary>
    [Serializable]
    public class MultiDataBlockSchema
    {
        public string DataBlockName { get; set; }
        public List<Schema> Schema { get; set; }

        /// <summary>
        /// Default constructor (XML serialization)
        /// </summary>
        public MultiDataBlockSchema()
        {
            this.Schema = new List<Schema>();
        }

        public MultiDataBlockSchema(DataBlockInfo dataBlockInfo) : this()
        {
            this.DataBlockName = dataBlockInfo.DataBlockName;
            SynchronizeFrom(dataBlockInfo);
        }

        /// <summary>
        /// Keeps the mappings of the fields Blue still has, drops the others and adds the new fields unmapped
        /// </summary>
        public void SynchronizeFrom(DataBlockInfo dataBlockInfo)
        {
            string[] fields = dataBlockInfo.Fields ?? new string[0];
            // Matching ignores case, so a stored "Name" survives when Blue reports "NAME" and
            // keeps its stored spelling. A null Fields drops every mapping.
            this.Schema.RemoveAll(x => !fields.Contains(x.TargetField, StringComparer.OrdinalIgnoreCase));
            foreach (string field in fields)
            {
                // Example: mappings A and B with fields b and C keep B and add C unmapped. Of
                // fields that differ only in case, just the first is added.
                if (!this.Schema.Any(x => string.Equals(x.TargetField, field, StringComparison.OrdinalIgnoreCase)))
                {
                    this.Schema.Add(new Schema { TargetField = field, SourceField = string.Empty });
                }
            }
        }
    }
}
