// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.AccountService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.AccountService
{
    static class ServiceInfo
    {
        /// <summary>
        /// All XML types and SOAP elements in this client share this namespace.
        /// </summary>
        public const string Namespace = "https://api.baidu.com/nms/v2";
    }

    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
    }

    public class ResHeader : SoapHeader
    {
        public string desc;
        /// <summary>
        /// The failures are serialized as repeated failures elements, with no wrapping array
        /// element.
        /// </summary>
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

    [WebServiceBinding(Name = "AccountServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class AccountServiceClient : SoapHttpClientProtocol
    {
        /// <summary>
        /// Invoke sends AuthHeaderValue as a SOAP header and fills ResHeaderValue from the
        /// response, as the SoapHeader attributes on getAccountInfoCall declare.
        /// </summary>
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsAccountService"]
        /// </summary>
        public AccountServiceClient()
        {
            // When the key is missing, Url is left unchanged.
            string url = ConfigurationManager.AppSettings["NmsAccountService"];
            if (url != null) this.Url = url;
        }

        public ResHeader getAccountInfo(AuthHeader authHeader, out AccountInfoType accountInfo)
        {
            // The request header and the reply header both live in fields of this client, so a
            // single instance cannot serve overlapping calls.
            this.AuthHeaderValue = authHeader;
            this.getAccountInfoCall(out accountInfo);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AccountService/getAccountInfo", RequestElementName = "getAccountInfoRequest", ResponseElementName = "getAccountInfoResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAccountInfoCall(out AccountInfoType accountInfo)
        {
            // The name passed to Invoke must match this method, because Invoke reads the SOAP
            // attributes from it. No body parameters are sent.
            object[] results = this.Invoke("getAccountInfoCall", new object[] {  });
            // The wrapped response has only this output, so the first result is cast to
            // AccountInfoType.
            accountInfo = (AccountInfoType)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class AccountInfoType
    {
        public long userid;
        public string username;
        public double balance;
    }
}
