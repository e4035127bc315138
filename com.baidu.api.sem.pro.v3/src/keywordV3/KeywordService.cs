namespace com.baidu.api.sem.pro.v3.keywordV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v3", ConfigurationName="keywordV3.KeywordService")]
    public interface KeywordService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/addKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addKeywordResponse addKeyword(addKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/updateKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateKeywordResponse updateKeyword(updateKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/deleteKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteKeywordResponse deleteKeyword(deleteKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/activateKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        activateKeywordResponse activateKeyword(activateKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordIdByAdgroupId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordIdByAdgroupIdResponse getKeywordIdByAdgroupId(getKeywordIdByAdgroupIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordByAdgroupId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordByAdgroupIdResponse getKeywordByAdgroupId(getKeywordByAdgroupIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordByKeywordId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordByKeywordIdResponse getKeywordByKeywordId(getKeywordByKeywordIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordStatusResponse getKeywordStatus(getKeywordStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordStatusZip", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordStatusZipResponse getKeywordStatusZip(getKeywordStatusZipRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordQuality", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordQualityResponse getKeywordQuality(getKeywordQualityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordQualityZip", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordQualityZipResponse getKeywordQualityZip(getKeywordQualityZipRequest request);
    }
}
