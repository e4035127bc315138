namespace com.baidu.api.sem.pro.v1.accountservice {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/pro/v1", ConfigurationName="accountservice.AccountService")]
    public interface AccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=AccountService&method=getAccountInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAccountInfoResponse getAccountInfo(getAccountInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=AccountService&method=updateAccountInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updateAccountInfoResponse updateAccountInfo(updateAccountInfoRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=AccountService&method=getChangedItemIds", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getChangedItemIdsResponse getChangedItemIds(getChangedItemIdsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=AccountService&method=getOpenDomains", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getOpenDomainsResponse getOpenDomains(getOpenDomainsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=AccountService&method=getBalance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getBalanceResponse getBalance(getBalanceRequest request);
    }
}
