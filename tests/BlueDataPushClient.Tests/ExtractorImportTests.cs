/*
 * Runs each extractor end to end against the BlueStandInFixture service. A test saves data source
 * ds1 with its Main block pointed at a CSV file, an Excel workbook, a table read through the
 * Oracle or SQL Server settings, or an ODBC query. It then starts the ImportDataSource program as
 * a child process, exports ds1 from the service and looks for the pushed rows. The same extractor
 * is then called directly for names, counts and rows, and with a broken setting for its failure
 * message. Configure must save before RunImport starts, because the child reads the saved
 * settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Core;
using BlueDataPushClient.Extractors;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.ViewModel;
using Microsoft.Data.Sqlite;
using MySqlConnector;
using Xunit;

namespace BlueDataPushClient.Tests
{
    /// <summary>
    /// Each extractor pushes a data block of the stand-in's "Users" data source (ds1, block Main: userid, name)
    /// through the ImportDataSource example; Blue's export shows what it received
    /// </summary>
    public class ExtractorImportTests : SettingsTestBase, IClassFixture<BlueStandInFixture>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder,
        /// which Dispose deletes.
        /// </summary>
        private readonly string _work = Directory.CreateTempSubdirectory().FullName;

        public ExtractorImportTests(BlueStandInFixture blue)
        {
            // Points the saved service settings at the fixture's URL and stores the API key
            // encrypted, before any test calls the service or starts the import program.
            BlueDataPushConfigurationManager.Serialize(new BlueDataPushService { BlueWebServiceURL = blue.Url, BlueWebServiceAPIKey = BlueDPUtilities.Encrypt(BlueStandInFixture.ApiKey) });
        }

        public override void Dispose()
        {
            // The base class is disposed first, then the work folder is deleted recursively with
            // everything the test wrote into it.
            base.Dispose();
            Directory.Delete(_work, true);
        }

        /// <summary>
        /// Saves ds1 with its Main block read through the given settings, userid and name mapped from the given source columns
        /// </summary>
        private DataBlockSettings Configure(DataSourceConnectionType connectionType, string userIdColumn, string nameColumn, Action<DataBlockSettings> settings)
        {
            // Single fails the test if the service lists ds1 zero times or more than once.
            DataSource users = BlueDataSourceManager.getInstance().GetBlueDataSourceListFromWebService().Single(x => x.DataSourceID == "ds1");
            ApplicationManager.AddDataSourceToConfig(users);
            Assert.True(ApplicationManager.SynchronizeDataSourceToBlueWebService(users));

            // The config is read back after ds1 was added and is edited as a whole; Single
            // requires ds1 to be the only data source saved.
            BluePushDataMultiDSConfig config = ApplicationManager.GetBluePushDataMultiDSConfig();
            DataSource ds = config.BlueDataSource.Single();
            // Only Main stays active, so the import pushes just this one block.
            foreach (DataBlockSettings block in ds.DataBlock.Multi_DataBlocks)
            {
                block.IsActive = block.DataBlockName == "Main";
            }
            DataBlockSettings main = ds.GetDataBlocSettingsByName("Main");
            main.ConnectionType = connectionType;
            settings(main);
            // Schema entries 0 and 1 are the block's userid and name fields; they must name source
            // columns as the extractor reports them, such as User_ID for the header "User ID".
            ds.GetSchemaByBlockName("Main").Schema[0].SourceField = userIdColumn;
            ds.GetSchemaByBlockName("Main").Schema[1].SourceField = nameColumn;
            // Nothing above is stored until this call. The returned block is the in-memory copy,
            // so later edits to it reach only direct extractor calls, not the next import.
            ApplicationManager.SetBluePushDataMultiDSConfig(config);
            return main;
        }

        /// <summary>
        /// Runs the built ImportDataSource example as a program beside the tests, so it reads their settings; its exit code and output
        /// </summary>
        private static (int ExitCode, string Output) RunImport()
        {
            // Starts the program through dotnet from the test output folder with ds1 as its
            // argument, redirecting both streams so its log can be checked.
            var start = new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(AppContext.BaseDirectory, "ImportDataSource.dll"), "ds1" }, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process import = Process.Start(start))
            {
                // Standard output is read to its end before standard error, and both are joined
                // into one string that the assertions search.
                string output = import.StandardOutput.ReadToEnd() + import.StandardError.ReadToEnd();
                import.WaitForExit();
                return (import.ExitCode, output);
            }
        }

        private static string ImportAndExport()
        {
            var (exitCode, output) = RunImport();
            // The program's output is the assertion message, so a failing import shows its own
            // log.
            Assert.True(exitCode == 0, output);
            Assert.Contains("Progress: 100 Success! Datasource synchronized successfully.", output);
            return Export();
        }

        private static string Export()
        {
            Assert.True(BlueDataSourceManager.getInstance().ExportDataSourceFromWebService("ds1"));
            // Takes the newest file under the output folder whose path contains download/ds1_;
            // backslashes become slashes so the match works with either separator.
            string file = Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories).Where(x => x.Replace('\\', '/').Contains("download/ds1_")).OrderBy(File.GetLastWriteTimeUtc).Last();
            return File.ReadAllText(file);
        }

        [Fact]
        public void CsvFile()
        {
            string csv = Path.Combine(_work, "users.csv");
            // an ANSI (Windows-1252) file, as Windows programs write them, with a column that has no name
            File.WriteAllBytes(csv, CodePagesEncodingProvider.Instance.GetEncoding(1252).GetBytes("\"User ID\",,Name,Role\n1,x,\"Lee, Ann\",admin\n2,y,Zoë\n"));
            // The headers "User ID", an empty one, Name and Role are read as User_ID, Name_1 and
            // Role_1, as asserted below, so those names are mapped.
            DataBlockSettings main = Configure(DataSourceConnectionType.CsvFile, "User_ID", "Name_1", x => x.CsvFilePath = csv);
            ApplicationManager.SaveManualImportDataSource(ApplicationManager.GetDataSourceByID("ds1"));

            // Expects both rows in quoted CSV with the platform's line ending: "Lee, Ann" keeps
            // its comma and Zoë comes through the code page 1252 read.
            Assert.Contains("\"userid\",\"name\"\r\n\"1\",\"Lee, Ann\"\r\n\"2\",\"Zoë\"".Replace("\r\n", Environment.NewLine), ImportAndExport());
            // Once the child process has ended, no data source is recorded as having a push under
            // way.
            Assert.Equal(string.Empty, ApplicationManager.GetPushDataProcessStartedDSName());
            // the import has ended: the client's cancel path (transaction id -1) finds nothing to cancel
            Assert.Equal(100, BlueDataSourceManager.getInstance().GetProgressStatusFromBlueWebService("ds1", out long running));
            Assert.Equal(-1, running);

            // The extractor reads a temporary copy of the CSV file, which RemoveTempFile deletes
            // after the direct calls.
            var extractor = new CsvFileExtractor { _tmpCopyFilePath = ApplicationManager.CopyCSVFileToTempFolder(main) };
            var block = new DataSourceBlock { DataBlockSettings = main, ConnectionType = DataSourceConnectionType.CsvFile };
            // The column with an empty header gets no entry among the names.
            Assert.Equal(new[] { "User_ID", "Name_1", "Role_1" }, extractor.retrieveColumnNames(block).Keys);
            Assert.Equal(2, extractor.GetDataCount(block));
            // Row 1 is "2,y,Zoë", which has only three fields; the missing Role value at index 3,
            // past the unnamed column at index 1, comes back as an empty string.
            Assert.Equal("", extractor.retrieveData(block)[1][3]);
            Assert.Equal("Lee, Ann", extractor.retrieveDataToDataSet(block).Tables[0].Rows[0]["Name_1"]);
            Assert.Equal("Zoë", extractor.RetrieveData(new DataSource { DataBlock = block }).Last()["Name_1"]);
            extractor.RemoveTempFile();

            // Only the in-memory block points at the missing file. With a null schema and client,
            // the push must fail at the copy step with this exact message.
            main.CsvFilePath = Path.Combine(_work, "missing.csv");
            PushDataResponse missing = extractor.SendDataToBlueWebService(main, null, null, 10, "ds1", "key", 1, false, false, true, true, 0, 100);
            Assert.False(missing.Result);
            Assert.Equal("CSV File Extractor: failed to copy file", missing.LogMessage);
        }

        [Fact]
        public void ExcelFile()
        {
            string workbook = Path.Combine(_work, "users.xlsx");
            // The workbook comes from the test output's data folder and is copied so the test
            // works on its own file.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "users.xlsx"), workbook);
            DataBlockSettings main = Configure(DataSourceConnectionType.ExcelFile, "User_ID", "Full_Name", x => x.ExcelFilePath = workbook);

            var exported = ImportAndExport();
            Assert.Contains("\"20\",\"Excel One\"", exported);
            Assert.Contains("\"21\",\"Excel Two\"", exported);

            var extractor = new ExcelFileExtractor();
            var block = new DataSourceBlock { DataBlockSettings = main, ConnectionType = DataSourceConnectionType.ExcelFile };
            Assert.Equal(new[] { "User_ID", "Full_Name" }, extractor.retrieveColumnNames(block).Keys);
            Assert.Equal(2, extractor.GetDataCount(block));

            main.ExcelFilePath = Path.Combine(_work, "missing.xlsx");
            // A missing workbook gives a count of 0 instead of an error, while the push fails at
            // the copy step.
            Assert.Equal(0, extractor.GetDataCount(block));
            PushDataResponse missing = extractor.SendDataToBlueWebService(main, null, null, 10, "ds1", "key", 1, false, false, true, true, 0, 100);
            Assert.False(missing.Result);
            Assert.Equal("Excel File Extractor: failed to copy file", missing.LogMessage);
        }

        /// <summary>
        /// Runs SQL on the MariaDB server .ci/run starts (BDPC_MARIADB_PORT), which the Oracle and SQL Server stand-ins hand on to
        /// </summary>
        private static string MariaDb(string sql)
        {
            // Without the port variable the test fails with a hint instead of trying some default.
            string port = Environment.GetEnvironmentVariable("BDPC_MARIADB_PORT");
            Assert.False(string.IsNullOrEmpty(port), "start MariaDB as .ci/run does (BDPC_MARIADB_PORT)");
            // Connects as root with no password; one command runs every statement in the given
            // SQL.
            using (var connection = new MySqlConnection("Server=127.0.0.1;Port=" + port + ";User ID=root"))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
            return port;
        }

        [Fact]
        public void Oracle()
        {
            // The table is created in upper case while the block names it "people"; the query
            // builder upper-cases Oracle table names, as ExtractorTests shows.
            string port = MariaDb("CREATE DATABASE IF NOT EXISTS blue; DROP TABLE IF EXISTS blue.PEOPLE; CREATE TABLE blue.PEOPLE (USER_ID VARCHAR(10), FULL_NAME VARCHAR(50));"
                                  + "INSERT INTO blue.PEOPLE VALUES ('30', 'Oracle One'), ('31', 'Oracle Two');");
            // A function, so the block can be saved twice: first with a port from FreePort, then
            // with the MariaDB port.
            Func<string, DataBlockSettings> configure = oraclePort => Configure(DataSourceConnectionType.Oracle, "USER_ID", "FULL_NAME", x =>
            {
                x.OracleServerInstance = "127.0.0.1";
                x.OraclePort = oraclePort;
                x.OracleDatabase = "blue";
                x.OracleTableView = "people";
                x.OracleUsername = "root";
            });

            // a server that cannot be reached fails the block and the import, and the next import is accepted
            configure(BlueStandInFixture.FreePort().ToString());
            // With the first port the child exits with 1, logs Main as failed and ends at progress
            // -100; the second configure overwrites the port and the import then succeeds.
            var (exitCode, output) = RunImport();
            Assert.Equal(1, exitCode);
            Assert.Contains("Main: Result=False", output);
            Assert.Contains("Progress: -100 Failed!", output);

            DataBlockSettings main = configure(port);
            var exported = ImportAndExport();
            Assert.Contains("\"30\",\"Oracle One\"", exported);
            Assert.Contains("\"31\",\"Oracle Two\"", exported);

            var extractor = new OracleExtractor();
            var block = new DataSourceBlock { DataBlockSettings = main, ConnectionType = DataSourceConnectionType.Oracle };
            Assert.Equal(new[] { "USER_ID", "FULL_NAME" }, extractor.retrieveColumnNames(block).Keys);
            Assert.Equal(2, extractor.GetDataCount(block));
            // With the arguments 2 and 2 the test expects exactly one row back, the one with
            // USER_ID 31.
            Assert.Equal("31", extractor.retrieveDataToDataSet(block, 2, 2).Tables[0].Rows.Cast<System.Data.DataRow>().Single()["USER_ID"]);

            // A table that does not exist makes the push fail with a message that names the block.
            main.OracleTableView = "no_such_table";
            PushDataResponse bad = extractor.SendDataToBlueWebService(main, null, null, 10, "ds1", "key", 1, false, false, true, true, 0, 100);
            Assert.False(bad.Result);
            Assert.Contains("Failed to load data from Main", bad.LogMessage);
        }

        [Fact]
        public void SqlServer()
        {
            string port = MariaDb("CREATE DATABASE IF NOT EXISTS dbo; DROP TABLE IF EXISTS dbo.people; CREATE TABLE dbo.people (user_id VARCHAR(10), full_name VARCHAR(50));"
                                  + "INSERT INTO dbo.people VALUES ('40', 'Sql One'), ('41', 'Sql Two');");
            DataBlockSettings main = Configure(DataSourceConnectionType.SQLServer, "user_id", "full_name", x =>
            {
                // Host and port are joined by a comma in the instance setting, the form SQL Server
                // connection strings use.
                x.SQLServerInstance = "127.0.0.1," + port;
                x.SQLDatabase = "dbo";
                // The MariaDB database is named dbo, so the qualified name dbo.people resolves to
                // the table created above.
                x.SQLTableView = "dbo.people";
                x.SQLUsername = "root";
            });

            var exported = ImportAndExport();
            Assert.Contains("\"40\",\"Sql One\"", exported);
            Assert.Contains("\"41\",\"Sql Two\"", exported);

            var extractor = new SQLServerExtractor();
            var block = new DataSourceBlock { DataBlockSettings = main, ConnectionType = DataSourceConnectionType.SQLServer };
            Assert.Equal(new[] { "user_id", "full_name" }, extractor.retrieveColumnNames(block).Keys);
            Assert.Equal(2, extractor.GetDataCount(block));
            Assert.Equal("41", extractor.retrieveDataToDataSet(block, 2, 2).Tables[0].Rows.Cast<System.Data.DataRow>().Single()["user_id"]);

            main.SQLTableView = "dbo.no_such_table";
            PushDataResponse bad = extractor.SendDataToBlueWebService(main, null, null, 10, "ds1", "key", 1, false, false, true, true, 0, 100);
            Assert.False(bad.Result);
            // Only the prefix is checked, so the text after it may vary.
            Assert.StartsWith("Failed. ", bad.LogMessage);
        }

        /// <summary>
        /// The data block editor (its non-UI part) on ds1 as added from Blue: the Main block read from a CSV file
        /// </summary>
        [Fact]
        public void DataBlockEditorValidatesAndSavesTheBlock()
        {
            string csv = Path.Combine(_work, "editor.csv");
            File.WriteAllText(csv, "userid,name\n50,Editor One\n");
            DataSource users = BlueDataSourceManager.getInstance().GetBlueDataSourceListFromWebService().Single(x => x.DataSourceID == "ds1");
            ApplicationManager.AddDataSourceToConfig(users);
            Assert.True(ApplicationManager.SynchronizeDataSourceToBlueWebService(users));
            (ApplicationManager.DataSourceName, ApplicationManager.DataSourceID, ApplicationManager.DataSourceBlueWSURL) = ("Users", "ds1", users.WebServiceURL);

            var editor = new EditDS_DataBlockViewModel();
            DSDetailSubMenuMonitor.GetInstance().OnMenuChanged("import_export");
            editor.SelectedDataBlock = editor.DataBlocks.Single(x => x.DataBlockName == "Main");
            // The mappings list the block's Blue fields in schema order, userid then name.
            Assert.Equal(new[] { "userid", "name" }, editor.Mappings.Select(x => x.TargetField));

            // Maps userid to userid_1 and name to the given column, saves Main as a CSV block with
            // the given file and network password, and returns the editor's message; an empty
            // message means the save passed.
            string Save(string file, string nameColumn, string password)
            {
                editor.Mappings[0].SourceField = "userid_1";
                editor.Mappings[1].SourceField = nameColumn;
                editor.SaveDataBlock(new DSDatablockCommandParameter { DataBlockName = "Main", ConnectionType = DataSourceConnectionType.CsvFile, CSVFilePath = file, CsvNetCredPassword = password }, editor.Mappings);
                return editor.ValidationMessage;
            }

            // surname is not a column of the file, so validation fails; the columns are still
            // read, and the headers userid and name come back as userid_1 and name_1.
            Assert.Equal("The data block field mappings are not validated.", Save(csv, "surname", "net-pw"));
            Assert.Equal(new[] { "userid_1", "name_1" }, editor.SourceColumns);
            // A missing file stops the save with the read error, and the stored data source stays
            // invalid.
            Assert.StartsWith("The columns of the source could not be read. Could not find file", Save(Path.Combine(_work, "missing.csv"), "name_1", ""));
            Assert.False(ApplicationManager.GetDataSourceByID("ds1").IsValidDataBlockSettings);

            // The correct mapping passes validation and stores the block.
            Assert.Equal(string.Empty, Save(csv, "name_1", null));
            DataSource stored = ApplicationManager.GetDataSourceByID("ds1");
            Assert.True(stored.IsValidDataBlockSettings);
            Assert.Equal(ValidationStatus.Validated, stored.GetDataBlocSettingsByName("Main").ValidationStatus);
            // The password from the first save is still stored after saves with an empty and then
            // a null password.
            Assert.Equal("net-pw", stored.GetDataBlocSettingsByName("Main").CsvNetCredPassword);
            Assert.Equal("name_1", stored.GetSchemaByBlockName("Main").Schema[1].SourceField);

            // a data block that has no field schema yet gets one with its mappings
            BluePushDataMultiDSConfig config = ApplicationManager.GetBluePushDataMultiDSConfig();
            // Clearing the schema list leaves Main with no field schema. The next save must build
            // one from the mappings, and the import then pushes the editor's row.
            config.BlueDataSource.Single().MultiDataBlockSchema.Clear();
            ApplicationManager.SetBluePushDataMultiDSConfig(config);
            Assert.Equal(string.Empty, Save(csv, "name_1", null));
            Assert.Equal("name_1", ApplicationManager.GetDataSourceByID("ds1").GetSchemaByBlockName("Main").Schema[1].SourceField);
            Assert.Contains("\"50\",\"Editor One\"", ImportAndExport());
        }

        [Fact]
        public void CanceledTransactionStopsThePush()
        {
            string csv = Path.Combine(_work, "users.csv");
            File.WriteAllText(csv, "userid,name\n7,Canceled\n8,Canceled\n");
            DataBlockSettings main = Configure(DataSourceConnectionType.CsvFile, "userid_1", "name_1", x => x.CsvFilePath = csv);
            DataSource ds = ApplicationManager.GetDataSourceByID("ds1");

            string apiKey = BlueStandInFixture.ApiKey;
            var client = ApplicationManager.CreateBlueWebServiceClient(ApplicationManager.GetBlueWebServiceURL());
            // RegisterImport gets a transaction id straight from the service; apiKey is passed by
            // reference, and the same variable is used in every later call.
            client.RegisterImport(ref apiKey, false, "ds1", false, false, false, out long transactionId);
            // The transaction is canceled before any row is pushed, and the local record must end
            // up Canceled.
            BlueDataSourceManager.getInstance().CancelImportProcess(ds, transactionId, false, "Canceled by user.", false, false);

            // The push and finalize use the canceled id; both rows are named Canceled, so the
            // export must not contain that word anywhere.
            new CsvFileExtractor().SendDataToBlueWebService(main, ds.GetSchemaByBlockName("Main"), client, 1, "ds1", apiKey, transactionId, false, false, true, true, 0, 100);
            client.FinalizeImport(ref apiKey, transactionId);

            Assert.DoesNotContain("Canceled", Export());
            Assert.Equal(TransactionProgressStatus.Canceled, DataTransactionLogic.GetCurrentDataTransaction("ds1").GetProgressStatus);
        }

        [Fact]
        public void Odbc()
        {
            string database = Path.Combine(_work, "people.db");
            // Pooling=False closes the file together with the connection, so no pooled handle
            // holds it when the work folder is deleted.
            using (var sqlite = new SqliteConnection("Data Source=" + database + ";Pooling=False"))
            {
                sqlite.Open();
                var command = sqlite.CreateCommand();
                command.CommandText = "CREATE TABLE people (user_id TEXT, full_name TEXT); INSERT INTO people VALUES ('10', 'Odbc One'), ('11', 'Odbc Two');";
                command.ExecuteNonQuery();
            }
            DataBlockSettings main = Configure(DataSourceConnectionType.ODBC, "user_id", "full_name", x =>
            {
                // The DSN setting holds a full ODBC connection string that names the SQLite3
                // driver and the database file.
                x.ODBCDSN = "Driver=SQLite3;Database=" + database;
                // a second column whose name Blue would give as user_id too: the first is kept
                x.ODBCQuery = "select user_id, user_id as \"user id\", full_name from people order by user_id";
            });

            var exported = ImportAndExport();
            Assert.Contains("\"10\",\"Odbc One\"", exported);
            Assert.Contains("\"11\",\"Odbc Two\"", exported);

            var extractor = new ODBCExtractor();
            var block = new DataSourceBlock { DataBlockSettings = main, ConnectionType = DataSourceConnectionType.ODBC };
            // The alias "user id" is dropped from the names and from the rows: index 1 of each row
            // is full_name, so the second row gives Odbc Two.
            Assert.Equal(new[] { "user_id", "full_name" }, extractor.retrieveColumnNames(block).Keys);
            Assert.Equal(2, extractor.GetDataCount(block));
            Assert.Equal("Odbc Two", extractor.retrieveData(block)[1][1]);

            main.ODBCDSN = "Driver=NoSuchDriver";
            // The block is marked required before a push with a driver that does not exist; the
            // push must fail with a message starting "Failed. ".
            main.IsRequired = true;
            PushDataResponse bad = extractor.SendDataToBlueWebService(main, null, null, 10, "ds1", "key", 1, false, false, true, true, 0, 100);
            Assert.False(bad.Result);
            Assert.StartsWith("Failed. ", bad.LogMessage);
        }
    }
}
