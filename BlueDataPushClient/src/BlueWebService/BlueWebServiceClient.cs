namespace BlueDataPushClient.BlueWebService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BlueWebServiceClient : System.ServiceModel.ClientBase<BlueDataPushClient.BlueWebService.IBlueWebService>, BlueDataPushClient.BlueWebService.IBlueWebService {
        
        public BlueWebServiceClient() {
        }
        
        public BlueWebServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.StreamResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetCsvReportData(BlueDataPushClient.BlueWebService.ReportExportRequest request) {
            return base.Channel.GetCsvReportData(request);
        }
        
        public int GetCsvReportData(string APIKeyHeader, string ReportId, string Language, out System.IO.Stream DataStream) {
            BlueDataPushClient.BlueWebService.ReportExportRequest inValue = new BlueDataPushClient.BlueWebService.ReportExportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ReportId = ReportId;
            inValue.Language = Language;
            BlueDataPushClient.BlueWebService.StreamResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetCsvReportData(inValue);
            DataStream = retVal.DataStream;
            return retVal.RowCount;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.StreamResponse> BlueDataPushClient.BlueWebService.IBlueWebService.GetCsvReportDataAsync(BlueDataPushClient.BlueWebService.ReportExportRequest request) {
            return base.Channel.GetCsvReportDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.StreamResponse> GetCsvReportDataAsync(string APIKeyHeader, string ReportId, string Language) {
            BlueDataPushClient.BlueWebService.ReportExportRequest inValue = new BlueDataPushClient.BlueWebService.ReportExportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ReportId = ReportId;
            inValue.Language = Language;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetCsvReportDataAsync(inValue);
        }
        
        public int GetCSVReportDataCount(string reportID) {
            return base.Channel.GetCSVReportDataCount(reportID);
        }
        
        public System.Threading.Tasks.Task<int> GetCSVReportDataCountAsync(string reportID) {
            return base.Channel.GetCSVReportDataCountAsync(reportID);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.RegisterImportResponse BlueDataPushClient.BlueWebService.IBlueWebService.RegisterImport(BlueDataPushClient.BlueWebService.RegisterImportRequest request) {
            return base.Channel.RegisterImport(request);
        }
        
        public string RegisterImport(ref string APIKeyHeader, bool AbortOnEmpty, string DataSourceID, bool ReplaceBlueRole, bool ReplaceDataSourceAccessKey, bool ReplaceLanguagePreferences, out long TransactionID) {
            BlueDataPushClient.BlueWebService.RegisterImportRequest inValue = new BlueDataPushClient.BlueWebService.RegisterImportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.AbortOnEmpty = AbortOnEmpty;
            inValue.DataSourceID = DataSourceID;
            inValue.ReplaceBlueRole = ReplaceBlueRole;
            inValue.ReplaceDataSourceAccessKey = ReplaceDataSourceAccessKey;
            inValue.ReplaceLanguagePreferences = ReplaceLanguagePreferences;
            BlueDataPushClient.BlueWebService.RegisterImportResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).RegisterImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            TransactionID = retVal.TransactionID;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.RegisterImportResponse> BlueDataPushClient.BlueWebService.IBlueWebService.RegisterImportAsync(BlueDataPushClient.BlueWebService.RegisterImportRequest request) {
            return base.Channel.RegisterImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.RegisterImportResponse> RegisterImportAsync(string APIKeyHeader, bool AbortOnEmpty, string DataSourceID, bool ReplaceBlueRole, bool ReplaceDataSourceAccessKey, bool ReplaceLanguagePreferences) {
            BlueDataPushClient.BlueWebService.RegisterImportRequest inValue = new BlueDataPushClient.BlueWebService.RegisterImportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.AbortOnEmpty = AbortOnEmpty;
            inValue.DataSourceID = DataSourceID;
            inValue.ReplaceBlueRole = ReplaceBlueRole;
            inValue.ReplaceDataSourceAccessKey = ReplaceDataSourceAccessKey;
            inValue.ReplaceLanguagePreferences = ReplaceLanguagePreferences;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).RegisterImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteDataObjectImport(BlueDataPushClient.BlueWebService.DataObjectTransferRequest request) {
            return base.Channel.ExecuteDataObjectImport(request);
        }
        
        public string ExecuteDataObjectImport(ref string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, BlueDataPushClient.BlueWebService.IDataRow[] Data) {
            BlueDataPushClient.BlueWebService.DataObjectTransferRequest inValue = new BlueDataPushClient.BlueWebService.DataObjectTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteDataObjectImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteDataObjectImportAsync(BlueDataPushClient.BlueWebService.DataObjectTransferRequest request) {
            return base.Channel.ExecuteDataObjectImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> ExecuteDataObjectImportAsync(string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, BlueDataPushClient.BlueWebService.IDataRow[] Data) {
            BlueDataPushClient.BlueWebService.DataObjectTransferRequest inValue = new BlueDataPushClient.BlueWebService.DataObjectTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteDataObjectImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteDataFileImport(BlueDataPushClient.BlueWebService.FileStreamTransferRequest request) {
            return base.Channel.ExecuteDataFileImport(request);
        }
        
        public string ExecuteDataFileImport(ref string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, System.IO.Stream Data) {
            BlueDataPushClient.BlueWebService.FileStreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteDataFileImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteDataFileImportAsync(BlueDataPushClient.BlueWebService.FileStreamTransferRequest request) {
            return base.Channel.ExecuteDataFileImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> ExecuteDataFileImportAsync(string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, System.IO.Stream Data) {
            BlueDataPushClient.BlueWebService.FileStreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteDataFileImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteDataStreamImport(BlueDataPushClient.BlueWebService.DataStreamTransferRequest request) {
            return base.Channel.ExecuteDataStreamImport(request);
        }
        
        public string ExecuteDataStreamImport(ref string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, System.IO.MemoryStream Data) {
            BlueDataPushClient.BlueWebService.DataStreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.DataStreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteDataStreamImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteDataStreamImportAsync(BlueDataPushClient.BlueWebService.DataStreamTransferRequest request) {
            return base.Channel.ExecuteDataStreamImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> ExecuteDataStreamImportAsync(string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, System.IO.MemoryStream Data) {
            BlueDataPushClient.BlueWebService.DataStreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.DataStreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteDataStreamImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteStreamImport(BlueDataPushClient.BlueWebService.StreamTransferRequest request) {
            return base.Channel.ExecuteStreamImport(request);
        }
        
        public string ExecuteStreamImport(ref string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, System.IO.Stream Data) {
            BlueDataPushClient.BlueWebService.StreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.StreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteStreamImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ExecuteStreamImportAsync(BlueDataPushClient.BlueWebService.StreamTransferRequest request) {
            return base.Channel.ExecuteStreamImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> ExecuteStreamImportAsync(string APIKeyHeader, string[] ColumnName, string[] ColumnType, bool IncrementalImport, long TransactionID, System.IO.Stream Data) {
            BlueDataPushClient.BlueWebService.StreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.StreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnName = ColumnName;
            inValue.ColumnType = ColumnType;
            inValue.IncrementalImport = IncrementalImport;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExecuteStreamImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.FinalizeImport(BlueDataPushClient.BlueWebService.FinalizeImportRequest request) {
            return base.Channel.FinalizeImport(request);
        }
        
        public string FinalizeImport(ref string APIKeyHeader, long TransactionID) {
            BlueDataPushClient.BlueWebService.FinalizeImportRequest inValue = new BlueDataPushClient.BlueWebService.FinalizeImportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.TransactionID = TransactionID;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).FinalizeImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.FinalizeImportAsync(BlueDataPushClient.BlueWebService.FinalizeImportRequest request) {
            return base.Channel.FinalizeImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> FinalizeImportAsync(string APIKeyHeader, long TransactionID) {
            BlueDataPushClient.BlueWebService.FinalizeImportRequest inValue = new BlueDataPushClient.BlueWebService.FinalizeImportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.TransactionID = TransactionID;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).FinalizeImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.CancelImport(BlueDataPushClient.BlueWebService.CancelImportRequest request) {
            return base.Channel.CancelImport(request);
        }
        
        public string CancelImport(ref string APIKeyHeader, long TransactionID) {
            BlueDataPushClient.BlueWebService.CancelImportRequest inValue = new BlueDataPushClient.BlueWebService.CancelImportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.TransactionID = TransactionID;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).CancelImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.CancelImportAsync(BlueDataPushClient.BlueWebService.CancelImportRequest request) {
            return base.Channel.CancelImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> CancelImportAsync(string APIKeyHeader, long TransactionID) {
            BlueDataPushClient.BlueWebService.CancelImportRequest inValue = new BlueDataPushClient.BlueWebService.CancelImportRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.TransactionID = TransactionID;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).CancelImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.ReportFailImport(BlueDataPushClient.BlueWebService.ReportImportFailureRequest request) {
            return base.Channel.ReportFailImport(request);
        }
        
        public string ReportFailImport(ref string APIKeyHeader, string ErrorMessage, long TransactionID) {
            BlueDataPushClient.BlueWebService.ReportImportFailureRequest inValue = new BlueDataPushClient.BlueWebService.ReportImportFailureRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ErrorMessage = ErrorMessage;
            inValue.TransactionID = TransactionID;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ReportFailImport(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ReportFailImportAsync(BlueDataPushClient.BlueWebService.ReportImportFailureRequest request) {
            return base.Channel.ReportFailImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> ReportFailImportAsync(string APIKeyHeader, string ErrorMessage, long TransactionID) {
            BlueDataPushClient.BlueWebService.ReportImportFailureRequest inValue = new BlueDataPushClient.BlueWebService.ReportImportFailureRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ErrorMessage = ErrorMessage;
            inValue.TransactionID = TransactionID;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ReportFailImportAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.DataSourceResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetDataSourceList(BlueDataPushClient.BlueWebService.BaseRequest request) {
            return base.Channel.GetDataSourceList(request);
        }
        
        public string GetDataSourceList(ref string APIKeyHeader, out BlueDataPushClient.BlueWebService.IDataSource[] DataSources) {
            BlueDataPushClient.BlueWebService.BaseRequest inValue = new BlueDataPushClient.BlueWebService.BaseRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            BlueDataPushClient.BlueWebService.DataSourceResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataSourceList(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            DataSources = retVal.DataSources;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataSourceResponse> BlueDataPushClient.BlueWebService.IBlueWebService.GetDataSourceListAsync(BlueDataPushClient.BlueWebService.BaseRequest request) {
            return base.Channel.GetDataSourceListAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataSourceResponse> GetDataSourceListAsync(string APIKeyHeader) {
            BlueDataPushClient.BlueWebService.BaseRequest inValue = new BlueDataPushClient.BlueWebService.BaseRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataSourceListAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.DataSourceSchemaResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetDataSourceSchemaColumns(BlueDataPushClient.BlueWebService.DataSourceSchemaRequest request) {
            return base.Channel.GetDataSourceSchemaColumns(request);
        }
        
        public string GetDataSourceSchemaColumns(ref string APIKeyHeader, string SourceId, out BlueDataPushClient.BlueWebService.IDataSourceSchema[] Columns) {
            BlueDataPushClient.BlueWebService.DataSourceSchemaRequest inValue = new BlueDataPushClient.BlueWebService.DataSourceSchemaRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.SourceId = SourceId;
            BlueDataPushClient.BlueWebService.DataSourceSchemaResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataSourceSchemaColumns(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            Columns = retVal.Columns;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataSourceSchemaResponse> BlueDataPushClient.BlueWebService.IBlueWebService.GetDataSourceSchemaColumnsAsync(BlueDataPushClient.BlueWebService.DataSourceSchemaRequest request) {
            return base.Channel.GetDataSourceSchemaColumnsAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataSourceSchemaResponse> GetDataSourceSchemaColumnsAsync(string APIKeyHeader, string SourceId) {
            BlueDataPushClient.BlueWebService.DataSourceSchemaRequest inValue = new BlueDataPushClient.BlueWebService.DataSourceSchemaRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.SourceId = SourceId;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataSourceSchemaColumnsAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.SendDataImportResultEmail(BlueDataPushClient.BlueWebService.SendEmailRequest request) {
            return base.Channel.SendDataImportResultEmail(request);
        }
        
        public string SendDataImportResultEmail(ref string APIKeyHeader, string DataSourceID, int EmailType) {
            BlueDataPushClient.BlueWebService.SendEmailRequest inValue = new BlueDataPushClient.BlueWebService.SendEmailRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceID = DataSourceID;
            inValue.EmailType = EmailType;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).SendDataImportResultEmail(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.SendDataImportResultEmailAsync(BlueDataPushClient.BlueWebService.SendEmailRequest request) {
            return base.Channel.SendDataImportResultEmailAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> SendDataImportResultEmailAsync(string APIKeyHeader, string DataSourceID, int EmailType) {
            BlueDataPushClient.BlueWebService.SendEmailRequest inValue = new BlueDataPushClient.BlueWebService.SendEmailRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceID = DataSourceID;
            inValue.EmailType = EmailType;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).SendDataImportResultEmailAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.DataBlockInfoResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetDataBlockInformation(BlueDataPushClient.BlueWebService.BasicRequestDataSourceId request) {
            return base.Channel.GetDataBlockInformation(request);
        }
        
        public string GetDataBlockInformation(ref string APIKeyHeader, string DatasourceId, out BlueDataPushClient.BlueWebService.DataBlockInfo[] DataBlockInfoList) {
            BlueDataPushClient.BlueWebService.BasicRequestDataSourceId inValue = new BlueDataPushClient.BlueWebService.BasicRequestDataSourceId();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DatasourceId = DatasourceId;
            BlueDataPushClient.BlueWebService.DataBlockInfoResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataBlockInformation(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            DataBlockInfoList = retVal.DataBlockInfoList;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataBlockInfoResponse> BlueDataPushClient.BlueWebService.IBlueWebService.GetDataBlockInformationAsync(BlueDataPushClient.BlueWebService.BasicRequestDataSourceId request) {
            return base.Channel.GetDataBlockInformationAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataBlockInfoResponse> GetDataBlockInformationAsync(string APIKeyHeader, string DatasourceId) {
            BlueDataPushClient.BlueWebService.BasicRequestDataSourceId inValue = new BlueDataPushClient.BlueWebService.BasicRequestDataSourceId();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DatasourceId = DatasourceId;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataBlockInformationAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.DataBlockRelationsResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetDataBlockRelationList(BlueDataPushClient.BlueWebService.BasicRequestDataSourceId request) {
            return base.Channel.GetDataBlockRelationList(request);
        }
        
        public string GetDataBlockRelationList(ref string APIKeyHeader, string DatasourceId, out BlueDataPushClient.BlueWebService.DataBlockRelation[] DataBlockRelations) {
            BlueDataPushClient.BlueWebService.BasicRequestDataSourceId inValue = new BlueDataPushClient.BlueWebService.BasicRequestDataSourceId();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DatasourceId = DatasourceId;
            BlueDataPushClient.BlueWebService.DataBlockRelationsResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataBlockRelationList(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            DataBlockRelations = retVal.DataBlockRelations;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataBlockRelationsResponse> BlueDataPushClient.BlueWebService.IBlueWebService.GetDataBlockRelationListAsync(BlueDataPushClient.BlueWebService.BasicRequestDataSourceId request) {
            return base.Channel.GetDataBlockRelationListAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.DataBlockRelationsResponse> GetDataBlockRelationListAsync(string APIKeyHeader, string DatasourceId) {
            BlueDataPushClient.BlueWebService.BasicRequestDataSourceId inValue = new BlueDataPushClient.BlueWebService.BasicRequestDataSourceId();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DatasourceId = DatasourceId;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetDataBlockRelationListAsync(inValue);
        }
        
        public string[] GetWebMethodList() {
            return base.Channel.GetWebMethodList();
        }
        
        public System.Threading.Tasks.Task<string[]> GetWebMethodListAsync() {
            return base.Channel.GetWebMethodListAsync();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.FileStreamDownloadResponse BlueDataPushClient.BlueWebService.IBlueWebService.ExportData(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportData(request);
        }
        
        public long ExportData(ref string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable, out string Message, out System.IO.Stream FileByteStream) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            BlueDataPushClient.BlueWebService.FileStreamDownloadResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportData(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            Message = retVal.Message;
            FileByteStream = retVal.FileByteStream;
            return retVal.Length;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ExportDataAsync(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse> ExportDataAsync(string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportDataAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.FileStreamDownloadResponse BlueDataPushClient.BlueWebService.IBlueWebService.ExportData_DTG(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportData_DTG(request);
        }
        
        public long ExportData_DTG(ref string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable, out string Message, out System.IO.Stream FileByteStream) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            BlueDataPushClient.BlueWebService.FileStreamDownloadResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportData_DTG(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            Message = retVal.Message;
            FileByteStream = retVal.FileByteStream;
            return retVal.Length;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse> BlueDataPushClient.BlueWebService.IBlueWebService.ExportData_DTGAsync(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportData_DTGAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse> ExportData_DTGAsync(string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportData_DTGAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.ProgressStatusResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetProgressStatus(BlueDataPushClient.BlueWebService.ProgressStatusRequest request) {
            return base.Channel.GetProgressStatus(request);
        }
        
        public string GetProgressStatus(ref string APIKeyHeader, ref string DataSourceId, out int ProgressStatus, out long TransactionId) {
            BlueDataPushClient.BlueWebService.ProgressStatusRequest inValue = new BlueDataPushClient.BlueWebService.ProgressStatusRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceId = DataSourceId;
            BlueDataPushClient.BlueWebService.ProgressStatusResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetProgressStatus(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            DataSourceId = retVal.DataSourceId;
            ProgressStatus = retVal.ProgressStatus;
            TransactionId = retVal.TransactionId;
            return retVal.Message;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.ProgressStatusResponse> GetProgressStatusAsync(BlueDataPushClient.BlueWebService.ProgressStatusRequest request) {
            return base.Channel.GetProgressStatusAsync(request);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.ProgressStatusResponse BlueDataPushClient.BlueWebService.IBlueWebService.GetCurrentImportingDataSourceProcess(BlueDataPushClient.BlueWebService.BaseRequest request) {
            return base.Channel.GetCurrentImportingDataSourceProcess(request);
        }
        
        public string GetCurrentImportingDataSourceProcess(ref string APIKeyHeader, out string DataSourceId, out int ProgressStatus, out long TransactionId) {
            BlueDataPushClient.BlueWebService.BaseRequest inValue = new BlueDataPushClient.BlueWebService.BaseRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            BlueDataPushClient.BlueWebService.ProgressStatusResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).GetCurrentImportingDataSourceProcess(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            DataSourceId = retVal.DataSourceId;
            ProgressStatus = retVal.ProgressStatus;
            TransactionId = retVal.TransactionId;
            return retVal.Message;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.ProgressStatusResponse> GetCurrentImportingDataSourceProcessAsync(BlueDataPushClient.BlueWebService.BaseRequest request) {
            return base.Channel.GetCurrentImportingDataSourceProcessAsync(request);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse BlueDataPushClient.BlueWebService.IBlueWebService.TestWebService(BlueDataPushClient.BlueWebService.BaseRequest request) {
            return base.Channel.TestWebService(request);
        }
        
        public string TestWebService(ref string APIKeyHeader) {
            BlueDataPushClient.BlueWebService.BaseRequest inValue = new BlueDataPushClient.BlueWebService.BaseRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            BlueDataPushClient.BlueWebService.BaseResponse retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).TestWebService(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            return retVal.Message;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> BlueDataPushClient.BlueWebService.IBlueWebService.TestWebServiceAsync(BlueDataPushClient.BlueWebService.BaseRequest request) {
            return base.Channel.TestWebServiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse> TestWebServiceAsync(string APIKeyHeader) {
            BlueDataPushClient.BlueWebService.BaseRequest inValue = new BlueDataPushClient.BlueWebService.BaseRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).TestWebServiceAsync(inValue);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.FileStreamDownloadResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.ExportDataSourceDifference(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest2 request) {
            return base.Channel.ExportDataSourceDifference(request);
        }
        
        public BlueDataPushClient.BlueWebService.IFileDownloadStream2Info ExportDataSourceDifference(ref string APIKeyHeader, string DataSourceId, string DataSourceType, out string Message, out System.IO.Stream FileByteStream) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest2 inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest2();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            BlueDataPushClient.BlueWebService.FileStreamDownloadResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportDataSourceDifference(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            Message = retVal.Message;
            FileByteStream = retVal.FileByteStream;
            return retVal.FileDownloadStream2Info;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse2> BlueDataPushClient.BlueWebService.IBlueWebService.ExportDataSourceDifferenceAsync(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest2 request) {
            return base.Channel.ExportDataSourceDifferenceAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse2> ExportDataSourceDifferenceAsync(string APIKeyHeader, string DataSourceId, string DataSourceType) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest2 inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest2();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportDataSourceDifferenceAsync(inValue);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3 BlueDataPushClient.BlueWebService.IBlueWebService.ExportARDSData(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportARDSData(request);
        }
        
        public BlueDataPushClient.BlueWebService.IFileStreamInfo ExportARDSData(ref string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable, out string Message, out System.IO.Stream FileByteStream2) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportARDSData(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            Message = retVal.Message;
            FileByteStream2 = retVal.FileByteStream2;
            return retVal.FileStreamInfo;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3> BlueDataPushClient.BlueWebService.IBlueWebService.ExportARDSDataAsync(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportARDSDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3> ExportARDSDataAsync(string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportARDSDataAsync(inValue);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3 BlueDataPushClient.BlueWebService.IBlueWebService.ExportData2(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportData2(request);
        }
        
        public BlueDataPushClient.BlueWebService.IFileStreamInfo ExportData2(ref string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable, out string Message, out System.IO.Stream FileByteStream2) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportData2(inValue);
            APIKeyHeader = retVal.APIKeyHeader;
            Message = retVal.Message;
            FileByteStream2 = retVal.FileByteStream2;
            return retVal.FileStreamInfo;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3> BlueDataPushClient.BlueWebService.IBlueWebService.ExportData2Async(BlueDataPushClient.BlueWebService.FileStreamDownloadRequest request) {
            return base.Channel.ExportData2Async(request);
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.FileStreamDownloadResponse3> ExportData2Async(string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable) {
            BlueDataPushClient.BlueWebService.FileStreamDownloadRequest inValue = new BlueDataPushClient.BlueWebService.FileStreamDownloadRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.DataSourceConnectionType = DataSourceConnectionType;
            inValue.DataSourceFields = DataSourceFields;
            inValue.DataSourceId = DataSourceId;
            inValue.DataSourceType = DataSourceType;
            inValue.ExportFromDigTable = ExportFromDigTable;
            return ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).ExportData2Async(inValue);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.PushObjectData(BlueDataPushClient.BlueWebService.ArdsDataObjectTransferRequest request) {
            return base.Channel.PushObjectData(request);
        }
        
        public string PushObjectData(string APIKeyHeader, bool AbortIfEmpty, string[] ColumnName, string DataBlockName, bool IsLastSyncedData, long TransactionID, BlueDataPushClient.BlueWebService.IDataRow[] Data, out bool HasWarningMessage, out string Message, out bool Result) {
            BlueDataPushClient.BlueWebService.ArdsDataObjectTransferRequest inValue = new BlueDataPushClient.BlueWebService.ArdsDataObjectTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.AbortIfEmpty = AbortIfEmpty;
            inValue.ColumnName = ColumnName;
            inValue.DataBlockName = DataBlockName;
            inValue.IsLastSyncedData = IsLastSyncedData;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).PushObjectData(inValue);
            HasWarningMessage = retVal.HasWarningMessage;
            Message = retVal.Message;
            Result = retVal.Result;
            return retVal.ApiKeyHeader;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse2> PushObjectDataAsync(BlueDataPushClient.BlueWebService.ArdsDataObjectTransferRequest request) {
            return base.Channel.PushObjectDataAsync(request);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.PushObjectDataV2(BlueDataPushClient.BlueWebService.DataObjectTransferRequestV2 request) {
            return base.Channel.PushObjectDataV2(request);
        }
        
        public string PushObjectDataV2(string APIKeyHeader, string[] ColumnNamesList, string DataBlockName, long TransactionId, BlueDataPushClient.BlueWebService.IDataRow[] Data, out bool HasWarningMessage, out string Message, out bool Result) {
            BlueDataPushClient.BlueWebService.DataObjectTransferRequestV2 inValue = new BlueDataPushClient.BlueWebService.DataObjectTransferRequestV2();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnNamesList = ColumnNamesList;
            inValue.DataBlockName = DataBlockName;
            inValue.TransactionId = TransactionId;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).PushObjectDataV2(inValue);
            HasWarningMessage = retVal.HasWarningMessage;
            Message = retVal.Message;
            Result = retVal.Result;
            return retVal.ApiKeyHeader;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse2> PushObjectDataV2Async(BlueDataPushClient.BlueWebService.DataObjectTransferRequestV2 request) {
            return base.Channel.PushObjectDataV2Async(request);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.PushStreamData(BlueDataPushClient.BlueWebService.ArdsDataStreamTransferRequest request) {
            return base.Channel.PushStreamData(request);
        }
        
        public string PushStreamData(string APIKeyHeader, bool AbortIfEmpty, string[] ColumnName, string DataBlockName, bool IsLastSyncedData, long TransactionID, System.IO.Stream Data, out bool HasWarningMessage, out string Message, out bool Result) {
            BlueDataPushClient.BlueWebService.ArdsDataStreamTransferRequest inValue = new BlueDataPushClient.BlueWebService.ArdsDataStreamTransferRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.AbortIfEmpty = AbortIfEmpty;
            inValue.ColumnName = ColumnName;
            inValue.DataBlockName = DataBlockName;
            inValue.IsLastSyncedData = IsLastSyncedData;
            inValue.TransactionID = TransactionID;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).PushStreamData(inValue);
            HasWarningMessage = retVal.HasWarningMessage;
            Message = retVal.Message;
            Result = retVal.Result;
            return retVal.ApiKeyHeader;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse2> PushStreamDataAsync(BlueDataPushClient.BlueWebService.ArdsDataStreamTransferRequest request) {
            return base.Channel.PushStreamDataAsync(request);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.PushStreamDataV2(BlueDataPushClient.BlueWebService.DataStreamTransferRequestV2 request) {
            return base.Channel.PushStreamDataV2(request);
        }
        
        public string PushStreamDataV2(string APIKeyHeader, string[] ColumnNamesList, string DataBlockName, long TransactionId, System.IO.Stream Data, out bool HasWarningMessage, out string Message, out bool Result) {
            BlueDataPushClient.BlueWebService.DataStreamTransferRequestV2 inValue = new BlueDataPushClient.BlueWebService.DataStreamTransferRequestV2();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.ColumnNamesList = ColumnNamesList;
            inValue.DataBlockName = DataBlockName;
            inValue.TransactionId = TransactionId;
            inValue.Data = Data;
            BlueDataPushClient.BlueWebService.BaseResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).PushStreamDataV2(inValue);
            HasWarningMessage = retVal.HasWarningMessage;
            Message = retVal.Message;
            Result = retVal.Result;
            return retVal.ApiKeyHeader;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse2> PushStreamDataV2Async(BlueDataPushClient.BlueWebService.DataStreamTransferRequestV2 request) {
            return base.Channel.PushStreamDataV2Async(request);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.PrepareDataToFinzalizeImport(BlueDataPushClient.BlueWebService.BasicRequest request) {
            return base.Channel.PrepareDataToFinzalizeImport(request);
        }
        
        public string PrepareDataToFinzalizeImport(string APIKeyHeader, long TransactionID, out bool HasWarningMessage, out string Message, out bool Result) {
            BlueDataPushClient.BlueWebService.BasicRequest inValue = new BlueDataPushClient.BlueWebService.BasicRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.TransactionID = TransactionID;
            BlueDataPushClient.BlueWebService.BaseResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).PrepareDataToFinzalizeImport(inValue);
            HasWarningMessage = retVal.HasWarningMessage;
            Message = retVal.Message;
            Result = retVal.Result;
            return retVal.ApiKeyHeader;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse2> PrepareDataToFinzalizeImportAsync(BlueDataPushClient.BlueWebService.BasicRequest request) {
            return base.Channel.PrepareDataToFinzalizeImportAsync(request);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BlueDataPushClient.BlueWebService.BaseResponse2 BlueDataPushClient.BlueWebService.IBlueWebService.PrepareDataToFinzalizeImportV2(BlueDataPushClient.BlueWebService.BasicRequest request) {
            return base.Channel.PrepareDataToFinzalizeImportV2(request);
        }
        
        public string PrepareDataToFinzalizeImportV2(string APIKeyHeader, long TransactionID, out bool HasWarningMessage, out string Message, out bool Result) {
            BlueDataPushClient.BlueWebService.BasicRequest inValue = new BlueDataPushClient.BlueWebService.BasicRequest();
            inValue.APIKeyHeader = APIKeyHeader;
            inValue.TransactionID = TransactionID;
            BlueDataPushClient.BlueWebService.BaseResponse2 retVal = ((BlueDataPushClient.BlueWebService.IBlueWebService)(this)).PrepareDataToFinzalizeImportV2(inValue);
            HasWarningMessage = retVal.HasWarningMessage;
            Message = retVal.Message;
            Result = retVal.Result;
            return retVal.ApiKeyHeader;
        }
        
        public System.Threading.Tasks.Task<BlueDataPushClient.BlueWebService.BaseResponse2> PrepareDataToFinzalizeImportV2Async(BlueDataPushClient.BlueWebService.BasicRequest request) {
            return base.Channel.PrepareDataToFinzalizeImportV2Async(request);
        }
    }
}
