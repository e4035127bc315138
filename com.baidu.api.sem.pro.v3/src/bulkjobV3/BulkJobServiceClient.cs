namespace com.baidu.api.sem.pro.v3.bulkjobV3 {
    
    
    /// <summary>
    /// BulkJobService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class BulkJobServiceClient {
        
        private BulkJobServiceSoap service = new BulkJobServiceSoap();
        
        public ResHeader getAllObjects(AuthHeader AuthHeader, long[] campaignIds, bool includeQuality, bool includeTemp, int format, out string fileId) {
            this.service.AuthHeaderValue = AuthHeader;
            fileId = this.service.getAllObjects(campaignIds, includeQuality, includeTemp, format);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getFileState(AuthHeader AuthHeader, string fileId, out int isGenerated) {
            this.service.AuthHeaderValue = AuthHeader;
            isGenerated = this.service.getFileState(fileId);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getFilePath(AuthHeader AuthHeader, string fileId, out string accountFilePath, out string campaignFilePath, out string adgroupFilePath, out string keywordFilePath, out string creativeFilePath) {
            this.service.AuthHeaderValue = AuthHeader;
            accountFilePath = this.service.getFilePath(fileId, out campaignFilePath, out adgroupFilePath, out keywordFilePath, out creativeFilePath);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BulkJobServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class BulkJobServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public BulkJobServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "BulkJobService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/BulkJobService/getAllObjects", RequestElementName="getAllObjectsRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getAllObjectsResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("fileId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getAllObjects([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] long[] campaignIds, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool includeQuality, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool includeTemp, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int format) {
            object[] results = this.Invoke("getAllObjects", new object[] {campaignIds, includeQuality, includeTemp, format});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/BulkJobService/getFileState", RequestElementName="getFileStateRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getFileStateResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("isGenerated", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int getFileState([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string fileId) {
            object[] results = this.Invoke("getFileState", new object[] {fileId});
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/BulkJobService/getFilePath", RequestElementName="getFilePathRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getFilePathResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("accountFilePath", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getFilePath([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string fileId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string campaignFilePath, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string adgroupFilePath, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string keywordFilePath, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string creativeFilePath) {
            object[] results = this.Invoke("getFilePath", new object[] {fileId});
            campaignFilePath = ((string)(results[1]));
            adgroupFilePath = ((string)(results[2]));
            keywordFilePath = ((string)(results[3]));
            creativeFilePath = ((string)(results[4]));
            return ((string)(results[0]));
        }
    }
}
