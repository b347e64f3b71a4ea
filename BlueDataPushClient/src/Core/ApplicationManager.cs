/*
 * Static services shared by the configuration client, all built on XML configuration files that
 * are read and written through BlueDataPushConfigurationManager. Logging appends entries to the
 * log configuration, and notifications go into a lock-guarded collection. The data source list is
 * read, changed and saved in full on each operation; data block passwords are decrypted on read
 * and encrypted on save when the application config sets IsEncryptedMultiDSPasswords. The Blue
 * Data Sync Windows service is checked and sent custom commands through ServiceController. Blue
 * web service calls go through one helper that closes or aborts each WCF client.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Xml;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.Utilities;

namespace BlueDataPushClient.Core
{
    /// <summary>
    /// Application services: logging, notifications, settings, the local data source list and the Blue web service connection
    /// </summary>
    public static class ApplicationManager
    {
        #region Fields and properties

        /// <summary>
        /// This name is passed to ServiceController both for the status check and for the custom
        /// commands.
        /// </summary>
        public const string BlueDataSyncServiceName = "BlueDataSyncService";
        /// <summary>
        /// TestWebServiceURL returns this on success, so callers can compare against it to tell
        /// success from the failure text.
        /// </summary>
        public const string ConnectionSuccessfulMessage = "The connection is successful.";

        /// <summary>
        /// The temp and importLog paths below are built by plain concatenation onto this directory.
        /// </summary>
        private static readonly string BaseApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly object logLock = new object();
        /// <summary>
        /// This is a per-thread re-entry marker for AddApplicationLog. The C# lock is reentrant on
        /// the same thread, so only this flag stops a failure inside logging from logging itself
        /// again.
        /// </summary>
        [ThreadStatic] private static bool isLogging;

        /// <summary>
        /// The data source being edited
        /// </summary>
        public static string DataSourceName { get; set; }
        public static string DataSourceID { get; set; }
        public static string DataSourceBlueWSURL { get; set; }

        /// <summary>
        /// Notifications the main window shows; lock GrowlNotificationsLock to change them
        /// </summary>
        public static ObservableCollection<GrowlNotification> GrowlNotifications { get; } = new ObservableCollection<GrowlNotification>();
        public static readonly object GrowlNotificationsLock = new object();

        #endregion

        #region Logging and notifications

        public static void LogApplicationEvent(Exception ex)
        {
            AddApplicationLog(ApplicationLogType.Application, ex.Message, ex.ToString());
        }

        public static void LogWindowServiceEvent(string title, string detail)
        {
            AddApplicationLog(ApplicationLogType.WindowService, title, detail);
        }

        public static void LogWindowServiceEvent(Exception ex)
        {
            LogWindowServiceEvent(ex.Message, ex.ToString());
        }

        /// <summary>
        /// Appends an entry to the application log config file (BluePushDataApplicationLogConfig.xml)
        /// </summary>
        private static void AddApplicationLog(ApplicationLogType logType, string title, string detail)
        {
            // One writer at a time, because each entry is a full read, modify and rewrite of the
            // same log file.
            lock (logLock)
            {
                // This is reached only when the same thread is already inside this method, for
                // example when deserializing or serializing the log calls back into logging.
                if (isLogging)
                {
                    // the log itself failed: do not log that failure into the log again
                    Trace.WriteLine(title + Environment.NewLine + detail);
                    return;
                }

                // The flag is set before any file work, so a nested call on this thread takes the
                // Trace path above; finally clears it even when writing fails.
                isLogging = true;
                try
                {
                    BluePushDataApplicationLogConfig logConfig = BlueDataPushConfigurationManager.Deserialize("BluePushDataApplicationLogConfig") as BluePushDataApplicationLogConfig;
                    if (logConfig.BluePushDataAppLog == null)
                    {
                        logConfig.BluePushDataAppLog = new List<BluePushDataAppLog>();
                    }

                    logConfig.BluePushDataAppLog.Add(new BluePushDataAppLog
                    {
                        AppLogID = Guid.NewGuid().ToString(),
                        ApplicationLogType = logType,
                        CreationDateTime = DateTime.Now,
                        AppLogTitle = title,
                        AppLogDetail = detail
                    });
                    // The whole log, old entries included, is written back on every call.
                    BlueDataPushConfigurationManager.Serialize(logConfig);
                }
                catch (Exception ex)
                {
                    // A failure to log never reaches the caller; the entry and the error go to
                    // Trace only.
                    Trace.WriteLine(title + Environment.NewLine + detail + Environment.NewLine + ex);
                }
                finally
                {
                    isLogging = false;
                }
            }
        }

        public static void AddGrowlNotification(string title, string message, GrowlNotificationType notificationType)
        {
            lock (GrowlNotificationsLock)
            {
                // the newest first, so it stays in sight
                GrowlNotifications.Insert(0, new GrowlNotification { Title = title, Message = message, Type = notificationType });
            }
        }

        #endregion

        #region Files

        public static string CopyCSVFileToTempFolder(DataBlockSettings settings)
        {
            // Both helpers pick the CSV or Excel path and network credential fields from the block
            // settings and share CopyFileToTempFolder.
            return CopyFileToTempFolder(settings.CsvFilePath, settings.CsvNetCredUsername, settings.CsvNetCredPassword, settings.CsvNetCredDomain);
        }

        public static string CopyExcelFileToTempFolder(DataBlockSettings settings)
        {
            return CopyFileToTempFolder(settings.ExcelFilePath, settings.ExcelNetCredUsername, settings.ExcelNetCredPassword, settings.ExcelNetCredDomain);
        }

        /// <summary>
        /// Copies a source file (with its network credentials) to the temp folder; the copy's path, or empty on failure
        /// </summary>
        private static string CopyFileToTempFolder(string filePath, string user, string password, string domain)
        {
            try
            {
                string tempFolder = BaseApplicationPath + "temp\\";
                // CreateDirectory does nothing when the folder already exists, so this step can
                // run on every call.
                Directory.CreateDirectory(tempFolder);
                // Example: with source "in.csv", the copy goes to the base directory plus "temp\",
                // then 32 hex digits from the "N"-format GUID, then ".csv"; the extension of the
                // source is kept.
                string copyPath = tempFolder + Guid.NewGuid().ToString("N") + Path.GetExtension(filePath);
                // The copy runs inside the SoddingNetworkAuth scope built from the given user,
                // password and domain, which is disposed once the copy ends or throws.
                using (new SoddingNetworkAuth(user, password, domain))
                {
                    File.Copy(filePath, copyPath, true);
                }
                return copyPath;
            }
            catch (Exception ex)
            {
                LogWindowServiceEvent(ex);
                // Any failure, whether a missing file or a refused credential, is logged as a
                // window service event and reported only as an empty string, so callers must check
                // for it.
                return string.Empty;
            }
        }

        #endregion

        #region Settings

        public static BluePushDataAppConfig GetBluePushDataAppConfig()
        {
            return BlueDataPushConfigurationManager.Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;
        }

        /// <summary>
        /// The data source list as stored: data block passwords stay encrypted when IsEncryptedMultiDSPasswords is set
        /// </summary>
        public static BluePushDataMultiDSConfig GetBluePushDataMultiDSConfig_NoPasswordDecryption()
        {
            return BlueDataPushConfigurationManager.Deserialize("BluePushDataMultiDSConfig") as BluePushDataMultiDSConfig;
        }

        /// <summary>
        /// The data source list with the data block passwords in clear
        /// </summary>
        public static BluePushDataMultiDSConfig GetBluePushDataMultiDSConfig()
        {
            BluePushDataMultiDSConfig config = GetBluePushDataMultiDSConfig_NoPasswordDecryption();
            BluePushDataAppConfig appConfig = GetBluePushDataAppConfig();
            // Decryption happens only when both configs load and the flag is set; otherwise the
            // list comes back as stored.
            if (config != null && appConfig != null && appConfig.IsEncryptedMultiDSPasswords)
            {
                // A value that Decrypt returns null for is kept as stored.
                ConvertDataBlockPasswords(config, x => BlueDPUtilities.Decrypt(x) ?? x);
            }
            return config;
        }

        /// <summary>
        /// Saves the data source list; with IsEncryptedMultiDSPasswords set, every data block password not yet encrypted is encrypted
        /// (callers hand in the list as read with or without decryption)
        /// </summary>
        public static void SetBluePushDataMultiDSConfig(BluePushDataMultiDSConfig config)
        {
            // The flag is read from the app config at save time, whatever way the list was read.
            BluePushDataAppConfig appConfig = GetBluePushDataAppConfig();
            if (appConfig != null && appConfig.IsEncryptedMultiDSPasswords)
            {
                // A value that Decrypt returns null for is taken as clear text and encrypted; a
                // value Decrypt returns text for is written unchanged.
                ConvertDataBlockPasswords(config, x => BlueDPUtilities.Decrypt(x) == null ? BlueDPUtilities.Encrypt(x) : x);
            }
            BlueDataPushConfigurationManager.Serialize(config);
        }

        /// <summary>
        /// Brings the stored configuration up to date: data block passwords stored in clear are encrypted.
        /// Returns the log of what changed, empty when there was nothing to do.
        /// </summary>
        public static string UpdateApplicationConfiguration()
        {
            StringBuilder updateLog = new StringBuilder();
            BluePushDataAppConfig appConfig = GetBluePushDataAppConfig();
            // Once the flag has been saved as true, later calls return an empty log.
            if (!appConfig.IsEncryptedMultiDSPasswords)
            {
                BluePushDataMultiDSConfig config = GetBluePushDataMultiDSConfig_NoPasswordDecryption();
                // Encrypt is applied without a check here, because a false flag means every stored
                // password is taken as clear text.
                foreach (string dataBlock in ConvertDataBlockPasswords(config, BlueDPUtilities.Encrypt))
                {
                    updateLog.AppendLine("Encrypted the passwords of " + dataBlock + ".");
                }
                // The list is written before the flag, so the flag is set only after the encrypted
                // list has been saved.
                BlueDataPushConfigurationManager.Serialize(config);

                appConfig.IsEncryptedMultiDSPasswords = true;
                BlueDataPushConfigurationManager.Serialize(appConfig);
                updateLog.AppendLine("Data block passwords are now stored encrypted.");
            }
            return updateLog.ToString();
        }

        /// <summary>
        /// Applies convert to every data block password that is set; returns the data blocks changed
        /// </summary>
        private static List<string> ConvertDataBlockPasswords(BluePushDataMultiDSConfig config, Func<string, string> convert)
        {
            List<string> converted = new List<string>();
            // A null data source list or a null data block list counts as empty, so nothing is
            // converted.
            foreach (DataSource dataSource in config.BlueDataSource ?? new List<DataSource>())
            {
                foreach (DataBlockSettings settings in dataSource.DataBlock?.Multi_DataBlocks ?? new List<DataBlockSettings>())
                {
                    bool changed = false;
                    settings.CsvNetCredPassword = ConvertPassword(settings.CsvNetCredPassword, convert, ref changed);
                    settings.ExcelNetCredPassword = ConvertPassword(settings.ExcelNetCredPassword, convert, ref changed);
                    settings.ODBCPassword = ConvertPassword(settings.ODBCPassword, convert, ref changed);
                    settings.SQLPassword = ConvertPassword(settings.SQLPassword, convert, ref changed);
                    settings.OraclePassword = ConvertPassword(settings.OraclePassword, convert, ref changed);
                    // changed means at least one of the five passwords was non-empty, not that
                    // convert altered it. For example, a block with only SQLPassword "x" set is
                    // listed once.
                    if (changed)
                    {
                        converted.Add("data block '" + settings.DataBlockName + "' of datasource '" + dataSource.DataSourceName + "'");
                    }
                }
            }
            return converted;
        }

        private static string ConvertPassword(string password, Func<string, string> convert, ref bool changed)
        {
            // Null and empty passwords are returned untouched and do not count as a change.
            if (string.IsNullOrEmpty(password))
            {
                return password;
            }
            // changed is only ever set to true, so across the five calls for one block it records
            // whether any password was present.
            changed = true;
            return convert(password);
        }

        #endregion

        #region Local data source list

        private static bool IsSameDataSource(DataSource dataSource, string name, string id, string wsUrl)
        {
            // All three values must match, each ignoring case; two nulls compare equal.
            return string.Equals(dataSource.DataSourceName, name, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(dataSource.DataSourceID, id, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(dataSource.WebServiceURL, wsUrl, StringComparison.OrdinalIgnoreCase);
        }

        public static DataSource GetDataSourceByNameIDWSURL(string name, string id, string wsUrl)
        {
            // This reads the decrypted list, so a returned data source has its passwords in clear;
            // it gives null when the config or list is missing or nothing matches.
            return GetBluePushDataMultiDSConfig()?.BlueDataSource?.FirstOrDefault(x => IsSameDataSource(x, name, id, wsUrl));
        }

        public static DataSource GetDataSourceByID(string id)
        {
            return GetBluePushDataMultiDSConfig()?.BlueDataSource?.FirstOrDefault(x => string.Equals(x.DataSourceID, id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds the data source to the local list unless it is there already
        /// </summary>
        public static bool AddDataSourceToConfig(DataSource dataSource)
        {
            BluePushDataMultiDSConfig config = GetBluePushDataMultiDSConfig();
            // Duplicates are judged by name, ID and URL together; a duplicate returns false and
            // nothing is saved.
            if (config.BlueDataSource.Any(x => IsSameDataSource(x, dataSource.DataSourceName, dataSource.DataSourceID, dataSource.WebServiceURL)))
            {
                return false;
            }
            config.BlueDataSource.Add(dataSource);
            SetBluePushDataMultiDSConfig(config);
            return true;
        }

        public static bool RemoveDataSource(string name, string id, string wsUrl)
        {
            BluePushDataMultiDSConfig config = GetBluePushDataMultiDSConfig();
            // RemoveAll drops every matching entry; when none matched, the file is left untouched
            // and false is returned.
            if (config == null || config.BlueDataSource.RemoveAll(x => IsSameDataSource(x, name, id, wsUrl)) == 0)
            {
                return false;
            }
            SetBluePushDataMultiDSConfig(config);
            return true;
        }

        /// <summary>
        /// Deletes the import history log of a data source (importLog\name_id.xml)
        /// </summary>
        public static void ClearBlueDataPushImportHistoryLog(string name, string id)
        {
            // Example: name "Sales" and id "7" give the base directory plus
            // "importLog\Sales_7.xml"; a missing file is not an error.
            string logFilePath = BaseApplicationPath + "importLog\\" + name + "_" + id + ".xml";
            if (File.Exists(logFilePath))
            {
                File.Delete(logFilePath);
            }
        }

        /// <summary>
        /// Marks the data source for the Blue Data Sync service to import
        /// </summary>
        public static void SaveManualImportDataSource(DataSource dataSource)
        {
            BluePushDataMultiDSConfig config = GetBluePushDataMultiDSConfig();
            // The flag is set on the caller's object as well, so that object stays marked after
            // the call.
            dataSource.IsAskedToManualImport = true;
            // The flagged data source is handed to UpdateDataSource on a freshly read list, then
            // the whole list is saved.
            config.UpdateDataSource(dataSource);
            SetBluePushDataMultiDSConfig(config);
        }

        /// <summary>
        /// The name of the data source whose import has been asked for or has started, else empty
        /// </summary>
        public static string GetPushDataProcessStartedDSName()
        {
            // The list is read without decryption because only the flags and name are needed; the
            // first data source that is asked to import or already syncing wins.
            DataSource started = GetBluePushDataMultiDSConfig_NoPasswordDecryption()?.BlueDataSource?.FirstOrDefault(x => x.IsAskedToManualImport || x.IsSynStarted);
            return started == null ? string.Empty : started.DataSourceName;
        }

        #endregion

        #region Blue Data Sync Windows service

        public static bool ValidateBlueDataPushScheduler()
        {
            try
            {
                using (ServiceController service = new ServiceController(BlueDataSyncServiceName))
                {
                    // Only Running counts; a stopped, pending or paused service gives false, as
                    // does any exception, such as a service that is not installed.
                    return service.Status == ServiceControllerStatus.Running;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool CallBluePushDataWindowsService(CommandsWS command)
        {
            try
            {
                using (ServiceController service = new ServiceController(BlueDataSyncServiceName))
                {
                    // The enum's integer value is sent to the service as a custom command code;
                    // any failure is logged and returned as false.
                    service.ExecuteCommand((int)command);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogApplicationEvent(ex);
                return false;
            }
        }

        #endregion

        #region Blue web service

        /// <summary>
        /// A client for the Blue web service at url (https where the URL says so)
        /// </summary>
        public static BlueWebServiceClient CreateBlueWebServiceClient(string url)
        {
            bool https = url != null && url.StartsWith("https:", StringComparison.OrdinalIgnoreCase);
            // Message, buffer and reader quota limits are set to their maximums, so large replies
            // are not rejected for size.
            BasicHttpBinding binding = new BasicHttpBinding(https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
            return new BlueWebServiceClient(binding, new EndpointAddress(url));
        }

        /// <summary>
        /// Calls the Blue web service at url; the client is closed after the call, aborted when it fails
        /// </summary>
        public static T CallBlueWebService<T>(string url, Func<BlueWebServiceClient, T> call)
        {
            BlueWebServiceClient client = CreateBlueWebServiceClient(url);
            try
            {
                T result = call(client);
                // Close sits inside the try, so a failure while closing also leads to Abort and is
                // rethrown.
                client.Close();
                return result;
            }
            catch (Exception)
            {
                // Abort tears the channel down without the graceful close that a faulted channel
                // may reject; throw; keeps the original stack trace.
                client.Abort();
                throw;
            }
        }

        public static string GetBlueWebServiceURL()
        {
            return GetBluePushDataAppConfig()?.BlueDataPushService?.BlueWebServiceURL;
        }

        /// <summary>
        /// The configured API key, decrypted
        /// </summary>
        public static string GetBlueWebServiceAPIKey()
        {
            string apiKey = GetBluePushDataAppConfig()?.BlueDataPushService?.BlueWebServiceAPIKey;
            // Null or empty keys are returned as they are, without calling Decrypt.
            return string.IsNullOrEmpty(apiKey) ? apiKey : BlueDPUtilities.Decrypt(apiKey);
        }

        public static string TestWebServiceURL(string url, string user, string domain, string apiKey)
        {
            try
            {
                CallBlueWebService(url, client =>
                {
                    if (!string.IsNullOrEmpty(user))
                    {
                        // the binding sends the Windows credential when the server asks for it
                        BasicHttpBinding binding = (BasicHttpBinding)client.Endpoint.Binding;
                        // Over http, the mode becomes TransportCredentialOnly so Windows
                        // credentials can be sent without TLS; an https binding keeps Transport.
                        binding.Security.Mode = binding.Security.Mode == BasicHttpSecurityMode.None ? BasicHttpSecurityMode.TransportCredentialOnly : binding.Security.Mode;
                        binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                        // The password always comes decrypted from the stored configuration, not
                        // from the caller; only the user and domain are parameters.
                        client.ClientCredentials.Windows.ClientCredential = new NetworkCredential(user, BlueDPUtilities.Decrypt(GetBluePushDataAppConfig()?.BlueDataPushService?.BlueWebServicePassword), domain);
                    }
                    // The call's result is discarded; success means only that no exception was
                    // thrown.
                    return client.TestWebService(ref apiKey);
                });
                return ConnectionSuccessfulMessage;
            }
            catch (Exception ex)
            {
                LogApplicationEvent(ex);
                return "The connection failed: " + ex.Message;
            }
        }

        /// <summary>
        /// Tests the connection with what the parameter gives, the configured settings for the rest
        /// </summary>
        public static string TestWebServiceURL(ConfigWebServiceCommandParameter parameter)
        {
            BlueDataPushService service = GetBluePushDataAppConfig()?.BlueDataPushService ?? new BlueDataPushService();
            // Only null fields fall back to the configured values; an empty string is used as
            // given. For example, Username "" tests without a Windows credential even when one is
            // configured.
            return TestWebServiceURL(parameter.BlueWebServiceURL ?? service.BlueWebServiceURL,
                                     parameter.Username ?? service.BlueWebServiceUsername,
                                     parameter.Domain ?? service.BlueWebServiceDomain,
                                     parameter.APIKey ?? GetBlueWebServiceAPIKey());
        }

        /// <summary>
        /// Fills the data source's data blocks, field schemas and relations from Blue and saves it in the local list
        /// </summary>
        public static bool SynchronizeDataSourceToBlueWebService(DataSource dataSource)
        {
            try
            {
                string apiKey = GetBlueWebServiceAPIKey();
                DataBlockInfo[] dataBlocks = null;
                DataBlockRelation[] relations = null;
                CallBlueWebService(GetBlueWebServiceURL(), client =>
                {
                    client.GetDataBlockInformation(ref apiKey, dataSource.DataSourceID, out dataBlocks);
                    // Both results come back through out parameters captured by the lambda, using
                    // one client and one API key; the return value only satisfies
                    // CallBlueWebService.
                    return client.GetDataBlockRelationList(ref apiKey, dataSource.DataSourceID, out relations);
                });
                // When Blue returns no data blocks, they become an empty list, while missing
                // relations are passed on as null.
                dataSource.UpdateDataBlocks((dataBlocks ?? new DataBlockInfo[0]).ToList(), relations?.ToList());

                // The list is read after the web calls, then updated and saved like any other
                // edit, which re-encrypts passwords when the flag is set.
                BluePushDataMultiDSConfig config = GetBluePushDataMultiDSConfig();
                config.UpdateDataSource(dataSource);
                SetBluePushDataMultiDSConfig(config);
                return true;
            }
            catch (Exception ex)
            {
                LogApplicationEvent(ex);
                // Any failure, whether from the web or the files, is logged and reported only as
                // false.
                return false;
            }
        }

        #endregion
    }
}
