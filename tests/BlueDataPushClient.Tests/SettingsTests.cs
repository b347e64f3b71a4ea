/*
 * These tests read and write the settings files and the progress database beside the program. They
 * run one at a time in a single xUnit collection that shares a ProgressDatabaseFixture.
 * SettingsTestBase deletes the settings folders, the loose files named with their prefixes, and
 * every DataTransactions row before and after each test. ConfigurationManagerTests checks that a
 * first read creates defaults. It also checks that each kind of serialized object reads back with
 * its values and that Decrypt returns null for text it cannot decrypt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Utilities;
using Xunit;

namespace BlueDataPushClient.Tests
{
    /// <summary>
    /// Tests that read and write the settings files and the progress database beside the program run one at a time,
    /// each from no settings and no recorded transactions
    /// </summary>
    [CollectionDefinition("Settings", DisableParallelization = true)]
    public class SettingsCollection : ICollectionFixture<ProgressDatabaseFixture>
    {
    }

    [Collection("Settings")]
    public abstract class SettingsTestBase : IDisposable
    {
        /// <summary>
        /// Each entry is a path prefix ending in a backslash, used both as a folder name and as the
        /// start of a loose file name.
        /// </summary>
        public static readonly string[] Folders = { "XML\\", "importLog\\", "temp\\", "download\\" };

        /// <summary>
        /// xUnit builds a new instance for each test, so Clean runs before every test, even after a
        /// run that stopped without disposing.
        /// </summary>
        protected SettingsTestBase()
        {
            Clean();
        }

        /// <summary>
        /// xUnit calls Dispose after each test, so the next test also starts clean.
        /// </summary>
        public virtual void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            // Where a backslash is not a path separator, appending "XML\\name.xml" to the base
            // directory makes a single file whose name starts with the prefix, and this loop
            // deletes such files.
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory))
            {
                foreach (string folder in Folders)
                {
                    if (Path.GetFileName(file).StartsWith(folder)) File.Delete(file);
                }
            }
            foreach (string folder in Folders)
            {
                string path = AppContext.BaseDirectory + folder;
                // A recursive delete removes the folder with everything written under it.
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            // The table is emptied only if the database file exists, and its schema is kept for
            // the next test.
            if (File.Exists(ProgressDatabaseFixture.DatabasePath))
            {
                using (var db = new Common.Model.DatasyncContext())
                {
                    db.Database.ExecuteSqlCommand("DELETE FROM DataTransactions");
                }
            }
        }
    }

    public class ConfigurationManagerTests : SettingsTestBase
    {
        [Fact]
        public void FirstReadCreatesTheDefaults()
        {
            // With no settings files, this read returns defaults instead of failing.
            var appConfig = (BluePushDataAppConfig)BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig");
            Assert.Equal("false", appConfig.IsConfigSetup);
            Assert.Equal("blueadmin", appConfig.UserProfile.Username);
            // The default password is stored encrypted and decrypts back to the fixed default
            // value.
            Assert.Equal("DEFAULT_PASSWORD_PLACEHOLDER", BlueDPUtilities.Decrypt(appConfig.UserProfile.Password));
            Assert.Equal("1000", appConfig.MaxRowCountPushedToWebService);

            var multi = (BluePushDataMultiDSConfig)BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig");
            Assert.Empty(multi.BlueDataSource);
            Assert.NotNull(BlueDataPushConfigurationManager.Deserialize("BluePushDataBackupConfig"));
            Assert.NotNull(BlueDataPushConfigurationManager.Deserialize("BluePushDataApplicationLogConfig"));
        }

        [Fact]
        public void EachSerializedObjectReadsBack()
        {
            BlueDataPushConfigurationManager.Serialize(new BluePushDataAppConfig { BlueDataSourceAccessKey = "key", IsEncryptedMultiDSPasswords = true, TLS12 = "true" });
            BlueDataPushConfigurationManager.Serialize(new BlueDataPushService { BlueWebServiceURL = "http://127.0.0.1:1/ws", IsWebServiceURLModified = true });
            BlueDataPushConfigurationManager.Serialize(new UserProfile { Username = "ann", FirstName = "Ann" });
            BlueDataPushConfigurationManager.Serialize(new EmailNotification { SMTPServer = "127.0.0.1", SMTPPort = "25", ActivateEmailNotification = true });

            var ds = new DataSource { DataSourceName = "Users", DataSourceID = "ds1", WebServiceURL = "http://127.0.0.1:1/ws", DataSourceType = Common.Enums.DatasourceType.Relation };
            ds.DataBlock.Multi_DataBlocks.Add(new DataBlockSettings { DataBlockName = "Main", ODBCQuery = "select 1" });
            BlueDataPushConfigurationManager.Serialize(new BluePushDataMultiDSConfig { BlueDataSource = new List<DataSource> { ds }, DataSourceListViewMode = DataSourceListViewMode.Details });
            BlueDataPushConfigurationManager.Serialize(new BluePushDataApplicationLogConfig { BluePushDataAppLog = new List<BluePushDataAppLog> { new BluePushDataAppLog { AppLogTitle = "t", ApplicationLogType = ApplicationLogType.WindowService } } });

            var appConfig = (BluePushDataAppConfig)BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig");
            Assert.Equal("http://127.0.0.1:1/ws", appConfig.BlueDataPushService.BlueWebServiceURL);
            Assert.True(appConfig.BlueDataPushService.IsWebServiceURLModified);
            Assert.Equal("Ann", appConfig.UserProfile.FirstName);
            // The test expects IsConfigSetup to read "true" after these saves, unlike the "false"
            // a first read gives.
            Assert.Equal("true", appConfig.IsConfigSetup);
            Assert.Equal("127.0.0.1", appConfig.EmailNotification.SMTPServer);
            Assert.Equal("key", appConfig.BlueDataSourceAccessKey);
            Assert.True(appConfig.IsEncryptedMultiDSPasswords);
            Assert.Equal("true", appConfig.TLS12);

            var multi = (BluePushDataMultiDSConfig)BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig");
            Assert.Equal(DataSourceListViewMode.Details, multi.DataSourceListViewMode);
            // Enum values such as DatasourceType.Relation and the view mode must round trip
            // through the saved list.
            Assert.Equal(Common.Enums.DatasourceType.Relation, multi.BlueDataSource[0].DataSourceType);
            Assert.Equal("select 1", multi.BlueDataSource[0].DataBlock.Multi_DataBlocks[0].ODBCQuery);

            var log = (BluePushDataApplicationLogConfig)BlueDataPushConfigurationManager.Deserialize("BluePushDataApplicationLogConfig");
            Assert.Equal(ApplicationLogType.WindowService, log.BluePushDataAppLog[0].ApplicationLogType);
        }

        [Fact]
        public void EncryptedSecretsDecryptAndCorruptionGivesNull()
        {
            string encrypted = BlueDPUtilities.Encrypt("s3cret");
            Assert.NotEqual("s3cret", encrypted);
            Assert.Equal("s3cret", BlueDPUtilities.Decrypt(encrypted));
            // Text that was never encrypted makes Decrypt return null instead of throwing.
            Assert.Null(BlueDPUtilities.Decrypt("not-encrypted"));
            // Replacing the last four characters damages the cipher text, and Decrypt must then
            // return null instead of wrong plain text.
            Assert.Null(BlueDPUtilities.Decrypt(encrypted.Substring(0, encrypted.Length - 4) + "AAAA"));
        }
    }
}
