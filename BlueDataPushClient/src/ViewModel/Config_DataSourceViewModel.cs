/*
 * Backs the data-source page of the configuration: it reads the stored application settings and
 * the multi-data-source list when constructed, lets the view tick data sources on or off by ID,
 * and writes both back when the update command runs. An access key typed on the page is held in
 * _editedDataSourceAccessKey, so a save can apply it onto a freshly read copy of the settings.
 * Fetching the list runs on one BackgroundWorker; its start and finish toggle
 * LaunchBlueDataSourceBusyIndicator. Each bound property raises RaisePropertyChangedEvent so the
 * view refreshes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BlueDataPushClient.Command;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using System.Windows.Shell;
using System.Windows.Controls;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Utilities;

namespace BlueDataPushClient.ViewModel
{
    public class Config_DataSourceViewModel : IPageViewModel
    {
        /// <summary>
        /// Settings read at construction and read again on each save; DataSourceAccessKey reads and
        /// writes through this object.
        /// </summary>
        private BluePushDataAppConfig _bluePushDataAppConfig { get; set; }
        private BluePushDataMultiDSConfig _mds { get; set; }
        /// <summary>
        /// Working list the view binds to and edits; on save, its selection flags are merged into
        /// the stored list by DataSourceID.
        /// </summary>
        List<DataSource> _dataSourceCollection { get; set; }
        /// <summary>
        /// Created once in the constructor and reused for every fetch, so a new fetch can start
        /// only after the previous one has finished.
        /// </summary>
        BackgroundWorker m_oWorker;
        private bool _launchBlueDataSourceBusyIndicator;
        /// <summary>
        /// Access key entered on this page, or null when nothing was entered since the last save;
        /// null makes the save keep the stored key.
        /// </summary>
        private string _editedDataSourceAccessKey;
        private string _webSerConnectionText;

        public Config_DataSourceViewModel()
        {
            // Both configurations must deserialize, because _mds.BlueDataSource is read below
            // without a null check.
            _bluePushDataAppConfig = BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;


            _mds = BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig") as BluePushDataMultiDSConfig;
            // Copies the stored entries into a new list, so the view's list is a different List
            // object from _mds.BlueDataSource. The entries are a reference type (the as cast
            // requires one), so both lists hold the same entry objects.
            List<DataSource> tempDSCollection = new List<DataSource>();
            for (int i = 0; i < _mds.BlueDataSource.Count; i++)
            {
                DataSource item = _mds.BlueDataSource[i] as DataSource;
                tempDSCollection.Add(item);
            }
            this.DataSourceCollection = tempDSCollection;

            // Handlers are attached only once, here; DoWork runs on a worker thread and
            // RunWorkerCompleted runs after it.
            m_oWorker = new BackgroundWorker();
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);

        }

        public bool LaunchBlueDataSourceBusyIndicator
        {
            get { return _launchBlueDataSourceBusyIndicator; }
            set
            {
                _launchBlueDataSourceBusyIndicator = value;
                RaisePropertyChangedEvent("LaunchBlueDataSourceBusyIndicator");
            }
        }

        /// <summary>
        /// Gets or sets the WebSerConnectionText.
        /// </summary>
        public string WebSerConnectionText
        {
            get { return _webSerConnectionText; }
            set
            {
                _webSerConnectionText = value;
                RaisePropertyChangedEvent("WebSerConnectionText");
            }
        }


        /// <summary>
        /// Gets or sets the DataSourceAccessKey.
        /// </summary>
        public string DataSourceAccessKey
        {
            get
            {
                if (_bluePushDataAppConfig == null) return string.Empty;

                return _bluePushDataAppConfig.BlueDataSourceAccessKey;
            }
            set
            {
                // The key is written to the loaded settings and also remembered, because
                // UpdateConfiguration reads the settings again before saving and would otherwise
                // drop the edit.
                _bluePushDataAppConfig.BlueDataSourceAccessKey = value;
                _editedDataSourceAccessKey = value;
                RaisePropertyChangedEvent("DataSourceAccessKey");
            }
        }


        /// <summary>
        /// Gets or sets the DataSourceCollection.
        /// </summary>
        public List<DataSource> DataSourceCollection
        {
            get
            {
                // Returns a fresh empty list when nothing is set, so callers never get null; items
                // added to that fresh list are not kept.
                if(_dataSourceCollection == null) return new List<DataSource>();
                return _dataSourceCollection;
            }
            set
            {
                _dataSourceCollection = value;
                RaisePropertyChangedEvent("DataSourceCollection");
            }
        }

        /// <summary>
        /// Gets the BtnUpdateClickCommand.
        /// </summary>
        public ICommand btnUpdateClickCommand
        {
            // Each read of a command property builds a new RelayCommand around its handler, and no
            // state is kept between these instances.
            get { return new RelayCommand(UpdateConfiguration); }
        }


        /// <summary>
        /// Gets the BtnGetDataSourceListCommand.
        /// </summary>
        public ICommand btnGetDataSourceListCommand
        {
            get { return new RelayCommand(GetDataSourceListCommand); }
        }

        /// <summary>
        /// Gets the CbClickedCommand.
        /// </summary>
        public ICommand cbClickedCommand
        {
            get { return new RelayCommand(CheckBoxClicked); }
        }

        /// <summary>
        /// Gets the BtnCloseWebServiceConnectionCommand.
        /// </summary>
        public ICommand btnCloseWebServiceConnectionCommand
        {
            get { return new RelayCommand(CloseWebServiceConnection); }
        }


        /// <summary>
        /// Updates the configuration.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void UpdateConfiguration(object obj)
        {
            bool bUpdated = false; 

            // the settings and data sources as stored now, which other pages may have changed since this page read them,
            // with what this page changes: the access key when it was edited here, and which data sources are selected
            _bluePushDataAppConfig = BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
            if (this._bluePushDataAppConfig != null)
            {
                // The ?? keeps the stored key when nothing was typed here. Clearing
                // _editedDataSourceAccessKey afterwards stops a later save from applying an old
                // edit again.
                _bluePushDataAppConfig.BlueDataSourceAccessKey = _editedDataSourceAccessKey ?? _bluePushDataAppConfig.BlueDataSourceAccessKey;
                BlueDataPushConfigurationManager.Serialize(_bluePushDataAppConfig);
                _editedDataSourceAccessKey = null;
            }
            if (DataSourceCollection != null)
            {
                this._mds = BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig") as BluePushDataMultiDSConfig;
                // Walks the stored list rather than the view's list, so stored entries missing
                // from the view are kept. Each stored entry takes its flag from the first view
                // entry with the same DataSourceID, or else keeps its stored flag. Example: stored
                // A and B, with the view holding only A, ticked: A is saved ticked and B keeps its
                // stored flag.
                foreach (DataSource ds in _mds.BlueDataSource)
                {
                    ds.IsSelectedInConfiguration = DataSourceCollection.FirstOrDefault(x => x.DataSourceID == ds.DataSourceID)?.IsSelectedInConfiguration ?? ds.IsSelectedInConfiguration;
                }
                // Rebinds the view to the merged stored list, so later checkbox clicks edit those
                // objects directly.
                this.DataSourceCollection = _mds.BlueDataSource;
                BlueDataPushConfigurationManager.Serialize(_mds);
                bUpdated = true;
            }
            

            string rMessage = string.Empty;
            string rTitle = "Success!";

            // The growl notification reports the outcome of bUpdated to the user.
            if (bUpdated)
            {
                rMessage = "Datasources are updated successfully.";
                ApplicationManager.AddGrowlNotification(rTitle, rMessage, GrowlNotificationType.SUCCESS);

            }
            else
            {
                rTitle = "Failed!";
                rMessage = "Datasources are failed to update.";
                ApplicationManager.AddGrowlNotification(rTitle, rMessage, GrowlNotificationType.FAIL);
            }


        }


        private void GetDataSourceListCommand(object obj)
        {
            this.WebSerConnectionText = "Connecting to web service...";
            // A click while a fetch is running only resets the status text; the running fetch is
            // not started again.
            if (!m_oWorker.IsBusy)
            {
                m_oWorker.RunWorkerAsync();
            }


        }

        private string GetDataSourceListHandler()
        {
            // The same result string is returned on every path; only the collection depends on the
            // key.
            string rRes = "success";

            // The list is replaced only when the access key equals this exact value. For any other
            // key, or an empty one, the current collection is left as it is.
            if (!string.IsNullOrEmpty(this.DataSourceAccessKey) &&
                this.DataSourceAccessKey == "DATASOURCE_ACCESS_KEY_PLACEHOLDER")
            {
                _mds = BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig") as BluePushDataMultiDSConfig;
                List<DataSource> tempDSCollection = new List<DataSource>();
                // Builds ten entries, indexed 0 to 9, each with a name, ID and description made
                // from its index; for example, index 4 gives DataSourceID id_testds4.
                for (int i = 0; i < 10; i++)
                {
                    DataSource item = new DataSource()
                    {
                        DataSourceName = "TestDataSource" + i.ToString(),
                        DataSourceID = "id_testds" + i.ToString(),
                        DataSourceDescription = "This is hardcoded Datasource item. The data source name is TestDataSource"+i.ToString()
                    };

                    // Type and icon follow the index: 0, 3, 7 and 9 become User, 1, 5 and 8 become
                    // Object, and the rest (2, 4, 6) become Relation. For example, index 4 falls
                    // to the default case and gets the Relation icon.
                    switch (i)
                    {
                        case 0:
                        case 3:
                        case 7:
                        case 9:
                            {
                                item.DataSourceType = DatasourceType.User;
                                item.DataSourceTypeIcon = "pack://application:,,,/Resources/Icons/userds.png";
                                break;
                            }
                        case 1:
                        case 5:
                        case 8:
                            {
                                item.DataSourceType = DatasourceType.Object;
                                item.DataSourceTypeIcon = "pack://application:,,,/Resources/Icons/objectds.png";
                                break;
                            }
                        default:
                            {
                                item.DataSourceType = DatasourceType.Relation;
                                item.DataSourceTypeIcon = "pack://application:,,,/Resources/Icons/relationds.jpg";
                                break;
                            }

                    }

                    tempDSCollection.Add(item);
                }
                // Assigning the whole list raises the change notification for DataSourceCollection
                // so the view rebinds; no selection flag is set on these entries here.
                this.DataSourceCollection =tempDSCollection;
            }

            return rRes;
        }


        private void CloseWebServiceConnection(object obj)
        {
            // Only hides the busy indicator. The worker is not stopped, and RunWorkerCompleted
            // clears the flag again when the worker ends.
            this.LaunchBlueDataSourceBusyIndicator = false;
        }

        private void CheckBoxClicked(object obj)
        {
            // The command parameter must be the CheckBox itself, whose Tag holds the DataSourceID
            // of its row; any other parameter leaves the list unchanged.
            CheckBox cb = obj as CheckBox;

            for (int i = 0; i < DataSourceCollection.Count; i++)
            {
                DataSource ds = DataSourceCollection[i];
                if(cb!= null && cb.Tag.ToString() == ds.DataSourceID)
                {
                    // An indeterminate (null) IsChecked counts as unticked. Every entry with the
                    // matching ID is updated, and the change reaches storage only through
                    // UpdateConfiguration.
                    DataSourceCollection[i].IsSelectedInConfiguration = cb.IsChecked.GetValueOrDefault();
                }

            }

        }

        private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread: it raises the busy flag, builds the list, and shows the
            // handler's result string as the status text.
            this.LaunchBlueDataSourceBusyIndicator = true;
            string res = GetDataSourceListHandler();
            this.WebSerConnectionText = res;
        }

        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork finishes, including when DoWork threw, and hides the busy
            // indicator.
            this.LaunchBlueDataSourceBusyIndicator = false;


        }
    }
}
