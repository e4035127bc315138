namespace com.baidu.api.sem.pro.v3.campaignV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v3", ConfigurationName="campaignV3.CampaignService")]
    public interface CampaignService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CampaignService/getAllCampaignId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllCampaignIdResponse getAllCampaignId(getAllCampaignIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CampaignService/getCampaignByCampaignId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getCampaignByCampaignIdResponse getCampaignByCampaignId(getCampaignByCampaignIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CampaignService/getAllCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllCampaignResponse getAllCampaign(getAllCampaignRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CampaignService/addCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addCampaignResponse addCampaign(addCampaignRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CampaignService/updateCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateCampaignResponse updateCampaign(updateCampaignRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CampaignService/deleteCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteCampaignResponse deleteCampaign(deleteCampaignRequest request);
    }
}
