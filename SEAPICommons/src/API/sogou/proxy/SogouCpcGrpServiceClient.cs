// SOAP client of the Sogou SEM API, namespace SogouCpcGrpServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouCpcGrpServiceClient
{
    /// <summary>
    /// Namespace shared by the binding and by CpcGrpType, CpcPlanGrp and CpcPlanGrpId; the request
    /// and response wrappers use it too.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Credentials header that each call of CpcGrpService sends from its AuthHeaderValue field.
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
    /// Outcome header, overwritten by every call. Its failures array comes from repeated failures
    /// elements with no wrapper around them.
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
    /// Each entry is one failure the server listed in ResHeader, and the fields are copied from the
    /// response as they stand.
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
    /// Group client offering three lookups, add, update and delete. Every call sends
    /// AuthHeaderValue and replaces ResHeaderValue, so read ResHeaderValue right after the call it
    /// belongs to, before making another.
    /// </summary>
    [WebServiceBinding(Name = "CpcGrpServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class CpcGrpService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouCpcGrpService"]
        /// </summary>
        public CpcGrpService()
        {
            string url = ConfigurationManager.AppSettings["SogouCpcGrpService"];
            // If the key is absent, Url is left untouched.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Looks groups up by their own ids and returns a flat array of whatever the server sends
        /// back.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcGrpType[] getCpcGrpByCpcGrpId(long[] cpcGrpIds)
        {
            object[] results = this.Invoke("getCpcGrpByCpcGrpId", new object[] { cpcGrpIds });
            return (CpcGrpType[])results[0];
        }

        /// <summary>
        /// Returns one CpcPlanGrp per entry in the reply, each pairing a plan id with the full
        /// group records under it.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcPlanGrp[] getCpcGrpByCpcPlanId(long[] cpcPlanIds)
        {
            object[] results = this.Invoke("getCpcGrpByCpcPlanId", new object[] { cpcPlanIds });
            return (CpcPlanGrp[])results[0];
        }

        /// <summary>
        /// Same grouping as the call above, but with only group ids in each entry, so less data
        /// comes back.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcPlanGrpId[] getCpcGrpIdByCpcPlanId(long[] cpcPlanIds)
        {
            object[] results = this.Invoke("getCpcGrpIdByCpcPlanId", new object[] { cpcPlanIds });
            return (CpcPlanGrpId[])results[0];
        }

        /// <summary>
        /// The caller's array reference is swapped for the deserialized reply. For example, if you
        /// pass two new groups with cpcGrpIdSpecified false, the variable then refers to the
        /// server's array, which is where any values the server filled in are read from.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCpcGrp(ref CpcGrpType[] cpcGrpTypes)
        {
            object[] results = this.Invoke("addCpcGrp", new object[] { cpcGrpTypes });
            cpcGrpTypes = (CpcGrpType[])results[0];
        }

        /// <summary>
        /// Only flagged fields whose Specified partner is true are written. For example, with
        /// cpcGrpId 5 and maxPrice 1.5 both flagged, pause stays out, but status is still sent as 0
        /// because it has no flag.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateCpcGrp(ref CpcGrpType[] cpcGrpTypes)
        {
            object[] results = this.Invoke("updateCpcGrp", new object[] { cpcGrpTypes });
            cpcGrpTypes = (CpcGrpType[])results[0];
        }

        /// <summary>
        /// Returns the server's string result for the delete.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string deleteCpcGrp(long[] cpcGrpIds)
        {
            object[] results = this.Invoke("deleteCpcGrp", new object[] { cpcGrpIds });
            return (string)results[0];
        }
    }

    /// <summary>
    /// Each bool ending in Specified tells the XmlSerializer whether its partner field is written,
    /// and on reading it records whether that field was present. Without a true flag, a value such
    /// as a maxPrice of 0 cannot be told apart from an unset one.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcGrpType
    {
        public long cpcGrpId;
        public bool cpcGrpIdSpecified;
        public long cpcPlanId;
        public bool cpcPlanIdSpecified;
        public string cpcGrpName;
        public double maxPrice;
        public bool maxPriceSpecified;
        public string[] negativeWords;
        public string[] exactNegativeWords;
        public bool pause;
        public bool pauseSpecified;
        public int status;
    }

    /// <summary>
    /// Pairs a plan id with the group records returned for it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcPlanGrp
    {
        public long cpcPlanId;
        public CpcGrpType[] cpcGrpTypes;
    }

    /// <summary>
    /// Pairs a plan id with only the ids of its groups.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcPlanGrpId
    {
        public long cpcPlanId;
        public long[] cpcGrpIds;
    }
}
