/*
 * Exercises the local progress store through DataTransactionLogic and DatasyncContext. Records are
 * keyed by a data source id and a transaction id. They are added or updated in place, read back as
 * the current record of a data source, and deleted by data source id. ProgressDatabaseFixture
 * clears SQLite connection pools before it deletes the database file.
 */
using System;
using System.IO;
using System.Linq;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Common.Model;
using Microsoft.Data.Sqlite;
using Xunit;

namespace BlueDataPushClient.Tests
{
    /// <summary>
    /// No progress database before the tests and none after them. EF creates a database once a process,
    /// so the tests share one and each uses its own data source ids.
    /// </summary>
    public sealed class ProgressDatabaseFixture : IDisposable
    {
        public static readonly string DatabasePath = AppDomain.CurrentDomain.BaseDirectory + "DataSyncDB.sdf";

        public ProgressDatabaseFixture()
        {
            // Deleting here removes a database left by an earlier run, so a run starts without
            // one; File.Delete does not throw when the file is absent.
            Dispose();
        }

        public void Dispose()
        {
            // A pooled connection can keep the file open and make the delete fail, so the pools
            // are cleared first.
            SqliteConnection.ClearAllPools();
            File.Delete(DatabasePath);
        }
    }

    /// <summary>
    /// The local progress database (DataSyncDB.sdf beside the program) as the extractors use it
    /// </summary>
    public class DataTransactionTests : SettingsTestBase
    {

        [Fact]
        public void InitializeDatabaseCreatesTheFile()
        {
            DatasyncContextLogic.InitializeDatabase();
            Assert.True(File.Exists(ProgressDatabaseFixture.DatabasePath));
            using (var db = new DatasyncContext())
            {
                Assert.True(db.Database.Exists());
                }
        }

        [Fact]
        public void TransactionsAreAddedUpdatedAndDeleted()
        {
            // Removes any ds1 record left from an earlier run, so the next call adds a record
            // instead of updating one.
            DataTransactionLogic.DeleteDataTransaction("ds1");
            DataTransactionLogic.AddOrUpdateDataTransaction(1, "ds1", 10, "started");
            DataTransaction added = DataTransactionLogic.GetCurrentDataTransaction("ds1");
            Assert.Equal(10, added.ProgressStatus);
            Assert.Null(added.EndTime);

            // The same transaction id updates the record in place: the description changes while
            // EndTime stays unset.
            DataTransactionLogic.AddOrUpdateDataTransaction(1, "ds1", 50, "half");
            Assert.Equal("half", DataTransactionLogic.GetCurrentDataTransaction("ds1").ProgressDescription);
            Assert.Null(DataTransactionLogic.GetCurrentDataTransaction("ds1").EndTime);

            // The trailing true marks the run finished, so progress 100 reads back as Success and
            // EndTime gets a value.
            DataTransactionLogic.AddOrUpdateDataTransaction(1, "ds1", 100, "done", true);
            DataTransaction done = DataTransactionLogic.GetCurrentDataTransaction("ds1");
            Assert.Equal(TransactionProgressStatus.Success, done.GetProgressStatus);
            Assert.NotNull(done.EndTime);

            // a second context, as another process would open, reads what the first wrote
            using (var other = new DatasyncContext())
            {
                Assert.Equal("done", other.Transactions.Single(x => x.TransactionId == 1).ProgressDescription);
            }

            DataTransactionLogic.DeleteDataTransaction("ds1");
            Assert.Null(DataTransactionLogic.GetCurrentDataTransaction("ds1"));
        }

        [Fact]
        public void CanceledTransactionIsNotOverwrittenAndNewestIsCurrent()
        {
            DataTransactionLogic.AddOrUpdateDataTransaction(11, "ds2", 100, "first", true);
            // Keeps the two transactions from sharing a timestamp; the test expects the later one,
            // id 12, to be current.
            System.Threading.Thread.Sleep(20);
            // A status code goes into the progress argument here, and after it the update with 60
            // must leave status and description as set by the cancel.
            DataTransactionLogic.AddOrUpdateDataTransaction(12, "ds2", (int)TransactionProgressStatus.Canceled, "Canceled by user.");
            DataTransactionLogic.AddOrUpdateDataTransaction(12, "ds2", 60, "still pushing");

            DataTransaction current = DataTransactionLogic.GetCurrentDataTransaction("ds2");
            Assert.Equal(12, current.TransactionId);
            Assert.Equal(TransactionProgressStatus.Canceled, current.GetProgressStatus);
            Assert.Equal("Canceled by user.", current.ProgressDescription);
            Assert.Null(DataTransactionLogic.GetCurrentDataTransaction("unknown"));
        }
    }
}
