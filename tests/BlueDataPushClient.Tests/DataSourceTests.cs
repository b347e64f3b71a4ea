/*
 * Checks DataSource's block handling without any server: UpdateDataBlocks merging block lists from
 * Blue into the saved settings across repeated calls, and DeepClone copying a source apart from
 * the original.
 */
using System.Collections.Generic;
using BlueDataPushClient.BlueWebService;
using BlueDataPushClient.Model;
using Xunit;

namespace BlueDataPushClient.Tests
{
    public class DataSourceTests
    {
        /// <summary>
        /// Every block built here asks to consolidate duplicates, which the merged source is
        /// expected to carry over to ConsolidateOnImport.
        /// </summary>
        private static DataBlockInfo Block(string name, bool required, params string[] fields)
        {
            return new DataBlockInfo { DataBlockName = name, DataBlockType = "Primary", IsRequired = required, Fields = fields, ConsolidateDuplicateOnImport = true };
        }

        [Fact]
        public void UpdateDataBlocksAddsSynchronizesAndMarksRemovedBlocks()
        {
            var ds = new DataSource { DataSourceName = "Users", DataSourceID = "ds1" };
            ds.UpdateDataBlocks(new List<DataBlockInfo> { Block("Main", false, "userid", "name"), Block("Old", true, "x") }, null);
            // A source field is mapped by hand on Main's first column, to check that the mapping
            // survives the next update.
            ds.MultiDataBlockSchema[0].Schema[0].SourceField = "ID";

            var relation = new DataBlockRelation { ParentDataBlockName = "Main", ChildDataBlockName = "Roles" };
            // In the second update Main becomes required and its second field changes, Old is
            // absent and Roles is new. Old is kept in place and flagged, not deleted, so the order
            // stays Main, Old, Roles.
            ds.UpdateDataBlocks(new List<DataBlockInfo> { Block("Main", true, "userid", "email"), Block("Roles", false, "role") }, new List<DataBlockRelation> { relation });

            Assert.True(ds.ConsolidateOnImport);
            Assert.Equal(new[] { "Main", "Old", "Roles" }, ds.DataBlock.Multi_DataBlocks.ConvertAll(x => x.DataBlockName));
            DataBlockSettings main = ds.GetDataBlocSettingsByName("Main");
            Assert.True(main.IsRequired);
            Assert.Equal("false", main.IsRemovedFromBlue);

            DataBlockSettings old = ds.GetDataBlocSettingsByName("Old");
            Assert.Equal("true", old.IsRemovedFromBlue);
            Assert.Equal(ValidationStatus.Remotely_Removed, old.ValidationStatus);
            Assert.Contains("Old: The data block has been removed from Blue.", ds.GetValidationMessages());

            MultiDataBlockSchema schema = ds.GetSchemaByBlockName("Main");
            // Target fields follow the new field list. The "ID" mapping for userid, a field
            // present in both lists, is kept.
            Assert.Equal(new[] { "userid", "email" }, schema.Schema.ConvertAll(x => x.TargetField));
            Assert.Equal("ID", schema.Schema[0].SourceField);
            // Assert.Same requires that the relation object passed in is stored itself, not a
            // copy.
            Assert.Same(relation, Assert.Single(ds.RelatonList));

            // a block removed from Blue that comes back is deactivated until it is validated again
            ds.UpdateDataBlocks(new List<DataBlockInfo> { Block("Old", true, "x") }, null);
            Assert.False(old.IsActive);
            Assert.Equal("false", old.IsRemovedFromBlue);
            Assert.False(ds.IsValidDataBlockSettings);
        }

        [Fact]
        public void DeepCloneCopiesEverythingApart()
        {
            var ds = new DataSource { DataSourceName = "Users", DataSourceID = "ds1", DataSourceType = Common.Enums.DatasourceType.User };
            ds.UpdateDataBlocks(new List<DataBlockInfo> { Block("Main", true, "userid") }, new List<DataBlockRelation> { new DataBlockRelation { ParentDataBlockName = "Main" } });
            ds.ScheduledDataSourceSettings = new ScheduledDataSourceSettings { ScheduledRecurrence = "Daily" };

            DataSource clone = ds.DeepClone();
            // Renaming the clone's block leaves the original's "Main", so the block list is not
            // shared. The other asserts check that the name, type, schedule, relations and schema
            // were carried over.
            clone.DataBlock.Multi_DataBlocks[0].DataBlockName = "Changed";

            Assert.Equal("Users", clone.DataSourceName);
            Assert.Equal(Common.Enums.DatasourceType.User, clone.DataSourceType);
            Assert.Equal("Daily", clone.ScheduledDataSourceSettings.ScheduledRecurrence);
            Assert.Equal("Main", clone.RelatonList[0].ParentDataBlockName);
            Assert.Equal("userid", clone.MultiDataBlockSchema[0].Schema[0].TargetField);
            Assert.Equal("Main", ds.DataBlock.Multi_DataBlocks[0].DataBlockName);
        }
    }
}
