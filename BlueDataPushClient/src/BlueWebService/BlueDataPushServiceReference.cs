namespace BlueDataPushClient.BlueWebService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileStreamDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class FileStreamDownloadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int DataSourceConnectionType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string[] DataSourceFields;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string DataSourceId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string DataSourceType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public bool ExportFromDigTable;
        
        public FileStreamDownloadRequest() {
        }
        
        public FileStreamDownloadRequest(string APIKeyHeader, int DataSourceConnectionType, string[] DataSourceFields, string DataSourceId, string DataSourceType, bool ExportFromDigTable) {
            this.APIKeyHeader = APIKeyHeader;
            this.DataSourceConnectionType = DataSourceConnectionType;
            this.DataSourceFields = DataSourceFields;
            this.DataSourceId = DataSourceId;
            this.DataSourceType = DataSourceType;
            this.ExportFromDigTable = ExportFromDigTable;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ProgressStatusRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ProgressStatusRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string DataSourceId;
        
        public ProgressStatusRequest() {
        }
        
        public ProgressStatusRequest(string APIKeyHeader, string DataSourceId) {
            this.APIKeyHeader = APIKeyHeader;
            this.DataSourceId = DataSourceId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ProgressStatusResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ProgressStatusResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string DataSourceId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int ProgressStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public long TransactionId;
        
        public ProgressStatusResponse() {
        }
        
        public ProgressStatusResponse(string APIKeyHeader, string Message, string DataSourceId, int ProgressStatus, long TransactionId) {
            this.APIKeyHeader = APIKeyHeader;
            this.Message = Message;
            this.DataSourceId = DataSourceId;
            this.ProgressStatus = ProgressStatus;
            this.TransactionId = TransactionId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileStreamDownloadRequest2", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class FileStreamDownloadRequest2 {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string DataSourceId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string DataSourceType;
        
        public FileStreamDownloadRequest2() {
        }
        
        public FileStreamDownloadRequest2(string APIKeyHeader, string DataSourceId, string DataSourceType) {
            this.APIKeyHeader = APIKeyHeader;
            this.DataSourceId = DataSourceId;
            this.DataSourceType = DataSourceType;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ArdsDataObjectTransferRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ArdsDataObjectTransferRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool AbortIfEmpty;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string[] ColumnName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string DataBlockName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool IsLastSyncedData;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long TransactionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public IDataRow[] Data;
        
        public ArdsDataObjectTransferRequest() {
        }
        
        public ArdsDataObjectTransferRequest(string APIKeyHeader, bool AbortIfEmpty, string[] ColumnName, string DataBlockName, bool IsLastSyncedData, long TransactionID, IDataRow[] Data) {
            this.APIKeyHeader = APIKeyHeader;
            this.AbortIfEmpty = AbortIfEmpty;
            this.ColumnName = ColumnName;
            this.DataBlockName = DataBlockName;
            this.IsLastSyncedData = IsLastSyncedData;
            this.TransactionID = TransactionID;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BaseResponse2", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BaseResponse2 {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ApiKeyHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool HasWarningMessage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string Message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool Result;
        
        public BaseResponse2() {
        }
        
        public BaseResponse2(string ApiKeyHeader, bool HasWarningMessage, string Message, bool Result) {
            this.ApiKeyHeader = ApiKeyHeader;
            this.HasWarningMessage = HasWarningMessage;
            this.Message = Message;
            this.Result = Result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DataObjectTransferRequestV2", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DataObjectTransferRequestV2 {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string[] ColumnNamesList;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string DataBlockName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long TransactionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public IDataRow[] Data;
        
        public DataObjectTransferRequestV2() {
        }
        
        public DataObjectTransferRequestV2(string APIKeyHeader, string[] ColumnNamesList, string DataBlockName, long TransactionId, IDataRow[] Data) {
            this.APIKeyHeader = APIKeyHeader;
            this.ColumnNamesList = ColumnNamesList;
            this.DataBlockName = DataBlockName;
            this.TransactionId = TransactionId;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ArdsDataStreamTransferRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ArdsDataStreamTransferRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool AbortIfEmpty;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string[] ColumnName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string DataBlockName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool IsLastSyncedData;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long TransactionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream Data;
        
        public ArdsDataStreamTransferRequest() {
        }
        
        public ArdsDataStreamTransferRequest(string APIKeyHeader, bool AbortIfEmpty, string[] ColumnName, string DataBlockName, bool IsLastSyncedData, long TransactionID, System.IO.Stream Data) {
            this.APIKeyHeader = APIKeyHeader;
            this.AbortIfEmpty = AbortIfEmpty;
            this.ColumnName = ColumnName;
            this.DataBlockName = DataBlockName;
            this.IsLastSyncedData = IsLastSyncedData;
            this.TransactionID = TransactionID;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DataStreamTransferRequestV2", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DataStreamTransferRequestV2 {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string[] ColumnNamesList;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string DataBlockName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long TransactionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream Data;
        
        public DataStreamTransferRequestV2() {
        }
        
        public DataStreamTransferRequestV2(string APIKeyHeader, string[] ColumnNamesList, string DataBlockName, long TransactionId, System.IO.Stream Data) {
            this.APIKeyHeader = APIKeyHeader;
            this.ColumnNamesList = ColumnNamesList;
            this.DataBlockName = DataBlockName;
            this.TransactionId = TransactionId;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BasicRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BasicRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string APIKeyHeader;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long TransactionID;
        
        public BasicRequest() {
        }
        
        public BasicRequest(string APIKeyHeader, long TransactionID) {
            this.APIKeyHeader = APIKeyHeader;
            this.TransactionID = TransactionID;
        }
    }
}
