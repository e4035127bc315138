namespace com.baidu.api.sem.pro.v1.reportservice {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml;

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum WordMatchTypeWordmatch {
        
        /// <remarks/>
        BlearMatch,
        
        /// <remarks/>
        ExactMatch,
        
        /// <remarks/>
        AbroadMatch,
        
        /// <remarks/>
        PhraseMatch,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum StatRangeTypeStatrange {
        
        /// <remarks/>
        Account,
        
        /// <remarks/>
        Plan,
        
        /// <remarks/>
        KeywordGroup,
        
        /// <remarks/>
        Unit,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum ExpandPlatformTypePlatformtype {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Search,
        
        /// <remarks/>
        Union,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum StatObjTypeStatobj {
        
        /// <remarks/>
        Keyword,
        
        /// <remarks/>
        Idea,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public enum ReportObjTypeReporttype {
        
        /// <remarks/>
        Account,
        
        /// <remarks/>
        Region,
        
        /// <remarks/>
        WordMatch,
        
        /// <remarks/>
        TimeSpan,
        
        /// <remarks/>
        ImpressionRate,
        
        /// <remarks/>
        SearchWord,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/pro/v1", ConfigurationName="reportservice.ReportService")]
    public interface ReportService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=ReportService&method=getClassicReportId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getClassicReportIdResponse getClassicReportId(getClassicReportIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=ReportService&method=getReportState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getReportStateResponse getReportState(getReportStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=ReportService&method=getReportFileUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getReportFileUrlResponse getReportFileUrl(getReportFileUrlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=ReportService&method=getProfessionalReportId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getProfessionalReportIdResponse getProfessionalReportId(getProfessionalReportIdRequest request);
    }
}
