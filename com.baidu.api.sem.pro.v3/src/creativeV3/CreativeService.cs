namespace com.baidu.api.sem.pro.v3.creativeV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v3", ConfigurationName="creativeV3.CreativeService")]
    public interface CreativeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/addCreative", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addCreativeResponse addCreative(addCreativeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/updateCreative", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateCreativeResponse updateCreative(updateCreativeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/activateCreative", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        activateCreativeResponse activateCreative(activateCreativeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/deleteCreative", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteCreativeResponse deleteCreative(deleteCreativeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeIdByAdgroupId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getCreativeIdByAdgroupIdResponse getCreativeIdByAdgroupId(getCreativeIdByAdgroupIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeByAdgroupId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getCreativeByAdgroupIdResponse getCreativeByAdgroupId(getCreativeByAdgroupIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeByCreativeId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getCreativeByCreativeIdResponse getCreativeByCreativeId(getCreativeByCreativeIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getCreativeStatusResponse getCreativeStatus(getCreativeStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeStatusZip", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getCreativeStatusZipResponse getCreativeStatusZip(getCreativeStatusZipRequest request);
    }
}
