/*
 * A data-source editing control that publishes its newest instance through a static field and
 * keeps its popup beside the main window as that window moves. When the list selection changes, it
 * clears the password boxes found under the data block control, which it reaches through that
 * control's own static field.
 */
using Microsoft.Win32;
using System;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.Common;
using System.Timers;
using System.Net.Security;
using System.Net.Mail;
using Xceed.Wpf.Toolkit;

namespace BlueDataPushClient.View.EditDSControls
{
    /// <summary>
    /// Interaction logic for EditDS_ARDSDataControl.xaml
    /// </summary>
    /// 
    public partial class EditDS_ARDSDataControl : UserControl
    {
        public static EditDS_ARDSDataControl ARDSDataControl;

        public EditDS_ARDSDataControl()
        {
            InitializeComponent();
            // Each construction replaces this reference, so it always points to the most recently
            // built instance.
            ARDSDataControl = this;

            // The move handler is attached only if the main window already exists when this
            // control is built.
            if (MainWindow.theMainWindow != null)
            {
                MainWindow.theMainWindow.LocationChanged += new EventHandler((aSender, e) =>
                {
                    // Shifting the offset by one and then restoring it makes WPF recompute the
                    // popup's placement, so it follows the window.
                    double aOffset = ARDSDatablockPopup.HorizontalOffset;
                    ARDSDatablockPopup.HorizontalOffset = aOffset + 1;
                    ARDSDatablockPopup.HorizontalOffset = aOffset;
                }); // force popup to relocate
            }
        }

        private void ARDSDatablockList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // the form shows the chosen data block: a password typed for another one is not kept
            foreach (PasswordBox pBox in BlueDPUtilities.FindVisualChildren<PasswordBox>(EditDS_DataBlock.EditDS_DataBlockUserControl))
            {
                pBox.Clear();
            }
        }
    }
}
