using System.Windows.Controls;

namespace BlueDataPushClient.Model.MultiConverter
{
    /// <summary>
    /// EditDS MultiCommandParameter Model class
    /// </summary>
    public class DSEditCommandParameter : BaseMultiCommandParameter
    {
        /// <summary>
        /// MultiCommandParameter TabControlwindow
        /// </summary>
        public TabControl tabControl { get; set; }

        /// <summary>
        /// MultiCommandParameter DataSourceName
        /// </summary>
        public string datasourcename { get; set; }

        /// <summary>
        /// MultiCommandParameter DataSourceId
        /// </summary>
        public string datasourceid { get; set; }

        /// <summary>
        /// MultiCommandParameter WebService Domain URL
        /// </summary>
        public string WebServiceURL { get; set; }
    }
}
