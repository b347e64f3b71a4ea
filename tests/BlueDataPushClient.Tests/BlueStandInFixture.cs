using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace BlueDataPushClient.Tests
{
    /// <summary>
    /// Starts the Blue web service stand-in (stubs/BlueWebService) on a free port of 127.0.0.1 with this seed
    /// </summary>
    public sealed class BlueStandInFixture : IDisposable
    {
        public const string ApiKey = "test-api-key";

        public const string Seed = @"{
  ""ApiKey"": ""test-api-key"",
  ""DataSources"": [
    { ""DataSourceID"": ""ds1"", ""DataSourceName"": ""Users"", ""DataSourceCaption"": ""All users"", ""DataSourceType"": ""User"",
      ""DataBlocks"": [ { ""DataBlockName"": ""Main"", ""DataBlockType"": ""Primary"", ""IsRequired"": true, ""Fields"": [ ""userid"", ""name"" ] },
                      { ""DataBlockName"": ""Roles"", ""DataBlockType"": ""Secondary"", ""IsRequired"": false, ""Fields"": [ ""userid"", ""role"" ] } ],
      ""Relations"": [ { ""ParentDataBlockName"": ""Main"", ""ChildDataBlockName"": ""Roles"" } ],
      ""Rows"": { ""Main"": { ""Columns"": [ ""userid"", ""name"" ], ""Rows"": [ [ ""1"", ""Ann, Lee"" ] ] } } },
    { ""DataSourceID"": ""ds2"", ""DataSourceName"": ""Courses"", ""DataSourceType"": ""Object"" },
    { ""DataSourceID"": ""ds3"", ""DataSourceName"": ""Course users"", ""DataSourceType"": ""Relation"" }
  ]
}";

        private readonly Process _process;
        /// <summary>
        /// GetTempFileName creates the empty file at once; the constructor fills it and Dispose
        /// deletes it.
        /// </summary>
        private readonly string _seedPath = Path.GetTempFileName();

        public string Url { get; }

        public BlueStandInFixture()
        {
            File.WriteAllText(_seedPath, Seed);
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/BlueWebService.svc";

            // Single throws unless the test assembly has exactly one metadata entry with this key,
            // so a build without it fails here before any process starts.
            string dll = typeof(BlueStandInFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == "BlueWebServiceStandIn").Value;
            _process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", "http://127.0.0.1:" + port, "--seed", _seedPath }, RedirectStandardOutput = true });
            // Reading the redirected output, even into an empty handler, keeps the pipe drained so
            // the server is not held up by a full output buffer.
            _process.OutputDataReceived += (s, e) => { };
            _process.BeginOutputReadLine();

            // Up to 100 probes 200 ms apart give the server about 20 seconds. The first probe that
            // connects returns from the constructor, and the probe client is disposed.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new TimeoutException("The Blue stand-in did not start.");
        }

        /// <summary>
        /// A port of 127.0.0.1 that nothing listens on
        /// </summary>
        public static int FreePort()
        {
            // Binding to port 0 lets the operating system choose an unused port; the listener is
            // stopped so that the server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill(true) also ends child processes; waiting for exit comes before deleting the
            // seed file the server was given.
            _process.Kill(true);
            _process.WaitForExit();
            File.Delete(_seedPath);
        }
    }
}
