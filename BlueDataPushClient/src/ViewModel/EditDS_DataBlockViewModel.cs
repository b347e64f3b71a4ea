/*
 * View model of the Data Blocks tab. It listens to the detail-tab monitor and reloads the current
 * data source from ApplicationManager whenever "import_export" is selected. Choosing a data block
 * builds the connection list, the selected connection, the mapping rows and the validation
 * message, and the chosen connection refreshes the five panel flags. Saving collects the typed
 * passwords from the visual tree and copies the form into the stored block settings. It reads the
 * source's columns through an extractor to validate the mappings, writes the configuration back,
 * then reloads its lists and posts a notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using BlueDataPushClient.Command;
using BlueDataPushClient.Core;
using BlueDataPushClient.Extractors;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.View.EditDSControls;

namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    /// The data block editor of the data source being edited: its data blocks, the connection settings of the chosen one
    /// and the mapping of each of its Blue fields to a column of the source
    /// </summary>
    public class EditDS_DataBlockViewModel : IPageViewModel
    {
        /// <summary>
        /// The data source shown in the tab; SelectedDataBlock reads the block's schema from it, so
        /// it has to be set before a block is selected.
        /// </summary>
        private Model.DataSource currentDS;
        private List<DataBlockSettings> _dataBlocks;
        private DataBlockSettings _selectedDataBlock;
        private List<Connection> _connections;
        private Connection _selectedConnection;
        private List<Schema> _mappings;
        private List<string> _sourceColumns;
        private string _validationMessage;

        public EditDS_DataBlockViewModel()
        {
            // The singleton monitor keeps this handler, so the view model receives every
            // detail-tab change; it is not unsubscribed in this class.
            DSDetailSubMenuMonitor.GetInstance().Tick += new DSDetailSubMenuMonitor.MenuChangedHandler(TabChangedEvent);
        }

        private void TabChangedEvent(string s, EventArgs e)
        {
            // Other tab names are ignored; the data source is reloaded each time this tab is
            // entered rather than cached.
            if (s == "import_export")
            {
                // the data source being edited, as DataSourceListViewModel sets it
                this.currentDS = ApplicationManager.GetDataSourceByNameIDWSURL(ApplicationManager.DataSourceName, ApplicationManager.DataSourceID, ApplicationManager.DataSourceBlueWSURL);
                // Null when no data source matches the current name, ID and URL, which empties the
                // list.
                DataBlocks = this.currentDS?.DataBlock.Multi_DataBlocks;
                // Clearing the selection also clears the connections, mappings and message, so the
                // form starts empty.
                SelectedDataBlock = null;
            }
        }

        #region Properties
        public List<DataBlockSettings> DataBlocks
        {
            get { return _dataBlocks; }
            set
            {
                _dataBlocks = value;
                RaisePropertyChangedEvent("DataBlocks");
            }
        }

        /// <summary>
        /// The data block in the form: its connection, its settings and a mapping row for each of its Blue fields
        /// </summary>
        public DataBlockSettings SelectedDataBlock
        {
            get { return _selectedDataBlock; }
            set
            {
                _selectedDataBlock = value;
                RaisePropertyChangedEvent("SelectedDataBlock");
                // One Connection for each value of DataSourceConnectionType, in enum order, each
                // built with the block's type.
                Connections = value == null ? null : Enum.GetValues(typeof(DataSourceConnectionType)).Cast<DataSourceConnectionType>().Select(x => new Connection(value.DataBlockType, x)).ToList();
                // The block's stored type picks the entry; if none matches it is null and no panel
                // shows.
                SelectedConnection = Connections?.FirstOrDefault(x => x.ConnectionType == value.ConnectionType);
                // The stored rows are copied into new Schema objects, so grid edits do not touch
                // the stored schema until saved; null when the block has no schema yet.
                Mappings = value == null ? null : this.currentDS.GetSchemaByBlockName(value.DataBlockName)?.Schema.Select(x => new Schema { TargetField = x.TargetField, SourceField = x.SourceField }).ToList();
                // Columns are only known after a save has read them, so a new selection starts
                // with none.
                SourceColumns = new List<string>();
                ValidationMessage = value?.GetValidationMessage();
            }
        }

        public List<Connection> Connections
        {
            get { return _connections; }
            set
            {
                _connections = value;
                RaisePropertyChangedEvent("Connections");
            }
        }

        /// <summary>
        /// The connection type chosen; the form shows its panel
        /// </summary>
        public Connection SelectedConnection
        {
            get { return _selectedConnection; }
            set
            {
                _selectedConnection = value;
                RaisePropertyChangedEvent("SelectedConnection");
                // These names must match the five panel properties below, or the bound panels do
                // not refresh.
                foreach (string panel in new[] { "IsCSVPanelVisible", "IsExcelPanelVisible", "IsODBCPanelVisible", "IsOraclePanelVisible", "IsSQLPanelVisible" })
                {
                    RaisePropertyChangedEvent(panel);
                }
            }
        }

        /// <summary>
        /// Computed from SelectedConnection with no backing field; only SelectedConnection's setter
        /// raises their change events.
        /// </summary>
        public bool IsCSVPanelVisible { get { return IsSelectedConnection(DataSourceConnectionType.CsvFile); } }
        public bool IsExcelPanelVisible { get { return IsSelectedConnection(DataSourceConnectionType.ExcelFile); } }
        public bool IsODBCPanelVisible { get { return IsSelectedConnection(DataSourceConnectionType.ODBC); } }
        public bool IsOraclePanelVisible { get { return IsSelectedConnection(DataSourceConnectionType.Oracle); } }
        public bool IsSQLPanelVisible { get { return IsSelectedConnection(DataSourceConnectionType.SQLServer); } }

        /// <summary>
        /// A row for each Blue field of the data block: TargetField and the source column chosen for it (SourceField)
        /// </summary>
        public List<Schema> Mappings
        {
            get { return _mappings; }
            set
            {
                _mappings = value;
                RaisePropertyChangedEvent("Mappings");
            }
        }

        /// <summary>
        /// The source's columns, the choices for each mapping
        /// </summary>
        public List<string> SourceColumns
        {
            get { return _sourceColumns; }
            set
            {
                _sourceColumns = value;
                RaisePropertyChangedEvent("SourceColumns");
            }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            set
            {
                _validationMessage = value;
                RaisePropertyChangedEvent("ValidationMessage");
            }
        }
        #endregion

        #region Actions
        public ICommand btnSaveDataBlockClickedCommand
        {
            // A new RelayCommand is built on every get.
            get { return new RelayCommand(SaveDataBlockHandler); }
        }

        private void SaveDataBlockHandler(object obj)
        {
            // Any other argument is ignored and nothing is saved.
            DSDatablockCommandParameter parameter = obj as DSDatablockCommandParameter;
            if (parameter == null)
            {
                return;
            }
            // the passwords typed in the form
            foreach (PasswordBox pBox in BlueDPUtilities.FindVisualChildren<PasswordBox>(EditDS_DataBlock.EditDS_DataBlockUserControl))
            {
                // Matched on the control names from the XAML; a box whose name is not listed adds
                // no password.
                switch (pBox.Name)
                {
                    case "pbCsvNetCredPassword": parameter.CsvNetCredPassword = pBox.Password; break;
                    case "pbExcelNetCredPassword": parameter.ExcelNetCredPassword = pBox.Password; break;
                    case "tbODBCPassword": parameter.ODBCPassword = pBox.Password; break;
                    case "tbSQLPassword": parameter.SQLPassword = pBox.Password; break;
                    case "tbOraclePassword": parameter.OraclePassword = pBox.Password; break;
                }
            }
            // The grid's current rows become the mappings; an item that is not a Schema makes the
            // cast throw.
            SaveDataBlock(parameter, parameter.DataBlockListView.Items.Cast<Schema>().ToList());
        }

        /// <summary>
        /// Stores the connection settings and the mappings in the data block, marks it valid when the source's columns could be read
        /// through its extractor, at least one Blue field is mapped and every mapped column is one of them, and saves the data source
        /// </summary>
        internal void SaveDataBlock(DSDatablockCommandParameter parameter, List<Schema> mappings)
        {
            // The data source is fetched again by the current identifiers, so the settings edited
            // here are the stored objects written back below.
            Model.DataSource dataSource = ApplicationManager.GetDataSourceByNameIDWSURL(ApplicationManager.DataSourceName, ApplicationManager.DataSourceID, ApplicationManager.DataSourceBlueWSURL);
            DataBlockSettings settings = dataSource?.GetDataBlocSettingsByName(parameter.DataBlockName);
            // An unknown data source or block saves nothing and shows no message.
            if (settings == null)
            {
                return;
            }

            // The fields of every connection type are copied, not only those of the selected one.
            settings.ConnectionType = parameter.ConnectionType;
            settings.CsvFilePath = parameter.CSVFilePath;
            settings.CsvNetCredUsername = parameter.CsvNetCredUsername;
            settings.CsvNetCredDomain = parameter.CsvNetCredDomain;
            settings.ExcelFilePath = parameter.ExcelFilePath;
            settings.ExcelNetCredUsername = parameter.ExcelNetCredUsername;
            settings.ExcelNetCredDomain = parameter.ExcelNetCredDomain;
            settings.ODBCDSN = parameter.ODBCDSN;
            settings.ODBCQuery = parameter.ODBCQuery;
            settings.ODBCUsername = parameter.ODBCUsername;
            settings.SQLServerInstance = parameter.SQLServerInstance;
            settings.SQLDatabase = parameter.SQLDatabase;
            settings.SQLTableView = parameter.SQLTableView;
            settings.SQLUsername = parameter.SQLUsername;
            settings.OracleServerInstance = parameter.OracleServerInstance;
            settings.OraclePort = parameter.OraclePort;
            settings.OracleDatabase = parameter.OracleDatabase;
            settings.OracleTableView = parameter.OracleTableView;
            settings.OracleUsername = parameter.OracleUsername;
            // an empty password box keeps the stored password
            settings.CsvNetCredPassword = string.IsNullOrEmpty(parameter.CsvNetCredPassword) ? settings.CsvNetCredPassword : parameter.CsvNetCredPassword;
            settings.ExcelNetCredPassword = string.IsNullOrEmpty(parameter.ExcelNetCredPassword) ? settings.ExcelNetCredPassword : parameter.ExcelNetCredPassword;
            settings.ODBCPassword = string.IsNullOrEmpty(parameter.ODBCPassword) ? settings.ODBCPassword : parameter.ODBCPassword;
            settings.SQLPassword = string.IsNullOrEmpty(parameter.SQLPassword) ? settings.SQLPassword : parameter.SQLPassword;
            settings.OraclePassword = string.IsNullOrEmpty(parameter.OraclePassword) ? settings.OraclePassword : parameter.OraclePassword;

            // the extractors log what fails and give no columns: the reason is the error logged meanwhile
            DateTime readStart = DateTime.Now;
            // The stored connection type must have an extractor. It gets the settings and all of
            // the data source's blocks, and the keys of its result are the column names.
            Dictionary<string, string> columns = ExtractorFactory.GetExtractor(settings.ConnectionType.ToString())
                .retrieveColumnNames(new DataSourceBlock { DataBlockSettings = settings, ConnectionType = settings.ConnectionType, Multi_DataBlocks = dataSource.DataBlock.Multi_DataBlocks });
            // A block without a schema yet gets one added to the data source.
            MultiDataBlockSchema schema = dataSource.GetSchemaByBlockName(settings.DataBlockName);
            if (schema == null)
            {
                schema = new MultiDataBlockSchema { DataBlockName = settings.DataBlockName };
                dataSource.MultiDataBlockSchema.Add(schema);
            }
            // The new mappings are stored even when validation fails.
            schema.Schema = mappings;
            // For example, with columns Id and Name, the rows Id→Id and Email→(empty) are valid,
            // Email→Mail is not, and rows that are all empty are not.
            settings.IsValidDataBlock = columns.Count > 0 && mappings.Any(x => !string.IsNullOrEmpty(x.SourceField))
                                        && mappings.All(x => string.IsNullOrEmpty(x.SourceField) || columns.ContainsKey(x.SourceField));
            settings.ValidationStatus = settings.IsValidDataBlock ? ValidationStatus.Validated : ValidationStatus.Not_Validated;
            // With no columns, the message adds the title of the last log entry created since the
            // read began, or nothing if none was logged.
            string message = columns.Count > 0 ? settings.GetValidationMessage()
                             : "The columns of the source could not be read. " + GetApplicationLog().LastOrDefault(x => x.CreationDateTime >= readStart)?.AppLogTitle;

            // The change is stored by reading the configuration, updating this data source in it
            // and setting it back.
            BluePushDataMultiDSConfig config = ApplicationManager.GetBluePushDataMultiDSConfig();
            config.UpdateDataSource(dataSource);
            ApplicationManager.SetBluePushDataMultiDSConfig(config);

            // Setting SelectedDataBlock resets SourceColumns and ValidationMessage, so the read
            // columns and the message are assigned after it.
            this.currentDS = dataSource;
            DataBlocks = dataSource.DataBlock.Multi_DataBlocks;
            SelectedDataBlock = settings;
            SourceColumns = columns.Keys.ToList();
            ValidationMessage = message;
            // Either way the block is saved; only the notification differs.
            if (settings.IsValidDataBlock)
            {
                ApplicationManager.AddGrowlNotification("Success!", "Data block '" + settings.DataBlockName + "' saved.", GrowlNotificationType.SUCCESS);
            }
            else
            {
                ApplicationManager.AddGrowlNotification("Warning!", "Data block '" + settings.DataBlockName + "' saved. " + message, GrowlNotificationType.WARNING);
            }
        }
        #endregion

        /// <summary>
        /// False when nothing is selected, so no panel shows.
        /// </summary>
        private bool IsSelectedConnection(DataSourceConnectionType connectionType)
        {
            return SelectedConnection != null && SelectedConnection.ConnectionType == connectionType;
        }

        private static List<BluePushDataAppLog> GetApplicationLog()
        {
            // Reads the application log from its stored configuration; when it is missing or of
            // another type, an empty list is returned.
            return (BlueDataPushConfigurationManager.Deserialize("BluePushDataApplicationLogConfig") as BluePushDataApplicationLogConfig)?.BluePushDataAppLog ?? new List<BluePushDataAppLog>();
        }
    }
}
