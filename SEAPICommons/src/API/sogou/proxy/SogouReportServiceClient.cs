// SOAP client of the Sogou SEM API, namespace SogouReportServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouReportServiceClient
{
    /// <summary>
    /// Namespace URI for the report binding, ReportRequestType and the wrapped request and response
    /// elements.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Credentials header taken from ReportService.AuthHeaderValue at call time.
    /// </summary>
    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
        public string agentusername;
        public string agentpassword;
    }

    /// <summary>
    /// Response header overwritten after each call; failures is bound to repeated unwrapped
    /// failures elements.
    /// </summary>
    public class ResHeader : SoapHeader
    {
        public string desc;
        [XmlElement("failures")]
        public Failure[] failures;
        public int oprs;
        public int oprtime;
        public int quota;
        public int rquota;
        public int status;
    }

    /// <summary>
    /// One failure reported in ResHeader, copied as received.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class Failure
    {
        public int code;
        public string message;
        public string position;
        public string content;
    }

    /// <summary>
    /// Report client. getReportId takes a request and returns a string, and the other two calls
    /// take a string report id. Every call replaces ResHeaderValue.
    /// </summary>
    [WebServiceBinding(Name = "ReportServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class ReportService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouReportService"]
        /// </summary>
        public ReportService()
        {
            string url = ConfigurationManager.AppSettings["SogouReportService"];
            // Url is left unchanged when the key is absent.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Sends the request object and returns the string at position zero of the reply.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getReportId(ReportRequestType reportRequestType)
        {
            object[] results = this.Invoke("getReportId", new object[] { reportRequestType });
            return (string)results[0];
        }

        /// <summary>
        /// The out values arrive in declaration order: position zero is isGenerated and position
        /// one tells whether that element was present.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getReportState(string reportId, out int isGenerated, [XmlIgnore] out bool isGeneratedSpecified)
        {
            object[] results = this.Invoke("getReportState", new object[] { reportId });
            isGenerated = (int)results[0];
            isGeneratedSpecified = (bool)results[1];
        }

        /// <summary>
        /// Returns the string at position zero of the reply for the given report id.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getReportPath(string reportId)
        {
            object[] results = this.Invoke("getReportPath", new object[] { reportId });
            return (string)results[0];
        }
    }

    /// <summary>
    /// startDate, endDate and reportType have no Specified partner, so they are always written,
    /// even at their default values. idOnly, format, unitOfTime and statRange are written only when
    /// their flag is true. The arrays are omitted when null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class ReportRequestType
    {
        public string[] performanceData;
        public DateTime startDate;
        public DateTime endDate;
        public bool idOnly;
        public bool idOnlySpecified;
        public int reportType;
        public int format;
        public bool formatSpecified;
        public int unitOfTime;
        public bool unitOfTimeSpecified;
        public int statRange;
        public bool statRangeSpecified;
        public long[] statIds;
    }
}
