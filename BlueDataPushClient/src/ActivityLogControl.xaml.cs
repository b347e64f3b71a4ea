using System.Windows;

namespace BlueDataPushClient
{
    /// <summary>
    /// Interaction logic for ActivityLogControl.xaml
    /// </summary>
    public partial class ActivityLogControl
    {
        public ActivityLogControl()
        {
            
            // Loads the XAML markup; named elements stay null until this runs.
            InitializeComponent();      
        }
    }
}
