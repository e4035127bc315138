namespace com.baidu.api.sem.pro.v2.keywordV2 {
    [System.ServiceModel.ServiceContractAttribute(
        Namespace="https://api.baidu.com/sem/sms/v2",
        ConfigurationName="keywordV2.KeywordService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.ServiceModel", "3.0.0.0")]
    public interface KeywordService {
        [System.ServiceModel.XmlSerializerFormatAttribute]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordIdByAdgroupId",
            ReplyAction="*")]
        getKeywordIdByAdgroupIdResponse getKeywordIdByAdgroupId(
            getKeywordIdByAdgroupIdRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordByAdgroupId",
            ReplyAction="*")]
        getKeywordByAdgroupIdResponse getKeywordByAdgroupId(
            getKeywordByAdgroupIdRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordByKeywordId",
            ReplyAction="*")]
        getKeywordByKeywordIdResponse getKeywordByKeywordId(
            getKeywordByKeywordIdRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/addKeyword",
            ReplyAction="*")]
        addKeywordResponse addKeyword(
            addKeywordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/updateKeyword",
            ReplyAction="*")]
        updateKeywordResponse updateKeyword(
            updateKeywordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/deleteKeyword",
            ReplyAction="*")]
        deleteKeywordResponse deleteKeyword(
            deleteKeywordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/activateKeyword",
            ReplyAction="*")]
        activateKeywordResponse activateKeyword(
            activateKeywordRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordStatus",
            ReplyAction="*")]
        getKeywordStatusResponse getKeywordStatus(
            getKeywordStatusRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordStatusZip",
            ReplyAction="*")]
        getKeywordStatusZipResponse getKeywordStatusZip(
            getKeywordStatusZipRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordQuality",
            ReplyAction="*")]
        getKeywordQualityResponse getKeywordQuality(
            getKeywordQualityRequest request);
        [System.ServiceModel.XmlSerializerFormat]
        [System.ServiceModel.OperationContractAttribute(
            Action="https://api.baidu.com/sem/sms/v2/KeywordService/getKeywordQualityZip",
            ReplyAction="*")]
        getKeywordQualityZipResponse getKeywordQualityZip(
            getKeywordQualityZipRequest request);
    }
}
