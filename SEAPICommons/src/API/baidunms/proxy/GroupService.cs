// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.GroupService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.GroupService
{
    static class ServiceInfo
    {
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

    [WebServiceBinding(Name = "GroupServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class GroupServiceClient : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsGroupService"]
        /// </summary>
        public GroupServiceClient()
        {
            string url = ConfigurationManager.AppSettings["NmsGroupService"];
            if (url != null) this.Url = url;
        }

        public ResHeader getGroupByGroupId(AuthHeader authHeader, long[] groupIds, ref GroupType[] groupTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getGroupByGroupIdCall(groupIds, ref groupTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupService/getGroupByGroupId", RequestElementName = "getGroupByGroupIdRequest", ResponseElementName = "getGroupByGroupIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getGroupByGroupIdCall(long[] groupIds, ref GroupType[] groupTypes)
        {
            object[] results = this.Invoke("getGroupByGroupIdCall", new object[] { groupIds, groupTypes });
            groupTypes = (GroupType[])results[0];
        }

        public ResHeader getGroupByCampaignId(AuthHeader authHeader, long campaignId, ref GroupType[] groupTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getGroupByCampaignIdCall(campaignId, ref groupTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupService/getGroupByCampaignId", RequestElementName = "getGroupByCampaignIdRequest", ResponseElementName = "getGroupByCampaignIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getGroupByCampaignIdCall(long campaignId, ref GroupType[] groupTypes)
        {
            object[] results = this.Invoke("getGroupByCampaignIdCall", new object[] { campaignId, groupTypes });
            groupTypes = (GroupType[])results[0];
        }

        public ResHeader getGroupIdByCampaignId(AuthHeader authHeader, long campaignId, ref long[] groupIds)
        {
            this.AuthHeaderValue = authHeader;
            this.getGroupIdByCampaignIdCall(campaignId, ref groupIds);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupService/getGroupIdByCampaignId", RequestElementName = "getGroupIdByCampaignIdRequest", ResponseElementName = "getGroupIdByCampaignIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getGroupIdByCampaignIdCall(long campaignId, ref long[] groupIds)
        {
            object[] results = this.Invoke("getGroupIdByCampaignIdCall", new object[] { campaignId, groupIds });
            groupIds = (long[])results[0];
        }

        public ResHeader addGroup(AuthHeader authHeader, ref GroupType[] groupTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.addGroupCall(ref groupTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupService/addGroup", RequestElementName = "addGroupRequest", ResponseElementName = "addGroupResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addGroupCall(ref GroupType[] groupTypes)
        {
            object[] results = this.Invoke("addGroupCall", new object[] { groupTypes });
            groupTypes = (GroupType[])results[0];
        }

        public ResHeader updateGroup(AuthHeader authHeader, ref GroupType[] groupTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.updateGroupCall(ref groupTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupService/updateGroup", RequestElementName = "updateGroupRequest", ResponseElementName = "updateGroupResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateGroupCall(ref GroupType[] groupTypes)
        {
            object[] results = this.Invoke("updateGroupCall", new object[] { groupTypes });
            groupTypes = (GroupType[])results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class GroupType
    {
        public long groupId;
        public bool groupIdSpecified;
        public long campaignId;
        public string groupName;
        public double price;
        public bool priceSpecified;
        public int status;
        public int type;
    }
}
