// SOAP client of the Sogou SEM API, namespace SogouCpcIdeaServiceClient; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SogouCpcIdeaServiceClient
{
    /// <summary>
    /// Namespace URI shared by the idea binding, the idea data types and the request and response
    /// wrappers.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "http://api.sogou.com/sem/sms/v1";
    }

    /// <summary>
    /// Credentials header read from CpcIdeaService.AuthHeaderValue at the moment each call is sent.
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
    /// Result header deserialized after each call, with failures taken from repeated unwrapped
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
    /// One reported failure; its four fields are copied from the response without interpretation.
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
    /// Idea client. All six calls share this instance's header fields, so a later call overwrites
    /// the ResHeaderValue of an earlier one.
    /// </summary>
    [WebServiceBinding(Name = "CpcIdeaServiceSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class CpcIdeaService : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["SogouCpcIdeaService"]
        /// </summary>
        public CpcIdeaService()
        {
            string url = ConfigurationManager.AppSettings["SogouCpcIdeaService"];
            // A missing key leaves the base-class Url in place.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// By the serializer's Specified naming pattern, getTemp goes out only when
        /// getTempSpecified is true. Passing false drops getTemp from the request, and the ids are
        /// sent either way.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcIdeaType[] getCpcIdeaByCpcIdeaId(long[] cpcIdeaIds, int getTemp, [XmlIgnore] bool getTempSpecified)
        {
            object[] results = this.Invoke("getCpcIdeaByCpcIdeaId", new object[] { cpcIdeaIds, getTemp, getTempSpecified });
            return (CpcIdeaType[])results[0];
        }

        /// <summary>
        /// Groups the returned ideas by group id. The getTemp pair follows the same rule as the
        /// lookup above.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcGrpIdea[] getCpcIdeaByCpcGrpId(long[] cpcGrpIds, int getTemp, [XmlIgnore] bool getTempSpecified)
        {
            object[] results = this.Invoke("getCpcIdeaByCpcGrpId", new object[] { cpcGrpIds, getTemp, getTempSpecified });
            return (CpcGrpIdea[])results[0];
        }

        /// <summary>
        /// Like the call above, but each CpcGrpIdeaId carries only idea ids, not full records.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CpcGrpIdeaId[] getCpcIdeaIdByCpcGrpId(long[] cpcGrpIds, int getTemp, [XmlIgnore] bool getTempSpecified)
        {
            object[] results = this.Invoke("getCpcIdeaIdByCpcGrpId", new object[] { cpcGrpIds, getTemp, getTempSpecified });
            return (CpcGrpIdeaId[])results[0];
        }

        /// <summary>
        /// After the call, cpcIdeaTypes refers to the array deserialized from the reply, not to the
        /// array that was passed in.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCpcIdea(ref CpcIdeaType[] cpcIdeaTypes)
        {
            object[] results = this.Invoke("addCpcIdea", new object[] { cpcIdeaTypes });
            cpcIdeaTypes = (CpcIdeaType[])results[0];
        }

        /// <summary>
        /// Sends the array and rebinds the caller's variable to the reply. Fields whose Specified
        /// flag is false are left out of each idea, while status, which has no flag, is always
        /// written.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateCpcIdea(ref CpcIdeaType[] cpcIdeaTypes)
        {
            object[] results = this.Invoke("updateCpcIdea", new object[] { cpcIdeaTypes });
            cpcIdeaTypes = (CpcIdeaType[])results[0];
        }

        /// <summary>
        /// Returns the server's string result for deleting the given idea ids.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string deleteCpcIdea(long[] cpcIdeaIds)
        {
            object[] results = this.Invoke("deleteCpcIdea", new object[] { cpcIdeaIds });
            return (string)results[0];
        }
    }

    /// <summary>
    /// The id, group id and pause fields each have a Specified partner that controls whether they
    /// are written and records whether they were read. The string fields are omitted when null.
    /// status has no partner, so it is sent even when it is 0.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcIdeaType
    {
        public long cpcIdeaId;
        public bool cpcIdeaIdSpecified;
        public long cpcGrpId;
        public bool cpcGrpIdSpecified;
        public string title;
        public string description1;
        public string description2;
        public string visitUrl;
        public string showUrl;
        public bool pause;
        public bool pauseSpecified;
        public int status;
    }

    /// <summary>
    /// Pairs a group id with the full idea records returned for it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcGrpIdea
    {
        public long cpcGrpId;
        public CpcIdeaType[] cpcIdeaTypes;
    }

    /// <summary>
    /// Pairs a group id with only its idea ids.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CpcGrpIdeaId
    {
        public long cpcGrpId;
        public long[] cpcIdeaIds;
    }
}
