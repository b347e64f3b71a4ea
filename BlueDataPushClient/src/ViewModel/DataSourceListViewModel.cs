/*
 * Backs the datasource tab of a WPF client. It keeps the locally configured datasources in one
 * observable collection, and the datasources offered by the Blue web service (minus those already
 * configured) in a second, paged collection shown in a popup. Button commands set a shared action
 * string and start one BackgroundWorker, whose DoWork branches on that string to add, remove,
 * reload the popup list or reload the local list. Menu-change events reset the tab, sync the local
 * config with the web service, and queue a local reload if the worker is busy. Work done off the
 * UI thread reaches bound collections and properties through
 * Application.Current.Dispatcher.Invoke, and popup controls are found by walking the visual tree
 * for named elements.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Command;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.Utilities;

namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    /// ViewModel for the multi-data-source list tab: manages the Blue Data-Source
    /// configuration list, its Add/Remove lifecycle, paging and view modes.
    /// </summary>
    public class DataSourceListViewModel : IPageViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceListViewModel"/> class.
        /// </summary>
        public DataSourceListViewModel()
        {
            // The add button and icon group start enabled, Large Icons starts checked and both
            // popups start closed. ShowDataSourceControlPanel, called below, then overwrites the
            // radio states from the saved view mode.
            EnablebtnAddDS = true;
            EnableGBIcons = true;
            CheckLargeIconRB = true;
            CheckDetailIconRB = false;
            DisplayPopup = false;
            DisplayuserRolesPopup = false;

            Name = "Datasources";

            // Start in default EditMode
            ChangeBannerStatus(string.Empty, string.Empty, string.Empty, false);

            // Observe the Menu for Property Changed Event: EndTimerInDataTab().
            MenuMonitor.GetInstance().Tick += new MenuMonitor.MenuChangedHandler(MenuChangedEvent);


            // Loads the configured datasources into MyCollection at once. This runs on the UI
            // thread, so the Dispatcher.Invoke calls inside it execute synchronously. The extra
            // ShowDataSourceControlPanel call applies the saved view mode again after loading.
            PopulateSelectedDataSourceListItems();
            ShowDataSourceControlPanel();

            // One worker serves add, remove and both reloads. DoWork picks its branch from
            // _dsAction when it starts, so each handler sets _dsAction before calling
            // RunWorkerAsync.
            m_oWorker = new BackgroundWorker();
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);

            // om passes the sub-menu chosen through VMSelectedItem on to the
            // DSDetailSubMenuMonitor singleton. It must exist before VMSelectedItem is set,
            // because that setter writes om.SelectedMenu.
            om = new ObservedDsDetailSubMenu();
            DSDetailSubMenuMonitor m = DSDetailSubMenuMonitor.GetInstance();
            om.Subscribe(m);
        }

        #region Private and Protected members
        /// <summary>
        /// Zero-based index of the page shown in the Blue datasource popup. view_Filter decides
        /// which rows are visible from it, and ShowCurrentPageIndex displays it.
        /// </summary>
        private int currentPageIndex = 0;
        /// <summary>
        /// Number of pages in _MyTable. LoadBlueDSList computes it as the item count divided by
        /// itemPerPage, rounded up; it is 0 when the table is empty.
        /// </summary>
        private int totalPage = 0;
        private ObservedDsDetailSubMenu om;
        private int _vMSelectedItem = 0;
        private BackgroundWorker m_oWorker;
        private Visibility _visibleLargeDSItems;
        private Visibility _visibleDetailsDSItems;
        private Visibility _visibleWelcomeMessagePanel;
        /// <summary>
        /// Shared between the command handlers and m_oWorker_DoWork. The values "addds", "removeds"
        /// and "loadBlueDSList" each select a branch. Any other value, including the initial null
        /// and the empty string set by MenuChangedEvent, reloads the local list.
        /// </summary>
        private string _dsAction;
        private string _addRemoveDSTextMessage;
        private SolidColorBrush _AddRemoveDSTextMessageTextColor;
        private string _EditDataSourceName;
        private bool _enablebtnAddDS;
        private bool _EnableGBIcons;
        private bool _checkLargeIconRB;
        private bool _CheckDetailIconRB;
        #endregion

        #region Properties

        /// <summary>
        /// Color of the status line: Brushes.Blue while waiting, and a brush converted from a fixed
        /// hex string for success messages or for error messages.
        /// </summary>
        public SolidColorBrush AddRemoveDSTextMessageTextColor
        {
            get
            {
                return _AddRemoveDSTextMessageTextColor;
            }
            set
            {
                _AddRemoveDSTextMessageTextColor = value;
                RaisePropertyChangedEvent("AddRemoveDSTextMessageTextColor");
            }
        }

        /// <summary>
        /// Banner caption: the open datasource's name, or "Datasources" when none is open.
        /// </summary>
        public string EditDataSourceName
        {
            get
            {
                return _EditDataSourceName;
            }
            set
            {
                _EditDataSourceName = value;
                RaisePropertyChangedEvent("EditDataSourceName");
            }
        }


        /// <summary>
        /// Set to Collapsed on every reload of the Blue list, and made Visible only when the list
        /// holds more than itemPerPage rows.
        /// </summary>
        private Visibility _btnPagingNavVisibility;
        public Visibility BtnPagingNavVisibility
        {
            get
            {
                return _btnPagingNavVisibility;
            }
            set
            {
                _btnPagingNavVisibility = value;
                RaisePropertyChangedEvent("BtnPagingNavVisibility");
            }
        }

        /// <summary>
        /// Icon for the open datasource's type, taken from DatasourceListing.GetDatasourceIcon; it
        /// is empty and collapsed while no datasource is open.
        /// </summary>
        private string _EditDataSourceTypeIcon;
        public string EditDataSourceTypeIcon
        {
            get
            {
                return _EditDataSourceTypeIcon;
            }
            set
            {
                _EditDataSourceTypeIcon = value;
                RaisePropertyChangedEvent("EditDataSourceTypeIcon");
            }
        }

        private Visibility _EditDataSourceTypeIconVisibility;
        public Visibility EditDataSourceTypeIconVisibility
        {
            get
            {
                return _EditDataSourceTypeIconVisibility;
            }
            set
            {
                _EditDataSourceTypeIconVisibility = value;
                RaisePropertyChangedEvent("EditDataSourceTypeIconVisibility");
            }
        }

        /// <summary>
        /// When ShowDataSourceControlPanel handles a known view mode, exactly one of this and
        /// VisibleDetailsDSItems is Visible.
        /// </summary>
        public System.Windows.Visibility VisibleLargeDSItems
        {
            get { return _visibleLargeDSItems; }
            set
            {
                _visibleLargeDSItems = value;
                RaisePropertyChangedEvent("VisibleLargeDSItems");
            }
        }

        public System.Windows.Visibility VisibleDetailsDSItems
        {
            get { return _visibleDetailsDSItems; }
            set
            {
                _visibleDetailsDSItems = value;
                RaisePropertyChangedEvent("VisibleDetailsDSItems");
            }
        }

        public System.Windows.Visibility VisibleWelcomeMessagePanel
        {
            get { return _visibleWelcomeMessagePanel; }
            set
            {
                _visibleWelcomeMessagePanel = value;
                RaisePropertyChangedEvent("VisibleWelcomeMessagePanel");
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChangedEvent("IsChecked");
            }
        }

        private int _editGridHeight;
        public int EditGridHeight
        {
            get
            {
                return _editGridHeight;
            }
            set
            {
                _editGridHeight = value;
                RaisePropertyChangedEvent("EditGridHeight");
            }
        }

        /// <summary>
        /// Cleared together with RemovingDSCaption each time the user returns to the datasource
        /// menu.
        /// </summary>
        private string _addingDSCaption;
        public string AddingDSCaption
        {
            get
            {
                return _addingDSCaption;
            }
            set
            {
                _addingDSCaption = value;
                RaisePropertyChangedEvent("AddingDSCaption");
            }
        }

        private string _removingDSCaption;
        public string RemovingDSCaption
        {
            get
            {
                return _removingDSCaption;
            }
            set
            {
                _removingDSCaption = value;
                RaisePropertyChangedEvent("RemovingDSCaption");
            }
        }

        /// <summary>
        /// Index of the selected detail tab. Values 0, 1 and 2 map to the sub-menu keys passed to
        /// om. Any other index is stored and announced without changing om.SelectedMenu.
        /// </summary>
        public int VMSelectedItem
        {
            get
            {
                return _vMSelectedItem;
            }
            set
            {
                _vMSelectedItem = value;

                switch (_vMSelectedItem)
                {
                    case 0: // General Info
                        om.SelectedMenu = "GeneralInfo";
                        break;

                    case 1: // Data Block
                        om.SelectedMenu = "import_export";
                        break;

                    case 2: // Import History
                        om.SelectedMenu = "importHistory";
                        break;
                }

                RaisePropertyChangedEvent("VMSelectedItem");
            }
        }

        /// <summary>
        /// Opened by OpenAddRemoveDataSourceClickHandler and closed by
        /// CloseAddDataSourcePoupCommandHandler.
        /// </summary>
        private bool _displayPopup;
        public bool DisplayPopup
        {
            get
            {
                return _displayPopup;
            }
            set
            {
                _displayPopup = value;
                RaisePropertyChangedEvent("DisplayPopup");
            }
        }

        private bool _displayuserRolesPopup;
        public bool DisplayuserRolesPopup
        {
            get
            {
                return _displayuserRolesPopup;
            }
            set
            {
                _displayuserRolesPopup = value;
                RaisePropertyChangedEvent("DisplayuserRolesPopup");
            }
        }

        /// <summary>
        /// Status line of the add/remove popup. It shows "Please wait..." during work and is
        /// replaced by the success, duplicate, not-found or load-failure text, or by a worker
        /// exception message.
        /// </summary>
        public string AddRemoveDSTextMessage
        {
            get
            {
                return _addRemoveDSTextMessage;
            }
            set
            {
                _addRemoveDSTextMessage = value;
                RaisePropertyChangedEvent("AddRemoveDSTextMessage");
            }
        }
        #endregion

        #region Collections

        /// <summary>
        /// Datasources configured locally and shown in the main list. It is cleared on each return
        /// to the tab and refilled by PopulateSelectedDataSourceListItems; its add and remove calls
        /// are wrapped in the dispatcher.
        /// </summary>
        private ObservableCollection<BlueDataPushClient.Model.DataSource> _MyCollection = new ObservableCollection<DataSource>();
        /// <summary>
        /// Paged view over _MyTable. view_Filter accepts only the rows of currentPageIndex, and
        /// View.Refresh re-runs that filter after the page changes.
        /// </summary>
        private CollectionViewSource view = new CollectionViewSource();
        private int itemPerPage = 10;
        /// <summary>
        /// Blue datasources that have no entry with the same ID and URL in _MyCollection.
        /// LoadBlueDSList rebuilds it for the popup list.
        /// </summary>
        private ObservableCollection<Model.DataSource> _MyTable = new ObservableCollection<Model.DataSource>();

        public IEnumerable<DataSource> MyCollection
        {
            get { return _MyCollection; }
        }

        public IEnumerable<DataSource> MyTable
        {
            get { return _MyTable; }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each getter builds a new RelayCommand around a private handler. The edit handler expects
        /// a DSEditCommandParameter, while the add, remove, filter, view and paging handlers take
        /// the command parameter as a string.
        /// </summary>
        public ICommand ShowDataSourceEditPopupCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(DataSourceDataEditHandler));
            }
        }

        public ICommand rbManageDataSourceViewClickedCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(ManageDataSourceView));
            }
        }

        public ICommand btnAddDataSourceClickCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(AddDataSourceClickHandler));
            }
        }

        public ICommand btnRemoveDataSourceClickCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(RemoveataSourceClickHandler));
            }
        }

        public ICommand btnOpenAddRemoveDataSourceClickCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(OpenAddRemoveDataSourceClickHandler));
            }
        }

        public ICommand HideDataSourceEditPopupCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(HideDataSourceEditPopupClickHandler));
            }
        }

        public ICommand btnBlueDSPagingClickCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(btnBlueDSPagingClickCommandHandler));
            }
        }


        public ICommand btnFilterClickCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(btnFilterClickCommandHandler));
            }
        }

        public ICommand CloseAddDataSourcePoupCommand
        {
            get
            {
                return new RelayCommand(new Action<object>(CloseAddDataSourcePoupCommandHandler));
            }
        }
        #endregion

        /// <summary>
        /// Turned off while a datasource is open in the edit panel, and on again when that panel is
        /// hidden.
        /// </summary>
        public bool EnablebtnAddDS
        {
            get
            {
                return _enablebtnAddDS;
            }
            set
            {
                _enablebtnAddDS = value;
                RaisePropertyChangedEvent("EnablebtnAddDS");
            }
        }

        public bool EnableGBIcons
        {
            get
            {
                return _EnableGBIcons;
            }
            set
            {
                _EnableGBIcons = value;
                RaisePropertyChangedEvent("EnableGBIcons");
            }
        }

        /// <summary>
        /// ShowDataSourceControlPanel keeps these two radio states opposite to each other, matching
        /// the saved view mode.
        /// </summary>
        public bool CheckLargeIconRB
        {
            get
            {
                return _checkLargeIconRB;
            }

            set
            {
                _checkLargeIconRB = value;
                RaisePropertyChangedEvent("CheckLargeIconRB");
            }
        }

        public bool CheckDetailIconRB
        {
            get
            {
                return _CheckDetailIconRB;
            }

            set
            {
                _CheckDetailIconRB = value;
                RaisePropertyChangedEvent("CheckDetailIconRB");
            }
        }

        /// <summary>
        /// Updates the banner with the datasource being edited, or resets it to the default caption.
        /// </summary>
        /// <param name="datasourcename"></param>
        /// <param name="datasourceid"></param>
        /// <param name="blueWsurl"></param>
        /// <param name="isEditDsOpen"></param>
        private void ChangeBannerStatus(string datasourcename, string datasourceid, string blueWsurl, bool isEditDsOpen)
        {
            // In edit mode the datasource is looked up by name, ID and URL to get its type icon.
            // If the lookup returns null, the banner is left exactly as it was.
            if (isEditDsOpen)
            {
                DataSource? datasource = ApplicationManager.GetDataSourceByNameIDWSURL(datasourcename, datasourceid, blueWsurl);
                if (datasource != null)
                {
                    EditDataSourceName = datasourcename;
                    EditDataSourceTypeIconVisibility = Visibility.Visible;
                    EditDataSourceTypeIcon = DatasourceListing.GetDatasourceIcon(datasource.DataSourceType);
                }
            }
            else
            {
                // Leaving edit mode restores the generic caption and hides the type icon.
                EditDataSourceName = "Datasources";
                EditDataSourceTypeIconVisibility = Visibility.Collapsed;
                EditDataSourceTypeIcon = string.Empty;
            }
        }

        /// <summary>
        /// Execute when user closes the add datasource popup.
        /// </summary>
        /// <param name="obj"></param>
        private void CloseAddDataSourcePoupCommandHandler(object obj)
        {
            DisplayPopup = false;
        }

        /// <summary>
        /// Execute when user clicks on FilterBtn
        /// user type search text box the filter easier and quicker.
        /// </summary>
        /// <param name="obj"></param>
        private void btnFilterClickCommandHandler(object obj)
        {
            // The filter text arrives as the command parameter. The blue wait text is set before
            // LoadBlueDSList runs synchronously on the calling thread.
            string? filter = obj as string;
            AddRemoveDSTextMessageTextColor = Brushes.Blue;
            AddRemoveDSTextMessage = "Please wait...";

            LoadBlueDSList(filter!);


            // The waiting text is cleared only if LoadBlueDSList left it unchanged, so a message
            // such as the load-failure text stays visible.
            if (AddRemoveDSTextMessage == "Please wait...")
            {
                AddRemoveDSTextMessage = string.Empty;
            }
        }

        /// <summary>
        /// Request the Blue Datasource List via the webservice
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private List<DataSource>? GetDataSources(string filter)
        {
            BlueDataSourceManager blueDataSourceManager = BlueDataSourceManager.getInstance();
            BluePushDataAppConfig config = ApplicationManager.GetBluePushDataAppConfig();

            // Returns null both when the app config is missing and when any step throws. The
            // exception is logged, and LoadBlueDSList turns a null result into its load-failure
            // message.
            try
            {
                if (config != null)
                {
                    // The service URL is tested before the list is requested. An exception from
                    // either call lands in the catch below.
                    ApplicationManager.TestWebServiceURL(new ConfigWebServiceCommandParameter { BlueWebServiceURL = config.BlueDataPushService.BlueWebServiceURL });

                    List<DataSource> listDatasource = blueDataSourceManager.GetBlueDataSourceListFromWebService();


                    // Filtering is a case-insensitive substring match on the name: "sales" keeps
                    // "Regional Sales" but not "Sale items". An empty or null filter returns the
                    // full list.
                    if (!string.IsNullOrEmpty(filter))
                    {
                        return listDatasource.Where(x => x.DataSourceName.ToLower().Contains(filter.ToLower())).ToList();
                    }
                    else
                    {
                        return listDatasource;
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationManager.LogApplicationEvent(e);
            }
            return null;
        }

        /// <summary>
        /// Handles the HideDataSourceEditPopupClickHandler event.
        /// Executed when the user clicks on the small 'x' icon in the datasource edit panel
        /// Also ensures that EditMode is set to false
        /// </summary>
        /// <param name="obj"></param>
        private void HideDataSourceEditPopupClickHandler(object obj)
        {
            // Leaving edit mode re-enables adding, resets the banner and sends the detail tabs
            // back to the first tab.
            EnablebtnAddDS = true;
            EnableGBIcons = true;
            ChangeBannerStatus(string.Empty, string.Empty, string.Empty, false);
            EndTimerInDataTab();
        }

        /// <summary>
        /// If connection is unsuccessful on any of the tabs try to end the timer if was already beginning.
        /// </summary>
        private void EndTimerInDataTab()
        {
            // Searches the visual tree of the static DataSourceListControl instance for a
            // TabControl. If one is found its first tab is selected; otherwise nothing changes.
            TabControl? tab = DataSourceListControl.TheDatasourceListControl.FindVisualChild<TabControl>();

            if (tab != null)
            {
                tab.SelectedIndex = 0;
            }
        }

        #region Private Methods
        /// <summary>
        /// Execute when user clicks on fx toggle button, to open the data source data panel
        /// which will allow users to edit: level, mapping name, etc.
        /// </summary>
        /// <param name="obj"></param>
        private void DataSourceDataEditHandler(object obj)
        {
            // The parameter carries the name, the ID, the web service URL and the detail
            // TabControl. If the parameter is not a DSEditCommandParameter, only the button states
            // change.
            DSEditCommandParameter? param = obj as DSEditCommandParameter;

            EnablebtnAddDS = false;
            EnableGBIcons = true;

            if (param != null)
            {
                string datasourcename = param.datasourcename;
                string datasourceid = param.datasourceid;
                string WebServiceURL = param.WebServiceURL;
                TabControl dc = param.tabControl;

                // The open datasource is recorded in two static places: DataSourceListControl and
                // ApplicationManager. The remove branch of m_oWorker_DoWork reads its ID and URL
                // from DataSourceListControl, so a removal acts on the datasource last opened
                // here.
                DataSourceListControl.EditingDataSourcename = datasourcename;
                DataSourceListControl.EditingDatasourceId = datasourceid;
                DataSourceListControl.EditingDatasourceBlueWsUrl = WebServiceURL;

                ApplicationManager.DataSourceName = datasourcename;
                ApplicationManager.DataSourceID = datasourceid;
                ApplicationManager.DataSourceBlueWSURL = WebServiceURL;

                // Each newly opened datasource starts on the first detail tab.
                dc.SelectedIndex = 0;

                ChangeBannerStatus(datasourcename, datasourceid, WebServiceURL, true);

                // The name is set again after ChangeBannerStatus, so the banner shows it even when
                // the lookup found no datasource and the banner was left unchanged.
                EditDataSourceName = datasourcename;
            }

        }

        /// <summary>
        /// Execute when user clicks on add/Remove button.
        /// Popup list of Blue datasource and give user opportunity to add strigth from Blue Datasource List
        /// so user doesn't have to manually inputting everything.
        /// </summary>
        /// <param name="obj"></param>
        private void OpenAddRemoveDataSourceClickHandler(object obj)
        {
            // The popup opens with an empty status line, and the full, unfiltered Blue list is
            // loaded synchronously on the UI thread.
            DisplayPopup = true;
            AddRemoveDSTextMessage = string.Empty;
            _dsAction = "loadBlueDSList";

            LoadBlueDSList(string.Empty);
        }

        /// <summary>
        /// Execute when user clicks Add button in the Add Remove datasource popup
        /// If user clicks on Add button, then add selected Datasource.
        /// </summary>
        /// <param name="obj"></param>
        private void AddDataSourceClickHandler(object obj)
        {
            // The name passed in becomes e.Argument in DoWork, where the popup row with that name
            // is added.
            _dsAction = "addds";
            m_oWorker.RunWorkerAsync(obj);
        }

        /// <summary>
        /// Execute when user clicks Delete button in the Add Remove datasource popup
        /// If user clicks on Delete button, then remove selected Datasource.
        /// </summary>
        /// <param name="obj"></param>
        private void RemoveataSourceClickHandler(object obj)
        {
            // Only the name travels as the argument. The ID and URL come from the datasource last
            // opened in the edit panel.
            _dsAction = "removeds";
            m_oWorker.RunWorkerAsync(obj);
        }

        /// <summary>
        /// Handles when user clicks on excel panel and Menu changes then end
        /// the timer that keep trying to contact Blue.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void MenuChangedEvent(string s, EventArgs e)
        {
            // Every menu change returns the detail tabs to the first tab. The rest runs only when
            // the new menu is the datasource list, compared without regard to case.
            EndTimerInDataTab();


            if (s.ToLower() == "datasources")
            {
                ChangeBannerStatus(string.Empty, string.Empty, string.Empty, false);
                // The local list is emptied here and refilled by the worker's default branch,
                // which setting _dsAction to "" selects.
                _MyCollection.Clear();


                _dsAction = "";
                AddingDSCaption = string.Empty;
                RemovingDSCaption = string.Empty;
                AddRemoveDSTextMessage = string.Empty;

                // Synchronize the local DataSources with the Data-Source from the webservice
                BluePushDataAppConfig blueConfig = ApplicationManager.GetBluePushDataAppConfig();
                // The sync with the web service runs the first time in this instance, and again
                // whenever the config marks the web service URL as modified. The flag is cleared
                // and the service config written back before syncing, so the next visit does not
                // repeat the sync.
                if ((!syncBlueDataSourceCalled) || (blueConfig != null && blueConfig.BlueDataPushService != null && blueConfig.BlueDataPushService.IsWebServiceURLModified == true))
                {
                    blueConfig?.BlueDataPushService?.IsWebServiceURLModified = false;
                    BlueDataPushConfigurationManager.Serialize(blueConfig?.BlueDataPushService);
                    SyncLocalDSListWithBlueDSList();
                    syncBlueDataSourceCalled = true;
                }

                // Load local DataSources Asynchronously, once an add or remove still running has ended
                if (m_oWorker.IsBusy)
                {
                    _isLoadPending = true;
                }
                else
                {
                    m_oWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Set when a local reload was requested while the worker was busy.
        /// m_oWorker_RunWorkerCompleted consumes it.
        /// </summary>
        private bool _isLoadPending = false;

        /// <summary>
        /// Set after the first sync with the web service, so later visits skip the sync unless the
        /// URL changed.
        /// </summary>
        private bool syncBlueDataSourceCalled = false;

        /// <summary>
        /// Retrieves the multi-datasource configuration from the local config file
        /// and populates the datasource list with it.
        /// </summary>
        private void PopulateSelectedDataSourceListItems()
        {
            ShowDataSourceControlPanel();
            BluePushDataMultiDSConfig? bluepushDataDSConfig = ApplicationManager.GetBluePushDataMultiDSConfig();

            if (bluepushDataDSConfig != null)
            {
                if (bluepushDataDSConfig.BlueDataSource != null)
                {
                    for (int i = 0; i < bluepushDataDSConfig.BlueDataSource.Count; i++)
                    {
                        DataSource ds = bluepushDataDSConfig.BlueDataSource[i];
                        // Entries of type AccessDirectory are switched to AccessTable on the
                        // loaded object before the icon is chosen, so the icon matches the new
                        // type.
                        if (ds.DataSourceType == DatasourceType.CsvFile)
                        {
                            ds.DataSourceType = DatasourceType.CsvFile;
                        }
                        else if (ds.DataSourceType == DatasourceType.AccessDirectory)
                        {
                            ds.DataSourceType = DatasourceType.AccessTable;
                        }

                        ds.DataSourceTypeIcon = DatasourceListing.GetDatasourceIcon(ds.DataSourceType);

                        // Entries are appended, so callers clear _MyCollection first to avoid
                        // duplicates. The dispatcher is used because this method also runs from
                        // m_oWorker_DoWork.
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            _MyCollection.Add(ds);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Add DataSource to the Config File and to the UI Listbox.
        /// </summary>
        /// <param name="datasource"></param>
        private void AddDataSourceItem(DataSource datasource)
        {
            bool isExists = false;

            // A null selection only posts the error message.
            if (datasource == null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    AddRemoveDSTextMessageTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#AB2123");
                    AddRemoveDSTextMessage = "Please select a Datasource.";
                });
                return;
            }

            // An entry counts as a duplicate when its trimmed name, ID and URL all match without
            // regard to case. For example, " Sales " and "sales" with the same ID and URL are the
            // same datasource.
            foreach (DataSource ds in _MyCollection)
            {
                if (ds.DataSourceName.Trim().ToLower() == datasource.DataSourceName.Trim().ToLower() &&
                    ds.DataSourceID.ToLower() == datasource.DataSourceID.ToLower() &&
                    ds.WebServiceURL.ToLower() == datasource.WebServiceURL.ToLower())
                {
                    isExists = true;
                    break;
                }
            }

            // A new entry goes first into the UI list, then into the config file through
            // ApplicationManager, and the success message follows.
            if (!isExists)
            {
                // Local change
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    _MyCollection.Add(datasource);
                });

                ApplicationManager.AddDataSourceToConfig(datasource);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    ShowDataSourceControlPanel();
                    AddRemoveDSTextMessageTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#94C23D");
                    AddRemoveDSTextMessage = "The datasource '" + datasource.DataSourceName + "' has been added successfully.";
                });
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    AddRemoveDSTextMessageTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#AB2123");
                    AddRemoveDSTextMessage = "The datasource '" + datasource.DataSourceName + "' already exists.";
                });
            }
        }


        /// <summary>
        /// Remove a DataSource from the config file and from the Listbox UI for the corresponding
        /// server instance
        /// </summary>
        /// <param name="datasourcename"></param>
        /// <param name="datasourceid"></param>
        /// <param name="wsURL"></param>
        private void RemoveDataSourceItem(string datasourcename, string datasourceid, string wsURL)
        {
            // The config file decides the outcome. The UI entry is removed and its import history
            // cleared only when ApplicationManager reports that it removed a datasource.
            if (ApplicationManager.RemoveDataSource(datasourcename, datasourceid, wsURL))
            {
                DataSource? datasourceToRemove = null;
                for (int i = 0; i < _MyCollection.Count; ++i)
                {
                    DataSource ds = _MyCollection[i];
                    // Name, URL and ID are compared without regard to case, and only the first
                    // match is removed.
                    if (ds.DataSourceName.ToLower() == datasourcename.ToLower() &&
                       ds.WebServiceURL.ToLower() == wsURL.ToLower() &&
                       ds.DataSourceID.ToLower() == datasourceid.ToLower())
                    {
                        datasourceToRemove = ds;

                        //Remove the item from directly the collection will result in an error
                        //List item with index number is out of Range.

                        //instead wrap in Application:Dispatcher
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            _MyCollection.Remove(ds);
                        });
                        break;
                    }
                }

                // Clear Import History for the removed datasource
                if (datasourceToRemove != null)
                {
                    // Import history is cleared by the removed entry's name and ID.
                    ApplicationManager.ClearBlueDataPushImportHistoryLog(datasourceToRemove.DataSourceName, datasourceToRemove.DataSourceID);
                }

                //Following changes will alert User Interface.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    ShowDataSourceControlPanel();
                    AddRemoveDSTextMessageTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#94C23D");
                    AddRemoveDSTextMessage = "The datasource '" + datasourcename + "' is removed successfully.";
                });
            }
            else // no data source has been removed
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    AddRemoveDSTextMessageTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#AB2123");
                    AddRemoveDSTextMessage = "The datasource '" + datasourcename + "' doesn't exist.";
                });
            }

            // Reload the queue
            ApplicationManager.CallBluePushDataWindowsService(CommandsWS.ReloadQueue);
        }

        /// <summary>
        /// Execute when user selects the viewmode of the datasource list panel.
        /// When panel is changed, then write to the local configuration file
        /// that will allow restoration of data source list panel.
        /// </summary>
        /// <param name="obj"></param>
        private void ManageDataSourceView(object obj)
        {
            // Only "Details" and "Large Icons" change the mode. Any other parameter writes the
            // config back unchanged before the panel is redrawn.
            string? param = obj as string;

            BluePushDataMultiDSConfig? multidsConfig = ApplicationManager.GetBluePushDataMultiDSConfig_NoPasswordDecryption();
            if (multidsConfig != null)
            {
                if (param == "Details")
                {
                    multidsConfig.DataSourceListViewMode = DataSourceListViewMode.Details;

                }
                else if (param == "Large Icons")
                {
                    multidsConfig.DataSourceListViewMode = DataSourceListViewMode.LargeIcon;
                }

                ApplicationManager.SetBluePushDataMultiDSConfig(multidsConfig);
            }

            ShowDataSourceControlPanel();
        }

        /// <summary>
        /// Show datapanel with defined viewmode: largeicon or detailview.
        /// </summary>
        private void ShowDataSourceControlPanel()
        {
            // The welcome panel is collapsed first, then one of the two lists is shown according
            // to the saved view mode. A mode other than LargeIcon or Details leaves list
            // visibility and radio states as they were. This assumes the multi-datasource config
            // can be read.
            this.VisibleWelcomeMessagePanel = System.Windows.Visibility.Collapsed;
            BluePushDataMultiDSConfig? multidsConfig = ApplicationManager.GetBluePushDataMultiDSConfig_NoPasswordDecryption();
            if (multidsConfig!.DataSourceListViewMode == DataSourceListViewMode.LargeIcon)
            {
                this.VisibleWelcomeMessagePanel = System.Windows.Visibility.Collapsed;
                this.VisibleLargeDSItems = System.Windows.Visibility.Visible;
                this.VisibleDetailsDSItems = System.Windows.Visibility.Collapsed;
                this.CheckLargeIconRB = true;
                this.CheckDetailIconRB = false;
            }
            else if (multidsConfig.DataSourceListViewMode == DataSourceListViewMode.Details)
            {
                this.VisibleWelcomeMessagePanel = System.Windows.Visibility.Collapsed;
                this.VisibleLargeDSItems = System.Windows.Visibility.Collapsed;
                this.VisibleDetailsDSItems = System.Windows.Visibility.Visible;
                this.CheckLargeIconRB = false;
                this.CheckDetailIconRB = true;
            }
        }
        #endregion

        #region Backgroundworker methods
        private void m_oWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            // The wait message is posted at the start of every action, and the result messages set
            // later replace it.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                AddRemoveDSTextMessageTextColor = Brushes.Blue;
                AddRemoveDSTextMessage = "Please wait...";
            });

            if (_dsAction == "removeds")
            {
                // The ID and URL come from the edit panel's statics, not from the argument. After
                // removal the banner returns to the generic caption.
                string datasourcename = e.Argument as string;
                string datasourceid = DataSourceListControl.EditingDatasourceId;
                string webserviceURL = DataSourceListControl.EditingDatasourceBlueWsUrl;
                RemoveDataSourceItem(datasourcename, datasourceid, webserviceURL);

                ChangeBannerStatus(string.Empty, string.Empty, string.Empty, false);
            }
            else if (_dsAction == "addds")
            {
                string selectedItem = e.Argument as string;
                ListView? listView = null;
                string filter = string.Empty;

                // The popup's ListView named listView1 and its TextBox named tbFilter are captured
                // inside Invoke, because visual-tree access and reading TextBox.Text belong on the
                // UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (Popup ppop in DataSourceListControl.TheDatasourceListControl.FindVisualChildren<Popup>())
                    {
                        foreach (ListView lvTemp in ppop.Child.FindVisualChildren<ListView>())
                        {
                            if (lvTemp.Name == "listView1")
                            {
                                listView = lvTemp;
                                break;
                            }
                        }

                        foreach (TextBox tbFilter in ppop.Child.FindVisualChildren<TextBox>())
                        {
                            if (tbFilter.Name == "tbFilter")
                            {
                                filter = tbFilter.Text;
                                break;
                            }
                        }
                    }
                });


                if (listView != null)
                {
                    // The first row whose name matches the argument, ignoring case, is added
                    // locally and sent to the web service. The popup list is then rebuilt with the
                    // same filter, which drops the added row because it now has a match in
                    // MyCollection. If listView1 was not found, nothing happens.
                    foreach (var item in listView.Items)
                    {
                        DataSource? ds = item as DataSource;

                        if (ds != null && ds.DataSourceName.ToLower() == selectedItem?.ToLower())
                        {
                            AddDataSourceItem(ds);
                            ApplicationManager.SynchronizeDataSourceToBlueWebService(ds);
                            break;
                        }
                    }

                    LoadBlueDSList(filter);
                }
            }
            else if (_dsAction == "loadBlueDSList")
            {
                LoadBlueDSList(string.Empty);
            }
            else
            {

                // Any other action, including the empty one set by MenuChangedEvent, reloads the
                // configured list.
                PopulateSelectedDataSourceListItems();
            }
        }

        private void m_oWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork is logged, and its message replaces the status line.
            if (e.Error != null)
            {
                ApplicationManager.LogApplicationEvent(e.Error);
                AddRemoveDSTextMessage = e.Error.Message;
            }
            // The flag is cleared before restarting, so one queued request yields one reload. The
            // value of _dsAction at that moment decides what the restarted worker does.
            if (_isLoadPending)
            {
                _isLoadPending = false;
                m_oWorker.RunWorkerAsync();
            }
        }

        #endregion

        // Loads data source (Blue) and populate listview
        private void LoadBlueDSList(string filter)
        {
            // Clearing and the page reset run on the UI thread. The web service call that follows
            // runs on whatever thread called this method.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                _MyTable.Clear();
                currentPageIndex = 0;
                BtnPagingNavVisibility = Visibility.Collapsed;
            });

            List<DataSource>? blueDSList = GetDataSources(filter);

            if (blueDSList != null)
            {
                foreach (DataSource d_s in blueDSList)
                {
                    bool isExists = false;
                    // A Blue datasource is left out when a configured one has the same ID and URL,
                    // ignoring case. Unlike AddDataSourceItem, the name is not compared.
                    foreach (DataSource ds in MyCollection)
                    {
                        if (ds.DataSourceID.ToLower() == d_s.DataSourceID.ToLower() &&
                            ds.WebServiceURL.ToLower() == d_s.WebServiceURL.ToLower())
                        {
                            isExists = true;
                            break;
                        }
                    }

                    if (!isExists)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            _MyTable.Add(d_s);
                        });
                    }
                }

                // With itemPerPage at 10, 23 rows give 23 / 10 = 2, and the remainder of 3 adds a
                // page, for 3 pages. 20 rows give exactly 2 pages, and 0 rows give 0. Navigation
                // shows only above 10 rows, so exactly 10 rows is one page without buttons.
                int myTableCount = _MyTable.Count;
                totalPage = myTableCount / itemPerPage;

                if (myTableCount > itemPerPage)
                {
                    BtnPagingNavVisibility = Visibility.Visible;
                }


                if (myTableCount % itemPerPage != 0)
                {
                    totalPage = totalPage + 1;
                }
                else
                {
                    currentPageIndex = 0;
                }
                // The paged view becomes the DataContext of the popup's listView1, and the page
                // count goes into tbTotalPage. Both controls are found by name in the popups'
                // visual trees, so a popup containing them must exist.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    view.Source = _MyTable;
                    view.Filter += new FilterEventHandler(view_Filter);

                    ListView? lv = null;
                    TextBlock? tb = null;

                    foreach (Popup ppop in DataSourceListControl.TheDatasourceListControl.FindVisualChildren<Popup>())
                    {
                        foreach (ListView lvTemp in ppop.Child.FindVisualChildren<ListView>())
                        {
                            if (lvTemp.Name == "listView1")
                            {
                                lv = lvTemp;
                                break;
                            }
                        }

                        foreach (TextBlock tbTemp in ppop.Child.FindVisualChildren<TextBlock>())
                        {
                            if (tbTemp.Name == "tbTotalPage")
                            {
                                tb = tbTemp;
                                break;
                            }
                        }
                    }

                    lv.DataContext = view;
                    ShowCurrentPageIndex();
                    tb.Text = totalPage.ToString();
                });
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    AddRemoveDSTextMessageTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#AB2123");
                    AddRemoveDSTextMessage = "Unable to load Datasources from Blue.";
                });
            }
        }

        /// <summary>
        /// Synchronnize the local DataSources with the Data-Source from the webservice
        /// </summary>
        private void SyncLocalDSListWithBlueDSList()
        {
            // Local entries are matched to server entries by exact, case-sensitive ID and URL. A
            // match copies the name, caption and description from the server and clears
            // IsDeprecated; no match sets IsDeprecated. Nothing is saved if the server list or the
            // local config cannot be read.
            BlueDataSourceManager blueDataSourceManager = BlueDataSourceManager.getInstance();
            List<DataSource>? serverDSList = blueDataSourceManager.GetBlueDataSourceListFromWebService();

            if (serverDSList != null)
            {
                BluePushDataMultiDSConfig? config = ApplicationManager.GetBluePushDataMultiDSConfig();

                if (config != null)
                {
                    foreach (DataSource ds in config.BlueDataSource)
                    {
                        // Find corresponding Local DataSource in the Server
                        DataSource? corrServerDS = serverDSList.FirstOrDefault(s => s.DataSourceID == ds.DataSourceID
                                                            && s.WebServiceURL == ds.WebServiceURL);

                        // If DS in local URL exists in webservice => update the these values
                        if (corrServerDS != null)
                        {
                            ds.DataSourceName = corrServerDS.DataSourceName;
                            ds.DataSourceCaption = corrServerDS.DataSourceCaption;
                            ds.DataSourceDescription = corrServerDS.DataSourceDescription;

                            ds.IsDeprecated = false;
                        }
                        else // If the DS doesn't exists => set the DS Deprecated flag to 'true'
                        {
                            ds.IsDeprecated = true;
                        }
                    }

                    //Persist the Data-source
                    ApplicationManager.SetBluePushDataMultiDSConfig(config);
                }
            }
        }

        private void btnBlueDSPagingClickCommandHandler(object obj)
        {
            // The parameter names the button: btnFirst, btnPrev, btnNext or btnLast. Anything else
            // is ignored.
            string? param = obj as string;

            if (param == "btnFirst")
            {
                btnFirst_Click();
            }
            else if (param == "btnPrev")
            {
                btnPrev_Click();
            }
            else if (param == "btnNext")
            {
                btnNext_Click();
            }
            else if (param == "btnLast")
            {
                btnLast_Click();
            }
        }

        /// <summary>
        /// Show the current page index in every navigation or relaoding of data in datagrid.
        /// </summary>
        private void ShowCurrentPageIndex()
        {
            // Takes the TextBlock named tbCurrentPage from the first popup that has one.
            TextBlock? tb = null;
            foreach (Popup ppop in DataSourceListControl.TheDatasourceListControl.FindVisualChildren<Popup>())
            {
                bool isFound = false;
                foreach (TextBlock tbTemp in ppop.Child.FindVisualChildren<TextBlock>())
                {
                    if (tbTemp.Name == "tbCurrentPage")
                    {
                        isFound = true;
                        tb = tbTemp;
                        break;
                    }
                }

                if (isFound)
                {
                    break;
                }

            }

            // Shows the page as 1-based, so currentPageIndex 2 shows "3". With no pages it shows
            // "0".
            tb.Text = (totalPage == 0 ? "0" : (currentPageIndex + 1).ToString());
        }

        private void view_Filter(object sender, FilterEventArgs e)
        {
            // Page membership depends on the row's position in _MyTable. With 10 rows per page,
            // page index 1 accepts rows 10 through 19.
            int index = _MyTable.IndexOf((Model.DataSource)e.Item);


            if (index >= (itemPerPage * currentPageIndex) && index < (itemPerPage * (currentPageIndex + 1)))
            {
                e.Accepted = true;
            }
            else
            {
                e.Accepted = false;
            }

        }

        private void btnFirst_Click()
        {
            // Refresh, which re-runs view_Filter, is skipped when the page does not change, but
            // the page indicator is still rewritten.
            if (currentPageIndex != 0)
            {
                currentPageIndex = 0;
                view.View.Refresh();
            }

            ShowCurrentPageIndex();
        }

        private void btnPrev_Click()
        {
            // Stays on the first page when already there.
            if (currentPageIndex > 0)
            {
                currentPageIndex--;
                view.View.Refresh();
            }
            ShowCurrentPageIndex();
        }

        private void btnNext_Click()
        {
            // Moves forward only while a later page exists. With 3 pages, index 2 is the last.
            if (currentPageIndex < totalPage - 1)
            {
                currentPageIndex++;
                view.View.Refresh();
            }

            ShowCurrentPageIndex();
        }

        private void btnLast_Click()
        {
            // Jumps to index totalPage - 1. With 3 pages that is index 2, shown as "3".
            if (currentPageIndex != totalPage - 1)
            {
                currentPageIndex = totalPage - 1;
                view.View.Refresh();
            }

            ShowCurrentPageIndex();
        }
    }
}
