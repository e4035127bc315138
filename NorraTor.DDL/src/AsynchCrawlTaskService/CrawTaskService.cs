namespace NorraTor.DDL.AsynchCrawlTaskService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer writes each public property as an element, so renaming one changes the
    /// message. The Agent and SE_TYPE values are serialized as whatever those types define.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class KeywordRequest {
        public Agent Agent { get; set; }
        /// <summary>
        /// An int, not a bool, so the service receives a number here.
        /// </summary>
        public int IsSaveLocal { get; set; }
        public string KwName { get; set; }
        public int PageNo { get; set; }
        public SE_TYPE SeType { get; set; }
    }

    /// <summary>
    /// Filled from the response, one instance per returned item.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class KeywordResult {
        public string Id { get; set; }
        public string Result { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "CrawTaskServiceSoap", Namespace = "http://tempuri.org/")]
    public class CrawTaskService : SoapHttpClientProtocol {

        /// <summary>
        /// Reads the endpoint from the settings; it can be overridden through Url afterwards.
        /// </summary>
        public CrawTaskService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_AsynchCrawlTaskService_CrawTaskService;
        }

        [SoapDocumentMethod("http://tempuri.org/GetCrawlResult", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCrawlResult(KeywordRequest request, int type) {
            // The request and type are sent in parameter order inside a GetCrawlResult element;
            // element 0 of the reply is the string result.
            object[] results = this.Invoke("GetCrawlResult", new object[] { request, type });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetCrawlResultByIds", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public KeywordResult[] GetCrawlResultByIds(string[] ids) {
            object[] results = this.Invoke("GetCrawlResultByIds", new object[] { ids });
            return (KeywordResult[])results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetCrawlResultId", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string[] GetCrawlResultId(KeywordRequest[] requestList, int type) {
            object[] results = this.Invoke("GetCrawlResultId", new object[] { requestList, type });
            return (string[])results[0];
        }
    }

    /// <summary>
    /// The two argument classes below keep the raw results array next to the error, cancellation
    /// and state that AsyncCompletedEventArgs holds.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetCrawlResultCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Internal, so only this assembly creates these arguments.
        /// </summary>
        internal GetCrawlResultCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetCrawlResultIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same constructor pattern as the class above.
        /// </summary>
        internal GetCrawlResultIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
