/*
 * Calls a report-job web service over SOAP. Each public method of AsyncJobWebServiceV2 packs its
 * arguments into an array and hands it to the inherited Invoke, which serializes a
 * document/literal request, posts it to Url and returns the deserialized reply; the first element
 * of that reply is then cast to the method's return type. Four Add methods each accept one job
 * type and return an int, while GetAsyncJobStatus and GetAsyncJobResultUrl take an int jobId, so a
 * caller submits through an Add method and then queries by number. Whatever AsyncSoapHeaderValue
 * holds goes out as a SOAP header on all six calls.
 */
namespace NorraTor.DDL.asyncJobWebService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AsyncJobWebServiceV2Soap", Namespace = "http://tempuri.org/")]
    public class AsyncJobWebServiceV2 : SoapHttpClientProtocol {

        /// <summary>
        /// Every new instance starts at the endpoint read from application settings at
        /// construction. Assigning Url afterwards redirects only that instance, and a changed
        /// setting reaches only instances created later.
        /// </summary>
        public AsyncJobWebServiceV2() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_asyncJobWebService_AsyncJobWebServiceV2;
        }

        /// <summary>
        /// This is per-instance state, read by the SoapHeader attributes on every call. Concurrent
        /// calls on one instance therefore all carry whatever header object is assigned at that
        /// moment.
        /// </summary>
        public AsyncSoapHeader AsyncSoapHeaderValue { get; set; }

        [SoapHeader("AsyncSoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddAsyncReportJob", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddAsyncReportJob(ReportJobInfo agTask, int cid) {
            // Invoke blocks until the reply arrives. A SOAP fault surfaces as a SoapException and
            // a transport failure as a WebException, so no value is returned in either case.
            // Elements of the array are matched to this method's parameters by position.
            object[] results = this.Invoke("AddAsyncReportJob", new object[] { agTask, cid });
            return (int)results[0];
        }

        [SoapHeader("AsyncSoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAsyncJobStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AsyncJobStatus GetAsyncJobStatus(int jobId, int cid) {
            object[] results = this.Invoke("GetAsyncJobStatus", new object[] { jobId, cid });
            return (AsyncJobStatus)results[0];
        }

        [SoapHeader("AsyncSoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAsyncJobResultUrl", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetAsyncJobResultUrl(int jobId, int cid) {
            object[] results = this.Invoke("GetAsyncJobResultUrl", new object[] { jobId, cid });
            return (string)results[0];
        }

        [SoapHeader("AsyncSoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddAsyncNetWorkReportJob", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddAsyncNetWorkReportJob(NetWorkReportJobInfo agTask, int cid) {
            // Each Add method takes its own job type, even where the property sets match, because
            // the declared parameter type decides which XML type is written.
            object[] results = this.Invoke("AddAsyncNetWorkReportJob", new object[] { agTask, cid });
            return (int)results[0];
        }

        [SoapHeader("AsyncSoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddAsyncTrackingEventReportJob", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddAsyncTrackingEventReportJob(TrackingEventReportJobInfo agTask, int cid) {
            object[] results = this.Invoke("AddAsyncTrackingEventReportJob", new object[] { agTask, cid });
            return (int)results[0];
        }

        [SoapHeader("AsyncSoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddAsyncWebNetWorkReportJob", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddAsyncWebNetWorkReportJob(WebNetWorkReportJobInfo agTask, int cid) {
            object[] results = this.Invoke("AddAsyncWebNetWorkReportJob", new object[] { agTask, cid });
            return (int)results[0];
        }
    }

    /// <summary>
    /// This type has the same thirteen properties as ReportJobInfo and WebNetWorkReportJobInfo but
    /// is a distinct type. An instance of one cannot be passed to another's Add method without
    /// copying its values.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class NetWorkReportJobInfo {
        /// <summary>
        /// XmlSerializer names each element after its property, so renaming a property here, even
        /// only its case, changes the wire format. A null array is left out of the request.
        /// </summary>
        public int[] accidList { get; set; }
        public int cid { get; set; }
        /// <summary>
        /// DateTime properties are value types and are always written. One that is never assigned
        /// goes out as DateTime.MinValue.
        /// </summary>
        public DateTime endDate { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public int productId { get; set; }
        public int reportStatLevel { get; set; }
        public int reportTimeLevel { get; set; }
        public DateTime startDate { get; set; }
        public DateTime startTime { get; set; }
        public int timeout { get; set; }
        public int type { get; set; }
        public string username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class TrackingEventReportJobInfo {
        public int cid { get; set; }
        public int[] eid { get; set; }
        public DateTime endDate { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public int productId { get; set; }
        public int routeType { get; set; }
        public DateTime startDate { get; set; }
        public DateTime startTime { get; set; }
        public int timeout { get; set; }
        public int type { get; set; }
        public string username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class WebNetWorkReportJobInfo {
        public int[] accidList { get; set; }
        public int cid { get; set; }
        public DateTime endDate { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public int productId { get; set; }
        public int reportStatLevel { get; set; }
        public int reportTimeLevel { get; set; }
        public DateTime startDate { get; set; }
        public DateTime startTime { get; set; }
        public int timeout { get; set; }
        public int type { get; set; }
        public string username { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class AsyncSoapHeader : SoapHeader {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// A cost report job (task types 1 to 3).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ReportJobInfo {
        public int[] accidList { get; set; }
        public int cid { get; set; }
        public DateTime endDate { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public int productId { get; set; }
        public int reportStatLevel { get; set; }
        public int reportTimeLevel { get; set; }
        public DateTime startDate { get; set; }
        public DateTime startTime { get; set; }
        public int timeout { get; set; }
        public int type { get; set; }
        public string username { get; set; }
    }

    /// <summary>
    /// State of a job: status has the numbers of NorraTor.Entity.DownLoadStatus (success, fail,
    /// notExist); any other number means the job is still waiting or running.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AsyncJobStatus {
        /// <summary>
        /// Because status is an int, a number the server adds later still deserializes. An unknown
        /// name in an enum-typed property would make deserialization throw instead.
        /// </summary>
        public int status { get; set; }
        public string error { get; set; }
    }
}
