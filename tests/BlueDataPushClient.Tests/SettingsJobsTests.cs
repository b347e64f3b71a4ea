/*
 * These tests write settings through ApplicationManager, BlueDataPushConfigurationManager and the
 * configuration view models, then read them back from the settings files beside the program.
 * SettingsTestBase clears those files before and after each test. The API key and the data block
 * passwords are checked to stay encrypted at rest exactly once, however often they are saved. Save
 * commands on pages built earlier are checked not to overwrite what was saved since. A
 * DES-encrypted binary data source list is checked to still load. A test email must reach a local
 * SMTP server whose port and mail folder come from environment variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.ViewModel;
using Xunit;

namespace BlueDataPushClient.Tests
{
    /// <summary>
    /// Deriving from SettingsTestBase gives every test here empty settings folders and an empty
    /// DataTransactions table at start and end.
    /// </summary>
    public class SettingsJobsTests : SettingsTestBase
    {
        /// <summary>
        /// The single data block named "Main" carries the password, so the password tests can reach
        /// it as BlueDataSource[0].DataBlock.Multi_DataBlocks[0].ODBCPassword.
        /// </summary>
        private static DataSource DataSourceWithPassword(string password)
        {
            var ds = new DataSource { DataSourceName = "Users", DataSourceID = "ds1", WebServiceURL = "http://127.0.0.1:1/ws" };
            ds.DataBlock.Multi_DataBlocks.Add(new DataBlockSettings { DataBlockName = "Main", ODBCPassword = password });
            return ds;
        }

        [Fact]
        public void WebServiceSettingsKeepTheApiKeyEncrypted()
        {
            // The key is encrypted before saving, and the reads below find this service object
            // inside the application config.
            BlueDataPushConfigurationManager.Serialize(new BlueDataPushService { BlueWebServiceURL = "http://127.0.0.1:1/ws", BlueWebServiceAPIKey = BlueDPUtilities.Encrypt("api-key"), IsWebServiceURLModified = true });

            BluePushDataAppConfig appConfig = ApplicationManager.GetBluePushDataAppConfig();
            // The stored value is cipher text, while GetBlueWebServiceAPIKey decrypts it back to
            // the plain key.
            Assert.NotEqual("api-key", appConfig.BlueDataPushService.BlueWebServiceAPIKey);
            Assert.Equal("api-key", ApplicationManager.GetBlueWebServiceAPIKey());
            Assert.True(appConfig.BlueDataPushService.IsWebServiceURLModified);
        }

        [Fact]
        public void UpdateConfigurationEncryptsDataBlockPasswordsOnce()
        {
            // Setting the list stores the password as given, so the raw read on the next line
            // still sees plain "pw".
            ApplicationManager.SetBluePushDataMultiDSConfig(new BluePushDataMultiDSConfig { BlueDataSource = new List<DataSource> { DataSourceWithPassword("pw") } });
            Assert.Equal("pw", ApplicationManager.GetBluePushDataMultiDSConfig_NoPasswordDecryption().BlueDataSource[0].DataBlock.Multi_DataBlocks[0].ODBCPassword);

            // The update encrypts each data block password, sets IsEncryptedMultiDSPasswords and
            // logs each block it changed by block and data source name.
            string updateLog = ApplicationManager.UpdateApplicationConfiguration();

            Assert.Contains("data block 'Main' of datasource 'Users'", updateLog);
            Assert.True(ApplicationManager.GetBluePushDataAppConfig().IsEncryptedMultiDSPasswords);
            string stored = ApplicationManager.GetBluePushDataMultiDSConfig_NoPasswordDecryption().BlueDataSource[0].DataBlock.Multi_DataBlocks[0].ODBCPassword;
            Assert.Equal("pw", BlueDPUtilities.Decrypt(stored));
            // With the flag already set, a second update has nothing to do and returns an empty
            // log.
            Assert.Equal(string.Empty, ApplicationManager.UpdateApplicationConfiguration());

            // saving the list as read, decrypted or not, keeps each password encrypted once
            ApplicationManager.SetBluePushDataMultiDSConfig(ApplicationManager.GetBluePushDataMultiDSConfig());
            // If either save encrypted an already encrypted value again, the decrypted read below
            // would return cipher text instead of "pw".
            ApplicationManager.SetBluePushDataMultiDSConfig(ApplicationManager.GetBluePushDataMultiDSConfig_NoPasswordDecryption());
            Assert.Equal("pw", ApplicationManager.GetBluePushDataMultiDSConfig().BlueDataSource[0].DataBlock.Multi_DataBlocks[0].ODBCPassword);
        }

        [Fact]
        public void ConfigurationPagesKeepWhatOtherPagesSavedSince()
        {
            ApplicationManager.SetBluePushDataMultiDSConfig(new BluePushDataMultiDSConfig { BlueDataSource = new List<DataSource> { DataSourceWithPassword("pw") } });
            // Both pages are built before the saves that follow, so whatever they loaded at
            // construction is older than the changes made next.
            var configurationPage = new ConfigurationViewModel();
            var dataSourcesPage = new Config_DataSourceViewModel();

            // This update encrypts the passwords, and the later asserts check that no page save
            // undoes it.
            new Config_ApplicationViewModel().btnUpdateConfigurationCommand.Execute(null);
            // A second data source is added directly, bypassing both open pages.
            ApplicationManager.AddDataSourceToConfig(new DataSource { DataSourceName = "Courses", DataSourceID = "ds2", WebServiceURL = "http://127.0.0.1:1/ws" });
            configurationPage.DataSourceAccessKey = "access";
            configurationPage.btnUpdateClickCommand.Execute(null);
            // The data sources page saves last, yet ds2, the encryption flag, the access key and
            // the decryptable ds1 password must all survive.
            dataSourcesPage.btnUpdateClickCommand.Execute(null);

            BluePushDataAppConfig appConfig = ApplicationManager.GetBluePushDataAppConfig();
            Assert.True(appConfig.IsEncryptedMultiDSPasswords);
            Assert.Equal("access", appConfig.BlueDataSourceAccessKey);
            Assert.Equal(new[] { "ds1", "ds2" }, ApplicationManager.GetBluePushDataMultiDSConfig().BlueDataSource.Select(x => x.DataSourceID));
            Assert.Equal("pw", ApplicationManager.GetDataSourceByID("ds1").DataBlock.Multi_DataBlocks[0].ODBCPassword);
            Assert.Equal("Datasources are updated successfully.", ApplicationManager.GrowlNotifications[0].Message);

            // an access key edited on the data sources page is saved with it
            dataSourcesPage.DataSourceAccessKey = "edited";
            // Saving this page also stores its own access key field.
            dataSourcesPage.btnUpdateClickCommand.Execute(null);
            Assert.Equal("edited", ApplicationManager.GetBluePushDataAppConfig().BlueDataSourceAccessKey);
        }

        [Fact]
        public void ScheduleAndViewModeReadBack()
        {
            var ds = DataSourceWithPassword(null);
            // The schedule fields are strings except the end time, which is a DateTime, so this
            // checks both kinds round trip.
            ds.ScheduledDataSourceSettings = new ScheduledDataSourceSettings { ScheduleDataSourceImport = "true", ScheduledRecurrence = "Daily", ScheduledTime = "10:30", SendEmailNotification = "false", ScheduledImportEndTime = new DateTime(2027, 1, 31) };
            ds.IsScheduledImport = true;
            ds.ReplaceBlueRole = true;
            ApplicationManager.SetBluePushDataMultiDSConfig(new BluePushDataMultiDSConfig { BlueDataSource = new List<DataSource> { ds }, DataSourceListViewMode = DataSourceListViewMode.Details });

            BluePushDataMultiDSConfig config = ApplicationManager.GetBluePushDataMultiDSConfig();
            Assert.Equal(DataSourceListViewMode.Details, config.DataSourceListViewMode);
            DataSource read = config.BlueDataSource[0];
            Assert.Equal("Daily", read.ScheduledDataSourceSettings.ScheduledRecurrence);
            Assert.Equal("10:30", read.ScheduledDataSourceSettings.ScheduledTime);
            Assert.Equal(new DateTime(2027, 1, 31), read.ScheduledDataSourceSettings.ScheduledImportEndTime);
            Assert.True(read.IsScheduledImport && read.ReplaceBlueRole);
        }

        [Fact]
        public void OldEncryptedBinaryDataSourceListIsRead()
        {
            // A first read creates the default settings, so the XML folder exists before
            // File.Create writes into it.
            BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig");
            string path = AppContext.BaseDirectory + "XML\\BluePushDataMultiDSConfig.xml";
            // The same eight-byte array serves as both DES key and IV.
            byte[] key = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
            // Disposing the CryptoStream before the file writes the final padded block, so the
            // file holds a complete encrypted binary list.
            using (var file = File.Create(path))
            using (var crypto = new CryptoStream(file, DES.Create().CreateEncryptor(key, key), CryptoStreamMode.Write))
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(crypto,
                    new BluePushDataMultiDSConfig { BlueDataSource = new List<DataSource> { DataSourceWithPassword("pw") }, DataSourceListViewMode = DataSourceListViewMode.Details });
            }

            // Deserialize must recognise this older format in place of XML and return the stored
            // list and view mode.
            var config = (BluePushDataMultiDSConfig)BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig");
            Assert.Equal("Users", config.BlueDataSource.Single().DataSourceName);
            Assert.Equal(DataSourceListViewMode.Details, config.DataSourceListViewMode);
        }

        [Fact]
        public void TestEmailReachesTheSmtpServer()
        {
            string port = Environment.GetEnvironmentVariable("BDPC_SMTP_PORT");
            string maildir = Environment.GetEnvironmentVariable("BDPC_SMTP_MAILDIR");
            // A missing variable fails the test with a message, instead of skipping it.
            Assert.False(string.IsNullOrEmpty(port) || string.IsNullOrEmpty(maildir), "start the SMTP server as .ci/run does (BDPC_SMTP_PORT, BDPC_SMTP_MAILDIR)");
            // A new GUID in the subject picks out this message among any others already in the
            // mail folder.
            string subject = "Test " + Guid.NewGuid();
            var settings = new EmailNotification
            {
                SMTPServer = "127.0.0.1", SMTPPort = port, EmailFrom = "sync@blue.test", SenderName = "Blue Sync", EmailTo = "a@blue.test; b@blue.test",
                CCTo = "c@blue.test", BccTo = "hidden@blue.test", ReplyTo = "reply@blue.test"
            };

            Assert.Equal("Test email successful", BlueDPUtilities.SendEmail(subject, "Hello", settings));

            // Single requires exactly one file in the "new" folder with this subject.
            string message = Directory.GetFiles(Path.Combine(maildir, "new")).Select(File.ReadAllText).Single(x => x.Contains(subject));
            Assert.Contains("From: \"Blue Sync\" <sync@blue.test>", message);
            // The semicolon-separated EmailTo becomes one comma-separated To header.
            Assert.Contains("To: a@blue.test, b@blue.test", message);
            Assert.Contains("Cc: c@blue.test", message);
            Assert.Contains("Reply-To: reply@blue.test", message);
            Assert.Contains("hidden@blue.test", message.Substring(message.IndexOf("X-RcptTo:")));
            Assert.DoesNotContain("Bcc:", message);

            // Nothing listens on port 1 on the loopback address, so the send must report something
            // other than success.
            settings.SMTPPort = "1";
            Assert.NotEqual("Test email successful", BlueDPUtilities.SendEmail(subject, "Hello", settings));
        }
    }
}
