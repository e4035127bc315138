// SOAP client of the Sogou SEM API, namespace SogouCpcPlanServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouCpcPlanServiceClient
{
    /// <summary>
    /// Namespace URI used by the plan binding, CpcPlanType and the wrapped request and response
    /// elements.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Credentials header that every CpcPlanService call takes from its AuthHeaderValue field.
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
    /// Response header replaced after each call; failures is bound to repeated failures elements
    /// with no wrapper.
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
    /// A single failure entry copied from ResHeader as the server sent it.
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
    /// Plan client. The lookups return flat arrays, and add and update rebind the caller's array to
    /// the reply. ResHeaderValue belongs to the last call only.
    /// </summary>
    [WebServiceBinding(Name = "CpcPlanServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class CpcPlanService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouCpcPlanService"]
        /// </summary>
        public CpcPlanService()
        {
            string url = ConfigurationManager.AppSettings["SogouCpcPlanService"];
            // Without the key, Url keeps its base-class value.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Takes no parameters and sends an empty wrapper element, so the result depends on the
        /// account named in AuthHeaderValue.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcPlanType[] getAllCpcPlan()
        {
            object[] results = this.Invoke("getAllCpcPlan", new object[] {  });
            return (CpcPlanType[])results[0];
        }

        /// <summary>
        /// Looks plans up by id and returns a flat array of what the server sends back.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcPlanType[] getCpcPlanByCpcPlanId(long[] cpcPlanIds)
        {
            object[] results = this.Invoke("getCpcPlanByCpcPlanId", new object[] { cpcPlanIds });
            return (CpcPlanType[])results[0];
        }

        /// <summary>
        /// The caller's variable is rebound to the deserialized reply, so read any server-assigned
        /// values from it after the call rather than from the original array.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCpcPlan(ref CpcPlanType[] cpcPlanTypes)
        {
            object[] results = this.Invoke("addCpcPlan", new object[] { cpcPlanTypes });
            cpcPlanTypes = (CpcPlanType[])results[0];
        }

        /// <summary>
        /// Only fields whose Specified flag is true are written. For example, a plan with cpcPlanId
        /// and budget flagged sends those two values, while regions and the word arrays are also
        /// sent whenever they are not null.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateCpcPlan(ref CpcPlanType[] cpcPlanTypes)
        {
            object[] results = this.Invoke("updateCpcPlan", new object[] { cpcPlanTypes });
            cpcPlanTypes = (CpcPlanType[])results[0];
        }

        /// <summary>
        /// Returns the server's string result for the delete.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string deleteCpcPlan(long[] cpcPlanIds)
        {
            object[] results = this.Invoke("deleteCpcPlan", new object[] { cpcPlanIds });
            return (string)results[0];
        }
    }

    /// <summary>
    /// cpcPlanId, budget, joinUnion and pause are each written only when their Specified partner is
    /// true, and reading the reply sets that partner when the element was present. status has no
    /// partner and is always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcPlanType
    {
        public long cpcPlanId;
        public bool cpcPlanIdSpecified;
        public string cpcPlanName;
        public double budget;
        public bool budgetSpecified;
        public int[] regions;
        public string[] negativeWords;
        public string[] exactNegativeWords;
        public bool joinUnion;
        public bool joinUnionSpecified;
        public bool pause;
        public bool pauseSpecified;
        public int status;
    }
}
