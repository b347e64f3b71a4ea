/*
 * Backs the page that refreshes the application configuration: its command runs
 * ApplicationManager.UpdateApplicationConfiguration, shows the returned text in UpdateLog and
 * posts a success or failure growl notification. The constructor subscribes to the config sub-menu
 * monitor, so each sub-menu change cancels the shared BlueTaskHelper task.
 */
using BlueDataPushClient.Command;
using BlueDataPushClient.Core;
using System;
using System.Windows.Input;

namespace BlueDataPushClient.ViewModel
{
   public class Config_ApplicationViewModel : IPageViewModel
    {

        /// <summary>
        /// Backing text for UpdateLog; the setter raises a change notification so the bound view
        /// refreshes.
        /// </summary>
        private string _updateLog;
        public string UpdateLog
        {
            get { return _updateLog; }
            set
            {
                _updateLog = value;
                RaisePropertyChangedEvent("UpdateLog");
            }
        }

        public Config_ApplicationViewModel()
        {
            BlueDataPushClient.Utilities.ConfigSubMenuMonitor.GetInstance().Tick += new BlueDataPushClient.Utilities.ConfigSubMenuMonitor.MenuChangedHandler(TabChangedEvent);
        }
        private void TabChangedEvent(string s,EventArgs e)
        {
            // Entering this sub-menu cancels the shared task only when IsCanceled reports false
            // and clears the old log; any other sub-menu cancels it unconditionally.
            if (s == "UpdateConfiguration")
            {
                bool bRet = BlueDataPushClient.Utilities.BlueTaskHelper.getInstance().IsCanceled();
                if (bRet == false)
                {
                    BlueDataPushClient.Utilities.BlueTaskHelper.getInstance().CancelTask();
                }
                UpdateLog = string.Empty;
            }
            else
            {
                BlueDataPushClient.Utilities.BlueTaskHelper.getInstance().CancelTask();
            }
        }


        #region Actions
        public ICommand btnUpdateConfigurationCommand
        {
            get
            {
                return new RelayCommand(param => btnUpdateConfigurationHandler(param));
            }
        }
        private void btnUpdateConfigurationHandler(object obj)
        {
            string strTitle = "Success!";
            string strDescription = "Update configuration successful.";
            
            try
            {
                string strResult = ApplicationManager.UpdateApplicationConfiguration().ToString();
                // An empty result is shown as "Configuration already updated." instead of a blank
                // log.
                UpdateLog = string.IsNullOrEmpty(strResult) ? "Configuration already updated." : strResult;
                ApplicationManager.AddGrowlNotification(strTitle, strDescription, Utilities.GrowlNotificationType.SUCCESS);
            }
            catch (Exception ex)
            {
                strTitle = "Failed!";
                strDescription = "Please check the error log for more details.";
                // Errors are logged, not rethrown, so a failing update call leaves UpdateLog
                // unchanged.
                ApplicationManager.LogApplicationEvent(ex);
                ApplicationManager.AddGrowlNotification(strTitle, strDescription, Utilities.GrowlNotificationType.FAIL);
            }
        }
        #endregion
    }
}
