/*
 * Backs the user profile page of the configuration screen. It exposes the profile's name, company,
 * username, password and authentication flag as bindable properties and saves them, along with an
 * optional password change, to the config file. The constructor loads the profile from the
 * deserialized app config and subscribes to the sub-menu monitor. Each time the "UserProfile" tab
 * is chosen, the fields are refilled from ApplicationManager's config and the error markers are
 * hidden. Every property setter writes straight into the held UserProfile and raises a change
 * event. Saving reads the three password boxes from the view, validates them, encrypts a new
 * password and serializes the profile, then reports the outcome through a growl notification.
 */
using BlueDataPushClient.Command;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using System.Collections.Generic;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.BlueWebService;

namespace BlueDataPushClient.ViewModel
{
    /// <summary>
    ///  Handle all initiation fucntions in Config UserProfile 
    /// </summary>
    public class Config_UserProfileViewModel : IPageViewModel
    {

        #region 'Private members'
        /// <summary>
        /// Profile object that every bound property reads and writes. The setters assume it is
        /// non-null, while the getters fall back to defaults when it is null.
        /// </summary>
        private UserProfile _userProfile { get; set; }

        #region Show/Hide Error Control
        /// <summary>
        /// Show/Hide Error Control
        /// </summary>
        private Visibility _btnValidationOldPasswordVisibility;
        private Visibility _btnValidationNewPasswordVisibility;
        private Visibility _btnValidationConfirmNewPasswordVisibility;

        /// <summary>
        /// Tooltip texts that tell why the matching error marker is shown; only
        /// IsValidPasswordChange assigns them.
        /// </summary>
        private string _btnValidationOldPasswordToolTip;
        private string _btnValidationNewPasswordToolTip;
        private string _btnValidationConfirmNewPasswordToolTip;
        #endregion

        #endregion

        #region 'Constructors'
        /// <summary>
        /// Keeps the profile from a fresh deserialization of the "BluePushDataAppConfig" section,
        /// then subscribes to menu changes. The visible fields are refreshed only when the tab is
        /// selected, not here.
        /// </summary>
        public Config_UserProfileViewModel()
        {
            BluePushDataAppConfig BluePushDataAppConfig = BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
            _userProfile = BluePushDataAppConfig.UserProfile;
            ConfigSubMenuMonitor.GetInstance().Tick += new ConfigSubMenuMonitor.MenuChangedHandler(TabChangedEvent);
        }
        #endregion

        private void TabChangedEvent(string s, EventArgs e)
        {
            // Only the "UserProfile" tab name reloads this page; other names raised by the shared
            // monitor are ignored.
            if (s == "UserProfile")
            {
                InitiateComponents();
            }
        }

        #region 'Funtions'
        /// <summary>
        /// Initiatong components of this view model
        /// </summary>
        private void InitiateComponents()
        {
            // Reads from ApplicationManager's config rather than from _userProfile; the values
            // found there are copied into _userProfile through the property setters.
            BluePushDataAppConfig bpdac = ApplicationManager.GetBluePushDataAppConfig();
            // Reset first so that, when the config or its profile is missing, the page shows empty
            // fields and authentication off instead of earlier values. Each setter also raises its
            // change event.
            UserFirstName = string.Empty;
            UserLastName = string.Empty;
            UserCompany = string.Empty;
            UserUsername = string.Empty;
            ActivateAuthentication = false;
            //Hide Error Controls
            btnValidationOldPasswordVisibility = Visibility.Collapsed;
            btnValidationNewPasswordVisibility = Visibility.Collapsed;
            btnValidationConfirmNewPasswordVisibility = Visibility.Collapsed;
            if (bpdac != null)
            {
                UserProfile up = bpdac.UserProfile;
                if (up != null)
                {
                    UserFirstName = up.FirstName;
                    UserLastName = up.LastName;
                    UserCompany = up.Company;
                    UserUsername = up.Username;
                    // A missing flag is written back as "true" into the loaded config's profile,
                    // which matches the getter, since it also treats an empty value as enabled.
                    if (string.IsNullOrEmpty(bpdac.UserProfile.ActivateAuthentication))
                    {
                        bpdac.UserProfile.ActivateAuthentication = "true";
                    }
                    // Compared in lower case because the ActivateAuthentication setter stores
                    // bool.ToString(), which is "True" or "False", while the default written above
                    // is "true".
                    var activateAuthentication = bpdac.UserProfile.ActivateAuthentication.ToLower() == "true" ? true : false;
                    ActivateAuthentication = activateAuthentication;
                }
            }

        }
        #endregion

