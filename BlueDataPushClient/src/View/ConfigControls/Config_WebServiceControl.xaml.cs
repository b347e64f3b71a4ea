/*
 * Copies the entered password into a static field when the button is clicked and passes it to the
 * view model's update command.
 */
using System.Windows;
using System.Windows.Controls;

namespace BlueDataPushClient.View.ConfigControls
{
    public partial class Config_WebServiceControl : UserControl
    {
        public static string BlueWSPassword;

        public static Config_WebServiceControl theConfig_WebServiceControl;

        public Config_WebServiceControl()
        {
            InitializeComponent();

            // Each new instance replaces this static reference, so it points at the most recently
            // built control.
            theConfig_WebServiceControl = this;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // DataContext must be a Config_WebServiceModelView, or the cast throws.
            BlueWSPassword = pbPasswordWS.Password;
            ((ViewModel.Config_WebServiceModelView)DataContext).btnUpdateClickCommand.Execute(BlueWSPassword);
        }
    }
}
