namespace com.baidu.api.sem.pro.v3.adgroupV3 {
    
    
    /// <summary>
    /// AdgroupService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class AdgroupServiceClient {
        
        private AdgroupServiceSoap service = new AdgroupServiceSoap();
        
        public ResHeader getAdgroupByAdgroupId(AuthHeader AuthHeader, long[] adgroupIds, out AdgroupType[] adgroupTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            adgroupTypes = this.service.getAdgroupByAdgroupId(adgroupIds);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getAdgroupByCampaignId(AuthHeader AuthHeader, long[] campaignIds, out CampaignAdgroup[] campaignAdgroups) {
            this.service.AuthHeaderValue = AuthHeader;
            campaignAdgroups = this.service.getAdgroupByCampaignId(campaignIds);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getAdgroupIdByCampaignId(AuthHeader AuthHeader, long[] campaignIds, out CampaignAdgroupId[] campaignAdgroupIds) {
            this.service.AuthHeaderValue = AuthHeader;
            campaignAdgroupIds = this.service.getAdgroupIdByCampaignId(campaignIds);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader addAdgroup(AuthHeader AuthHeader, ref AdgroupType[] adgroupTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            adgroupTypes = this.service.addAdgroup(adgroupTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader updateAdgroup(AuthHeader AuthHeader, ref AdgroupType[] adgroupTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            adgroupTypes = this.service.updateAdgroup(adgroupTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader deleteAdgroup(AuthHeader AuthHeader, long[] adgroupIds, out string response) {
            this.service.AuthHeaderValue = AuthHeader;
            response = this.service.deleteAdgroup(adgroupIds);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AdgroupServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class AdgroupServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public AdgroupServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "AdgroupService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AdgroupService/getAdgroupByAdgroupId", RequestElementName="getAdgroupByAdgroupIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getAdgroupByAdgroupIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("adgroupTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdgroupType[] getAdgroupByAdgroupId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] adgroupIds) {
            object[] results = this.Invoke("getAdgroupByAdgroupId", new object[] {adgroupIds});
            return ((AdgroupType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AdgroupService/getAdgroupByCampaignId", RequestElementName="getAdgroupByCampaignIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getAdgroupByCampaignIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("campaignAdgroups", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CampaignAdgroup[] getAdgroupByCampaignId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] campaignIds) {
            object[] results = this.Invoke("getAdgroupByCampaignId", new object[] {campaignIds});
            return ((CampaignAdgroup[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AdgroupService/getAdgroupIdByCampaignId", RequestElementName="getAdgroupIdByCampaignIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getAdgroupIdByCampaignIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("campaignAdgroupIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CampaignAdgroupId[] getAdgroupIdByCampaignId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] campaignIds) {
            object[] results = this.Invoke("getAdgroupIdByCampaignId", new object[] {campaignIds});
            return ((CampaignAdgroupId[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AdgroupService/addAdgroup", RequestElementName="addAdgroupRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="addAdgroupResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("adgroupTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdgroupType[] addAdgroup([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] AdgroupType[] adgroupTypes) {
            object[] results = this.Invoke("addAdgroup", new object[] {adgroupTypes});
            return ((AdgroupType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AdgroupService/updateAdgroup", RequestElementName="updateAdgroupRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="updateAdgroupResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("adgroupTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdgroupType[] updateAdgroup([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] AdgroupType[] adgroupTypes) {
            object[] results = this.Invoke("updateAdgroup", new object[] {adgroupTypes});
            return ((AdgroupType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/AdgroupService/deleteAdgroup", RequestElementName="deleteAdgroupRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="deleteAdgroupResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("response", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deleteAdgroup([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] adgroupIds) {
            object[] results = this.Invoke("deleteAdgroup", new object[] {adgroupIds});
            return ((string)(results[0]));
        }
    }
}
