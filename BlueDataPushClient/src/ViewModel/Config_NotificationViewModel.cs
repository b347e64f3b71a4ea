/*
 * Backs the e-mail notification page of the configuration. The notification settings are loaded
 * once into _blueNotification, and the text properties read and write that object directly, so
 * edits land in it before any save. EmailNotificationON drives the enabled state of the inputs
 * through EnableOrDisableEmailNotificationControls. IsValidNotificationSettings sets the error
 * icon and tooltip properties, and CollapseValidationIcons hides the icons again. When the
 * sub-menu monitor reports this tab, any pending task is cancelled and the fields are refilled
 * from the application settings; saving takes the password from the page's PasswordBox, validates
 * only when notification is on, and serializes the object. The test command sends a message
 * through BlueTaskHelper and uses the dispatcher for some UI updates.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BlueDataPushClient.Command;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.View.ConfigControls;

namespace BlueDataPushClient.ViewModel
{
    public class Config_NotificationViewModel : IPageViewModel
    {
        /// <summary>
        /// The EmailNotification taken from the settings at construction. The setting properties,
        /// the reload on tab change and the save all read and write this one object.
        /// </summary>
        private EmailNotification _blueNotification;
        private bool _launchNotificationBusyIndicator;
        private string _testConnectionResult;
        private string _emailConnectionText;
        private bool _emailNotificationON;
        private bool _emailNotificationOFF;
        /// <summary>
        /// Enabled flags for the inputs, all set together from EmailNotificationON.
        /// </summary>
        private bool _tbSMTPServerEnabled;
        private bool _tbSMTPPortEnabled;
        private bool _tbUsernameEnabled;
        private bool _tbPasswordEnabled;
        private bool _tbEmailFromEnabled;
        private bool _tbSenderNameEnabled;
        private bool _tbReplyToEnabled;
        private bool _tbCCToEnabled;
        private bool _tbBccToEnabled;
        private bool _tbEmailToEnabled;
        private bool _btnTestEmailEnabled;
        private bool _cbSSLChecked;
        /// <summary>
        /// Error icon visibilities and their tooltips. IsValidNotificationSettings sets them and
        /// CollapseValidationIcons resets the visibilities to Collapsed.
        /// </summary>
        private Visibility _SMTPServerErrorVisibility;
        private Visibility _SMTPServerPortErrorVisibility;
        private Visibility _UsernameErrorVisibility;
        private Visibility _PasswordErrorVisibility;
        private Visibility _EmailToErrorVisibility;
        private Visibility _EmailFromErrorVisibility;
        private string _SMTPServerErrorTooltip;
        private string _SMTPServerPortErrorTooltip;
        private string _UsernameErrorTooltip;
        private string _PasswordErrorTooltip;
        private string _EmailToErrorTooltip;
        private string _EmailFromErrorTooltip;

        public bool tbSMTPServerEnabled
        {
            get { return _tbSMTPServerEnabled; }
            set
            {
                _tbSMTPServerEnabled = value;
                RaisePropertyChangedEvent("tbSMTPServerEnabled");
            }
        }

        public bool tbSMTPPortEnabled
        {
            get { return _tbSMTPPortEnabled; }
            set
            {
                _tbSMTPPortEnabled = value;
                RaisePropertyChangedEvent("tbSMTPPortEnabled");
            }
        }

        public bool tbUsernameEnabled
        {
            get { return _tbUsernameEnabled; }
            set
            {
                _tbUsernameEnabled = value;
                RaisePropertyChangedEvent("tbUsernameEnabled");
            }
        }

        public bool tbPasswordEnabled
        {
            get { return _tbPasswordEnabled; }
            set
            {
                _tbPasswordEnabled = value;
                RaisePropertyChangedEvent("tbPasswordEnabled");
            }
        }

        public bool tbEmailFromEnabled
        {
            get { return _tbEmailFromEnabled; }
            set
            {
                _tbEmailFromEnabled = value;
                RaisePropertyChangedEvent("tbEmailFromEnabled");
            }
        }

        public bool tbSenderNameEnabled
        {
            get { return _tbSenderNameEnabled; }
            set
            {
                _tbSenderNameEnabled = value;
                RaisePropertyChangedEvent("tbSenderNameEnabled");
            }
        }

        public bool tbReplyToEnabled
        {
            get { return _tbReplyToEnabled; }
            set
            {
                _tbReplyToEnabled = value;
                RaisePropertyChangedEvent("tbReplyToEnabled");
            }
        }

        public bool tbCCToEnabled
        {
            get { return _tbCCToEnabled; }
            set
            {
                _tbCCToEnabled = value;
                RaisePropertyChangedEvent("tbCCToEnabled");
            }
        }

        public bool tbBccToEnabled
        {
            get { return _tbBccToEnabled; }
            set
            {
                _tbBccToEnabled = value;
                RaisePropertyChangedEvent("tbBccToEnabled");
            }
        }

        public bool tbEmailToEnabled
        {
            get { return _tbEmailToEnabled; }
            set
            {
                _tbEmailToEnabled = value;
                RaisePropertyChangedEvent("tbEmailToEnabled");
            }
        }

        public bool btnTestEmailEnabled
        {
            get { return _btnTestEmailEnabled; }
            set
            {
                _btnTestEmailEnabled = value;
                RaisePropertyChangedEvent("btnTestEmailEnabled");
            }
        }

        public bool cbSSLEnabled
        {
            // The SSL setting itself, kept in _blueNotification.SSLEnable. Unlike the text
            // properties, this getter has no null fallback and expects _blueNotification to be
            // set.
            get { return _blueNotification.SSLEnable;}
            set
            {
                _blueNotification.SSLEnable = value;
                RaisePropertyChangedEvent("cbSSLEnabled");
            }
        }

        /// <summary>
        /// Whether the SSL box can be changed (with e-mail notification on); cbSSLEnabled is the setting
        /// </summary>
        public bool cbSSLChecked
        {
            get { return _cbSSLChecked; }
            set
            {
                _cbSSLChecked = value;
                RaisePropertyChangedEvent("cbSSLChecked");
            }
        }

        public Visibility SMTPServerErrorVisibility
        {
            get
            {
                return _SMTPServerErrorVisibility;
            }
            set
            {
                _SMTPServerErrorVisibility = value;
                RaisePropertyChangedEvent("SMTPServerErrorVisibility");
            }
        }

        public Visibility SMTPServerPortErrorVisibility
        {
            get
            {
                return _SMTPServerPortErrorVisibility;
            }
            set
            {
                _SMTPServerPortErrorVisibility = value;
                RaisePropertyChangedEvent("SMTPServerPortErrorVisibility");
            }
        }
        public Visibility UsernameErrorVisibility
        {
            get
            {
                return _UsernameErrorVisibility;
            }
            set
            {
                _UsernameErrorVisibility = value;
                RaisePropertyChangedEvent("UsernameErrorVisibility");
            }
        }

        public Visibility PasswordErrorVisibility
        {
            get
            {
                return _PasswordErrorVisibility;
            }
            set
            {
                _PasswordErrorVisibility = value;
                RaisePropertyChangedEvent("PasswordErrorVisibility");
            }
        }

        public Visibility EmailToErrorVisibility
        {
            get
            {
                return _EmailToErrorVisibility;
            }
            set
            {
                _EmailToErrorVisibility = value;
                RaisePropertyChangedEvent("EmailToErrorVisibility");
            }
        }

        public Visibility EmailFromErrorVisibility
        {
            get
            {
                return _EmailFromErrorVisibility;
            }
            set
            {
                _EmailFromErrorVisibility = value;
                RaisePropertyChangedEvent("EmailFromErrorVisibility");
            }
        }

        public string SMTPServerErrorTooltip
        {
            get
            {
                return _SMTPServerErrorTooltip;
            }
            set
            {
                _SMTPServerErrorTooltip = value;
                RaisePropertyChangedEvent("SMTPServerErrorTooltip");
            }
        }

        public string SMTPServerPortErrorTooltip
        {
            get
            {
                return _SMTPServerPortErrorTooltip;
            }
            set
            {
                _SMTPServerPortErrorTooltip = value;
                RaisePropertyChangedEvent("SMTPServerPortErrorTooltip");
            }
        }

        public string UsernameErrorTooltip
        {
            get
            {
                return _UsernameErrorTooltip;
            }
            set
            {
                _UsernameErrorTooltip = value;
                RaisePropertyChangedEvent("UsernameErrorTooltip");
            }
        }
        
        public string PasswordErrorTooltip
        {
            get
            {
                return _PasswordErrorTooltip;
            }
            set
            {
                _PasswordErrorTooltip = value;
                RaisePropertyChangedEvent("PasswordErrorTooltip");
            }
        }

        public string EmailToErrorTooltip
        {
            get
            {
                return _EmailToErrorTooltip;
            }
            set
            {
                _EmailToErrorTooltip = value;
                RaisePropertyChangedEvent("EmailToErrorTooltip");
            }
        }

        public string EmailFromErrorTooltip
        {
            get
            {
                return _EmailFromErrorTooltip;
            }
            set
            {
                _EmailFromErrorTooltip = value;
                RaisePropertyChangedEvent("EmailFromErrorTooltip");
            }
        }

        public Config_NotificationViewModel()
        {
            // The stored settings and their EmailNotification must both be present, because
            // neither is checked for null here.
            BluePushDataAppConfig bpDataAppConfig = BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
            _blueNotification = bpDataAppConfig.EmailNotification;
            // Assigns through the EmailNotificationON setter rather than the field, so the enabled
            // flags of the inputs match the stored switch from the start.
            if (!_blueNotification.ActivateEmailNotification)
            {
                EmailNotificationON = false;
            }
            else
            {
                EmailNotificationON = true;
            }
            // Every tab change reported by the monitor reaches TabChangedEvent with the tab's
            // name.
            ConfigSubMenuMonitor.GetInstance().Tick += TabChangedEvent;
        }

        private void TabChangedEvent(string s, EventArgs e)
        {
            // Opening this tab cancels a pending task, unless it is already canceled, before the
            // fields are reloaded. Switching to any other tab cancels unconditionally.
            if(s == "EmailNotification")
            {
                if(!BlueTaskHelper.getInstance().IsCanceled())
                {
                    BlueTaskHelper.getInstance().CancelTask();
                }
                InitiateComponents();
            }
            else
            {
                BlueTaskHelper.getInstance().CancelTask();
            }
        }

        private void EnableOrDisableEmailNotificationControls()
        {
            // The inputs, the test button and the SSL box all follow the one switch, so turning
            // notification off disables the whole form without clearing any values.
            tbSMTPServerEnabled = _emailNotificationON;
            tbSMTPPortEnabled = _emailNotificationON;
            tbUsernameEnabled = _emailNotificationON;
            tbPasswordEnabled = _emailNotificationON;
            tbEmailFromEnabled = _emailNotificationON;
            tbSenderNameEnabled = _emailNotificationON;
            tbReplyToEnabled = _emailNotificationON;
            tbCCToEnabled = _emailNotificationON;
            tbBccToEnabled = _emailNotificationON;
            tbEmailToEnabled = _emailNotificationON;
            btnTestEmailEnabled = _emailNotificationON;
            cbSSLChecked = _emailNotificationON;
        }

        private void CollapseValidationIcons()
        {
            // Hides all six icons; the tooltips keep their last text but are no longer shown.
            SMTPServerErrorVisibility = Visibility.Collapsed;
            SMTPServerPortErrorVisibility = Visibility.Collapsed;
            UsernameErrorVisibility = Visibility.Collapsed;
            PasswordErrorVisibility = Visibility.Collapsed;
            EmailToErrorVisibility = Visibility.Collapsed;
            EmailFromErrorVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Initiates the components.
        /// </summary>
        private void InitiateComponents()
        {
            // Reads the settings from ApplicationManager, not the copy deserialized in the
            // constructor; the setters below copy these values into _blueNotification.
            BluePushDataAppConfig bluePushDataAppConfig = ApplicationManager.GetBluePushDataAppConfig();
            this.LaunchNotificationBusyIndicator = false;
            // Every field is reset first, so when the settings or their EmailNotification are
            // missing, the form shows empty values with notification off, SSL off and port 25.
            EmailNotificationON = false;
            SMTPServer = string.Empty;
            SMTPPort = string.Empty;
            Username = string.Empty;
            // Password is cleared and, unlike the other fields, is not reloaded below; a save with
            // the password box left empty then falls back to the stored password.
            Password = string.Empty;
            EmailFrom = string.Empty;
            SenderName = string.Empty;
            ReplyTo = string.Empty;
            CCTo = string.Empty;
            BccTo = string.Empty;
            EmailTo = string.Empty;
            cbSSLEnabled = false;
            CollapseValidationIcons();
            


            if (bluePushDataAppConfig != null && bluePushDataAppConfig.EmailNotification != null)
            {
                EmailNotificationON = bluePushDataAppConfig.EmailNotification.ActivateEmailNotification;
                SMTPServer = bluePushDataAppConfig.EmailNotification.SMTPServer;
                SMTPPort = bluePushDataAppConfig.EmailNotification.SMTPPort;
                Username = bluePushDataAppConfig.EmailNotification.Username;
                EmailFrom = bluePushDataAppConfig.EmailNotification.EmailFrom;
                SenderName = bluePushDataAppConfig.EmailNotification.SenderName;
                ReplyTo = bluePushDataAppConfig.EmailNotification.ReplyTo;
                CCTo = bluePushDataAppConfig.EmailNotification.CCTo;
                BccTo = bluePushDataAppConfig.EmailNotification.BccTo;
                EmailTo = bluePushDataAppConfig.EmailNotification.EmailTo;
                cbSSLEnabled = bluePushDataAppConfig.EmailNotification.SSLEnable;

            }

            // An empty or missing port becomes 25 in _blueNotification, so the port passes the
            // required-field check. Example: an empty stored port gives 25, while a stored 587 is
            // kept.
            if (this.SMTPPort == null || this.SMTPPort == "" || this.SMTPPort == String.Empty)
            {
                this.SMTPPort = "25";
            }
        }


        public bool EmailNotificationON
        {
            get { return _emailNotificationON; }
            set
            {
                // Stores the value, then updates the enabled flags, then notifies, so bindings
                // already see the new flags when EmailNotificationON changes.
                _emailNotificationON = value;
                EnableOrDisableEmailNotificationControls();
                RaisePropertyChangedEvent("EmailNotificationON");
            }
        }

        [Obsolete]
        public bool EmailNotificationOFF
        {
            get { return _emailNotificationOFF; }
            set
            {
                _emailNotificationOFF = value;
            }
        }
        /// <summary>
        /// Gets or sets the LaunchNotificationBusyIndicator.
        /// </summary>
        public bool LaunchNotificationBusyIndicator
        {
            get { return _launchNotificationBusyIndicator; }
            set
            {
                _launchNotificationBusyIndicator = value;
                RaisePropertyChangedEvent("LaunchNotificationBusyIndicator");
            }
        }


        /// <summary>
        /// Gets or sets the TestConnectionResult.
        /// </summary>
        public string TestConnectionResult
        {
            get { return _testConnectionResult; }
            set
            {
                _testConnectionResult = value;
                RaisePropertyChangedEvent("TestConnectionResult");
            }
        }

        public string EmailConnectionText
        {
            get { return _emailConnectionText; }
            set
            {
                _emailConnectionText = value;
                RaisePropertyChangedEvent("EmailConnectionText");
            }
        }



        /// <summary>
        /// Gets or sets the SMTPServer.
        /// </summary>
        public string SMTPServer
        {
            get
            {

                if (_blueNotification == null) return string.Empty;
                return _blueNotification.SMTPServer;
            }
            set
            {
                _blueNotification.SMTPServer = value;
                RaisePropertyChangedEvent("SMTPServer");
            }
        }

        /// <summary>
        /// Gets or sets the SMTPPort.
        /// </summary>
        public string SMTPPort
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.SMTPPort;
            }
            set
            {
                _blueNotification.SMTPPort = value;
                RaisePropertyChangedEvent("SMTPPort");
            }
        }

        /// <summary>
        /// Gets or sets the Username.
        /// </summary>
        public string Username
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.Username;
            }
            set
            {
                _blueNotification.Username = value;
                RaisePropertyChangedEvent("Username");
            }
        }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        public string Password
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.Password;
            }
            set
            {
                _blueNotification.Password = value;
                RaisePropertyChangedEvent("Password");
            }
        }

        /// <summary>
        /// Gets or sets the EmailFrom.
        /// </summary>
        public string EmailFrom
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.EmailFrom;
            }
            set
            {
                _blueNotification.EmailFrom = value;
                RaisePropertyChangedEvent("EmailFrom");
            }
        }

        /// <summary>
        /// Gets or sets the SenderName.
        /// </summary>
        public string SenderName
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.SenderName;
            }
            set
            {
                _blueNotification.SenderName = value;
                RaisePropertyChangedEvent("SenderName");
            }
        }

        /// <summary>
        /// Gets or sets the ReplyTo.
        /// </summary>
        public string ReplyTo
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.ReplyTo;
            }
            set
            {
                _blueNotification.ReplyTo = value;
                RaisePropertyChangedEvent("ReplyTo");
            }
        }

        /// <summary>
        /// Gets or sets the CCTo.
        /// </summary>
        public string CCTo
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.CCTo;
            }
            set
            {
                _blueNotification.CCTo = value;
                RaisePropertyChangedEvent("CCTo");
            }
        }

        /// <summary>
        /// Gets or sets the BccTo.
        /// </summary>
        public string BccTo
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.BccTo;
            }
            set
            {
                _blueNotification.BccTo = value;
                RaisePropertyChangedEvent("BccTo");
            }
        }

        /// <summary>
        /// Gets or sets the EmailTo.
        /// </summary>
        public string EmailTo
        {
            get
            {
                if (_blueNotification == null ) return string.Empty;
                return _blueNotification.EmailTo;
            }
            set
            {
                _blueNotification.EmailTo = value;
                RaisePropertyChangedEvent("EmailTo");
            }
        }

        /// <summary>
        /// Gets the BtnUpdateClickCommand.
        /// </summary>
        public ICommand btnUpdateClickCommand
        {
            get { return new RelayCommand(UpdateConfiguration); }
        }

        public ICommand btnTestEmailCommand
        {
            get { return new RelayCommand(TestEmailHandler); }
        }


        /// <summary>
        /// Gets the BtnCloseEmailTestCommand.
        /// </summary>
        public ICommand btnCloseEmailTestCommand
        {
            get { return new RelayCommand(CloseEmailTestHandler); }
        }
        /// <summary>
        /// Updates the configuration.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void UpdateConfiguration(object obj)
        {
            bool bRes = false;

            // The command parameter must be the page's UserControl, which is searched below for
            // the password box. With any other parameter nothing is saved, and a failure is shown
            // and logged.
            UserControl ctrl = obj as UserControl;

            if (ctrl != null)
            {
                if (this._blueNotification != null)
                {
                    BluePushDataAppConfig bluePushDataAppConfig = ApplicationManager.GetBluePushDataAppConfig();

                    // Only the first PasswordBox named tbPassword is used, because of the break.
                    // If none is found, _blueNotification.Password keeps whatever it already
                    // holds.
                    foreach (var pBox in BlueDPUtilities.FindVisualChildren<PasswordBox>(ctrl))
                    {

                        if (pBox.Name == "tbPassword")
                        {
                            if (!String.IsNullOrEmpty(pBox.Password))
                            {
                                // A typed password is stored encrypted. An empty box takes the
                                // password from the stored settings instead, so the user need not
                                // retype it on every save.
                                _blueNotification.Password = BlueDPUtilities.Encrypt(pBox.Password);
                                break;
                            }
                            else
                            {
                                _blueNotification.Password = bluePushDataAppConfig.EmailNotification.Password;
                                break;
                            }

                        }
                    }

                    // With notification turned off, the settings are saved without validation, so
                    // incomplete settings can be stored while notification is off.
                    if (!EmailNotificationON)
                    {
                        _blueNotification.ActivateEmailNotification = EmailNotificationON;
                        BlueDataPushConfigurationManager.Serialize(_blueNotification);
                        bRes = true;
                    }
                    else
                    {
                        // Validation runs on a copy of the current values, but the object that
                        // gets saved is still _blueNotification.
                        EmailNotification en = new EmailNotification();
                        en.SMTPServer = _blueNotification.SMTPServer;
                        en.SMTPPort = _blueNotification.SMTPPort;
                        en.Username = _blueNotification.Username;
                        en.Password = _blueNotification.Password;
                        en.EmailFrom = _blueNotification.EmailFrom;
                        en.SenderName = _blueNotification.SenderName;
                        en.BccTo = _blueNotification.BccTo;
                        en.CCTo = _blueNotification.CCTo;
                        en.EmailTo = _blueNotification.EmailTo;
                        en.ReplyTo = _blueNotification.ReplyTo;
                        en.SSLEnable = _blueNotification.SSLEnable;
                        // Icons from an earlier attempt are hidden first, because
                        // IsValidNotificationSettings only ever shows them.
                        CollapseValidationIcons();
                        // When settings are invalid, nothing is written, bRes stays false and the
                        // failure growl follows, with the icons marking the missing fields.
                        if (IsValidNotificationSettings(en))
                        {
                            _blueNotification.ActivateEmailNotification = EmailNotificationON;
                            BlueDataPushConfigurationManager.Serialize(_blueNotification);
                            bRes = true;
                        }
                    }
                }
                string rMessage = string.Empty;
                string rTitle = "Success!";

                // Success is reported only when one of the Serialize calls above has run.
                if (bRes)
                {
                    rMessage = "Email notification settings saved.";
                    ApplicationManager.AddGrowlNotification(rTitle, rMessage, GrowlNotificationType.SUCCESS);
                }
                else
                {
                    rTitle = "Failed!";
                    rMessage = "Failed to save Email Notification.";
                    ApplicationManager.AddGrowlNotification(rTitle, rMessage, GrowlNotificationType.FAIL);
                }
            }
            else
            {
                string rMessage = string.Empty;
                string rTitle = "Failed!";

                rMessage = "Failed to save Email Notification.";
                ApplicationManager.AddGrowlNotification(rTitle, rMessage, GrowlNotificationType.FAIL);
                // The exception is only passed to the event log; it is not thrown.
                ApplicationManager.LogApplicationEvent(new Exception("UserControl is null at Config_NotificationViewModel.cs at line 338."));
            }



        }

        private void TestEmailHandler(object obj)
        {
            // SendTestEmail is handed to BlueTaskHelper as the work, together with a second action
            // that hides the busy indicator.
            BlueTaskHelper.getInstance().ExecuteTask(() =>
            {
                SendTestEmail(obj);
            },
            () => {
                LaunchNotificationBusyIndicator = false;
            });
        }

        private void SendTestEmail(object obj)
        {
            // The parameter is expected to be a ConfigNotificationCommandParameter carrying the
            // form's values; the password is taken from Config_NotificationControl.Password
            // instead.
            ConfigNotificationCommandParameter cncp = obj as ConfigNotificationCommandParameter;
            this.EmailConnectionText = "Sending test email...";
            // Dispatcher.Invoke runs the icon reset synchronously on the application's dispatcher
            // thread, because this method runs as BlueTaskHelper work.
            Application.Current.Dispatcher.Invoke(new Action(() => {
                CollapseValidationIcons();
            }));
            // Values come from the command parameter, not from _blueNotification, so a test uses
            // what is on the form without saving it.
            EmailNotification tempEn = new EmailNotification();
            tempEn.SMTPServer = cncp.SMTPServer;
            tempEn.SMTPPort = cncp.SMTPPort;
            tempEn.Username = cncp.Username;
            tempEn.Password = Config_NotificationControl.Password;
            tempEn.EmailFrom = cncp.EmailFrom;
            tempEn.SenderName = cncp.SenderName;
            tempEn.BccTo = cncp.BccTo;
            tempEn.CCTo = cncp.CCTo;
            tempEn.EmailTo = cncp.EmailTo;
            tempEn.ReplyTo = cncp.ReplyTo;
            tempEn.SSLEnable = cncp.SSLEnable;

            // The busy indicator is shown only after validation passes; an invalid form only shows
            // the error icons.
            if (IsValidNotificationSettings(tempEn))
            {
                this.LaunchNotificationBusyIndicator = true;
                string emailSubject = "Email notification test from Blue Data Sync Client.";
                // An empty sender name appears in the message body as Anonymous.
                string emailBody = "This is an Email Notification test message sent from Blue Data Sync Client." + "\nSender: "+(String.IsNullOrEmpty(tempEn.SenderName) ? "Anonymous" : tempEn.SenderName);
                string result = BlueDPUtilities.SendEmail(emailSubject, emailBody, tempEn);

                string rTitle = string.Empty;
                // Success is recognised only by this exact result text from SendEmail, and any
                // other string counts as a failure. On failure, the returned text becomes the
                // status text and the busy indicator is not cleared here.
                if(result == "Test email successful")
                {
                    rTitle = "Success!";
                    Application.Current.Dispatcher.Invoke(new Action(() => {
                        ApplicationManager.AddGrowlNotification(rTitle, result, GrowlNotificationType.SUCCESS);
                        LaunchNotificationBusyIndicator = false;
                    }));
                    // ClearTokensource is called after a successful send and after a validation
                    // failure, but not after a failed send.
                    BlueTaskHelper.getInstance().ClearTokensource();
                }
                else
                {
                    //This executes when test failed
                    this.EmailConnectionText = result;
                }
            }
            else
            {
                BlueTaskHelper.getInstance().ClearTokensource();
            }
        }

        private void CloseEmailTestHandler(object obj)
        {
            // Cancels the task run by BlueTaskHelper, the same call that TabChangedEvent makes.
            BlueTaskHelper.getInstance().CancelTask();
        }

        private bool IsValidNotificationSettings(EmailNotification en)
        {
            // Every check runs even after one fails, so all missing fields are flagged at once.
            // Example: an empty server and an empty EmailTo give two visible icons and a result of
            // false.
            bool bRes = true;
            
            // Only the server, port, recipient and sender address are required; the other fields
            // may be empty. This method never hides icons, so callers collapse them first.
            if(string.IsNullOrEmpty(en.SMTPServer) )
            {
                bRes = false;
                SMTPServerErrorVisibility = Visibility.Visible;
                SMTPServerErrorTooltip = "Missing Required Field.";
            }

            if (string.IsNullOrEmpty(en.SMTPPort))
            {
                bRes = false;
                SMTPServerPortErrorVisibility = Visibility.Visible;
                SMTPServerPortErrorTooltip = "Missing Required Field.";
            }
            if (string.IsNullOrEmpty(en.EmailTo))
            {
                bRes = false;
                EmailToErrorVisibility = Visibility.Visible;
                EmailToErrorTooltip = "Missing Required Field.";
            }
            if (string.IsNullOrEmpty(en.EmailFrom))
            {
                bRes = false;
                EmailFromErrorVisibility = Visibility.Visible;
                EmailFromErrorTooltip = "Missing Required Field.";
            }
            return bRes;
        }
    }

}
