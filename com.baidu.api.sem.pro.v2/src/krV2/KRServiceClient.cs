namespace com.baidu.api.sem.pro.v2.krV2 {
    
    
    /// <summary>
    /// KRService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class KRServiceClient {
        
        private KRServiceSoap service = new KRServiceSoap();
        
        public ResHeader getKRbySeedWord(AuthHeader AuthHeader, string seedWord, SeedFilter seedFilter, ref KRResult[] krResult) {
            this.service.AuthHeaderValue = AuthHeader;
            krResult = this.service.getKRbySeedWord(seedWord, seedFilter);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="KRServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v2")]
    public partial class KRServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public KRServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v2.Properties.Settings.Default.SmsV2Url + "KRService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v2/KRService/getKRbySeedWord", RequestElementName="getKRbySeedWordRequest", RequestNamespace="https://api.baidu.com/sem/sms/v2", ResponseElementName="getKRbySeedWordResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("krResult", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public KRResult[] getKRbySeedWord([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string seedWord, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] SeedFilter seedFilter) {
            object[] results = this.Invoke("getKRbySeedWord", new object[] {seedWord, seedFilter});
            return ((KRResult[])(results[0]));
        }
    }
}
