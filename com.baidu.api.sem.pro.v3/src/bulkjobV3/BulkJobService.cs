namespace com.baidu.api.sem.pro.v3.bulkjobV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v3", ConfigurationName="bulkjobV3.BulkJobService")]
    public interface BulkJobService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getFileState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getFileStateResponse getFileState(getFileStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getAllChangedObjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllChangedObjectsResponse getAllChangedObjects(getAllChangedObjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getChangedItemId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedItemIdResponse getChangedItemId(getChangedItemIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getFilePath", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getFilePathResponse getFilePath(getFilePathRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getChangedCampaignId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedCampaignIdResponse getChangedCampaignId(getChangedCampaignIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getChangedId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedIdResponse getChangedId(getChangedIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getChangedNewCreativeId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedNewCreativeIdResponse getChangedNewCreativeId(getChangedNewCreativeIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getChangedScale", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedScaleResponse getChangedScale(getChangedScaleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getAllObjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllObjectsResponse getAllObjects(getAllObjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getChangedAdgroupId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedAdgroupIdResponse getChangedAdgroupId(getChangedAdgroupIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/BulkJobService/getSelectedObjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getSelectedObjectsResponse getSelectedObjects(getSelectedObjectsRequest request);
    }
}
