// Stand-in for the Blue server (an outside SOAP web service that cannot be had here).
// Serves SOAP 1.1 for the IBlueWebService operations the client calls, with real state kept in memory:
// data sources with their data blocks, relations and rows (loaded from the seed file given with --seed),
// registered imports with their transaction ids, the rows pushed per data block, progress, cancel and export.
// Start: dotnet BlueWebService.dll --urls http://127.0.0.1:PORT --seed seed.json
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using BlueDataPushClient.BlueWebService;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.Configure<KestrelServerOptions>(o => o.Limits.MaxRequestBodySize = null);
var app = builder.Build();
var blue = new BlueState(BlueSeed.Load(app.Configuration["seed"]));
var encoder = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8).CreateMessageEncoderFactory().Encoder;

app.MapPost("/{**path}", async (HttpContext context) =>
{
    var body = new MemoryStream();
    await context.Request.Body.CopyToAsync(body);
    string action = context.Request.Headers["SOAPAction"].ToString().Trim('"');
    Message reply;
    try
    {
        Message request = encoder.ReadMessage(new MemoryStream(body.ToArray()), int.MaxValue, context.Request.ContentType);
        reply = blue.Dispatch(action, request);
    }
    catch (Exception ex)
    {
        reply = Message.CreateMessage(MessageVersion.Soap11, new FaultCode("Receiver"), ex.Message, action);
        context.Response.StatusCode = 500;
    }

    reply.Headers.Action = null;
    var output = new MemoryStream();
    encoder.WriteMessage(reply, output);
    context.Response.ContentType = "text/xml; charset=utf-8";
    output.Position = 0;
    await output.CopyToAsync(context.Response.Body);
});

app.Run();

/// <summary>Seed data: the API key and Blue's data sources</summary>
public class BlueSeed
{
    public string ApiKey { get; set; }
    public List<SeedDataSource> DataSources { get; set; } = new List<SeedDataSource>();

    public static BlueSeed Load(string path)
    {
        if (string.IsNullOrEmpty(path)) throw new ArgumentException("Give the seed file with --seed PATH.");
        return JsonSerializer.Deserialize<BlueSeed>(File.ReadAllText(path));
    }
}

public class SeedDataSource
{
    public string DataSourceID { get; set; }
    public string DataSourceName { get; set; }
    public string DataSourceCaption { get; set; }
    public string DataSourceDescription { get; set; }
    public string DataSourceType { get; set; }
    public List<DataBlockInfo> DataBlocks { get; set; } = new List<DataBlockInfo>();
    public List<DataBlockRelation> Relations { get; set; } = new List<DataBlockRelation>();
    /// <summary>Rows per data block: the block's column names, then its rows</summary>
    public Dictionary<string, BlockRows> Rows { get; set; } = new Dictionary<string, BlockRows>();
}

public class BlockRows
{
    public List<string> Columns { get; set; } = new List<string>();
    public List<List<string>> Rows { get; set; } = new List<List<string>>();
}

public class Import
{
    public long TransactionId;
    public string DataSourceId;
    public int ProgressStatus;
    public Dictionary<string, BlockRows> Blocks = new Dictionary<string, BlockRows>();
    public bool IsRunning => ProgressStatus >= 0 && ProgressStatus < BlueState.Finished;
}

/// <summary>Blue's state and its operations</summary>
public class BlueState
{
    private const string Ns = "http://tempuri.org/";
    public const int Finished = 100;
    private const int Canceled = -2, NoImport = -3;
    private readonly BlueSeed _seed;
    private readonly List<Import> _imports = new List<Import>();
    // transaction ids go on from the clock, so they do not repeat after a restart (the client's progress database keeps its rows)
    private long _nextTransactionId = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    private readonly Dictionary<string, (Type Request, Func<object, object> Handle)> _operations;

