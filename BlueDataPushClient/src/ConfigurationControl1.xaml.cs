using System.Windows.Controls;

namespace BlueDataPushClient
{
    /// <summary>
    /// Interaction logic for ConfigurationControl1.xaml: the configuration tabs
    /// </summary>
    public partial class ConfigurationControl1 : UserControl
    {
        public static ConfigurationControl1 theUserControl;

        public ConfigurationControl1()
        {
            InitializeComponent();
            // Holds the most recently constructed instance; each new one replaces the previous.
            theUserControl = this;
        }
    }
}
