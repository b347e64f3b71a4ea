/*
 * Holds one sync run as stored by DatasyncContext. Its status is kept as a raw int and read back
 * as TransactionProgressStatus through an unmapped property.
 */
using BlueDataPushClient.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BlueDataPushClient.Common.Model
{
    public class DataTransaction
    {
        /// <summary>
        /// The database does not generate this value, so callers must assign a unique one before
        /// saving.
        /// </summary>
        public long TransactionId { get; set; }
        public string DatasourceId { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public int ProgressStatus { get; set; }
        public string ProgressDescription { get; set; }

        [NotMapped]
        public TransactionProgressStatus GetProgressStatus
        {
            get
            {
                // Parsing the number's text maps 101 to SuccessWithWarnings; a number with no
                // member, such as 0, comes back as that value cast to the enum.
                return (TransactionProgressStatus)Enum.Parse(typeof(TransactionProgressStatus), ProgressStatus.ToString(), true);
            }
        }
    }
}
