namespace com.baidu.api.sem.pro.v3.keywordV3 {
    
    
    /// <summary>
    /// KeywordService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class KeywordServiceClient {
        
        private KeywordServiceSoap service = new KeywordServiceSoap();
        
        public ResHeader getKeywordByKeywordId(AuthHeader AuthHeader, long[] keywordIds, int getTemp, ref KeywordType[] keywordTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            keywordTypes = this.service.getKeywordByKeywordId(keywordIds, getTemp);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getKeywordByAdgroupId(AuthHeader AuthHeader, long[] adgroupIds, int getTemp, ref GroupKeyword[] groupKeywords) {
            this.service.AuthHeaderValue = AuthHeader;
            groupKeywords = this.service.getKeywordByAdgroupId(adgroupIds, getTemp);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getKeywordIdByAdgroupId(AuthHeader AuthHeader, long[] adgroupIds, int getTemp, ref GroupKeywordId[] groupKeywordIds) {
            this.service.AuthHeaderValue = AuthHeader;
            groupKeywordIds = this.service.getKeywordIdByAdgroupId(adgroupIds, getTemp);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getKeywordQuality(AuthHeader AuthHeader, long[] ids, int type, ref QualityType[] qualities) {
            this.service.AuthHeaderValue = AuthHeader;
            qualities = this.service.getKeywordQuality(ids, type);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getKeywordStatusZip(AuthHeader AuthHeader, long[] ids, int type, ref byte[] statusZip) {
            this.service.AuthHeaderValue = AuthHeader;
            statusZip = this.service.getKeywordStatusZip(ids, type);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader addKeyword(AuthHeader AuthHeader, ref KeywordType[] keywordTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            keywordTypes = this.service.addKeyword(keywordTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader updateKeyword(AuthHeader AuthHeader, ref KeywordType[] keywordTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            keywordTypes = this.service.updateKeyword(keywordTypes);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader deleteKeyword(AuthHeader AuthHeader, long[] keywordIds, ref int result) {
            this.service.AuthHeaderValue = AuthHeader;
            result = this.service.deleteKeyword(keywordIds);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="KeywordServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class KeywordServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public KeywordServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "KeywordService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordByKeywordId", RequestElementName="getKeywordByKeywordIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getKeywordByKeywordIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public KeywordType[] getKeywordByKeywordId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] keywordIds, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int getTemp) {
            object[] results = this.Invoke("getKeywordByKeywordId", new object[] {keywordIds, getTemp});
            return ((KeywordType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordByAdgroupId", RequestElementName="getKeywordByAdgroupIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getKeywordByAdgroupIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("groupKeywords", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupKeyword[] getKeywordByAdgroupId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] adgroupIds, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int getTemp) {
            object[] results = this.Invoke("getKeywordByAdgroupId", new object[] {adgroupIds, getTemp});
            return ((GroupKeyword[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordIdByAdgroupId", RequestElementName="getKeywordIdByAdgroupIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getKeywordIdByAdgroupIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("groupKeywordIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupKeywordId[] getKeywordIdByAdgroupId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] adgroupIds, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int getTemp) {
            object[] results = this.Invoke("getKeywordIdByAdgroupId", new object[] {adgroupIds, getTemp});
            return ((GroupKeywordId[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordQuality", RequestElementName="getKeywordQualityRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getKeywordQualityResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("qualities", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QualityType[] getKeywordQuality([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] ids, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int type) {
            object[] results = this.Invoke("getKeywordQuality", new object[] {ids, type});
            return ((QualityType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/getKeywordStatusZip", RequestElementName="getKeywordStatusZipRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getKeywordStatusZipResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("statusZip", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public byte[] getKeywordStatusZip([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] ids, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int type) {
            object[] results = this.Invoke("getKeywordStatusZip", new object[] {ids, type});
            return ((byte[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/addKeyword", RequestElementName="addKeywordRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="addKeywordResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public KeywordType[] addKeyword([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] KeywordType[] keywordTypes) {
            object[] results = this.Invoke("addKeyword", new object[] {keywordTypes});
            return ((KeywordType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/updateKeyword", RequestElementName="updateKeywordRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="updateKeywordResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public KeywordType[] updateKeyword([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] KeywordType[] keywordTypes) {
            object[] results = this.Invoke("updateKeyword", new object[] {keywordTypes});
            return ((KeywordType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/KeywordService/deleteKeyword", RequestElementName="deleteKeywordRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="deleteKeywordResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("result", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int deleteKeyword([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] keywordIds) {
            object[] results = this.Invoke("deleteKeyword", new object[] {keywordIds});
            return ((int)(results[0]));
        }
    }
}
