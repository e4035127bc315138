// SOAP client of the Sogou SEM API, namespace SogouCpcServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouCpcServiceClient
{
    /// <summary>
    /// Namespace URI for the keyword binding, the keyword data types and the request and response
    /// wrappers.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Credentials header serialized from CpcService.AuthHeaderValue whenever a call is sent.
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
    /// Result header refreshed by every call; failures reads repeated failures elements that have
    /// no wrapper.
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
    /// One failure from ResHeader, with its fields as received.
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
    /// Keyword client with three lookups, add, update and delete. They share the header fields, so
    /// ResHeaderValue must be read before this instance makes another call.
    /// </summary>
    [WebServiceBinding(Name = "CpcServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class CpcService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouCpcService"]
        /// </summary>
        public CpcService()
        {
            string url = ConfigurationManager.AppSettings["SogouCpcService"];
            // A missing key leaves Url as the base class set it.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// getTemp is sent only when getTempSpecified is true, by the Specified naming pattern. For
        /// example, getCpcByCpcId(ids, 1, false) sends the ids alone.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcType[] getCpcByCpcId(long[] cpcIds, int getTemp, [XmlIgnore] bool getTempSpecified)
        {
            object[] results = this.Invoke("getCpcByCpcId", new object[] { cpcIds, getTemp, getTempSpecified });
            return (CpcType[])results[0];
        }

        /// <summary>
        /// Returns the keyword records grouped per group id, with the same getTemp rule as above.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcGrpCpc[] getCpcByCpcGrpId(long[] cpcGrpIds, int getTemp, [XmlIgnore] bool getTempSpecified)
        {
            object[] results = this.Invoke("getCpcByCpcGrpId", new object[] { cpcGrpIds, getTemp, getTempSpecified });
            return (CpcGrpCpc[])results[0];
        }

        /// <summary>
        /// Like the grouped lookup, but each entry holds only the keyword ids.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcGrpCpcId[] getCpcIdByCpcGrpId(long[] cpcGrpIds, int getTemp, [XmlIgnore] bool getTempSpecified)
        {
            object[] results = this.Invoke("getCpcIdByCpcGrpId", new object[] { cpcGrpIds, getTemp, getTempSpecified });
            return (CpcGrpCpcId[])results[0];
        }

        /// <summary>
        /// Rebinds cpcTypes to the reply array, so any values the server fills in are read from the
        /// new array.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCpc(ref CpcType[] cpcTypes)
        {
            object[] results = this.Invoke("addCpc", new object[] { cpcTypes });
            cpcTypes = (CpcType[])results[0];
        }

        /// <summary>
        /// Each keyword is sent with only its flagged fields. For example, setting price to 0.8
        /// with priceSpecified true and cpcId flagged updates the price, while matchType stays out
        /// unless matchTypeSpecified is set.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateCpc(ref CpcType[] cpcTypes)
        {
            object[] results = this.Invoke("updateCpc", new object[] { cpcTypes });
            cpcTypes = (CpcType[])results[0];
        }

        /// <summary>
        /// Returns the server's string result for deleting the given keyword ids.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string deleteCpc(long[] cpcIds)
        {
            object[] results = this.Invoke("deleteCpc", new object[] { cpcIds });
            return (string)results[0];
        }
    }

    /// <summary>
    /// The Specified flags control whether cpcId, cpcGrpId, price, matchType and pause are written,
    /// and they record whether those were read. cpc and visitUrl are omitted when null, and status
    /// is always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcType
    {
        public long cpcId;
        public bool cpcIdSpecified;
        public long cpcGrpId;
        public bool cpcGrpIdSpecified;
        public string cpc;
        public double price;
        public bool priceSpecified;
        public string visitUrl;
        public int matchType;
        public bool matchTypeSpecified;
        public bool pause;
        public bool pauseSpecified;
        public int status;
    }

    /// <summary>
    /// Pairs a group id with the full keyword records returned for it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcGrpCpc
    {
        public long cpcGrpId;
        public CpcType[] cpcTypes;
    }

    /// <summary>
    /// Pairs a group id with only its keyword ids.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcGrpCpcId
    {
        public long cpcGrpId;
        public long[] cpcIds;
    }
}
