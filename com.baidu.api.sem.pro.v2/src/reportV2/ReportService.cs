namespace com.baidu.api.sem.pro.v2.reportV2 {
    [System.ServiceModel.ServiceContractAttribute(
        Namespace="https://api.baidu.com/sem/sms/v2",
        ConfigurationName="reportV2.ReportService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.ServiceModel", "3.0.0.0")]
    public interface ReportService {
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/ReportService/getProfessionalReportId",
            ReplyAction="*")]
        getProfessionalReportIdResponse getProfessionalReportId(
            getProfessionalReportIdRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/ReportService/getReportState",
            ReplyAction="*")]
        getReportStateResponse getReportState(
            getReportStateRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/ReportService/getReportFileUrl",
            ReplyAction="*")]
        getReportFileUrlResponse getReportFileUrl(
            getReportFileUrlRequest request);
    }
}
