/*
 * Describes one connection type entry in a selection list: its enum value, a display name taken
 * from the enum description, and whether it may be chosen.
 */
using BlueDataPushClient.Utilities;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;

namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    ///  A connection type list items
    /// </summary>
    public class Connection
    {
        public DataSourceConnectionType ConnectionType { get; set; }

        public string Name { get; set; }
        public bool IsSelectable { get; set; }

        public Connection()
        {
        }
        public Connection(DataSourceConnectionType connectionType)
        {
            this.ConnectionType = connectionType;
            this.Name = ConnectionType.GetEnumDescription();
            this.IsSelectable = true;
        }
        public Connection(string dataBlockType, DataSourceConnectionType connectionType) {
            this.ConnectionType = connectionType;
            this.Name = ConnectionType.GetEnumDescription();
            // With a data block type, FeatureConsultor decides selectability. A null type leaves
            // IsSelectable at its default false, unlike the single-argument constructor, which
            // sets it true.
            if (dataBlockType != null)
            {
                //Check if the combination of dataBlockType and connectionType is allowed
                this.IsSelectable = FeatureConsultor.IsConnectionTypeSelectable(dataBlockType, connectionType);
            }
        }
    }
}
