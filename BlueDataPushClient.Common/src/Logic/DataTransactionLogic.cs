using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Model;
using System;
using System.Linq;

namespace BlueDataPushClient.Common.Logic
{
    public class DataTransactionLogic
    {
        public static DataTransaction GetCurrentDataTransaction(string datasourceId)
        {
            using (var db = new DatasyncContext())
            {
                // Returns the datasource's transaction with the latest StartTime, or null when it
                // has none.
                DataTransaction data = db.Transactions
                    .OrderByDescending(x => x.StartTime)
                    .Where(x => string.Equals(x.DatasourceId, datasourceId))
                    .FirstOrDefault();

                return data;
            }
        }

        public static void AddOrUpdateDataTransaction(
            long transactionId,
            string datasourceId,
            int progressStatus,
            string progressDescription,
            bool markEndTime = false
            )
        {
            using (var db = new DatasyncContext())
            {
                // Matched by transactionId alone; datasourceId is only written when a new row is
                // created.
                DataTransaction data = db.Transactions.Where(x => x.TransactionId == transactionId).FirstOrDefault();

                if (data != null)
                {
                    // if transaction is canceled do not allow overriding
                    if (data.GetProgressStatus == TransactionProgressStatus.Canceled)
                    {
                        // Returns before SaveChanges, so a canceled row keeps its status,
                        // description and EndTime.
                        return;
                    }

                    data.ProgressStatus = progressStatus;
                    data.ProgressDescription = progressDescription;
                    // Without markEndTime, an existing EndTime is left as it was.
                    if (markEndTime)
                    {
                        data.EndTime = DateTime.UtcNow;
                    }
                }
                else
                {
                    // StartTime is set only here, in UTC, and GetCurrentDataTransaction orders by
                    // it.
                    var newData = new DataTransaction
                    {
                        TransactionId = transactionId,
                        DatasourceId = datasourceId,
                        StartTime = DateTime.Now.ToUniversalTime(),
                        ProgressStatus = progressStatus,
                        ProgressDescription= progressDescription,
                    };

                    if (markEndTime)
                    {
                        newData.EndTime = DateTime.UtcNow;
                    }

                    db.Transactions.Add(newData);
                }

                db.SaveChanges();
            }
        }

        public static void DeleteDataTransaction(string datasourceId)
        {
            using (var db = new DatasyncContext())
            {              
                // Removes every transaction of the datasource; with none, SaveChanges is skipped.
                var data = db.Transactions.Where(x => x.DatasourceId == datasourceId).ToList();

                if (data.Count > 0)
                {
                    db.Transactions.RemoveRange(data);
                    db.SaveChanges();
                }
            }
        }
    }
}
