namespace com.baidu.api.sem.pro.v3.creativeV3 {
    
    
    /// <summary>
    /// CreativeService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class CreativeServiceClient {
        
        private CreativeServiceSoap service = new CreativeServiceSoap();
        
        public ResHeader getCreativeByCreativeId(AuthHeader AuthHeader, long[] creativeIds, int getTemp, out CreativeType[] creativeTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            creativeTypes = this.service.getCreativeByCreativeId(creativeIds, getTemp);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getCreativeByAdgroupId(AuthHeader AuthHeader, long[] adgroupIds, int getTemp, out GroupCreative[] groupCreatives) {
            this.service.AuthHeaderValue = AuthHeader;
            groupCreatives = this.service.getCreativeByAdgroupId(adgroupIds, getTemp);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader addCreative(AuthHeader AuthHeader, ref CreativeType[] creativeTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            creativeTypes = this.service.addCreative(creativeTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader updateCreative(AuthHeader AuthHeader, ref CreativeType[] creativeTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            creativeTypes = this.service.updateCreative(creativeTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader deleteCreative(AuthHeader AuthHeader, long[] creativeIds, out int result) {
            this.service.AuthHeaderValue = AuthHeader;
            result = this.service.deleteCreative(creativeIds);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CreativeServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class CreativeServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public CreativeServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "CreativeService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeByCreativeId", RequestElementName="getCreativeByCreativeIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getCreativeByCreativeIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CreativeType[] getCreativeByCreativeId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] creativeIds, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int getTemp) {
            object[] results = this.Invoke("getCreativeByCreativeId", new object[] {creativeIds, getTemp});
            return ((CreativeType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CreativeService/getCreativeByAdgroupId", RequestElementName="getCreativeByAdgroupIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getCreativeByAdgroupIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("groupCreatives", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupCreative[] getCreativeByAdgroupId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] adgroupIds, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int getTemp) {
            object[] results = this.Invoke("getCreativeByAdgroupId", new object[] {adgroupIds, getTemp});
            return ((GroupCreative[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CreativeService/addCreative", RequestElementName="addCreativeRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="addCreativeResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CreativeType[] addCreative([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] CreativeType[] creativeTypes) {
            object[] results = this.Invoke("addCreative", new object[] {creativeTypes});
            return ((CreativeType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CreativeService/updateCreative", RequestElementName="updateCreativeRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="updateCreativeResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CreativeType[] updateCreative([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] CreativeType[] creativeTypes) {
            object[] results = this.Invoke("updateCreative", new object[] {creativeTypes});
            return ((CreativeType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/CreativeService/deleteCreative", RequestElementName="deleteCreativeRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="deleteCreativeResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int deleteCreative([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] creativeIds) {
            object[] results = this.Invoke("deleteCreative", new object[] {creativeIds});
            return ((int)(results[0]));
        }
    }
}
