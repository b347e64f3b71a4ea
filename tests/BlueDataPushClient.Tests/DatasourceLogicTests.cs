/*
 * Checks, with no database or service, how DatasourceFactory picks a logic class by data source
 * type. It also checks how the logic classes turn a progress number or a final
 * TransactionProgressStatus into text.
 */
using System;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using Xunit;

namespace BlueDataPushClient.Tests
{
    public class DatasourceLogicTests
    {
        [Fact]
        public void FactoryGivesRelationLogicOnlyForRelationTypes()
        {
            // IsType asks for the exact type, so User must get BaseDatasourceLogic itself and not
            // a subclass of it.
            Assert.IsType<RelationDatasourceLogic>(DatasourceFactory.GetDatasourceInstance(DatasourceType.Relation));
            Assert.IsType<RelationDatasourceLogic>(DatasourceFactory.GetDatasourceInstance(DatasourceType.AdvancedRelation));
            Assert.IsType<BaseDatasourceLogic>(DatasourceFactory.GetDatasourceInstance(DatasourceType.User));
        }

        [Fact]
        public void StatusDescriptionsFollowEachBranch()
        {
            var plain = DatasourceFactory.GetDatasourceInstance(DatasourceType.Object);
            // The plain logic caps the percentage at 100, so 101 is shown as 100.
            Assert.Equal("Current progress: 100% completed", plain.GetImportExportStatusDescription(101));
            Assert.Equal("Current progress: 42% completed", plain.GetImportExportStatusDescription(42));

            var relation = DatasourceFactory.GetDatasourceInstance(DatasourceType.Relation);
            string nl = Environment.NewLine;
            // Relation logic adds an indented second line below 100 percent: 70 to 75 inclusive is
            // duplicate checking, 76 to 99 finalizing, under 70 processing; the first line keeps a
            // space before the newline, and 100 or more gives the plain single line.
            Assert.Equal("Current progress: 100% completed", relation.GetImportExportStatusDescription(100));
            Assert.Equal("Current progress: 100% completed", relation.GetImportExportStatusDescription(101));
            Assert.Equal($"Current progress: 70% completed {nl}    (Checking duplicates...)", relation.GetImportExportStatusDescription(70));
            Assert.Equal($"Current progress: 75% completed {nl}    (Checking duplicates...)", relation.GetImportExportStatusDescription(75));
            Assert.Equal($"Current progress: 76% completed {nl}    (Finalizing synchronization...)", relation.GetImportExportStatusDescription(76));
            Assert.Equal($"Current progress: 69% completed {nl}    (Processing synchronization...)", relation.GetImportExportStatusDescription(69));
        }

        [Fact]
        public void SyncResultMessageForEachStatus()
        {
            var logic = new BaseDatasourceLogic();
            // Each result is (title, message, flag). The flag is true for Canceled and both
            // Success kinds and false for the two failures.
            Assert.Equal(Tuple.Create("Canceled!", "Canceled datasource sync.", true), logic.GetDatasourceSyncResultMessage(TransactionProgressStatus.Canceled));
            Assert.Equal(Tuple.Create("Success!", "Datasource synchronized successfully.", true), logic.GetDatasourceSyncResultMessage(TransactionProgressStatus.Success));
            Assert.Equal(Tuple.Create("Success!", "Datasource synchronized with warnings. Please check the logs in Sync History.", true), logic.GetDatasourceSyncResultMessage(TransactionProgressStatus.SuccessWithWarnings));
            Assert.Equal(Tuple.Create("Failed!", "The datasource schema has been changed.  Field mapping must be updated.", false), logic.GetDatasourceSyncResultMessage(TransactionProgressStatus.FailedSchemaChanged));
            Assert.Equal(Tuple.Create("Failed!", "Datasource sync failed. Please check the error logs.", false), logic.GetDatasourceSyncResultMessage(TransactionProgressStatus.Failed));
            // A status that is not final, such as InProgress, gives two empty strings and false.
            Assert.Equal(Tuple.Create(string.Empty, string.Empty, false), logic.GetDatasourceSyncResultMessage(TransactionProgressStatus.InProgress));
        }
    }
}
