namespace com.baidu.api.sem.pro.v3.folderV2 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v2", ConfigurationName="folderV2.FolderService")]
    public interface FolderService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/getFolder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getFolderResponse getFolder(getFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/getMonitorWordByMonitorId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getMonitorWordByMonitorIdResponse getMonitorWordByMonitorId(getMonitorWordByMonitorIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/getMonitorWordByFolderId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getMonitorWordByFolderIdResponse getMonitorWordByFolderId(getMonitorWordByFolderIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/getMonitorWordByKeywordId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getMonitorWordByKeywordIdResponse getMonitorWordByKeywordId(getMonitorWordByKeywordIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/addFolder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addFolderResponse addFolder(addFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/updateFolder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateFolderResponse updateFolder(updateFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/deleteFolder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteFolderResponse deleteFolder(deleteFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/addMonitorWord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addMonitorWordResponse addMonitorWord(addMonitorWordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v2/FolderService/deleteMonitorWord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deleteMonitorWordResponse deleteMonitorWord(deleteMonitorWordRequest request);
    }
}
