/*
 * Folder paths and a connection string for the DataSyncDB.sdf file, all rooted at one fixed debug
 * bin folder.
 */
namespace BlueDataPushClient.Common.Model
{
    public static class ApplicationDebug
    {
        private readonly static string baseFolderPath = @"C:\DataSyncTool\BlueDataPushClient\bin\Debug\";
        /// <summary>
        /// Each path ends in a backslash, so a file name can be appended directly.
        /// </summary>
        public static readonly string configFolderPath = $@"{baseFolderPath}XML\";
        public static readonly string importHistoryFolderPath = $@"{baseFolderPath}importLog\";
        public static readonly string tempFolderPath = $@"{baseFolderPath}temp\";
        public static readonly string downloadFolderPath = $@"{baseFolderPath}download\";
        public static readonly string backupFolderPath = $@"{baseFolderPath}backup\";
        /// <summary>
        /// Export and download share one folder.
        /// </summary>
        public static readonly string exportFolderPath = $@"{baseFolderPath}download\";
        /// <summary>
        /// DatasyncContext builds its own connection string from the application base directory and
        /// does not read this one.
        /// </summary>
        public static readonly string DatasyncDbConnectionString = $@"Data Source={baseFolderPath}DataSyncDB.sdf;Persist Security Info=False;";
    }
}
