/*
 * Backs the web service page of the configuration screen. It exposes the service URL, username,
 * password, domain and API key of the BlueDataPushService config section as bindable properties,
 * saves them, and runs a connection test. The API key is held decrypted while the page is shown
 * and is encrypted again just before serialization. Selecting the "Services" tab cancels a running
 * test task and reloads the fields from ApplicationManager's config. The test runs through the
 * shared BlueTaskHelper instance, with a busy indicator and a result text that the view binds to,
 * and the close command cancels that task.
 */
using BlueDataPushClient.Command;
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.BlueWebService;
using System.ServiceProcess;


namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    /// Handle all initiation fucntions in Config WebService Model view 
    /// </summary>
    public class Config_WebServiceModelView : IPageViewModel
    {
        #region 'Private members'

        /// <summary>
        /// Config section that all the field properties read and write. The getters return empty
        /// text when it is null, while the setters assume it is set.
        /// </summary>
        BlueDataPushService _blueDataPushService { get; set; }
        /// <summary>
        /// Launch Busy Wait Indicator
        /// </summary>
        private bool _launchBlueWebServiceBusyIndicator;
        private string _testConnectionResult;
        #endregion

        #region 'Contructors'
        public Config_WebServiceModelView()
        {
            LaunchBlueWebServiceBusyIndicator = false;
            // Decrypts the API key inside the freshly loaded section before keeping it, so the
            // bound key field holds plain text. An empty key is kept as it is.
            BluePushDataAppConfig bpdac = BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
            if (bpdac != null)
            {
                if(bpdac.BlueDataPushService != null)
                {
                    //Decrypt WebService API Key
                    bpdac.BlueDataPushService.BlueWebServiceAPIKey = string.IsNullOrEmpty(bpdac.BlueDataPushService.BlueWebServiceAPIKey) ? bpdac.BlueDataPushService.BlueWebServiceAPIKey : BlueDPUtilities.Decrypt(bpdac.BlueDataPushService.BlueWebServiceAPIKey);
                }
            }
            _blueDataPushService = bpdac?.BlueDataPushService;
            ConfigSubMenuMonitor.GetInstance().Tick += new ConfigSubMenuMonitor.MenuChangedHandler(TabChangedEvent);
        }
        #endregion

        private void TabChangedEvent(string s, EventArgs e)
        {
            if (s == "Services")
            {
                // A connection test still running from the previous visit is cancelled before the
                // fields are reloaded.
                if (!BlueTaskHelper.getInstance().IsCanceled())
                {
                    BlueTaskHelper.getInstance().CancelTask();
                }
                
                InitiateComponents();
            }
        }

        #region 'Funtions'
        private void InitiateComponents()
        {
            // Clears the busy indicator and refills the fields from ApplicationManager's config
            // through the setters, which write into _blueDataPushService. The password is copied
            // as stored, while a non-empty API key is decrypted again.
            BluePushDataAppConfig bpdac = ApplicationManager.GetBluePushDataAppConfig();
            LaunchBlueWebServiceBusyIndicator = false;
            if (bpdac != null && bpdac.BlueDataPushService != null)
            {
                BlueWebServiceURL = bpdac.BlueDataPushService.BlueWebServiceURL;
                BlueWebServiceUserName = bpdac.BlueDataPushService.BlueWebServiceUsername;
                BlueWebServicePassword = bpdac.BlueDataPushService.BlueWebServicePassword;
                BlueWebServiceDomain = bpdac.BlueDataPushService.BlueWebServiceDomain;
                BlueWebServiceAPIKey = string.IsNullOrEmpty(bpdac.BlueDataPushService.BlueWebServiceAPIKey) ? bpdac.BlueDataPushService.BlueWebServiceAPIKey : BlueDPUtilities.Decrypt(bpdac.BlueDataPushService.BlueWebServiceAPIKey);
            }
            else
            {
                // With no service section, every field is blanked.
                BlueWebServiceURL = string.Empty;
                BlueWebServiceUserName = string.Empty;
                BlueWebServicePassword = string.Empty;
                BlueWebServiceDomain = string.Empty;
                BlueWebServiceAPIKey = string.Empty;
            }
        }
        #endregion

        #region 'Event Handlers'
        /// <summary>
        /// Bound busy flag. It is set true when the test starts its work, and set false by the
        /// task's second delegate or after a successful test.
        /// </summary>
        public bool LaunchBlueWebServiceBusyIndicator
        {
            get
            {
                return _launchBlueWebServiceBusyIndicator;
            }
            set
            {
                _launchBlueWebServiceBusyIndicator = value;
                RaisePropertyChangedEvent("LaunchBlueWebServiceBusyIndicator");
            }
        }

        /// <summary>
        /// Text shown in the test-connection area: "Testing connection..." at the start, then the
        /// message returned by ApplicationManager.TestWebServiceURL.
        /// </summary>
        public string TestConnectionResult
        {
            get
            {
                return _testConnectionResult;
            }
            set
            {
                _testConnectionResult = value;
                RaisePropertyChangedEvent("TestConnectionResult");
            }
        }
        #region Properties Getter /Setters
        public string BlueWebServiceURL
        {
            get
            {
                if (_blueDataPushService == null)
                {
                    return string.Empty;
                }
                return _blueDataPushService.BlueWebServiceURL;
            }
            set
            {
                _blueDataPushService.BlueWebServiceURL = value;
                RaisePropertyChangedEvent("BlueWebServiceURL");
            }
        }

        public string BlueWebServiceUserName
        {
            get
            {
                if (_blueDataPushService == null)
                {
                    return string.Empty;
                }
                return _blueDataPushService.BlueWebServiceUsername;
            }
            set
            {
                _blueDataPushService.BlueWebServiceUsername = value;
                RaisePropertyChangedEvent("BlueWebServiceUserName");
            }
        }

        public string BlueWebServicePassword
        {
            get
            {
                if (_blueDataPushService == null)
                {
                    return string.Empty;
                }
                return _blueDataPushService.BlueWebServicePassword;
            }
            set
            {
                _blueDataPushService.BlueWebServicePassword = value;
                RaisePropertyChangedEvent("BlueWebServicePassword");
            }
        }

        public string BlueWebServiceDomain
        {
            get
            {
                if (_blueDataPushService == null)
                {
                    return string.Empty;
                }
                return _blueDataPushService.BlueWebServiceDomain;
            }
            set
            {
                _blueDataPushService.BlueWebServiceDomain = value;
                RaisePropertyChangedEvent("BlueWebServiceDomain");
            }
        }

        public string BlueWebServiceAPIKey
        {
            get
            {
                if (_blueDataPushService == null)
                {
                    return string.Empty;
                }
                return _blueDataPushService.BlueWebServiceAPIKey;
            }
            set
            {
                _blueDataPushService.BlueWebServiceAPIKey = value;
                RaisePropertyChangedEvent("BlueWebServiceAPIKey");
            }
        }
        #endregion

        public ICommand btnUpdateClickCommand
        {
            get
            {
                // Each read returns a new RelayCommand, and the view passes the save button's
                // parameter through to UpdateConfiguration.
                return new RelayCommand(UpdateConfiguration);
            }
        }
        /// <summary>
        /// Test Blue WebService URL - Event Handler
        /// </summary>
        public ICommand btnTestWebServiceURLCommand
        {
            get
            {
                return new RelayCommand(TestWebServiceURLHandler);
            }
        }

        public ICommand btnManageWindowServiceStatusCommand
        {
            get
            {
                return new RelayCommand(ManageWindowServiceStatusHandler);
            }
        }

        public ICommand btnCloseTestConnectionClicked
        {
            get
            {
                return new RelayCommand(CloseTestConnectionHandler);
            }
        }
        /// <summary>
        /// Save the web service configuration into Config file
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateConfiguration(object obj)
        {
            bool bSaveSuccess = false;
            if(_blueDataPushService != null)
            {
                // the password typed on the page (the Save click hands it on); an empty box keeps the stored one
                if (!string.IsNullOrEmpty(obj as string))
                {
                    _blueDataPushService.BlueWebServicePassword = BlueDPUtilities.Encrypt((string)obj);
                }
                // The plain key held for the page is encrypted into the section just before
                // serializing; an empty key stays empty.
                _blueDataPushService.BlueWebServiceAPIKey = string.IsNullOrEmpty(BlueWebServiceAPIKey) ? BlueWebServiceAPIKey : BlueDPUtilities.Encrypt(BlueWebServiceAPIKey);
                // The section is marked as having a modified URL on every save, whether or not the
                // URL text changed.
                _blueDataPushService.IsWebServiceURLModified = true;
                BlueDataPushConfigurationManager.Serialize(_blueDataPushService);
                // Reloads the fields from ApplicationManager's config after saving, which decrypts
                // the key again for display.
                InitiateComponents();
                bSaveSuccess = true;
            }
            string successMessage = string.Empty;
            string title = "Success!";
            // Failure is reported only when no service section was loaded.
            if (bSaveSuccess)
            {
                successMessage = "Blue Web Services Configuration successfully saved.";
                ApplicationManager.AddGrowlNotification(title, successMessage, GrowlNotificationType.SUCCESS);
            }
            else
            {
                title = "Failed!";
                successMessage = "Failed to save Blue Web Services Configuration.";
                ApplicationManager.AddGrowlNotification(title, successMessage, GrowlNotificationType.FAIL);
            }
        }

        /// <summary>
        /// Test Blue Web Service URL
        /// </summary>
        /// <param name="obj"></param>
        private void TestWebServiceURLHandler(object obj)
        {
            // The first delegate runs the test and the second clears the busy indicator. Both go
            // to the shared BlueTaskHelper, which the close command and a tab change can cancel.
            TestConnectionResult = "Testing connection...";
            BlueTaskHelper.getInstance().ExecuteTask(

                    () =>
                    {
                        SendTestWebServiceURL(obj);
                    },
                    () =>
                    {
                        LaunchBlueWebServiceBusyIndicator = false;
                    }
                );
        }

        private void CloseTestConnectionHandler(object obj)
        {
            BlueTaskHelper.getInstance().CancelTask();
        }
        private void ManageWindowServiceStatusHandler(object obj)
        {
            
        }

        /// <summary>
        /// Send Test Web Service URL
        /// </summary>
        /// <param name="obj"></param>
        private void SendTestWebServiceURL(object obj)
        {
            LaunchBlueWebServiceBusyIndicator = true;
            // The parameter must be a ConfigWebServiceCommandParameter. The test sends its URL,
            // username, domain and API key, and no password.
            var testData = obj as ConfigWebServiceCommandParameter;
            var responseMessage = ApplicationManager.TestWebServiceURL(testData.BlueWebServiceURL, testData.Username, testData.Domain, testData.APIKey);
            TestConnectionResult = responseMessage;
            // Only this exact success text raises a growl and clears the busy flag and the task's
            // token source; any other message is just left in TestConnectionResult.
            if(responseMessage == "The connection is successful.")
            {
                var title = "Success!";
                // The growl is added through the application dispatcher, so it is created on the
                // UI thread whichever thread runs this method.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ApplicationManager.AddGrowlNotification(title, TestConnectionResult, GrowlNotificationType.SUCCESS);
                });
                LaunchBlueWebServiceBusyIndicator = false;
                BlueTaskHelper.getInstance().ClearTokensource();
            }

            
        }
        #endregion
    }
}
