namespace com.baidu.api.sem.pro.v2.krV2 {
    [System.ServiceModel.ServiceContractAttribute(
        Namespace="https://api.baidu.com/sem/sms/v2",
        ConfigurationName="krV2.KRService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.ServiceModel", "3.0.0.0")]
    public interface KRService {
        [System.ServiceModel.XmlSerializerFormatAttribute]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRbySeedWord",
            ReplyAction="*")]
        getKRbySeedWordResponse getKRbySeedWord(
            getKRbySeedWordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRFileIdbySeedWord",
            ReplyAction="*")]
        getKRFileIdbySeedWordResponse getKRFileIdbySeedWord(
            getKRFileIdbySeedWordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRFileState",
            ReplyAction="*")]
        getKRFileStateResponse getKRFileState(
            getKRFileStateRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRFilePath",
            ReplyAction="*")]
        getKRFilePathResponse getKRFilePath(
            getKRFilePathRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRQuota",
            ReplyAction="*")]
        getKRQuotaResponse getKRQuota(
            getKRQuotaRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRbySeedUrl",
            ReplyAction="*")]
        getKRbySeedUrlResponse getKRbySeedUrl(
            getKRbySeedUrlRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getSeedWord",
            ReplyAction="*")]
        getSeedWordResponse getSeedWord(
            getSeedWordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getSeedUrl",
            ReplyAction="*")]
        getSeedUrlResponse getSeedUrl(
            getSeedUrlRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KRService/getKRCustom",
            ReplyAction="*")]
        getKRCustomResponse getKRCustom(
            getKRCustomRequest request);
    }
}
