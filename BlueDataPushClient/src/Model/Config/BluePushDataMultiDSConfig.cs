/*
 * The multi-data-source XML file: the list of configured data sources plus the list view mode.
 * UpdateDataSource swaps an edited source into the list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData MultiDatasource xml config file
    /// </summary>
    [Serializable]
    [XmlRoot]
    public class BluePushDataMultiDSConfig
    {
        [XmlElement] public List<DataSource> BlueDataSource;
        [XmlElement] public DataSourceListViewMode DataSourceListViewMode;

        /// <summary>
        /// A source matches only when name, ID and web service URL all agree, ignoring case. A
        /// match is replaced at its own index, so list order is kept; with no match nothing is
        /// added. BlueDataSource must not be null.
        /// </summary>
        internal void UpdateDataSource(DataSource currentDS)
        {
            DataSource existing = this.BlueDataSource.FirstOrDefault(x => string.Equals(x.DataSourceName, currentDS.DataSourceName, StringComparison.OrdinalIgnoreCase)
                                                                     && string.Equals(x.DataSourceID, currentDS.DataSourceID, StringComparison.OrdinalIgnoreCase)
                                                                     && string.Equals(x.WebServiceURL, currentDS.WebServiceURL, StringComparison.OrdinalIgnoreCase));

            if (existing != null)
            {
                int ind = this.BlueDataSource.IndexOf(existing);
                this.BlueDataSource.Remove(existing);
                this.BlueDataSource.Insert(ind, currentDS);
            }
        }
    }
}
