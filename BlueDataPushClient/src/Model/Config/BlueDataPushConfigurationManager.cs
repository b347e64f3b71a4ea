/*
 * Stores the application's settings as XML files in an XML folder under the application base
 * directory, and the import history in an importLog folder beside it. Serialize picks the target
 * file from the runtime type of its argument; for the main application file it first calls
 * Deserialize, merges part of the argument into the stored object and writes the whole object
 * back. Deserialize maps a name to a file and first calls CreateBluePushDataConfigFiles, which
 * creates missing folders and writes a default object when the file is absent, so a first read
 * yields defaults. The multi-data-source file is read as XML, or as DES-encrypted binary data when
 * that fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using BlueDataPushClient.Core;
using BlueDataPushClient.Utilities;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// Holds no state besides the static fields below; every method rebuilds its paths from
    /// BaseApplicationPath on each call.
    /// </summary>
    public static class BlueDataPushConfigurationManager
    {

        /// <summary>
        /// The provider, key and IV are used only by the binary fallback in Deserialize, which
        /// builds a decryptor from them; no method in this class writes encrypted data.
        /// </summary>
        static DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        static byte[] key = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
        static byte[] iv = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
        /// <summary>
        /// Read once when the type initializes; each path is built by appending a folder name with
        /// a trailing separator and then a file name, such as the XML folder plus
        /// BluePushDataAppConfig.xml.
        /// </summary>
        static string BaseApplicationPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Serialize objects to xml config files
        /// </summary>
        public static void Serialize(object obj)
        {
            // Objects of a type not tested below are ignored without error. For the four types
            // routed to the application file, the stored file is read first, so the parts the
            // argument does not carry survive the rewrite.
            XmlSerializer xmlSerial = null;

            string xmlFilePath = string.Empty;

            xmlFilePath += BaseApplicationPath + "XML\\";

            // EmailNotification reaches this branch through the BlueNotification test; a
            // BlueNotification of any other type also enters it, matches no inner branch and
            // writes the stored object back unchanged.
            if (obj is BluePushDataAppConfig || obj is BlueNotification || obj is BlueDataPushService || obj is UserProfile)
            {
                xmlFilePath += "BluePushDataAppConfig.xml";
                // Must run before the write: Deserialize creates the file with defaults when it is
                // missing, and the returned object supplies every field the argument does not
                // replace.
                BluePushDataAppConfig appConfig = Deserialize("BluePushDataAppConfig") as BluePushDataAppConfig;

                xmlSerial = new XmlSerializer(typeof(BluePushDataAppConfig));

                // Only the fields listed below are copied; UserProfile, BlueDataPushService,
                // EmailNotification and MaxRowCountPushedToWebService keep their stored values
                // even if the argument carries others.
                if (obj is BluePushDataAppConfig)
                {
                    BluePushDataAppConfig customObj = obj as BluePushDataAppConfig;
                    appConfig.BlueDataSourceAccessKey = customObj.BlueDataSourceAccessKey;
                    appConfig.IsConfigSetup = customObj.IsConfigSetup;
                    appConfig.IsEncryptedMultiDSPasswords = customObj.IsEncryptedMultiDSPasswords;
                    appConfig.TLS = customObj.TLS;
                    appConfig.TLS11 = customObj.TLS11;
                    appConfig.TLS12 = customObj.TLS12;
                    appConfig.SSL3 = customObj.SSL3;
                    appConfig.IgnoreInvalidDataBlocks = customObj.IgnoreInvalidDataBlocks;
                    appConfig.CurrentCulture = customObj.CurrentCulture;
                }
                else if (obj is BlueDataPushService)
                {
                    BlueDataPushService customObj = obj as BlueDataPushService;
                    appConfig.BlueDataPushService = customObj;
                }
                else if (obj is UserProfile)
                {
                    UserProfile customObj = obj as UserProfile;
                    appConfig.UserProfile = customObj;
                    // Saving a user profile also marks the configuration as set up, stored as the
                    // string "true" rather than a bool.
                    appConfig.IsConfigSetup = "true";
                }
                else if (obj is EmailNotification)
                {
                    EmailNotification customObj = obj as EmailNotification;
                    appConfig.EmailNotification = customObj;
                }

                // StreamWriter on a path overwrites the existing file, so the merged object fully
                // replaces the previous contents.
                using (TextWriter tw = new StreamWriter(xmlFilePath))
                {
                    xmlSerial.Serialize(tw, appConfig);
                }
            }
            else if (obj is BluePushDataMultiDSConfig)
            {
                // The remaining files are written straight from the argument without reading the
                // stored file first. This one is always written as plain XML, even when the
                // existing file held the encrypted binary form that Deserialize falls back to.
                xmlFilePath += "BluePushDataMultiDSConfig.xml";

                xmlSerial = new XmlSerializer(typeof(BluePushDataMultiDSConfig));

                using (TextWriter tw = new StreamWriter(xmlFilePath))
                {
                    xmlSerial.Serialize(tw, obj as BluePushDataMultiDSConfig);
                }
            }
            else if (obj is BluePushDataBackupConfig)
            {
                xmlFilePath += "BluePushDataBackupConfig.xml";

                xmlSerial = new XmlSerializer(typeof(BluePushDataBackupConfig));

                using (TextWriter tw = new StreamWriter(xmlFilePath))
                {
                    xmlSerial.Serialize(tw, obj as BluePushDataBackupConfig);
                }
            }
            else if (obj is BluePushDataApplicationLogConfig)
            {
                xmlFilePath += "BluePushDataApplicationLogConfig.xml";

                xmlSerial = new XmlSerializer(typeof(BluePushDataApplicationLogConfig));

                using (TextWriter tw = new StreamWriter(xmlFilePath))
                {
                    xmlSerial.Serialize(tw, obj as BluePushDataApplicationLogConfig);
                }
            }
        }

        /// <summary>
        /// Writes the given object as the whole application file without reading the stored one.
        /// CreateBluePushDataConfigFiles relies on this for the default file, because Serialize
        /// would first call Deserialize on the file that has just been created empty and has no XML
        /// to read.
        /// </summary>
        public static void SerializeBluePushDataAppConfig(BluePushDataAppConfig obj)
        {
            XmlSerializer xmlSerial = null;

            string xmlFilePath = string.Empty;

            xmlFilePath += BaseApplicationPath + "XML\\";

            xmlFilePath += "BluePushDataAppConfig.xml";
            BluePushDataAppConfig appConfig = obj;

            xmlSerial = new XmlSerializer(typeof(BluePushDataAppConfig));

            using (TextWriter tw = new StreamWriter(xmlFilePath))
            {
                xmlSerial.Serialize(tw, appConfig);
            }
        }

        /// <summary>
        /// Writes to the exact path given and overwrites it; unlike the other writers it does not
        /// add the XML folder, so the caller passes a full path.
        /// </summary>
        public static void SerializeBlueDataPushImportHistoryLog(BlueDataPushImportHistoryLog blueDataPushImportHistoryLog, string configFilePath)
        {
            XmlSerializer xmlSerial = null;
            xmlSerial = new XmlSerializer(typeof(BlueDataPushImportHistoryLog));
            using (TextWriter tw = new StreamWriter(configFilePath))
            {
                xmlSerial.Serialize(tw, blueDataPushImportHistoryLog);
            }
        }

        /// <summary>
        /// Deserialize config xml files to Objects
        /// </summary>
        public static object Deserialize(string configFile)
        {
            // Returns null when configFile neither ends in ".xml" nor matches one of the four case
            // labels. The ".xml" test is case-sensitive, so a name ending in ".XML" falls through
            // to the switch, matches no label and yields null.
            string xmlFilePath = string.Empty;
            string importLogFilePath = string.Empty;

            xmlFilePath += BaseApplicationPath + "XML\\";
            importLogFilePath += BaseApplicationPath + "importLog\\";

            XmlSerializer xmlSerial = null;

            object appConfig = null;

            if (configFile.EndsWith(".xml"))
            {
                // A name such as history.xml is read from the importLog folder; if that file is
                // missing, it is created first and holds an empty history list.
                CreateBluePushDataConfigFiles(importLogFilePath + configFile, configFile);
                xmlSerial = new XmlSerializer(typeof(BlueDataPushImportHistoryLog));

                using (FileStream fs = new FileStream(importLogFilePath + configFile, FileMode.Open, FileAccess.Read))
                {
                    appConfig = xmlSerial.Deserialize(fs);
                }
            }
            else
            {
                CryptoStream cryptoStream = null;
                // Built before the switch but used only in the multi-data-source fallback; its
                // binder rejects any type the stream names that ConfigSerializationBinder does not
                // allow.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binFormatter.Binder = new ConfigSerializationBinder();

                switch (configFile)
                {
                    case "BluePushDataAppConfig":
                        xmlFilePath += "BluePushDataAppConfig.xml";
                        CreateBluePushDataConfigFiles(xmlFilePath, configFile);

                        xmlSerial = new XmlSerializer(typeof(BluePushDataAppConfig));

                        using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                        {
                            appConfig = xmlSerial.Deserialize(fs);
                        }
                        break;

                    case "BluePushDataMultiDSConfig":
                        xmlFilePath += "BluePushDataMultiDSConfig.xml";
                        CreateBluePushDataConfigFiles(xmlFilePath, configFile);

                        try
                        {
                            xmlSerial = new XmlSerializer(typeof(BluePushDataMultiDSConfig));

                            // FileShare.ReadWrite lets this read open the file while another
                            // handle has it open for writing; the fallback read below uses the
                            // default sharing instead.
                            using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                appConfig = xmlSerial.Deserialize(fs);
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure of the XML read, malformed content included, leads here:
                            // the same file is reopened and read as DES-encrypted binary data. If
                            // this read also fails, its exception reaches the caller.
                            using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                            {
                                using (cryptoStream = new CryptoStream(fs, des.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                                {
                                    appConfig = binFormatter.Deserialize(cryptoStream);
                                    cryptoStream.Close();
                                }
                            }
                        }
                        break;

                    case "BluePushDataBackupConfig":
                        xmlFilePath += "BluePushDataBackupConfig.xml";
                        CreateBluePushDataConfigFiles(xmlFilePath, configFile);

                        xmlSerial = new XmlSerializer(typeof(BluePushDataBackupConfig));

                        using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                        {
                            appConfig = xmlSerial.Deserialize(fs);
                        }
                        break;

                    case "BluePushDataApplicationLogConfig":
                        xmlFilePath += "BluePushDataApplicationLogConfig.xml";
                        CreateBluePushDataConfigFiles(xmlFilePath, configFile);

                        xmlSerial = new XmlSerializer(typeof(BluePushDataApplicationLogConfig));

                        using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                        {
                            appConfig = xmlSerial.Deserialize(fs);
                        }
                        break;
                }
            }

            return appConfig;
        }

        /// <summary>
        /// Check if the PushData App XML folder has right/permission to write in
        /// </summary>
        public static bool CanWriteToConfigFolder()
        {
            // Any exception, such as access being denied when creating the folder or opening the
            // file, makes the method return false instead of throwing.
            try
            {
                string xmlDirectoryPath = BaseApplicationPath + "XML\\";
                string xmlFilePath = xmlDirectoryPath + "BluePushDataAppConfig.xml";

                if (!Directory.Exists(xmlDirectoryPath))
                {
                    Directory.CreateDirectory(xmlDirectoryPath);
                }

                if (!File.Exists(xmlFilePath))
                {
                    // Opening creates the file when it is absent; it is deleted right after, so no
                    // empty file remains that CreateBluePushDataConfigFiles would then leave in
                    // place instead of writing defaults.
                    using (File.OpenWrite(xmlFilePath))
                    {
                    }
                    File.Delete(xmlFilePath);
                }
                else
                {
                    // File.OpenWrite opens an existing file without truncating it, so the check
                    // leaves the stored settings intact.
                    using (File.OpenWrite(xmlFilePath))
                    {
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Create BluePushData configuration xml files 
        /// </summary>
        private static bool CreateBluePushDataConfigFiles(string configFilePath, string configFile)
        {
            // Set to true as soon as the file is found missing, before anything is written, so it
            // stays true even if a later step throws and the exception is only logged.
            bool IsConfigFileCreated = false;
            try
            {
                string xmlFilePath = string.Empty;
                string importLogFilePath = string.Empty;

                xmlFilePath += BaseApplicationPath + "XML\\";
                importLogFilePath += BaseApplicationPath + "importLog\\";

                // Both folders are created on every call, whichever file is being requested.
                if (!Directory.Exists(xmlFilePath))
                {
                    Directory.CreateDirectory(xmlFilePath);
                }

                if (!Directory.Exists(importLogFilePath))
                {
                    Directory.CreateDirectory(importLogFilePath);
                }
                if (!File.Exists(configFilePath))
                {
                    IsConfigFileCreated = true;
                    // Creates an empty file and closes it at once; the writers below open the path
                    // again with their own StreamWriter.
                    using (File.Create(configFilePath)) { }

                    if (configFile.EndsWith(".xml"))
                    {
                        // A new history file starts with an empty ImportHistory list.
                        SerializeBlueDataPushImportHistoryLog(new BlueDataPushImportHistoryLog() { ImportHistory = new List<BlueImportHistory>() }, configFilePath);
                    }
                    else
                    {
                        switch (configFile)
                        {
                            case "BluePushDataAppConfig":
                                // IsConfigSetup starts as "false" and turns "true" only when
                                // Serialize later receives a UserProfile; the default password is
                                // stored through BlueDPUtilities.Encrypt.
                                BluePushDataAppConfig defaultAppConfigObj = new BluePushDataAppConfig()
                                {
                                    BlueDataPushService = new BlueDataPushService(),
                                    IsConfigSetup = "false",
                                    UserProfile = new UserProfile()
                                    {
                                        Username = "blueadmin",
                                        Password = BlueDPUtilities.Encrypt("DEFAULT_PASSWORD_PLACEHOLDER"),
                                        ActivateAuthentication = "true"
                                    },
                                    EmailNotification = new EmailNotification(),
                                    BlueDataSourceAccessKey = string.Empty,
                                    MaxRowCountPushedToWebService = "1000",
                                    TLS = "false",
                                    SSL3 = "true",
                                    TLS11 = "false",
                                    TLS12 = "true",
                                    CurrentCulture = CultureInfo.CurrentCulture.ToString(),
                                    IgnoreInvalidDataBlocks = "false"
                                };
                                // Uses the direct writer because Serialize would first try to read
                                // this still-empty file.
                                SerializeBluePushDataAppConfig(defaultAppConfigObj);
                                break;
                            case "BluePushDataMultiDSConfig":
                                BluePushDataMultiDSConfig defaultMultiDSConfigObj = new BluePushDataMultiDSConfig() { BlueDataSource = new List<DataSource>() };
                                // Serialize's branch for this type writes without reading the file
                                // first, so calling it on the empty file works; the same holds for
                                // the two cases below.
                                Serialize(defaultMultiDSConfigObj);
                                break;
                            case "BluePushDataBackupConfig":
                                Serialize(new BluePushDataBackupConfig());
                                break;
                            case "BluePushDataApplicationLogConfig":
                                Serialize(new BluePushDataApplicationLogConfig());
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the caller goes on to open the file and
                // may fail there instead.
                ApplicationManager.LogApplicationEvent(ex);
            }
            return IsConfigFileCreated;
        }
    }
}
