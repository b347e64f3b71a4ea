namespace BlueDataPushClient.BlueWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="BlueWebService.IBlueWebService")]
    public interface IBlueWebService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetCsvReportData", ReplyAction="http://tempuri.org/IBlueWebService/GetCsvReportDataResponse")]
        StreamResponse GetCsvReportData(ReportExportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetCsvReportData", ReplyAction="http://tempuri.org/IBlueWebService/GetCsvReportDataResponse")]
        System.Threading.Tasks.Task<StreamResponse> GetCsvReportDataAsync(ReportExportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetCSVReportDataCount", ReplyAction="http://tempuri.org/IBlueWebService/GetCSVReportDataCountResponse")]
        int GetCSVReportDataCount(string reportID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetCSVReportDataCount", ReplyAction="http://tempuri.org/IBlueWebService/GetCSVReportDataCountResponse")]
        System.Threading.Tasks.Task<int> GetCSVReportDataCountAsync(string reportID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/RegisterImport", ReplyAction="http://tempuri.org/IBlueWebService/RegisterImportResponse")]
        RegisterImportResponse RegisterImport(RegisterImportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/RegisterImport", ReplyAction="http://tempuri.org/IBlueWebService/RegisterImportResponse")]
        System.Threading.Tasks.Task<RegisterImportResponse> RegisterImportAsync(RegisterImportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteDataObjectImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteDataObjectImportResponse")]
        BaseResponse ExecuteDataObjectImport(DataObjectTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteDataObjectImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteDataObjectImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> ExecuteDataObjectImportAsync(DataObjectTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteDataFileImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteDataFileImportResponse")]
        BaseResponse ExecuteDataFileImport(FileStreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteDataFileImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteDataFileImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> ExecuteDataFileImportAsync(FileStreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteDataStreamImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteDataStreamImportResponse")]
        BaseResponse ExecuteDataStreamImport(DataStreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteDataStreamImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteDataStreamImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> ExecuteDataStreamImportAsync(DataStreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteStreamImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteStreamImportResponse")]
        BaseResponse ExecuteStreamImport(StreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExecuteStreamImport", ReplyAction="http://tempuri.org/IBlueWebService/ExecuteStreamImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> ExecuteStreamImportAsync(StreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/FinalizeImport", ReplyAction="http://tempuri.org/IBlueWebService/FinalizeImportResponse")]
        BaseResponse FinalizeImport(FinalizeImportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/FinalizeImport", ReplyAction="http://tempuri.org/IBlueWebService/FinalizeImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> FinalizeImportAsync(FinalizeImportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/CancelImport", ReplyAction="http://tempuri.org/IBlueWebService/CancelImportResponse")]
        BaseResponse CancelImport(CancelImportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/CancelImport", ReplyAction="http://tempuri.org/IBlueWebService/CancelImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> CancelImportAsync(CancelImportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ReportFailImport", ReplyAction="http://tempuri.org/IBlueWebService/ReportFailImportResponse")]
        BaseResponse ReportFailImport(ReportImportFailureRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ReportFailImport", ReplyAction="http://tempuri.org/IBlueWebService/ReportFailImportResponse")]
        System.Threading.Tasks.Task<BaseResponse> ReportFailImportAsync(ReportImportFailureRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataSourceList", ReplyAction="http://tempuri.org/IBlueWebService/GetDataSourceListResponse")]
        DataSourceResponse GetDataSourceList(BaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataSourceList", ReplyAction="http://tempuri.org/IBlueWebService/GetDataSourceListResponse")]
        System.Threading.Tasks.Task<DataSourceResponse> GetDataSourceListAsync(BaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataSourceSchemaColumns", ReplyAction="http://tempuri.org/IBlueWebService/GetDataSourceSchemaColumnsResponse")]
        DataSourceSchemaResponse GetDataSourceSchemaColumns(DataSourceSchemaRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataSourceSchemaColumns", ReplyAction="http://tempuri.org/IBlueWebService/GetDataSourceSchemaColumnsResponse")]
        System.Threading.Tasks.Task<DataSourceSchemaResponse> GetDataSourceSchemaColumnsAsync(DataSourceSchemaRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/SendDataImportResultEmail", ReplyAction="http://tempuri.org/IBlueWebService/SendDataImportResultEmailResponse")]
        BaseResponse SendDataImportResultEmail(SendEmailRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/SendDataImportResultEmail", ReplyAction="http://tempuri.org/IBlueWebService/SendDataImportResultEmailResponse")]
        System.Threading.Tasks.Task<BaseResponse> SendDataImportResultEmailAsync(SendEmailRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataBlockInformation", ReplyAction="http://tempuri.org/IBlueWebService/GetDataBlockInformationResponse")]
        DataBlockInfoResponse GetDataBlockInformation(BasicRequestDataSourceId request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataBlockInformation", ReplyAction="http://tempuri.org/IBlueWebService/GetDataBlockInformationResponse")]
        System.Threading.Tasks.Task<DataBlockInfoResponse> GetDataBlockInformationAsync(BasicRequestDataSourceId request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataBlockRelationList", ReplyAction="http://tempuri.org/IBlueWebService/GetDataBlockRelationListResponse")]
        DataBlockRelationsResponse GetDataBlockRelationList(BasicRequestDataSourceId request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetDataBlockRelationList", ReplyAction="http://tempuri.org/IBlueWebService/GetDataBlockRelationListResponse")]
        System.Threading.Tasks.Task<DataBlockRelationsResponse> GetDataBlockRelationListAsync(BasicRequestDataSourceId request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetWebMethodList", ReplyAction="http://tempuri.org/IBlueWebService/GetWebMethodListResponse")]
        string[] GetWebMethodList();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetWebMethodList", ReplyAction="http://tempuri.org/IBlueWebService/GetWebMethodListResponse")]
        System.Threading.Tasks.Task<string[]> GetWebMethodListAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportData", ReplyAction="http://tempuri.org/IBlueWebService/ExportDataResponse")]
        FileStreamDownloadResponse ExportData(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportData", ReplyAction="http://tempuri.org/IBlueWebService/ExportDataResponse")]
        System.Threading.Tasks.Task<FileStreamDownloadResponse> ExportDataAsync(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportData_DTG", ReplyAction="http://tempuri.org/IBlueWebService/ExportData_DTGResponse")]
        FileStreamDownloadResponse ExportData_DTG(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportData_DTG", ReplyAction="http://tempuri.org/IBlueWebService/ExportData_DTGResponse")]
        System.Threading.Tasks.Task<FileStreamDownloadResponse> ExportData_DTGAsync(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetProgressStatus", ReplyAction="http://tempuri.org/IBlueWebService/GetProgressStatusResponse")]
        ProgressStatusResponse GetProgressStatus(ProgressStatusRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetProgressStatus", ReplyAction="http://tempuri.org/IBlueWebService/GetProgressStatusResponse")]
        System.Threading.Tasks.Task<ProgressStatusResponse> GetProgressStatusAsync(ProgressStatusRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetCurrentImportingDataSourceProcess", ReplyAction="http://tempuri.org/IBlueWebService/GetCurrentImportingDataSourceProcessResponse")]
        ProgressStatusResponse GetCurrentImportingDataSourceProcess(BaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/GetCurrentImportingDataSourceProcess", ReplyAction="http://tempuri.org/IBlueWebService/GetCurrentImportingDataSourceProcessResponse")]
        System.Threading.Tasks.Task<ProgressStatusResponse> GetCurrentImportingDataSourceProcessAsync(BaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/TestWebService", ReplyAction="http://tempuri.org/IBlueWebService/TestWebServiceResponse")]
        BaseResponse TestWebService(BaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/TestWebService", ReplyAction="http://tempuri.org/IBlueWebService/TestWebServiceResponse")]
        System.Threading.Tasks.Task<BaseResponse> TestWebServiceAsync(BaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportDataSourceDifference", ReplyAction="http://tempuri.org/IBlueWebService/ExportDataSourceDifferenceResponse")]
        FileStreamDownloadResponse2 ExportDataSourceDifference(FileStreamDownloadRequest2 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportDataSourceDifference", ReplyAction="http://tempuri.org/IBlueWebService/ExportDataSourceDifferenceResponse")]
        System.Threading.Tasks.Task<FileStreamDownloadResponse2> ExportDataSourceDifferenceAsync(FileStreamDownloadRequest2 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportARDSData", ReplyAction="http://tempuri.org/IBlueWebService/ExportARDSDataResponse")]
        FileStreamDownloadResponse3 ExportARDSData(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportARDSData", ReplyAction="http://tempuri.org/IBlueWebService/ExportARDSDataResponse")]
        System.Threading.Tasks.Task<FileStreamDownloadResponse3> ExportARDSDataAsync(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportData2", ReplyAction="http://tempuri.org/IBlueWebService/ExportData2Response")]
        FileStreamDownloadResponse3 ExportData2(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/ExportData2", ReplyAction="http://tempuri.org/IBlueWebService/ExportData2Response")]
        System.Threading.Tasks.Task<FileStreamDownloadResponse3> ExportData2Async(FileStreamDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushObjectData", ReplyAction="http://tempuri.org/IBlueWebService/PushObjectDataResponse")]
        BaseResponse2 PushObjectData(ArdsDataObjectTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushObjectData", ReplyAction="http://tempuri.org/IBlueWebService/PushObjectDataResponse")]
        System.Threading.Tasks.Task<BaseResponse2> PushObjectDataAsync(ArdsDataObjectTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushObjectDataV2", ReplyAction="http://tempuri.org/IBlueWebService/PushObjectDataV2Response")]
        BaseResponse2 PushObjectDataV2(DataObjectTransferRequestV2 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushObjectDataV2", ReplyAction="http://tempuri.org/IBlueWebService/PushObjectDataV2Response")]
        System.Threading.Tasks.Task<BaseResponse2> PushObjectDataV2Async(DataObjectTransferRequestV2 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushStreamData", ReplyAction="http://tempuri.org/IBlueWebService/PushStreamDataResponse")]
        BaseResponse2 PushStreamData(ArdsDataStreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushStreamData", ReplyAction="http://tempuri.org/IBlueWebService/PushStreamDataResponse")]
        System.Threading.Tasks.Task<BaseResponse2> PushStreamDataAsync(ArdsDataStreamTransferRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushStreamDataV2", ReplyAction="http://tempuri.org/IBlueWebService/PushStreamDataV2Response")]
        BaseResponse2 PushStreamDataV2(DataStreamTransferRequestV2 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PushStreamDataV2", ReplyAction="http://tempuri.org/IBlueWebService/PushStreamDataV2Response")]
        System.Threading.Tasks.Task<BaseResponse2> PushStreamDataV2Async(DataStreamTransferRequestV2 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImport", ReplyAction="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImportResponse")]
        BaseResponse2 PrepareDataToFinzalizeImport(BasicRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImport", ReplyAction="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImportResponse")]
        System.Threading.Tasks.Task<BaseResponse2> PrepareDataToFinzalizeImportAsync(BasicRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImportV2", ReplyAction="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImportV2Response")]
        BaseResponse2 PrepareDataToFinzalizeImportV2(BasicRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImportV2", ReplyAction="http://tempuri.org/IBlueWebService/PrepareDataToFinzalizeImportV2Response")]
        System.Threading.Tasks.Task<BaseResponse2> PrepareDataToFinzalizeImportV2Async(BasicRequest request);
    }
}
