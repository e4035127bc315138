// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.CampaignService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.CampaignService
{
    /// <summary>
    /// A separate internal class from the copies in the other proxy namespaces, with the same
    /// value, so each namespace compiles on its own.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "https://api.baidu.com/nms/v2";
    }

    /// <summary>
    /// Attached to each request through the AuthHeaderValue field; only this namespace's
    /// CampaignServiceClient accepts this type.
    /// </summary>
    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
    }

    /// <summary>
    /// Returned by every wrapper below. Fields the server omits keep their defaults: 0 for the
    /// ints, null for desc and failures.
    /// </summary>
    public class ResHeader : SoapHeader
    {
        public string desc;
        /// <summary>
        /// Flattened: each failure is a repeated failures element rather than a child of a wrapper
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

    /// <summary>
    /// Operations pair a wrapper, which sets the header and returns the response header, with a
    /// *Call method, which Invoke resolves by its own name.
    /// </summary>
    [WebServiceBinding(Name = "CampaignServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class CampaignServiceClient : SoapHttpClientProtocol
    {
        /// <summary>
        /// Shared by all operations on this instance; each wrapper overwrites it just before its
        /// call.
        /// </summary>
        public AuthHeader AuthHeaderValue;
        /// <summary>
        /// Updated from the reply header after each call; a later call replaces it.
        /// </summary>
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsCampaignService"]
        /// </summary>
        public CampaignServiceClient()
        {
            // A missing key gives null, and then Url is not assigned here.
            string url = ConfigurationManager.AppSettings["NmsCampaignService"];
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// campaignIds selects the campaigns. The ref array is sent too and comes back replaced by
        /// the server's list.
        /// </summary>
        public ResHeader getCampaignByCampaignId(AuthHeader authHeader, long[] campaignIds, ref CampaignType[] campaignTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getCampaignByCampaignIdCall(campaignIds, ref campaignTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CampaignService/getCampaignByCampaignId", RequestElementName = "getCampaignByCampaignIdRequest", ResponseElementName = "getCampaignByCampaignIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getCampaignByCampaignIdCall(long[] campaignIds, ref CampaignType[] campaignTypes)
        {
            // Positions must follow the parameter list. results[0] is the only returned value and
            // replaces campaignTypes.
            object[] results = this.Invoke("getCampaignByCampaignIdCall", new object[] { campaignIds, campaignTypes });
            campaignTypes = (CampaignType[])results[0];
        }

        /// <summary>
        /// No id filter is passed; the ref array is the only body content.
        /// </summary>
        public ResHeader getCampaign(AuthHeader authHeader, ref CampaignType[] campaignTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getCampaignCall(ref campaignTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CampaignService/getCampaign", RequestElementName = "getCampaignRequest", ResponseElementName = "getCampaignResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getCampaignCall(ref CampaignType[] campaignTypes)
        {
            // The caller's array, or its absence, is what the request body carries; the reply
            // array then replaces it.
            object[] results = this.Invoke("getCampaignCall", new object[] { campaignTypes });
            campaignTypes = (CampaignType[])results[0];
        }

        /// <summary>
        /// Returns ids only, as long values, through the ref array.
        /// </summary>
        public ResHeader getCampaignId(AuthHeader authHeader, ref long[] campaignIds)
        {
            this.AuthHeaderValue = authHeader;
            this.getCampaignIdCall(ref campaignIds);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CampaignService/getCampaignId", RequestElementName = "getCampaignIdRequest", ResponseElementName = "getCampaignIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getCampaignIdCall(ref long[] campaignIds)
        {
            // The cast is to long[], matching the id list this operation returns.
            object[] results = this.Invoke("getCampaignIdCall", new object[] { campaignIds });
            campaignIds = (long[])results[0];
        }

        /// <summary>
        /// New campaigns go up in the array, and the server's version replaces the caller's
        /// reference.
        /// </summary>
        public ResHeader addCampaign(AuthHeader authHeader, ref CampaignType[] campaignTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.addCampaignCall(ref campaignTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CampaignService/addCampaign", RequestElementName = "addCampaignRequest", ResponseElementName = "addCampaignResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCampaignCall(ref CampaignType[] campaignTypes)
        {
            // The caller's old element objects are not updated in place; read results from the
            // reassigned array.
            object[] results = this.Invoke("addCampaignCall", new object[] { campaignTypes });
            campaignTypes = (CampaignType[])results[0];
        }

        public ResHeader updateCampaign(AuthHeader authHeader, ref CampaignType[] campaignTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.updateCampaignCall(ref campaignTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CampaignService/updateCampaign", RequestElementName = "updateCampaignRequest", ResponseElementName = "updateCampaignResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateCampaignCall(ref CampaignType[] campaignTypes)
        {
            // Same in-and-out handling as addCampaignCall, under the updateCampaign action.
            object[] results = this.Invoke("updateCampaignCall", new object[] { campaignTypes });
            campaignTypes = (CampaignType[])results[0];
        }
    }

    /// <summary>
    /// budget, campaignId and status are written only when their Specified flags are true.
    /// startDate, endDate and the schedule array have no such flag: the dates are always sent, and
    /// an unset date goes out as DateTime.MinValue.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CampaignType
    {
        public long campaignId;
        public bool campaignIdSpecified;
        public string campaignName;
        public int budget;
        public bool budgetSpecified;
        /// <summary>
        /// XmlSerializer writes DateTime as an xs:dateTime value, and the value's Kind decides
        /// whether a zone offset is appended.
        /// </summary>
        public DateTime startDate;
        public DateTime endDate;
        /// <summary>
        /// Without XmlElement the array is written inside one schedule element holding ScheduleType
        /// children. A null array is left out.
        /// </summary>
        public ScheduleType[] schedule;
        public int status;
        public bool statusSpecified;
    }

    /// <summary>
    /// All three ints are always written, 0 when unset.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class ScheduleType
    {
        public int weekDay;
        public int startTime;
        public int endTime;
    }

    /// <summary>
    /// Has the same shape that the updateCampaignCall attribute produces for the request body: one
    /// element holding a campaignTypes array.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class updateCampaignRequest
    {
        public CampaignType[] campaignTypes;
    }
}
