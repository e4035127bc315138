namespace com.baidu.api.sem.pro.v1.ideaservice {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/pro/v1", ConfigurationName="ideaservice.IdeaService")]
    public interface IdeaService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=addIdea", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addIdeaResponse addIdea(addIdeaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=addIdea2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addIdea2Response addIdea2(addIdea2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=deleteIdea", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteIdeaResponse deleteIdea(deleteIdeaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=updateIdea", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateIdeaResponse updateIdea(updateIdeaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=updateIdea2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateIdea2Response updateIdea2(updateIdea2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=getIdeaByUnitId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getIdeaByUnitIdResponse getIdeaByUnitId(getIdeaByUnitIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=getIdeaByUnitId2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getIdeaByUnitId2Response getIdeaByUnitId2(getIdeaByUnitId2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=getIdeaByIdeaId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getIdeaByIdeaIdResponse getIdeaByIdeaId(getIdeaByIdeaIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=getIdeaByIdeaId2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getIdeaByIdeaId2Response getIdeaByIdeaId2(getIdeaByIdeaId2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=IdeaService&method=getIdeaIdByUnitId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getIdeaIdByUnitIdResponse getIdeaIdByUnitId(getIdeaIdByUnitIdRequest request);
    }
}
