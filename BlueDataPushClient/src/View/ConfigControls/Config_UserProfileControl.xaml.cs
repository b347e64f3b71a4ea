using System.Windows.Controls;

namespace BlueDataPushClient.View.ConfigControls
{
    /// <summary>
    /// Interaction logic for Config_UserProfileControl.xaml: user profile and password change
    /// </summary>
    public partial class Config_UserProfileControl : UserControl
    {
        public Config_UserProfileControl()
        {
            // This builds the XAML content; the control has no logic of its own here.
            InitializeComponent();
        }
    }
}
