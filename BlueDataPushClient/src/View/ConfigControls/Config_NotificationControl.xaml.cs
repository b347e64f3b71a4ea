/*
 * A settings control that keeps its newest instance in a static field and, on button click, copies
 * the password box text into a static field that other code can read.
 */
using System.Windows;
using System.Windows.Controls;

namespace BlueDataPushClient.View.ConfigControls
{
    /// <summary>
    /// Interaction logic for Config_NotificationControl.xaml
    /// </summary>
    /// 
    public partial class Config_NotificationControl : System.Windows.Controls.UserControl
    {
        public static string Password;
        public static Config_NotificationControl theNotificationControl;
        public Config_NotificationControl()
        {
            InitializeComponent();
            theNotificationControl = this;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each click overwrites the stored value, so it holds whatever was typed at the most
            // recent click.
            Password = tbPassword.Password;
        }
    }
}
