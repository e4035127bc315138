namespace com.baidu.api.sem.pro.v3.accountV3 {
    
    
    /// <summary>
    /// AccountService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class AccountServiceClient {
        
        private AccountServiceSoap service = new AccountServiceSoap();
        
        public ResHeader getAccountInfo(AuthHeader AuthHeader, string[] accountFields, out AccountInfoType accountInfoType) {
            this.service.AuthHeaderValue = AuthHeader;
            accountInfoType = this.service.getAccountInfo(accountFields);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader updateAccountInfo(AuthHeader AuthHeader, ref AccountInfoType accountInfoType) {
            this.service.AuthHeaderValue = AuthHeader;
            accountInfoType = this.service.updateAccountInfo(accountInfoType);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AccountServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class AccountServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public AccountServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "AccountService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AccountService/getAccountInfo", RequestElementName="getAccountInfoRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getAccountInfoResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("accountInfoType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AccountInfoType getAccountInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string[] accountFields) {
            object[] results = this.Invoke("getAccountInfo", new object[] {accountFields});
            return ((AccountInfoType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AccountService/updateAccountInfo", RequestElementName="updateAccountInfoRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="updateAccountInfoResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("accountInfoType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AccountInfoType updateAccountInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] AccountInfoType accountInfoType) {
            object[] results = this.Invoke("updateAccountInfo", new object[] {accountInfoType});
            return ((AccountInfoType)(results[0]));
        }
    }
}
