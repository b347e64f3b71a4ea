/*
 * Backs the import/export tab of a datasource's detail view. When the sub-menu monitor reports the
 * "import_export" tab, it loads the datasource being edited, fills the replace, schedule and
 * button-enable properties from it, and starts a 2-second timer that polls import progress;
 * leaving the tab stops the timer. Export and manual-import clicks set ImportExportAction and
 * start one shared BackgroundWorker, whose DoWork reads that string to choose its branch, so the
 * action must be set before the worker starts. Work from the worker and timer threads reaches the
 * UI through the application dispatcher. Schedule and replace options are written into the
 * deserialized multi-datasource configuration, which is serialized back before the Windows service
 * is told to reload it.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using BlueDataPushClient.Model;
using System.Web;
using System.Xml.XPath;
using System.Linq;
using System.Timers;
using System.Windows;
using BlueDataPushClient.Core;
using BlueDataPushClient.Converter;
using System.Windows.Input;
using System.Threading;
using System.Management;
using System.Windows.Threading;
using System.ServiceProcess;
using Xceed.Wpf.Toolkit;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.Command;
using BlueDataPushClient.Common;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using ICSharpCode.SharpZipLib.Zip;

namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    /// Every property setter raises its change notification on each assignment, even when the value
    /// is unchanged, so bindings refresh whenever InitiateImportExportElements reassigns them on
    /// tab entry.
    /// </summary>
    public class EditDS_ImportExportViewModel : IPageViewModel
    {
        /// <summary>
        /// Polls the Blue web service for currentDS's import progress and runs only while the
        /// import/export tab is shown; no synchronizing object is set, so its Elapsed handler runs
        /// off the UI thread.
        /// </summary>
        private System.Timers.Timer timer;
        private int _progressValue;
        /// <summary>
        /// Set on entering the import/export tab so repeated notifications for the same tab do not
        /// reinitialize the UI or restart the timer; any other tab clears it.
        /// </summary>
        private bool _tabChangedCalled;
        private bool _launchDSImportBusyIndicator;
        private string _importExportAction;
        private string _importExportStatus;
        private bool _replaceExistingBlueRoles;
        private bool _replaceExistingDSAccessKey;
        private bool _replaceExistingLangPreferences;
        private bool _abortOnEmpty;
        private bool _isEnabledReplaceExistingBlueRoles;
        private bool _isEnabledReplaceExistingDSAccessKey;
        private bool _isEnabledReplaceExistingLangPreferences;
        /// <summary>
        /// _isScheduledON and _isScheduledOFF back a pair of radio buttons and are always assigned
        /// together in InitiateImportExportElements.
        /// </summary>
        private bool _isScheduledON;
        private bool _isScheduledOFF;
        private bool _isNotificationOn;
        private bool _isNotificationOFF;
        private bool _enableExportButton;
        private bool _enableImportButton;
        private bool _enableSchduleGB;
        private string _scheduleRecurrence;
        private DateTime _scheduledTimeValue;
        /// <summary>
        /// Resolved from the list control's editing name, id and URL on tab entry; the timer and
        /// the cancel handler read it, and it stays null when the lookup finds nothing.
        /// </summary>
        private Model.DataSource currentDS;
        /// <summary>
        /// One worker is shared by export and import; DoWork branches on ImportExportAction rather
        /// than on a worker argument.
        /// </summary>
        private BackgroundWorker m_oWorker;
        private Visibility _scheduledPanelVisibility;

        public EditDS_ImportExportViewModel()
        {
            m_oWorker = new BackgroundWorker();
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
            this.timer = new System.Timers.Timer();
            this.timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            // The interval is 2000 ms; the timer is only created here and is started later by
            // TabChangedEvent.
            this.timer.Interval = 2000;
            DSDetailSubMenuMonitor.GetInstance().Tick += new DSDetailSubMenuMonitor.MenuChangedHandler(TabChangedEvent);
        }

        /// <summary>
        /// Handles every sub-menu change: s carries the tab key, only the exact, case-sensitive
        /// "import_export" counts as entering this tab, and any other value counts as leaving it.
        /// </summary>
        private void TabChangedEvent(string s, EventArgs e)
        {
            if (s == "import_export")
            {
                if (!_tabChangedCalled)
                {
                    this._tabChangedCalled = true;
                    // NOTE!! This event span per TAB not per Datasource!
                    // Initiate all UI elements in this tab
                    InitiateImportExportElements();
                    // For every datasource tab opened, a timer is being activated and will check for import progress every 2 sec
                    if (this.timer != null)
                    {
                        this.timer.Enabled = true;
                        this.timer.Start();
                    }
                }
            }
            else
            {
                // Clearing the flag means the next return to the tab reloads the datasource and
                // restarts polling.
                this._tabChangedCalled = false;
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resets every option to its default, then overwrites the options from the datasource, and
        /// finally disables the action buttons if a check fails.
        /// </summary>
        private void InitiateImportExportElements()
        {
            // Hides any busy indicator left from an earlier visit before the timer, started after
            // this call, can show it again.
            LaunchDSImportBusyIndicator = false;
            // The editing identity comes from DataSourceListControl's static properties, whereas
            // DoWork and the cancel handler read ApplicationManager's current name, id and URL.
            string dsName = DataSourceListControl.EditingDataSourcename;
            string dsWsUrl = DataSourceListControl.EditingDatasourceBlueWsUrl;
            string dsId = DataSourceListControl.EditingDatasourceId;
            this.currentDS = ApplicationManager.GetDataSourceByNameIDWSURL(dsName, dsId, dsWsUrl);

            ReplaceExistingBlueRoles = false;
            ReplaceExistingDSAccessKey = false;
            ReplaceExistingLangPreferences = false;
            // The replace checkboxes are enabled only for CsvFile datasources; a null currentDS
            // yields a null type, which is not CsvFile, so they are disabled.
            if (currentDS?.DataSourceType != DatasourceType.CsvFile)
            {
                IsEnabledReplaceExistingBlueRoles = false;
                IsEnabledReplaceExistingDSAccessKey = false;
                IsEnabledReplaceExistingLangPreferences = false;
            }
            else
            {
                IsEnabledReplaceExistingBlueRoles = true;
                IsEnabledReplaceExistingDSAccessKey = true;
                IsEnabledReplaceExistingLangPreferences = true;
            }
           
            // Default the schedule radio buttons to OFF and hide datasource schedule panel
            IsScheduledOFF = true;
            IsScheduledON = false;
            IsNotificationOFF = true;
            IsNotificationOn = false;
            ScheduledPanelVisibility = Visibility.Collapsed;
            ScheduledTimeValue = DateTime.Now;
            ScheduleRecurrence = string.Empty;
            if(this.currentDS != null)
            {
                ReplaceExistingBlueRoles = this.currentDS.ReplaceBlueRole;
                ReplaceExistingDSAccessKey = this.currentDS.ReplaceDataSourceAccessKey;
                ReplaceExistingLangPreferences = this.currentDS.ReplaceLanguagePreferences;
                AbortOnEmpty = this.currentDS.AbortOnEmpty;

                // Scheduling counts as on only when the stored ScheduleDataSourceImport string
                // equals "true" ignoring case; null settings, an empty string or any other text
                // leave the OFF defaults set above.
                if(this.currentDS.ScheduledDataSourceSettings != null && !string.IsNullOrEmpty(this.currentDS.ScheduledDataSourceSettings.ScheduleDataSourceImport)
                    && this.currentDS.ScheduledDataSourceSettings.ScheduleDataSourceImport.ToLower() == "true")
                {
                    // Turning scheduling on here also flips the notification radio pair to on.
                    IsScheduledON = true;
                    IsScheduledOFF = false;
                    IsNotificationOFF = false;
                    IsNotificationOn = true;
                    ScheduledPanelVisibility = Visibility.Visible;
                    ScheduledTimeValue = Convert.ToDateTime(currentDS.ScheduledDataSourceSettings.ScheduledTime);
                    ScheduleRecurrence = currentDS.ScheduledDataSourceSettings.ScheduledRecurrence;
                }   
            }
            // Validate blue data push configuration
            EnableExportButton = true;
            EnableImportButton = true;
            EnableSchduleGB = true;
            // All three flags start enabled just above; each failing check disables all three and
            // posts its own warning, so two failing checks show two notifications.
            if (!ApplicationManager.ValidateBlueDataPushScheduler())
            {
                string title = "Warning!";
                string message = "The Blue Data Sync service is not installed or running. Please check the Windows service status.";
                EnableExportButton = false;
                EnableImportButton = false;
                EnableSchduleGB = false;
                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.WARNING);
            }
            // Comparing with true treats a null currentDS the same as unvalidated mappings.
            if (this.currentDS?.IsValidDataBlockSettings != true)
            {
                string title = "Warning!";
                string message = "The data block field mappings are not validated. Please verify the data fields mapping.";
                EnableExportButton = false;
                EnableImportButton = false;
                EnableSchduleGB = false;
                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.WARNING);
            }
        }
        
        /// <summary>
        /// Set true on tab entry and false when either the service check or the mapping check
        /// fails.
        /// </summary>
        public bool EnableExportButton
        {
            get { return _enableExportButton; }
            set
            {
                _enableExportButton = value;
                RaisePropertyChangedEvent("EnableExportButton");
            }
        }
        public bool EnableImportButton
        {
            get { return _enableImportButton; }
            set
            {
                _enableImportButton = value;
                RaisePropertyChangedEvent("EnableImportButton");
            }
        }
        public bool EnableSchduleGB
        {
            get { return _enableSchduleGB; }
            set
            {
                _enableSchduleGB = value;
                RaisePropertyChangedEvent("EnableSchduleGB");
            }
        }

        #region Schedule Import/Export Fields
        public bool IsScheduledON
        {
            get { return _isScheduledON; }
            set
            {
                _isScheduledON = value;
                RaisePropertyChangedEvent("IsScheduledON");
            }
        }
        public bool IsScheduledOFF
        {
            get { return _isScheduledOFF; }
            set
            {
                _isScheduledOFF = value;
                RaisePropertyChangedEvent("IsScheduledOFF");
            }
        }
        /// <summary>
        /// Defaults to DateTime.Now on tab entry and is replaced by the stored ScheduledTime only
        /// when stored scheduling is on.
        /// </summary>
        public DateTime ScheduledTimeValue
        {
            get { return _scheduledTimeValue; }
            set
            {
                _scheduledTimeValue = value;
                RaisePropertyChangedEvent("ScheduledTimeValue");
            }
        }
        /// <summary>
        /// Empty on tab entry unless stored scheduling is on, in which case it holds the stored
        /// recurrence string as is.
        /// </summary>
        public string ScheduleRecurrence
        {
            get { return _scheduleRecurrence; }
            set
            {
                _scheduleRecurrence = value;
                RaisePropertyChangedEvent("ScheduleRecurrence");
            }
        }
        public bool IsNotificationOn
        {
            get { return _isNotificationOn; }
            set
            {
                _isNotificationOn = value;
                RaisePropertyChangedEvent("IsNotificationOn");
            }
        }
        public bool IsNotificationOFF
        {
            get { return _isNotificationOFF; }
            set
            {
                _isNotificationOFF = value;
                RaisePropertyChangedEvent("IsNotificationOFF");
            }
        }
        /// <summary>
        /// Collapsed on tab entry unless scheduling is stored as on; the radio handler uses Hidden
        /// instead when the user turns it off.
        /// </summary>
        public Visibility ScheduledPanelVisibility
        {
            get { return _scheduledPanelVisibility; }
            set
            {
                _scheduledPanelVisibility = value;
                RaisePropertyChangedEvent("ScheduledPanelVisibility");
            }
        }
        #endregion

        #region Import Field
        /// <summary>
        /// Loaded from the datasource on tab entry; the save handler reads the replace options from
        /// its command parameter, not from these properties.
        /// </summary>
        public bool ReplaceExistingBlueRoles
        {
            get { return _replaceExistingBlueRoles; }
            set
            {
                _replaceExistingBlueRoles = value;
                RaisePropertyChangedEvent("ReplaceExistingBlueRoles");
            }
        }
        public bool ReplaceExistingDSAccessKey
        {
            get { return _replaceExistingDSAccessKey; }
            set
            {
                _replaceExistingDSAccessKey = value;
                RaisePropertyChangedEvent("ReplaceExistingDSAccessKey");
            }
        }
        public bool ReplaceExistingLangPreferences
        {
            get { return _replaceExistingLangPreferences; }
            set
            {
                _replaceExistingLangPreferences = value;
                RaisePropertyChangedEvent("ReplaceExistingLangPreferences");
            }
        }
        public bool AbortOnEmpty
        {
            get { return _abortOnEmpty; }
            set
            {
                _abortOnEmpty = value;
                RaisePropertyChangedEvent("AbortOnEmpty");
            }
        }
        /// <summary>
        /// Enabled only for CsvFile datasources by InitiateImportExportElements.
        /// </summary>
        public bool IsEnabledReplaceExistingBlueRoles
        {
            get { return _isEnabledReplaceExistingBlueRoles; }
            set
            {
                _isEnabledReplaceExistingBlueRoles = value;
                RaisePropertyChangedEvent("IsEnabledReplaceExistingBlueRoles");
            }
        }
        public bool IsEnabledReplaceExistingDSAccessKey
        {
            get { return _isEnabledReplaceExistingDSAccessKey; }
            set
            {
                _isEnabledReplaceExistingDSAccessKey = value;
                RaisePropertyChangedEvent("IsEnabledReplaceExistingDSAccessKey");
            }
        }
        public bool IsEnabledReplaceExistingLangPreferences
        {
            get { return _isEnabledReplaceExistingLangPreferences; }
            set
            {
                _isEnabledReplaceExistingLangPreferences = value;
                RaisePropertyChangedEvent("IsEnabledReplaceExistingLangPreferences");
            }
        }

        #endregion
        #region Import modal properties
        /// <summary>
        /// Both click handlers set this to true before the worker runs; only tab entry and the
        /// timer set it back to false.
        /// </summary>
        public bool LaunchDSImportBusyIndicator
        {
            get { return _launchDSImportBusyIndicator; }
            set
            {
                _launchDSImportBusyIndicator = value;
                RaisePropertyChangedEvent("LaunchDSImportBusyIndicator");
            }
        }
        /// <summary>
        /// Serves both as the modal's title text and as DoWork's branch selector, so its values
        /// must match the case labels there exactly.
        /// </summary>
        public string ImportExportAction
        {
            get { return _importExportAction; }
            set
            {
                _importExportAction = value;
                RaisePropertyChangedEvent("ImportExportAction");
            }
        }
        public string ImportExportStatus
        {
            get { return _importExportStatus; }
            set
            {
                _importExportStatus = value;
                RaisePropertyChangedEvent("ImportExportStatus");
            }
        }
        /// <summary>
        /// Set to 0 by DoWork after an import command, and to the polled percentage by the timer.
        /// </summary>
        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                RaisePropertyChangedEvent("ProgressValue");
            }
        }
        #endregion
        #region Commands for btn export/import
        /// <summary>
        /// Each read of the getter builds a new RelayCommand instance.
        /// </summary>
        public ICommand btnExportDataSourceClickedCommand
        {
            get
            {
                return new RelayCommand(param => this.ExportDataSourceHandler(param), null);
            }
        }
        public ICommand btnManualImportDataSourceClickedCommand
        {
            get
            {
                return new RelayCommand(param => this.ManualImportDataSourceHandler(param), null);
            }
        }
        #endregion
        #region Commands for Schedule Import & Export
        public ICommand rbManageScheduledDataSourceClickedCommand
        {
            get
            {
                return new RelayCommand(param => this.ManageScheduledDataSourceHandler(param), null);
            }
        }
        public ICommand rbManageEmailNotificationClickedCommand
        {
            get
            {
                return new RelayCommand(param => this.ManageEmailNotificationScheduledDataSourceHandler(param), null);
            }
        }
        #endregion

        public ICommand btnCancelImportClickedCommand
        {
            get
            {
                return new RelayCommand(param => this.CancelManualImportDatasourceHandler(param), null);
            }
        }
        public ICommand btnSaveScheduledImportDataSourceClickedCommand
        {
            get
            {
                return new RelayCommand(param => this.SaveScheduledImportDataSourceHandler(param), null);
            }
        }
        /// <summary>
        /// ImportExportAction must be set before RunWorkerAsync because DoWork picks its branch
        /// from it; RunWorkerAsync throws InvalidOperationException if the shared worker is still
        /// running.
        /// </summary>
        private void ExportDataSourceHandler(object obj)
        {
            // Disable other UI elements in the screen
            // Show notification pop-up showing the status of export process
            ImportExportAction = "Export Datasource";
            ImportExportStatus = "Please wait...";
            LaunchDSImportBusyIndicator = true;
            // Invoke export process as worker thread (so UI not freeze)
            m_oWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Checks the manager for an import already in progress before starting the worker; DoWork
        /// repeats the check because an import may start in between.
        /// </summary>
        private void ManualImportDataSourceHandler(object obj)
        {
            // Make sure no other datasource import already started
            int TransId = -1;
            long progress = -1;
            string sourceId = string.Empty;
            BlueDataSourceManager.getInstance().GetCurrentImportingDataSourceProcess(out TransId, out progress, out sourceId);
            // A non-empty sourceId from the out parameters means some datasource is importing; the
            // message names it when it is known locally and stays generic otherwise.
            if (!string.IsNullOrEmpty(sourceId))
            {
                Model.DataSource currentProcessingDS = ApplicationManager.GetDataSourceByID(sourceId);
                string title = "Failed!";
                string message = null;
                if (currentProcessingDS == null)
                {
                    message = "Another Datasource in Blue already started the sync process.";
                }
                else
                {
                    message = "Datasource '" + currentProcessingDS.DataSourceName + "' already started the sync process. Please try later.";
                }
                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.FAIL);
                return;
            }

            // Invoke manual data import to blue
            // Disable other UI elements in the screen
            // Show notification pop-up showing the status of import process
            ImportExportAction = "Import Datasource";
            // The status reads "Waiting..." until DoWork has sent the service command and sets
            // "Please wait...", after which the timer replaces it with the percentage.
            ImportExportStatus = "Waiting...";
            LaunchDSImportBusyIndicator = true;
            // Invoke import data process as worker thread (so UI not freeze)
            m_oWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Acts only when currentDS is set and the sync service validates; otherwise it posts a
        /// warning, or does nothing at all when currentDS is null.
        /// </summary>
        private void CancelManualImportDatasourceHandler(object obj)
        {
            if (this.currentDS != null)
            {
                // check Blue Data Sync configuration
                if (ApplicationManager.ValidateBlueDataPushScheduler())
                {
                    ImportExportStatus = "Canceled. Please wait...";
                    string currentDSName = ApplicationManager.DataSourceName;
                    string currentDSId = ApplicationManager.DataSourceID;
                    string currentDSBlueWsUrl = ApplicationManager.DataSourceBlueWSURL;
                    Model.DataSource dataSource = ApplicationManager.GetDataSourceByNameIDWSURL(currentDSName, currentDSId, currentDSBlueWsUrl);
                    if (dataSource != null) // means this.currentDS is marked as identified ds
                    {
                        // With a TransactionID of 0, the cancel goes directly to the manager using
                        // the progress value it reports; any other id leaves cancelling to the
                        // service's CancelImport command.
                        if (dataSource.TransactionID == 0)
                        {
                            var sourceId = dataSource.DataSourceID;
                            long progressValue = 0;
                            BlueDataSourceManager.getInstance().GetProgressStatusFromBlueWebService(sourceId, out progressValue);
                            if (progressValue != -1) // means current import process of this.current is still on going
                            {
                                BlueDataSourceManager.getInstance().CancelImportProcess(dataSource, progressValue, true, "Canceled by user.", false, false);
                            }
                        }
                        else
                        {
                            ApplicationManager.CallBluePushDataWindowsService(CommandsWS.CancelImport);
                        }
                    }
                    else // means that this.currentDS is not yet an identified ds
                    {
                        // Invoke cancel data push process to scheduler
                        ApplicationManager.CallBluePushDataWindowsService(CommandsWS.CancelImport);
                    }
                }
                else
                {
                    string title = "Warning!";
                    string message = "Cannot cancel current process because the Blue Data Sync Service is not running or installed.";
                    ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.FAIL);
                }
            }
        }

        /// <summary>
        /// obj must be a DSScheduledImportCommandParameter; otherwise the as-cast yields null and
        /// the first member read in the matching branch throws. The whole configuration is
        /// deserialized, one entry is edited, and the result is written back before the service is
        /// told to reload.
        /// </summary>
        private void SaveScheduledImportDataSourceHandler(object obj)
        {
            // Get model from converted parameter
            DSScheduledImportCommandParameter scheduledExportParameter=  obj as DSScheduledImportCommandParameter;
            // Get main configuration
            BluePushDataMultiDSConfig bluePushConfigManger = GetBluePushDataMultiDSConfig();
            if (bluePushConfigManger != null)
            {
                // Check for this dataource if it was in main configuration datasource list
                foreach(Model.DataSource ds in bluePushConfigManger.BlueDataSource)
                {
                    // Entries are matched against ApplicationManager.DataSourceName ignoring case,
                    // and only the first match is edited because of the break; the save, reload
                    // and success notice after the loop run whether or not any entry matched.
                    if(ApplicationManager.DataSourceName.ToLower() == ds.DataSourceName.ToLower())
                    {
                        ScheduledDataSourceSettings schedDSSetting = new ScheduledDataSourceSettings();
                        schedDSSetting.ScheduleDataSourceImport = scheduledExportParameter.ScheduleDataSourceImport;
                        schedDSSetting.ScheduledRecurrence = scheduledExportParameter.ScheduledRecurrence;
                        schedDSSetting.ScheduledTime= scheduledExportParameter.ScheduledTime;
                        schedDSSetting.SendEmailNotification= scheduledExportParameter.SendEmailNotification;
                        // NOTE! : Reset bluedatasync schedule that was export/import schedule
                        if (ds.ScheduledDataSourceSettings != null)
                            ds.ScheduledDataSourceSettings.ScheduledImportEndTime = DateTime.MaxValue;
                        // The new settings also start with no end time (DateTime.MaxValue) unless
                        // an end date is supplied below.
                        schedDSSetting.ScheduledImportEndTime = DateTime.MaxValue;
                        ds.ScheduledDataSourceSettings = schedDSSetting;
                        // Whether scheduling is on comes from the IsScheduledON radio property,
                        // not from the parameter's ScheduleDataSourceImport string.
                        ds.IsScheduledImport = IsScheduledON;
                        ds.IsAskedToManualImport = false;
                        // When scheduling is off, the settings just copied from the parameter are
                        // replaced with an empty ScheduledDataSourceSettings.
                        if (!ds.IsScheduledImport)
                        {
                            ds.ScheduledDataSourceSettings = new ScheduledDataSourceSettings();
                        }
                        // The end date goes onto whichever settings object is now assigned,
                        // including the empty one when scheduling is off; DateTime.Parse throws
                        // FormatException on text it cannot read as a date under the current
                        // culture.
                        if (!String.IsNullOrEmpty(scheduledExportParameter.ScheduledEndDate))
                        {
                            ds.ScheduledDataSourceSettings.ScheduledImportEndTime = DateTime.Parse(scheduledExportParameter.ScheduledEndDate);
                        }

                        // Set ds replace options
                        ds.ReplaceBlueRole = scheduledExportParameter.ReplaceExistingBlueRoles.ToLower() == "true" ? true : false;
                        // Each option string becomes true only when it equals "true" ignoring
                        // case, so "True" gives true while "yes", "1" or an empty string give
                        // false; a null string throws at ToLower.
                        ds.ReplaceDataSourceAccessKey= scheduledExportParameter.ReplaceDataSourceAccessKeys.ToLower() == "true" ? true : false;
                        ds.ReplaceLanguagePreferences = scheduledExportParameter.ReplaceLanguagePreferences.ToLower() == "true" ? true : false;
                        ds.AbortOnEmpty = scheduledExportParameter.AbortOnEmpty.ToLower() == "true";
                        break;
                    }
                }
                // Save changes to configuration
                BlueDataPushConfigurationManager.Serialize(bluePushConfigManger);
                // Send command to Service to reload configuration changes
                ApplicationManager.CallBluePushDataWindowsService(CommandsWS.ReloadQueue);
                string title = "Success!";
                string message = "Scheduled Datasource import saved.";
                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.SUCCESS);
                return;
            }
        }

        /// <summary>
        /// Deserializes the stored configuration under the key "BluePushDataMultiDSConfig"; the
        /// as-cast returns null for any other type, and the save handler then does nothing, not
        /// even a notification.
        /// </summary>
        private BluePushDataMultiDSConfig GetBluePushDataMultiDSConfig()
        {
            return BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig") as BluePushDataMultiDSConfig;
        }
        /// <summary>
        /// obj carries the radio state string, compared ignoring case: "on" shows the schedule
        /// panel, "off" sets Hidden, which keeps the panel's layout space unlike the Collapsed
        /// default, and any other string changes nothing. A non-string obj becomes null and ToLower
        /// throws.
        /// </summary>
        private void ManageScheduledDataSourceHandler(object obj)
        {
            string RBState = obj as string;
            if (RBState.ToLower() == "on")
            {
                this.ScheduledPanelVisibility = Visibility.Visible;
            }
            else if (RBState.ToLower() == "off")
            {
                this.ScheduledPanelVisibility = Visibility.Hidden;
            }
        }
        private void ManageEmailNotificationScheduledDataSourceHandler(object obj)
        {
            string RBState = obj as string;
            if (RBState.ToLower() == "on")
            {
            }
            else if (RBState.ToLower() == "off")
            {
            }
        }
        /// <summary>
        /// Runs on the worker thread, so every notification and UI property change goes through
        /// Dispatcher.Invoke. The datasource is resolved from ApplicationManager's current name, id
        /// and URL, and nothing happens if none is found.
        /// </summary>
        private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string currentDSName = ApplicationManager.DataSourceName;
            string currentDSId = ApplicationManager.DataSourceID;
            string currentDSBlueWsUrl = ApplicationManager.DataSourceBlueWSURL;
            Model.DataSource dataSource = ApplicationManager.GetDataSourceByNameIDWSURL(currentDSName, currentDSId, currentDSBlueWsUrl);
            if (dataSource != null)
            {
                // Branches on the string set by the click handler; any value other than the two
                // case labels does nothing.
                switch (this.ImportExportAction)
                {
                    case "Export Datasource":
                        // The worker waits here for the manager's boolean export result before
                        // choosing which notification to show.
                        bool exported = ExportDataSource(dataSource.DataSourceID);
                        string title = string.Empty;
                        string message = string.Empty;
                        if (exported)
                        {
                            title = "Success!";
                            message = "Succeed to export Datasource '" + currentDSName + "'. Please check the details in Error Log";
                            // title and message are captured by the lambda, and Invoke returns
                            // only after the UI thread has run it.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.SUCCESS);
                            }));
                        }
                        else
                        {
                            title = "Failed!";
                            message = "Failed to export Datasource '" + currentDSName + "'. Please check the details in Error Log";
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.FAIL);
                            }));
                        }
                        break;
                    case "Import Datasource":
                        // Check if this DS was the data push process that started datasource sync process
                        string dsStarted = ApplicationManager.GetPushDataProcessStartedDSName();
                        // Any non-empty name stops the import; this return, like the one below,
                        // leaves DoWork entirely rather than just the switch.
                        if (!String.IsNullOrEmpty(dsStarted))
                        {
                            title = "Failed!";
                            message = "The sata source '" + dsStarted + "' already started the import process.";
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.FAIL);
                            }));
                            return;
                        }
                        // Make sure no other datasource import already started
                        int TransId = -1;
                        long progress = -1;
                        string sourceId = string.Empty;
                        // Same in-progress check as ManualImportDataSourceHandler, repeated on the
                        // worker thread in case an import started after the click.
                        BlueDataSourceManager.getInstance().GetCurrentImportingDataSourceProcess(out TransId, out progress, out sourceId);
                        if (!string.IsNullOrEmpty(sourceId))
                        {
                            Model.DataSource currentProcessingDS = ApplicationManager.GetDataSourceByID(sourceId);
                            title = "Failed!";
                            if (currentProcessingDS == null)
                            {
                                message = "Another Datasource in Blue already started the import process.";
                            }
                            else
                            {
                                message = "Datasource '" + currentProcessingDS.DataSourceName + "' already started the import process.";
                            }
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                ApplicationManager.AddGrowlNotification(title, message, GrowlNotificationType.FAIL);
                            }));
                            return;
                        }
                        // Save as manual import datasource
                        ApplicationManager.SaveManualImportDataSource(dataSource);
                        // Call Service manual data import process
                        ApplicationManager.CallBluePushDataWindowsService(CommandsWS.ManualDataImport);
                        // update UI controls
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // Progress is reset to 0 so the bar starts empty until the timer's
                            // next poll reports a percentage.
                            LaunchDSImportBusyIndicator = true;
                            this.ProgressValue = 0;
                            ImportExportStatus = "Please wait...";
                            ImportExportAction = "Import Datasource";
                        }));
                        break;
                }
                
            }
        }
        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Fires every 2 seconds on a thread-pool thread while the tab is shown and mirrors the web
        /// service's progress status for currentDS; nothing is polled when currentDS is null.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Update UI status base on the import results
            // Make sure only update current import busy indicator if required
            // execute in main processing thread
            if (this.currentDS != null)
            {
                var sourceId = this.currentDS.DataSourceID;
                long progressValue = 0;
                // The returned status drives the UI; the progressValue out parameter is not read
                // here.
                int progressStatus = BlueDataSourceManager.getInstance().GetProgressStatusFromBlueWebService(sourceId, out progressValue);
                // A non-negative status is a percentage: 100 hides the busy indicator, and any
                // other value, such as 45, shows it with ProgressValue 45 and the text "Current
                // progress: 45% completed".
                if (progressStatus >= 0)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        if (progressStatus == 100)
                        {
                            LaunchDSImportBusyIndicator = false;
                        }
                        else
                        {
                            LaunchDSImportBusyIndicator = true;
                            ProgressValue = progressStatus;
                            ImportExportStatus = "Current progress: " + progressStatus.ToString() + "% completed";
                            ImportExportAction = "Import Datasource";
                        }
                    }));
                }
                else if (progressStatus == (int)TransactionProgressStatus.Canceled || progressStatus == -3)
                {
                    // Only the Canceled status or -3 hide the indicator; any other negative status
                    // leaves the UI as it was.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        LaunchDSImportBusyIndicator = false;
                    }));
                }
            }
        }
        /// <summary>
        /// Gives DoWork a true or false result for exporting the datasource with this id through
        /// the manager's web service call.
        /// </summary>
        private bool ExportDataSource(string datasourceId)
        {
            return BlueDataSourceManager.getInstance().ExportDataSourceFromWebService(datasourceId);
        }
    }
}
