/*
 * Unit-tests extractor steps that need no server. These are building the SELECT for each
 * connection type from a data source's schema, mapping DataTable columns onto Blue fields as row
 * objects and as a serialized stream, and renaming CSV headers. In Mapped, AvailableFields and
 * OriginalFields pair each usable name with the column's original name, which the queries then
 * use.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using BlueDataPushClient.Extractors;
using BlueDataPushClient.Model;
using Xunit;

namespace BlueDataPushClient.Tests
{
    public class ExtractorTests
    {
        /// <summary>
        /// Gives the test BaseExtractor.GetQuery, which only the extractors may call
        /// </summary>
        private class QueryExtractor : CsvFileExtractor
        {
            public string Query(DataSource dataSource, string tableName) => GetQuery(dataSource, tableName);
        }

        private static DataSource Mapped(DataSourceConnectionType connectionType)
        {
            // The third schema entry has an empty source field and is left out of every select
            // list; the first two resolve to "user id" and "Full]Name".
            var ds = new DataSource
            {
                Schema = new List<Schema> { new Schema { SourceField = "user_id", TargetField = "userid" }, new Schema { SourceField = "Full_Name" }, new Schema { SourceField = "" } },
                AvailableFields = new List<string> { "user_id", "Full_Name" },
                OriginalFields = new List<string> { "user id", "Full]Name" }
            };
            ds.DataBlock.ConnectionType = connectionType;
            ds.DataBlock.DataBlockSettings = new DataBlockSettings { OracleTableView = "hr.people", SQLTableView = "dbo.[my table]", ODBCQuery = "select * from people" };
            return ds;
        }

        [Fact]
        public void QueryForEachConnectionType()
        {
            var extractor = new QueryExtractor();
            // Oracle uses original names unquoted and upper-cases the table. SQL Server brackets
            // each name, doubles a closing bracket and splits dbo.[my table] into two bracketed
            // parts. Excel brackets the given sheet name, ODBC returns its query unchanged, and a
            // bare data source gives an empty string.
            Assert.Equal("SELECT user id,Full]Name FROM HR.PEOPLE", extractor.Query(Mapped(DataSourceConnectionType.Oracle), ""));
            Assert.Equal("SELECT [user id],[Full]]Name] FROM [dbo].[my table]", extractor.Query(Mapped(DataSourceConnectionType.SQLServer), ""));
            Assert.Equal("SELECT [user id],[Full]]Name] FROM [Sheet1$]", extractor.Query(Mapped(DataSourceConnectionType.ExcelFile), "Sheet1$"));
            Assert.Equal("select * from people", extractor.Query(Mapped(DataSourceConnectionType.ODBC), ""));
            Assert.Equal(string.Empty, extractor.Query(new DataSource(), ""));

            // a mapped field that is not among the available fields is queried as it is named
            DataSource unlisted = Mapped(DataSourceConnectionType.Oracle);
            unlisted.Schema.Add(new Schema { SourceField = "extra" });
            Assert.Equal("SELECT user id,Full]Name,extra FROM HR.PEOPLE", extractor.Query(unlisted, ""));
        }

        [Fact]
        public void MapDataKeepsMappedColumnsInSchemaOrder()
        {
            // a source column with no Blue field is not pushed
            var schema = new MultiDataBlockSchema { Schema = new List<Schema> { new Schema { SourceField = "b", TargetField = "B" }, new Schema { SourceField = "", TargetField = "unmapped" },
                                                                                 new Schema { SourceField = "c", TargetField = "" }, new Schema { SourceField = "a", TargetField = "A" } } };
            // Only entries with both a source and a target field are kept, in schema order: B from
            // column b comes before A from column a, and column c is dropped.
            var table = new DataTable();
            table.Columns.Add("a");
            table.Columns.Add("b");
            table.Columns.Add("c");
            table.Rows.Add("a1", "b1", "c1");
            table.Rows.Add("a2", "b2", "c2");

            var extractor = new CsvFileExtractor();
            var rows = extractor.MapDataFromClientToBlue(schema, table, out string[] blueColumns);

            // Row 1 holds the second table row's values in Blue column order, b2 then a2.
            Assert.Equal(new[] { "B", "A" }, blueColumns);
            Assert.Equal(2, rows.Length);
            Assert.Equal("b2", rows[1].IDataRowValue[0].IDataObjValue);
            Assert.Equal("a2", rows[1].IDataRowValue[1].IDataObjValue);

            // the stream form: one serialized list of values a row
            using (MemoryStream stream = extractor.MapNetTCPDataFromClientToBlue(schema, table, out string[] streamColumns))
            {
                Assert.Equal(blueColumns, streamColumns);
                // The first Deserialize reads the first row's list, b1 and a1, so the second call
                // returns the second row.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Deserialize(stream);
                Assert.Equal(new object[] { "b2", "a2" }, ((System.Collections.ArrayList)formatter.Deserialize(stream)).ToArray());
            }
        }

        [Fact]
        public void CsvColumnNamesAreRenamedForBlue()
        {
            string path = Path.GetTempFileName();
            // The header has a quoted name with a space, the plain name userid, a hyphenated name
            // and a quoted name that holds a comma.
            File.WriteAllText(path, "\"First Name\",userid,e-mail,\"Quoted, Header\"\nAnn,1,a@x\n");
            try
            {
                var block = new DataSourceBlock { DataBlockSettings = new DataBlockSettings { CsvFilePath = path } };
                Dictionary<string, string> columns = new CsvFileExtractor().retrieveColumnNames(block);

                // Spaces and hyphens become underscores and the comma stays, while userid, left
                // unchanged by replacement, gets _1. Each key maps to the header text as written,
                // quotes included.
                Assert.Equal(new[] { "First_Name", "userid_1", "e_mail", "Quoted,_Header" }, columns.Keys);
                Assert.Equal("\"First Name\"", columns["First_Name"]);
                Assert.Equal("\"Quoted, Header\"", columns["Quoted,_Header"]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