    public BlueState(BlueSeed seed)
    {
        _seed = seed;
        _operations = new Dictionary<string, (Type, Func<object, object>)>
        {
            ["TestWebService"] = (typeof(BaseRequest), r => new BaseResponse { APIKeyHeader = Key(((BaseRequest)r).APIKeyHeader), Message = "OK" }),
            ["GetDataSourceList"] = (typeof(BaseRequest), r => GetDataSourceList((BaseRequest)r)),
            ["GetDataBlockInformation"] = (typeof(BasicRequestDataSourceId), r => GetDataBlockInformation((BasicRequestDataSourceId)r)),
            ["GetDataBlockRelationList"] = (typeof(BasicRequestDataSourceId), r => GetDataBlockRelationList((BasicRequestDataSourceId)r)),
            ["RegisterImport"] = (typeof(RegisterImportRequest), r => RegisterImport((RegisterImportRequest)r)),
            ["PushObjectDataV2"] = (typeof(DataObjectTransferRequestV2), r => PushObjectData((DataObjectTransferRequestV2)r)),
            ["PushStreamDataV2"] = (typeof(DataStreamTransferRequestV2), r => PushStreamData((DataStreamTransferRequestV2)r)),
            ["FinalizeImport"] = (typeof(FinalizeImportRequest), r => FinalizeImport((FinalizeImportRequest)r)),
            ["CancelImport"] = (typeof(CancelImportRequest), r => CancelImport((CancelImportRequest)r)),
            ["GetProgressStatus"] = (typeof(ProgressStatusRequest), r => GetProgressStatus((ProgressStatusRequest)r)),
            ["GetCurrentImportingDataSourceProcess"] = (typeof(BaseRequest), r => GetCurrentImport((BaseRequest)r)),
            ["ExportData"] = (typeof(FileStreamDownloadRequest), r => ExportData((FileStreamDownloadRequest)r)),
        };
    }

    public Message Dispatch(string action, Message request)
    {
        string operation = action.Substring(action.LastIndexOf('/') + 1);
        if (!_operations.TryGetValue(operation, out var op)) throw new InvalidOperationException("Unknown operation " + action);
        object typedRequest = TypedMessageConverter.Create(op.Request, action, Ns).FromMessage(request);
        object response;
        lock (this)
        {
            response = op.Handle(typedRequest);
        }
        return TypedMessageConverter.Create(response.GetType(), action + "Response", Ns).ToMessage(response, MessageVersion.Soap11);
    }

    private string Key(string apiKey)
    {
        if (apiKey != _seed.ApiKey) throw new UnauthorizedAccessException("Invalid API key.");
        return apiKey;
    }

    private SeedDataSource Source(string id)
    {
        return _seed.DataSources.FirstOrDefault(x => x.DataSourceID == id) ?? throw new KeyNotFoundException("Unknown data source " + id + ".");
    }

    private Import Transaction(long id)
    {
        return _imports.FirstOrDefault(x => x.TransactionId == id) ?? throw new KeyNotFoundException("Unknown transaction " + id + ".");
    }

    private object GetDataSourceList(BaseRequest r)
    {
        return new DataSourceResponse
        {
            APIKeyHeader = Key(r.APIKeyHeader),
            DataSources = _seed.DataSources.Select(x => new IDataSource { DataSourceID = x.DataSourceID, DataSourceName = x.DataSourceName, DataSourceCaption = x.DataSourceCaption, DataSourceDescription = x.DataSourceDescription, DataSourceType = x.DataSourceType }).ToArray()
        };
    }

    private object GetDataBlockInformation(BasicRequestDataSourceId r)
    {
        return new DataBlockInfoResponse { APIKeyHeader = Key(r.APIKeyHeader), DataBlockInfoList = Source(r.DatasourceId).DataBlocks.ToArray() };
    }

    private object GetDataBlockRelationList(BasicRequestDataSourceId r)
    {
        return new DataBlockRelationsResponse { APIKeyHeader = Key(r.APIKeyHeader), DataBlockRelations = Source(r.DatasourceId).Relations.ToArray() };
    }

    private object RegisterImport(RegisterImportRequest r)
    {
        Key(r.APIKeyHeader);
        Source(r.DataSourceID);
        if (_imports.Any(x => x.IsRunning)) throw new InvalidOperationException("Another import is running.");
        var import = new Import { TransactionId = ++_nextTransactionId, DataSourceId = r.DataSourceID, ProgressStatus = 0 };
        _imports.Add(import);
        return new RegisterImportResponse { APIKeyHeader = r.APIKeyHeader, Message = "Import registered.", TransactionID = import.TransactionId };
    }

