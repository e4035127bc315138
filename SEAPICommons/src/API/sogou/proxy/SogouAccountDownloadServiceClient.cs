// SOAP client of the Sogou SEM API, namespace SogouAccountDownloadServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouAccountDownloadServiceClient
{
    /// <summary>
    /// Holds the XML namespace that the binding, the wrapped request and response elements and
    /// every data type below all share. Changing it changes the namespace of every element this
    /// client writes and expects to read.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Carries the credentials as a SOAP request header. The framework serializes whatever the
    /// service's AuthHeaderValue field holds whenever a method marked with this header is called.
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
    /// Filled from the response header after a call. Because of the XmlElement attribute, failures
    /// is read as repeated failures elements sitting directly under the header, with no wrapping
    /// array element.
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
    /// Client for three report-file calls. Every call sends AuthHeaderValue and overwrites
    /// ResHeaderValue, so ResHeaderValue only ever describes the most recent call made on this
    /// instance.
    /// </summary>
    [WebServiceBinding(Name = "AccountDownloadServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class AccountDownloadService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouAccountDownloadService"]
        /// </summary>
        public AccountDownloadService()
        {
            string url = ConfigurationManager.AppSettings["SogouAccountDownloadService"];
            // When the key is missing, Url keeps whatever the base class set, and no error is
            // raised here.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Invoke returns the response parts as an object array, and the single string result is
        /// taken from position zero. The methods below each take a string file id.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getAccountFile(AccountFileType accountFileRequest)
        {
            object[] results = this.Invoke("getAccountFile", new object[] { accountFileRequest });
            return (string)results[0];
        }

        /// <summary>
        /// With a void return, Invoke hands back the out values in declaration order. Position zero
        /// is isGenerated and position one is the flag telling whether that element was present in
        /// the reply.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAccountFileStatus(string accountFileId, out int isGenerated, [XmlIgnore] out bool isGeneratedSpecified)
        {
            object[] results = this.Invoke("getAccountFileStatus", new object[] { accountFileId });
            isGenerated = (int)results[0];
            isGeneratedSpecified = (bool)results[1];
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getAccountFilePath(string accountFileId)
        {
            object[] results = this.Invoke("getAccountFilePath", new object[] { accountFileId });
            return (string)results[0];
        }
    }

    /// <summary>
    /// No field here has a Specified partner, so format, includeQuality and includeTemp are written
    /// even when they are 0 or false. A null cpcPlanIds array is simply left out of the request.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class AccountFileType
    {
        public long[] cpcPlanIds;
        public int format;
        public bool includeQuality;
        public bool includeTemp;
    }
}