        #region Properties Getter /Setters
        /// <summary>
        /// Get/Set Activate Authentication value
        /// </summary>
        public bool ActivateAuthentication
        {
            // A null profile or an empty flag counts as enabled. Otherwise only a case-insensitive
            // "true" enables it, so any other text, for example "yes", reads as false.
            get
            {
                if(_userProfile == null || string.IsNullOrEmpty(_userProfile.ActivateAuthentication))
                {
                    return true;
                }
                if (_userProfile.ActivateAuthentication.ToLower() == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Stored as text ("True" or "False") in the profile, so the next serialization
                // writes it in that form.
                _userProfile.ActivateAuthentication = value.ToString();
                RaisePropertyChangedEvent("ActivateAuthentication");
            }
        }
        /// <summary>
        /// Get/Set User First Name
        /// </summary>
        public string UserFirstName
        {
            get
            {
                // A null profile shows empty text instead of throwing; the company and username
                // getters follow the same rule.
                if(_userProfile == null)
                {
                    return string.Empty;
                }
                return _userProfile.FirstName;
            }
            set
            {
                _userProfile.FirstName = value;
                RaisePropertyChangedEvent("UserFirstName");
            }
        }
        /// <summary>
        /// Get/Set User Last Name
        /// </summary>
        public string UserLastName
        {
            get
            {
                if (_userProfile == null)
                {
                    return string.Empty;
                }
                return _userProfile.LastName;
            }
            set
            {
                _userProfile.LastName = value;
                RaisePropertyChangedEvent("UserLastName");
            }
        }
        /// <summary>
        /// Get/Set User Company
        /// </summary>
        public string UserCompany
        {
            get
            {
                if (_userProfile == null)
                {
                    return string.Empty;
                }
                return _userProfile.Company;
            }
            set
            {
                _userProfile.Company = value;
                RaisePropertyChangedEvent("UserCompany");
            }
        }
        /// <summary>
        /// Get/Set Username
        /// </summary>
        public string UserUsername
        {
            get
            {
                if (_userProfile == null)
                {
                    return string.Empty;
                }
                return _userProfile.Username;
            }
            set
            {
                _userProfile.Username = value;
                RaisePropertyChangedEvent("UserUsername");
            }
        }
        /// <summary>
        /// Get/Set User Password
        /// </summary>
        public string UserPassword
        {
            get
            {
                if(_userProfile == null)
                {
                    return string.Empty;
                }
                // Returns the stored value unchanged. UpdateConfiguration writes this field in
                // encrypted form, so this is not the typed password.
                var password = _userProfile.Password;
                
                return password;
            }
            set
            {
                // Assigned as given, without encryption, unlike the save path, which stores
                // Encrypt(NewPassword).
                _userProfile.Password = value;
                RaisePropertyChangedEvent("UserPassword");
            }
        }
        #endregion

        #region Property Getters/Setters for Error Control Visibility and Tooltip

        /// <summary>
        /// These error-marker visibility and tooltip properties are plain backing-field pairs that
        /// raise change events. IsValidPasswordChange shows them, and InitiateComponents and
        /// UpdateConfiguration collapse them.
        /// </summary>
        public Visibility btnValidationOldPasswordVisibility
        {
            get { return _btnValidationOldPasswordVisibility; }
            set
            {
                _btnValidationOldPasswordVisibility = value;
                RaisePropertyChangedEvent("btnValidationOldPasswordVisibility");
            }
        }

        public Visibility btnValidationNewPasswordVisibility
        {
            get { return _btnValidationNewPasswordVisibility; }
            set
            {
                _btnValidationNewPasswordVisibility = value;
                RaisePropertyChangedEvent("btnValidationNewPasswordVisibility");
            }
        }

        public Visibility btnValidationConfirmNewPasswordVisibility
        {
            get { return _btnValidationConfirmNewPasswordVisibility; }
            set
            {
                _btnValidationConfirmNewPasswordVisibility = value;
                RaisePropertyChangedEvent("btnValidationConfirmNewPasswordVisibility");
            }
        }

        public string btnValidationOldPasswordToolTip
        {
            get { return _btnValidationOldPasswordToolTip; }
            set
            {
                _btnValidationOldPasswordToolTip = value;
                RaisePropertyChangedEvent("btnValidationOldPasswordToolTip");
            }
        }

        public string btnValidationNewPasswordToolTip
        {
            get { return _btnValidationNewPasswordToolTip; }
            set
            {
                _btnValidationNewPasswordToolTip = value;
                RaisePropertyChangedEvent("btnValidationNewPasswordToolTip");
            }
        }
        public string btnValidationConfirmNewPasswordToolTip
        {
            get { return _btnValidationConfirmNewPasswordToolTip; }
            set
            {
                _btnValidationConfirmNewPasswordToolTip = value;
                RaisePropertyChangedEvent("btnValidationConfirmNewPasswordToolTip");
            }
        }

        #endregion

        #region 'Event Handlers'
        /// <summary>
        /// Update button Command
        /// </summary>
        public ICommand btnUpdateClickCommand
        {
            get
            {
                // A new RelayCommand is built on every read of the property, and the view's
                // command parameter is passed on to UpdateConfiguration.
                return new RelayCommand(UpdateConfiguration);
            }
        }

        /// <summary>
        /// Change Password Command
        /// </summary>
        public ICommand btnChangePasswordCommand
        {
            get
            {
                return new RelayCommand(ChangePasswordHandler);
            }
        }

        /// <summary>
        /// Save the UserProfile Section into Config file
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateConfiguration(object obj)
        {
            try
            {
                // The command parameter is expected to be the page's UserControl, and the password
                // boxes are searched for below it.
                UserControl mainContent = obj as UserControl;
                //Check Password
                string NewPassword = string.Empty;
                string OldPassword = string.Empty;
                string ConfirmPassword = string.Empty;

                //Get controls
                IList<PasswordBox> pbControls = BlueDPUtilities.FindVisualChildren<PasswordBox>(mainContent);
                // PasswordBox.Password is not a dependency property and can't be bound, so the
                // three values are read from the controls by name. A box that is not found leaves
                // its value empty.
                foreach (PasswordBox pbControl in pbControls)
                {
                    if (pbControl.Name == "pbNewPassword")
                    {
                        NewPassword = pbControl.Password;
                    }
                    else if (pbControl.Name == "pbOldPassword")
                    {
                        OldPassword = pbControl.Password;
                    }
                    else if (pbControl.Name == "pbConfirmPassword")
                    {
                        ConfirmPassword = pbControl.Password;
                    }
                }

                //Controls Visibility
                //Hide Error Controls
                btnValidationOldPasswordVisibility = Visibility.Collapsed;
                // All markers are collapsed before validating, so only the errors found by this
                // attempt stay visible.
                btnValidationNewPasswordVisibility = Visibility.Collapsed;
                btnValidationConfirmNewPasswordVisibility = Visibility.Collapsed;

                // When validation fails nothing is saved and no notification is raised; the shown
                // markers and their tooltips are the only feedback.
                if (ValidatePasswordChange(OldPassword, NewPassword, ConfirmPassword))
                {
                    bool bSaveSuccess = false;
                    //Update XML file
                    if (_userProfile != null)
                    {
                        // The new password is encrypted only when it is given and differs from the
                        // decrypted stored one, so a save with empty password boxes keeps the
                        // stored value. The profile is serialized in either case.
                        var DecryptedPassword = BlueDPUtilities.Decrypt(_userProfile.Password);
                        if(!string.IsNullOrEmpty(NewPassword) && NewPassword != DecryptedPassword)
                        {
                            _userProfile.Password = BlueDPUtilities.Encrypt(NewPassword);
                        }
                        BlueDataPushConfigurationManager.Serialize(_userProfile);
                        bSaveSuccess = true;
                    }
                    string successMessage = string.Empty;
                    string title = "Success!";
                    // bSaveSuccess stays false only when _userProfile is null; errors thrown while
                    // saving go to the catch block instead.
                    if (bSaveSuccess)
                    {
                        successMessage = "User Profile saved.";
                        ApplicationManager.AddGrowlNotification(title, successMessage, GrowlNotificationType.SUCCESS);
                    }
                    else
                    {
                        title = "Failed!";
                        successMessage = "Failed to save User Profile.";
                        ApplicationManager.AddGrowlNotification(title, successMessage, GrowlNotificationType.FAIL);
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception while reading the controls, validating or saving is logged and
                // reported with the same failure message as a null profile.
                ApplicationManager.LogApplicationEvent(err);
                var title = "Failed!";
                var successMessage = "Failed to save User Profile.";
                ApplicationManager.AddGrowlNotification(title, successMessage, GrowlNotificationType.FAIL);
            }
        }

        /// <summary>
        /// Check if the given password is valid
        /// </summary>
        /// <param name="OldPassword"></param>
        /// <param name="NewPassword"></param>
        /// <returns></returns>
        private bool ValidatePasswordChange(string OldPassword, string NewPassword, string ConfirmPassword)
        {
            bool IsValid = true;
            // When both old and new passwords are empty, the password check is skipped and the
            // save goes ahead with the profile fields only. For example, old="", new="",
            // confirm="x" returns true, because confirm is not looked at here.
            if (!(string.IsNullOrEmpty(OldPassword) && string.IsNullOrEmpty(NewPassword)))
            {
                // The stored password comes from a fresh deserialization of the config, not from
                // _userProfile, so the old password is checked against the serialized
                // configuration.
                BluePushDataAppConfig BluePushDataAppConfig = BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
                
                IsValid = IsValidPasswordChange(BluePushDataAppConfig, OldPassword, NewPassword, ConfirmPassword);
            }

            return IsValid;
        }

        /// <summary>
        /// Handle password validation
        /// </summary>
        /// <param name="bpdac"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        private bool IsValidPasswordChange(BluePushDataAppConfig bpdac, string oldPassword, string newPassword, string confirmPassword)
        {
            // Runs every check without returning early, so several markers can show at once. For
            // example, old="", new="a", confirm="b" shows the old-password marker and the mismatch
            // marker, and the method returns false.
            bool IsValid = true;
            if (string.IsNullOrEmpty(oldPassword))
            {
                IsValid = false;
                //Show Error Mess
                btnValidationOldPasswordVisibility = Visibility.Visible;
                btnValidationOldPasswordToolTip = "Empty old password field";
            }
            else if (bpdac != null)
            {
                if (bpdac.UserProfile != null)
                {//Validate Old Password
                    var DecryptedPassword = BlueDPUtilities.Decrypt(bpdac.UserProfile.Password);
                    // A null result from Decrypt is treated as an unreadable stored password and
                    // is reported apart from a wrong one.
                    if(DecryptedPassword == null)
                    {
                        IsValid = false;
                        //Show Error Mess
                        btnValidationOldPasswordVisibility = Visibility.Visible;
                        btnValidationOldPasswordToolTip = "Password corrupted. Please close the application and clean the password field in config file";
                    }
                    else if (oldPassword != DecryptedPassword)
                    {
                        IsValid = false;
                        //Show Error Mess
                        btnValidationOldPasswordVisibility = Visibility.Visible;
                        btnValidationOldPasswordToolTip = "Password Incorrect.";
                    }
                }
            }
            //New Password must not be empty
            //Confirm Pasword must not be empty and equal to New Password
            if (string.IsNullOrEmpty(newPassword) || string.IsNullOrEmpty(confirmPassword))
            {
                //One of them is empty
                if (string.IsNullOrEmpty(newPassword))
                {//Not valid
                    IsValid = false;
                    //Show Error on New Password
                    btnValidationNewPasswordVisibility = Visibility.Visible;
                    btnValidationNewPasswordToolTip = "Enter new password.";
                }
                // Each empty field gets its own marker, so new and confirm can both be flagged
                // together.
                if (string.IsNullOrEmpty(confirmPassword))
                {//Not valid
                    IsValid = false;
                    //Show Error on Confirm Password
                    btnValidationConfirmNewPasswordVisibility = Visibility.Visible;
                    btnValidationConfirmNewPasswordToolTip = "Confirm new password.";
                }
            }
            else if (newPassword != confirmPassword)
            {
                // Reached only when both fields are filled. The mismatch marker goes on the
                // confirm box, while the new-password marker stays collapsed even though its
                // tooltip is set as well.
                IsValid = false;
                //Hide Error on New Password
                btnValidationNewPasswordVisibility = Visibility.Collapsed;
                btnValidationNewPasswordToolTip = "Password does not match.";

                //Show Error on Confirm Password
                btnValidationConfirmNewPasswordVisibility = Visibility.Visible;
                btnValidationConfirmNewPasswordToolTip = "Password does not match.";
            }
            return IsValid;
        }

        private void ChangePasswordHandler(object obj)
        {
        }

        #endregion
    }
}
