/*
 * A data block control that publishes itself through a static field, which the ARDS data control
 * uses to find and clear its password boxes.
 */
using LumenWorks.Framework.IO.Csv;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using BlueDataPushClient.Common;
using Oracle.ManagedDataAccess.Client;

namespace BlueDataPushClient.View.EditDSControls
{
    /// <summary>
    /// Interaction logic for EditDS_DataBlock.xaml
    /// </summary>
    public partial class EditDS_DataBlock : UserControl
    {
        public static EditDS_DataBlock EditDS_DataBlockUserControl;

        public EditDS_DataBlock()
        {
            InitializeComponent();
            // A later construction replaces this reference, so other controls reach only the most
            // recently built instance.
            EditDS_DataBlockUserControl = this;

        }
    }   
   
}
