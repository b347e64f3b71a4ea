using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BlueDataPushClient.Core;
using BlueDataPushClient.Utilities;

namespace BlueDataPushClient
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the Datasources and Configuration areas and the notifications
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set in the constructor, so it refers to the most recently constructed window.
        /// </summary>
        public static MainWindow theMainWindow;

        public MainWindow()
        {
            theMainWindow = this;
            // Lets GrowlNotifications be changed from other threads under GrowlNotificationsLock
            // while bound. It is registered before InitializeComponent so the bindings created
            // there already find the lock.
            BindingOperations.EnableCollectionSynchronization(ApplicationManager.GrowlNotifications, ApplicationManager.GrowlNotificationsLock);
            InitializeComponent();
        }

        /// <summary>
        /// Tells the MenuMonitor listeners which area has been selected ("datasources", "configuration")
        /// </summary>
        private void MainMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors inside the tabs, so only the
            // menu's own change counts. Tag must hold a string, or the cast throws.
            if (e.OriginalSource == MainMenu && MainMenu.SelectedItem is TabItem tab)
            {
                MenuMonitor.GetInstance().OnMenuChanged((string)tab.Tag);
            }
        }
    }
}
