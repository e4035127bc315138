namespace com.baidu.api.sem.pro.v3.krV3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/sms/v3", ConfigurationName="krV3.KRService")]
    public interface KRService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/sms/v3/KRService/getAdGroupBySeedWords", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAdGroupBySeedWordsResponse getAdGroupBySeedWords(getAdGroupBySeedWordsRequest request);
    }
}
