/*
 * Backs the configuration page: it loads the stored BluePushDataAppConfig, exposes its data source
 * access key for binding, and saves it through btnUpdateClickCommand with a growl notification of
 * the outcome. It also turns the selected tab index into a sub-menu name on an
 * ObservedConfigSubMenu subscribed to ConfigSubMenuMonitor. When the main menu switches to
 * configuration, it reselects the first tab. SetupStructure runs in the constructor before any of
 * this, because the index setter uses om and the properties read the loaded config.
 */
using BlueDataPushClient.Model.Config;
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using BlueDataPushClient.Command;
using BlueDataPushClient.Core;
using BlueDataPushClient.Utilities;
using System.ComponentModel;

namespace BlueDataPushClient.ViewModel
{
    public class ConfigurationViewModel : IPageViewModel
    {
        /// <summary>
        /// Loaded in SetupStructure and replaced by a fresh load on each save; it is null when
        /// deserialization yields no BluePushDataAppConfig.
        /// </summary>
        BluePushDataAppConfig BluePushDataAppConfig;
        /// <summary>
        /// Receives the selected sub-menu name and is subscribed to the ConfigSubMenuMonitor
        /// singleton in SetupStructure.
        /// </summary>
        ObservedConfigSubMenu om;
        private BackgroundWorker m_oWorker;

        private int _configMenuSelectedItem;
        public int ConfigMenuSelectedItem
        {
            get
            {
                return _configMenuSelectedItem;
            }
            set
            {
                
                // Indexes 0 to 3 follow the tab order. Any other value is stored but leaves
                // om.SelectedMenu unchanged. "UpdateConfiguration" is the name
                // Config_ApplicationViewModel compares against.
                _configMenuSelectedItem = value;
               switch(_configMenuSelectedItem)
                {
                    case 0:
                        om.SelectedMenu = "Services";
                        break;
                    case 1:
                        om.SelectedMenu = "EmailNotification";
                        break;
                    case 2:
                        om.SelectedMenu = "UserProfile";
                        break;
                    case 3:
                        om.SelectedMenu = "UpdateConfiguration";
                        break;
                    default:
                        break;
                }
            }
        }
        public ConfigurationViewModel()
        {
            SetupStructure();
        }
        private void SetupStructure()
        {
            BluePushDataAppConfig = BlueDataPushClient.Model.Config.BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
            MenuMonitor.GetInstance().Tick += new MenuMonitor.MenuChangedHandler(MenuChangedEvent);
            m_oWorker = new BackgroundWorker();
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);

            om = new ObservedConfigSubMenu();
            ConfigSubMenuMonitor sub = ConfigSubMenuMonitor.GetInstance();
            om.Subscribe(sub);
        }
        private void MenuChangedEvent(string s,EventArgs e)
        {
            // The comparison ignores case, so "Configuration" also triggers the reset.
            if (s.ToLower() == "configuration")
            {
                UserControl uc = ConfigurationControl1.theUserControl;
                TabControl tabControl=null;
                // Only the first TabControl found under the configuration control is used, and its
                // first tab is selected. The index is then reset to 0, which sets the sub-menu
                // back to "Services".
                foreach (TabControl childTabControl in BlueDPUtilities.FindVisualChildren<TabControl>(uc))
                {
                    tabControl = childTabControl;
                    break;
                }
                if(tabControl!=null && tabControl.Items.Count!=0)
                {
                   TabItem tabItem = tabControl.Items[0] as TabItem;
                   tabItem.IsSelected = true;
                }
                ConfigMenuSelectedItem = 0;
            }
        }
        void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
          
        }
        void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }
        #region Properties
        public string DataSourceAccessKey
        {
            get
            {
                // With no config loaded, the view sees an empty key instead of a null reference.
                if (BluePushDataAppConfig == null)
                    return string.Empty;
                return BluePushDataAppConfig.BlueDataSourceAccessKey;
            }
            set
            {
                BluePushDataAppConfig.BlueDataSourceAccessKey = value;
                RaisePropertyChangedEvent("DataSourceAccessKey");
            }
        }
      
        #endregion
        #region Actions
        public ICommand btnUpdateClickCommand
        {
            get
            {
                return new RelayCommand(param => UpdateConfiguration(param));
            }
        }

        private void UpdateConfiguration(object obj)
        {
            bool bValidated = false;
            if (BluePushDataAppConfig != null)
            {
                // the access key on the settings as stored now, which other pages may have changed since this page read them
                string accessKey = BluePushDataAppConfig.BlueDataSourceAccessKey;
                // Reloading before saving keeps the other settings as they are currently stored,
                // and only the access key comes from this page. For example, a key typed as "abc"
                // is copied onto the fresh copy and then serialized.
                BluePushDataAppConfig = BlueDataPushClient.Model.Config.BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
                BluePushDataAppConfig.BlueDataSourceAccessKey = accessKey;
                BlueDataPushClient.Model.Config.BlueDataPushConfigurationManager.Serialize(BluePushDataAppConfig);
                bValidated = true;
            }
           
            string strDescription=string.Empty;
            string strTitle = "Success!";
            // bValidated is false only when no config was loaded, and that is the only case
            // reported as a failure. Exceptions from Deserialize or Serialize are not caught in
            // this method.
            if(bValidated)
            {
                strDescription = "Configuration has been updated successfully.";
                ApplicationManager.AddGrowlNotification(strTitle, strDescription, GrowlNotificationType.SUCCESS);
            }
            else
            {
                strTitle = "Failed!";
                strDescription = "Configuration has been failed to update.";
                ApplicationManager.AddGrowlNotification(strTitle, strDescription, GrowlNotificationType.FAIL);
            }
        }
        #endregion
    }
}