    private BaseResponse2 AddRows(string apiKey, long transactionId, string dataBlock, string[] columns, IEnumerable<List<string>> rows)
    {
        Key(apiKey);
        Import import = Transaction(transactionId);
        if (!import.IsRunning)
        {
            return new BaseResponse2 { ApiKeyHeader = apiKey, Result = false, Message = "The import is not running." };
        }
        if (!import.Blocks.TryGetValue(dataBlock, out BlockRows block))
        {
            import.Blocks[dataBlock] = block = new BlockRows { Columns = (columns ?? new string[0]).ToList() };
        }
        int before = block.Rows.Count;
        block.Rows.AddRange(rows);
        return new BaseResponse2 { ApiKeyHeader = apiKey, Result = true, Message = (block.Rows.Count - before) + " rows received for " + dataBlock + "." };
    }

    private object PushObjectData(DataObjectTransferRequestV2 r)
    {
        var rows = (r.Data ?? new IDataRow[0]).Select(x => (x.IDataRowValue ?? new IDataObj[0]).Select(v => v?.IDataObjValue).ToList());
        return AddRows(r.APIKeyHeader, r.TransactionId, r.DataBlockName, r.ColumnNamesList, rows.ToList());
    }

    private object PushStreamData(DataStreamTransferRequestV2 r)
    {
        var data = new MemoryStream();
        r.Data?.CopyTo(data);
        data.Position = 0;
        var rows = new List<List<string>>();
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        while (data.Position < data.Length)
        {
            rows.Add(((ArrayList)formatter.Deserialize(data)).Cast<object>().Select(x => x?.ToString()).ToList());
        }
        return AddRows(r.APIKeyHeader, r.TransactionId, r.DataBlockName, r.ColumnNamesList, rows);
    }

    private object FinalizeImport(FinalizeImportRequest r)
    {
        Key(r.APIKeyHeader);
        Import import = Transaction(r.TransactionID);
        if (import.ProgressStatus == Canceled) throw new InvalidOperationException("The import has been canceled.");
        import.ProgressStatus = Finished;
        SeedDataSource source = Source(import.DataSourceId);
        foreach (var block in import.Blocks) source.Rows[block.Key] = block.Value;
        return new BaseResponse { APIKeyHeader = r.APIKeyHeader, Message = "Import finalized." };
    }

    private object CancelImport(CancelImportRequest r)
    {
        Key(r.APIKeyHeader);
        Transaction(r.TransactionID).ProgressStatus = Canceled;
        return new BaseResponse { APIKeyHeader = r.APIKeyHeader, Message = "Import canceled." };
    }

    private static ProgressStatusResponse Progress(string apiKey, Import import, string dataSourceId)
    {
        return new ProgressStatusResponse
        {
            APIKeyHeader = apiKey,
            DataSourceId = import?.DataSourceId ?? dataSourceId,
            ProgressStatus = import?.ProgressStatus ?? NoImport,
            TransactionId = import?.IsRunning == true ? import.TransactionId : -1
        };
    }

    private object GetProgressStatus(ProgressStatusRequest r)
    {
        Key(r.APIKeyHeader);
        return Progress(r.APIKeyHeader, _imports.LastOrDefault(x => x.DataSourceId == r.DataSourceId), r.DataSourceId);
    }

    private object GetCurrentImport(BaseRequest r)
    {
        Key(r.APIKeyHeader);
        return Progress(r.APIKeyHeader, _imports.LastOrDefault(x => x.IsRunning), null);
    }

    /// <summary>The data source's rows as CSV: for each data block its name, its column names, then its rows</summary>
    private object ExportData(FileStreamDownloadRequest r)
    {
        Key(r.APIKeyHeader);
        var csv = new StringBuilder();
        foreach (var block in Source(r.DataSourceId).Rows)
        {
            csv.AppendLine(block.Key);
            foreach (var line in new[] { block.Value.Columns }.Concat(block.Value.Rows))
            {
                csv.AppendLine(string.Join(",", line.Select(x => "\"" + (x ?? string.Empty).Replace("\"", "\"\"") + "\"")));
            }
        }
        byte[] bytes = Encoding.UTF8.GetBytes(csv.ToString());
        return new FileStreamDownloadResponse { APIKeyHeader = r.APIKeyHeader, Length = bytes.Length, Message = "OK", FileByteStream = new MemoryStream(bytes) };
    }
}
