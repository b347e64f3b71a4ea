using System.Windows.Controls;

namespace BlueDataPushClient
{
    /// <summary>
    /// Interaction logic for DataSourceListControl.xaml: the local datasource list, the add/remove popup and the edit tabs
    /// </summary>
    public partial class DataSourceListControl : UserControl
    {
        /// <summary>
        /// The most recently constructed control; null until one is created.
        /// </summary>
        public static DataSourceListControl TheDatasourceListControl;

        /// <summary>
        /// The datasource being edited
        /// </summary>
        public static string EditingDataSourcename { get; set; }
        /// <summary>
        /// Static, so every instance and every other window share the datasource being edited.
        /// </summary>
        public static string EditingDatasourceId { get; set; }
        public static string EditingDatasourceBlueWsUrl { get; set; }

        public DataSourceListControl()
        {
            InitializeComponent();
            TheDatasourceListControl = this;
        }
    }
}
