namespace com.baidu.api.sem.pro.v3.reportV3 {
    
    
    /// <summary>
    /// ReportService client: each call takes the AuthHeader and hands back the ResHeader of the reply.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public partial class ReportServiceClient {
        
        private ReportServiceSoap service = new ReportServiceSoap();
        
        public ResHeader getRealTimeData(AuthHeader AuthHeader, RealTimeRequestType realTimeRequestType, ref RealTimeResultType[] realTimeResultTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            realTimeResultTypes = this.service.getRealTimeData(realTimeRequestType);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getRealTimeQueryData(AuthHeader AuthHeader, RealTimeQueryRequestType realTimeQueryRequestType, ref RealTimeQueryResultType[] realTimeQueryResultTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            realTimeQueryResultTypes = this.service.getRealTimeQueryData(realTimeQueryRequestType);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getRealTimePairData(AuthHeader AuthHeader, RealTimeRequestType realTimePairRequestType, ref RealTimePairResultType[] realTimePairResultTypes) {
            this.service.AuthHeaderValue = AuthHeader;
            realTimePairResultTypes = this.service.getRealTimePairData(realTimePairRequestType);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getProfessionalReportId(AuthHeader AuthHeader, ReportRequestType reportRequestType, out string reportId) {
            this.service.AuthHeaderValue = AuthHeader;
            reportId = this.service.getProfessionalReportId(reportRequestType);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getReportState(AuthHeader AuthHeader, string reportId, ref int isGenerated) {
            this.service.AuthHeaderValue = AuthHeader;
            isGenerated = this.service.getReportState(reportId);
            return this.service.ResHeaderValue;
        }
        
        public ResHeader getReportFileUrl(AuthHeader AuthHeader, string reportId, out string reportFilePath) {
            this.service.AuthHeaderValue = AuthHeader;
            reportFilePath = this.service.getReportFileUrl(reportId);
            return this.service.ResHeaderValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ReportServiceSoapBinding", Namespace="https://api.baidu.com/sem/sms/v3")]
    public partial class ReportServiceSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public AuthHeader AuthHeaderValue;
        
        public ResHeader ResHeaderValue;
        
        public ReportServiceSoap() {
            this.Url = global::com.baidu.api.sem.pro.v3.Properties.Settings.Default.SmsV3Url + "ReportService";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/ReportService/getRealTimeData", RequestElementName="getRealTimeDataRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getRealTimeDataResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("realTimeResultTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealTimeResultType[] getRealTimeData([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] RealTimeRequestType realTimeRequestType) {
            object[] results = this.Invoke("getRealTimeData", new object[] {realTimeRequestType});
            return ((RealTimeResultType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/ReportService/getRealTimeQueryData", RequestElementName="getRealTimeQueryDataRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getRealTimeQueryDataResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("realTimeQueryResultTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealTimeQueryResultType[] getRealTimeQueryData([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] RealTimeQueryRequestType realTimeQueryRequestType) {
            object[] results = this.Invoke("getRealTimeQueryData", new object[] {realTimeQueryRequestType});
            return ((RealTimeQueryResultType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/ReportService/getRealTimePairData", RequestElementName="getRealTimePairDataRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getRealTimePairDataResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("realTimePairResultTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealTimePairResultType[] getRealTimePairData([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] RealTimeRequestType realTimePairRequestType) {
            object[] results = this.Invoke("getRealTimePairData", new object[] {realTimePairRequestType});
            return ((RealTimePairResultType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/ReportService/getProfessionalReportId", RequestElementName="getProfessionalReportIdRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getProfessionalReportIdResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("reportId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getProfessionalReportId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] ReportRequestType reportRequestType) {
            object[] results = this.Invoke("getProfessionalReportId", new object[] {reportRequestType});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/ReportService/getReportState", RequestElementName="getReportStateRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getReportStateResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("isGenerated", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int getReportState([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string reportId) {
            object[] results = this.Invoke("getReportState", new object[] {reportId});
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ResHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://api.baidu.com/sem/sms/v3/ReportService/getReportFileUrl", RequestElementName="getReportFileUrlRequest", RequestNamespace="https://api.baidu.com/sem/sms/v3", ResponseElementName="getReportFileUrlResponse", ResponseNamespace="https://api.baidu.com/sem/sms/v3", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("reportFilePath", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getReportFileUrl([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string reportId) {
            object[] results = this.Invoke("getReportFileUrl", new object[] {reportId});
            return ((string)(results[0]));
        }
    }
}
