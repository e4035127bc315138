// SOAP client of the Sogou SEM API, namespace SogouAccountServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouAccountServiceClient
{
    /// <summary>
    /// Namespace URI for every element of this client. This C# namespace declares its own copies of
    /// the header types, and they are distinct types from the identically shaped ones in the other
    /// Sogou client namespaces. A header object built for one client therefore cannot be assigned
    /// to another client's field.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Request header; set it on AccountService.AuthHeaderValue before calling, because the
    /// framework reads that field at call time.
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
    /// Response header, replaced after every call; failures maps to repeated unwrapped failures
    /// elements.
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
    /// Reads and writes the account record. Both calls share the header fields of this instance, so
    /// ResHeaderValue reflects only the last call made.
    /// </summary>
    [WebServiceBinding(Name = "AccountServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class AccountService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouAccountService"]
        /// </summary>
        public AccountService()
        {
            string url = ConfigurationManager.AppSettings["SogouAccountService"];
            // A missing appSettings key leaves Url at its base-class value instead of failing.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Sends an empty parameter list, so the only input the server receives is the
        /// AuthHeaderValue header.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AccountInfoType getAccountInfo()
        {
            object[] results = this.Invoke("getAccountInfo", new object[] {  });
            return (AccountInfoType)results[0];
        }

        /// <summary>
        /// The reply replaces the caller's reference. After the call, accountInfoType points to the
        /// object deserialized from the response, not to the one that was passed in.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateAccountInfo(ref AccountInfoType accountInfoType)
        {
            object[] results = this.Invoke("updateAccountInfo", new object[] { accountInfoType });
            accountInfoType = (AccountInfoType)results[0];
        }
    }

    /// <summary>
    /// The scalar fields have no Specified partner, so accountid, balance and budget are written on
    /// update even when they are 0. Null domains or regions arrays are left out.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class AccountInfoType
    {
        public long accountid;
        public double balance;
        public double budget;
        public string[] domains;
        public int[] regions;
    }
}
