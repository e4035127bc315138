namespace com.baidu.api.sem.pro.v3.campaignV3 {
    
    
    /// <summary>
    /// CampaignService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class CampaignServiceClient {
        
        private CampaignServiceSoap service = new CampaignServiceSoap();
        
        public ResHeader getAllCampaign(AuthHeader AuthHeader, out CampaignType[] campaignTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            campaignTypes = this.service.getAllCampaign();
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getCampaignByCampaignId(AuthHeader AuthHeader, long[] campaignIds, out CampaignType[] campaignTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            campaignTypes = this.service.getCampaignByCampaignId(campaignIds);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader addCampaign(AuthHeader AuthHeader, ref CampaignType[] campaignTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            campaignTypes = this.service.addCampaign(campaignTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader updateCampaign(AuthHeader AuthHeader, ref CampaignType[] campaignTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            campaignTypes = this.service.updateCampaign(campaignTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader deleteCampaign(AuthHeader AuthHeader, long[] campaignIds, out int result) {
            this.service.AuthHeaderValue = AuthHeader;
            result = this.service.deleteCampaign(campaignIds);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CampaignServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class CampaignServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public CampaignServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "CampaignService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CampaignService/getAllCampaign", RequestElementName="getAllCampaignRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getAllCampaignResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CampaignType[] getAllCampaign() {
            object[] results = this.Invoke("getAllCampaign", new object[] {});
            return ((CampaignType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CampaignService/getCampaignByCampaignId", RequestElementName="getCampaignByCampaignIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getCampaignByCampaignIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CampaignType[] getCampaignByCampaignId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] campaignIds) {
            object[] results = this.Invoke("getCampaignByCampaignId", new object[] {campaignIds});
            return ((CampaignType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CampaignService/addCampaign", RequestElementName="addCampaignRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="addCampaignResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CampaignType[] addCampaign([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] CampaignType[] campaignTypes) {
            object[] results = this.Invoke("addCampaign", new object[] {campaignTypes});
            return ((CampaignType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CampaignService/updateCampaign", RequestElementName="updateCampaignRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="updateCampaignResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CampaignType[] updateCampaign([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] CampaignType[] campaignTypes) {
            object[] results = this.Invoke("updateCampaign", new object[] {campaignTypes});
            return ((CampaignType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CampaignService/deleteCampaign", RequestElementName="deleteCampaignRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="deleteCampaignResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int deleteCampaign([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] campaignIds) {
            object[] results = this.Invoke("deleteCampaign", new object[] {campaignIds});
            return ((int)(results[0]));
        }
    }
}
