namespace com.baidu.api.sem.pro.v1.keywordservice {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml;

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum KeywordTypeMatchType {
        
        /// <remarks/>
        AbroadMatch,
        
        /// <remarks/>
        PhraseMatch,
        
        /// <remarks/>
        ExactMatch,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/pro/v1", ConfigurationName="keywordservice.KeywordService")]
    public interface KeywordService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=KeywordService&method=addKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addKeywordResponse addKeyword(addKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=KeywordService&method=deleteKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteKeywordResponse deleteKeyword(deleteKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=KeywordService&method=updateKeyword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateKeywordResponse updateKeyword(updateKeywordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=KeywordService&method=getKeywordByUnitId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordByUnitIdResponse getKeywordByUnitId(getKeywordByUnitIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=KeywordService&method=getKeywordByKeywordId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordByKeywordIdResponse getKeywordByKeywordId(getKeywordByKeywordIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=KeywordService&method=getKeywordIdByUnitId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getKeywordIdByUnitIdResponse getKeywordIdByUnitId(getKeywordIdByUnitIdRequest request);
    }
}
