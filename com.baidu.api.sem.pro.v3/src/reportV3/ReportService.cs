namespace com.baidu.api.sem.pro.v3.reportV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v3", ConfigurationName="reportV3.ReportService")]
    public interface ReportService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/ReportService/getRealTimeData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getRealTimeDataResponse getRealTimeData(getRealTimeDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/ReportService/getProfessionalReportId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getProfessionalReportIdResponse getProfessionalReportId(getProfessionalReportIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/ReportService/getReportState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getReportStateResponse getReportState(getReportStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/ReportService/getReportFileUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getReportFileUrlResponse getReportFileUrl(getReportFileUrlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/ReportService/getRealTimeQueryData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getRealTimeQueryDataResponse getRealTimeQueryData(getRealTimeQueryDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/ReportService/getRealTimePairData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getRealTimePairDataResponse getRealTimePairData(getRealTimePairDataRequest request);
    }
}
