using System;
using System.Collections.Generic;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// Data blocks of a data source: the block an extractor works on, its connection type and every block's settings
    /// </summary>
    [Serializable]
    public class DataSourceBlock
    {
        /// <summary>
        /// Nothing here keeps ConnectionType equal to DataBlockSettings.ConnectionType. Each is set
        /// on its own.
        /// </summary>
        public DataBlockSettings DataBlockSettings { get; set; }
        public DataSourceConnectionType ConnectionType { get; set; }
        public List<DataBlockSettings> Multi_DataBlocks { get; set; }
    }
}
