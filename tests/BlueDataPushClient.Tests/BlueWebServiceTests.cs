using System;
using System.IO;
using System.Linq;
using BlueDataPushClient.Common.Enums;
using BlueDataPushClient.Common.Logic;
using BlueDataPushClient.Core;
using BlueDataPushClient.Model;
using BlueDataPushClient.Model.Config;
using BlueDataPushClient.Model.MultiConverter;
using BlueDataPushClient.Utilities;
using BlueDataPushClient.ViewModel;
using Xunit;

namespace BlueDataPushClient.Tests
{
    /// <summary>
    /// The client's web service jobs against the Blue stand-in, with the settings pointing at it
    /// </summary>
    public class BlueWebServiceTests : SettingsTestBase, IClassFixture<BlueStandInFixture>
    {
        private readonly BlueStandInFixture _blue;

        public BlueWebServiceTests(BlueStandInFixture blue)
        {
            _blue = blue;
            BlueDataPushConfigurationManager.Serialize(new BlueDataPushService { BlueWebServiceURL = blue.Url, BlueWebServiceAPIKey = BlueDPUtilities.Encrypt(BlueStandInFixture.ApiKey) });
        }

        [Fact]
        public void TestConnection()
        {
            Assert.Equal("The connection is successful.", ApplicationManager.TestWebServiceURL(_blue.Url, "", "", BlueStandInFixture.ApiKey));
            Assert.Equal("The connection is successful.", ApplicationManager.TestWebServiceURL(new ConfigWebServiceCommandParameter { BlueWebServiceURL = _blue.Url }));

            Assert.Equal("The connection failed: Invalid API key.", ApplicationManager.TestWebServiceURL(_blue.Url, "", "", "wrong"));
            // Nothing is expected to listen on loopback port 1. Only the prefix is checked,
            // because the rest is the platform's error text.
            Assert.StartsWith("The connection failed: ", ApplicationManager.TestWebServiceURL(new ConfigWebServiceCommandParameter { BlueWebServiceURL = "http://127.0.0.1:1/BlueWebService.svc" }));
        }

        [Fact]
        public void WebServicePageSavedTwiceKeepsTheApiKeyAndPassword()
        {
            var page = new Config_WebServiceModelView();
            page.btnUpdateClickCommand.Execute("ws-password");
            page.btnUpdateClickCommand.Execute(string.Empty);

            Assert.Equal(BlueStandInFixture.ApiKey, page.BlueWebServiceAPIKey);
            Assert.NotNull(BlueDataSourceManager.getInstance().GetBlueDataSourceListFromWebService());
            Assert.Equal("ws-password", BlueDPUtilities.Decrypt(ApplicationManager.GetBluePushDataAppConfig().BlueDataPushService.BlueWebServicePassword));
        }

        [Fact]
        public void DataSourceListComesFromBlue()
        {
            var list = BlueDataSourceManager.getInstance().GetBlueDataSourceListFromWebService();

            Assert.Equal(new[] { "Users", "Courses", "Course users" }, list.Select(x => x.DataSourceName));
            Assert.All(list, x => Assert.Equal(_blue.Url, x.WebServiceURL));
            Assert.Equal(DatasourceType.Relation, list[2].DataSourceType);
            Assert.EndsWith("relationds.jpg", list[2].DataSourceTypeIcon);
        }

        [Fact]
        public void AddSynchronizeFindAndRemoveADataSource()
        {
            DataSource users = BlueDataSourceManager.getInstance().GetBlueDataSourceListFromWebService()[0];
            Assert.True(ApplicationManager.AddDataSourceToConfig(users));
            Assert.False(ApplicationManager.AddDataSourceToConfig(users));
            Assert.True(ApplicationManager.SynchronizeDataSourceToBlueWebService(users));

            // The name is given as "users" against the saved "Users", so this lookup is expected
            // to ignore case.
            DataSource saved = ApplicationManager.GetDataSourceByNameIDWSURL("users", "ds1", _blue.Url);
            Assert.Equal(new[] { "Main", "Roles" }, saved.DataBlock.Multi_DataBlocks.Select(x => x.DataBlockName));
            Assert.Equal(new[] { "userid", "name" }, saved.GetSchemaByBlockName("Main").Schema.Select(x => x.TargetField));
            Assert.Equal("Roles", saved.RelatonList.Single().ChildDataBlockName);
            Assert.Equal("Users", ApplicationManager.GetDataSourceByID("ds1").DataSourceName);

            BlueDataPushConfigurationManager.Deserialize("Users_ds1.xml");
            string historyLog = AppContext.BaseDirectory + "importLog\\Users_ds1.xml";
            Assert.True(File.Exists(historyLog));
            Assert.True(ApplicationManager.RemoveDataSource("Users", "ds1", _blue.Url));
            ApplicationManager.ClearBlueDataPushImportHistoryLog("Users", "ds1");
            Assert.False(File.Exists(historyLog));
            Assert.Null(ApplicationManager.GetDataSourceByID("ds1"));
            Assert.False(ApplicationManager.RemoveDataSource("Users", "ds1", _blue.Url));
            Assert.False(ApplicationManager.SynchronizeDataSourceToBlueWebService(new DataSource { DataSourceID = "nope" }));
        }

        [Fact]
        public void ImportProgressAndCancel()
        {
            var manager = BlueDataSourceManager.getInstance();
            Assert.Equal(-3, manager.GetProgressStatusFromBlueWebService("ds2", out long none));
            Assert.Equal(-1, none);

            string apiKey = BlueStandInFixture.ApiKey;
            long transactionId = 0;
            ApplicationManager.CallBlueWebService(_blue.Url, c => c.RegisterImport(ref apiKey, false, "ds2", false, false, false, out transactionId));

            manager.GetCurrentImportingDataSourceProcess(out int transId, out long progress, out string sourceId);
            Assert.Equal(("ds2", transactionId, 0L), (sourceId, (long)transId, progress));
            Assert.Equal(0, manager.GetProgressStatusFromBlueWebService("ds2", out long running));
            Assert.Equal(transactionId, running);

            Assert.True(manager.CancelImportProcess(new DataSource { DataSourceID = "ds2" }, running, true, "Canceled by user.", false, false));
            Assert.Equal((int)TransactionProgressStatus.Canceled, manager.GetProgressStatusFromBlueWebService("ds2", out _));
            Assert.Equal(TransactionProgressStatus.Canceled, DataTransactionLogic.GetCurrentDataTransaction("ds2").GetProgressStatus);
            manager.GetCurrentImportingDataSourceProcess(out _, out _, out sourceId);
            Assert.Equal(string.Empty, sourceId);
        }

        [Fact]
        public void ExportWritesTheRowsToTheExportFolder()
        {
            Assert.True(BlueDataSourceManager.getInstance().ExportDataSourceFromWebService("ds1"));
            string exported = File.ReadAllText(Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories).Single(x => x.Replace('\\', '/').Contains("download/ds1_")));
            Assert.Contains("\"1\",\"Ann, Lee\"", exported);

            Assert.False(BlueDataSourceManager.getInstance().ExportDataSourceFromWebService("unknown"));
        }
    }
}
