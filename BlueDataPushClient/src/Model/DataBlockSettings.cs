/*
 * Holds one data block's settings as public properties for XML serialization. These cover the Blue
 * block's name, type and required flag, its validation state, and the connection details for CSV,
 * Excel, ODBC, SQL Server and Oracle sources. The DataBlockInfo constructor starts a block as
 * active, not removed and not validated, then calls SynchronizeFrom. SynchronizeFrom copies Blue's
 * type and required flag and can be called again later to refresh them. GetValidationMessage turns
 * the state into the text shown in the data block list.
 */
using System;
using BlueDataPushClient.BlueWebService;

namespace BlueDataPushClient.Model
{
    /// <summary>
    /// Validation state of a data block's settings
    /// </summary>
    public enum ValidationStatus
    {
        /// <summary>
        /// Not_Validated is the first value, so it is also the status of a settings object built by
        /// the default constructor.
        /// </summary>
        Not_Validated,
        Validated,
        Remotely_Removed
    }

    /// <summary>
    /// Settings of one data block: the Blue block it feeds and the source it is read from
    /// </summary>
    [Serializable]
    public class DataBlockSettings
    {
        public string DataBlockName { get; set; }
        public string DataBlockType { get; set; }
        public bool IsRequired { get; set; }
        public bool IsUpdateDataSource { get; set; }
        public bool IsValidDataBlock { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Kept as text; the DataBlockInfo constructor sets it to the string "false".
        /// </summary>
        public string IsRemovedFromBlue { get; set; }
        public ValidationStatus ValidationStatus { get; set; }
        public DataSourceConnectionType ConnectionType { get; set; }

        public string CsvFilePath { get; set; }
        public string CsvNetCredUsername { get; set; }
        public string CsvNetCredPassword { get; set; }
        public string CsvNetCredDomain { get; set; }

        public string ExcelFilePath { get; set; }
        public string ExcelNetCredUsername { get; set; }
        public string ExcelNetCredPassword { get; set; }
        public string ExcelNetCredDomain { get; set; }

        public string ODBCDSN { get; set; }
        public string ODBCQuery { get; set; }
        public string ODBCUsername { get; set; }
        public string ODBCPassword { get; set; }

        public string SQLServerInstance { get; set; }
        public string SQLDatabase { get; set; }
        public string SQLTableView { get; set; }
        public string SQLUsername { get; set; }
        public string SQLPassword { get; set; }

        public string OracleServerInstance { get; set; }
        public string OraclePort { get; set; }
        public string OracleDatabase { get; set; }
        public string OracleTableView { get; set; }
        public string OracleUsername { get; set; }
        public string OraclePassword { get; set; }

        /// <summary>
        /// Default constructor (XML serialization)
        /// </summary>
        public DataBlockSettings()
        {
        }

        /// <summary>
        /// New settings for a data block Blue reports
        /// </summary>
        public DataBlockSettings(DataBlockInfo dataBlockInfo)
        {
            this.DataBlockName = dataBlockInfo.DataBlockName;
            this.IsActive = true;
            this.IsRemovedFromBlue = "false";
            this.ValidationStatus = ValidationStatus.Not_Validated;
            // Called last, so the type and required flag are taken from Blue in the same way as on
            // a later refresh.
            SynchronizeFrom(dataBlockInfo);
        }

        /// <summary>
        /// Takes over what Blue says of the data block
        /// </summary>
        public void SynchronizeFrom(DataBlockInfo dataBlockInfo)
        {
            this.DataBlockType = dataBlockInfo.DataBlockType;
            this.IsRequired = dataBlockInfo.IsRequired;
        }

        /// <summary>
        /// GetValidationMessage, for the data block list
        /// </summary>
        public string ValidationMessage
        {
            // Computed on every read, so it follows later changes to ValidationStatus or
            // IsValidDataBlock.
            get { return GetValidationMessage(); }
        }

        public string GetValidationMessage()
        {
            // Removal is checked first, so a removed block shows the removal message even when its
            // mappings are valid.
            if (this.ValidationStatus == ValidationStatus.Remotely_Removed)
            {
                return "The data block has been removed from Blue.";
            }

            if (!this.IsValidDataBlock)
            {
                return "The data block field mappings are not validated.";
            }

            // An empty string means there is nothing to report for the block.
            return string.Empty;
        }
    }
}
