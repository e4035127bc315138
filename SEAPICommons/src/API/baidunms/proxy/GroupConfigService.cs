// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.GroupConfigService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.GroupConfigService
{
    /// <summary>
    /// Same namespace value as the other proxies, declared separately for this namespace.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "https://api.baidu.com/nms/v2";
    }

    /// <summary>
    /// Used only through this namespace's GroupConfigServiceClient.AuthHeaderValue.
    /// </summary>
    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
    }

    /// <summary>
    /// Every wrapper below returns this after its call; omitted ints read as 0.
    /// </summary>
    public class ResHeader : SoapHeader
    {
        public string desc;
        /// <summary>
        /// Repeated failures elements are gathered into this array with no wrapper element.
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
    /// Eight read and write operation pairs, all sharing the AuthHeaderValue and ResHeaderValue
    /// fields below.
    /// </summary>
    [WebServiceBinding(Name = "GroupConfigServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class GroupConfigServiceClient : SoapHttpClientProtocol
    {
        /// <summary>
        /// Read while each request is serialized; the wrappers assign it immediately before
        /// calling.
        /// </summary>
        public AuthHeader AuthHeaderValue;
        /// <summary>
        /// Holds the header from the most recent reply on this instance.
        /// </summary>
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsGroupConfigService"]
        /// </summary>
        public GroupConfigServiceClient()
        {
            string url = ConfigurationManager.AppSettings["NmsGroupConfigService"];
            // Url is left unchanged when the NmsGroupConfigService key is absent.
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Unlike the ad and campaign proxies, the returned data uses an out parameter. The
        /// caller's variable is not sent, only groupIds goes into the request, and the *Call method
        /// assigns the out value after Invoke. If Invoke throws, no value is assigned and the
        /// exception propagates.
        /// </summary>
        public ResHeader getExcludeIp(AuthHeader authHeader, long[] groupIds, out ExcludeIpType[] excludeIpTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getExcludeIpCall(groupIds, out excludeIpTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getExcludeIp", RequestElementName = "getExcludeIpRequest", ResponseElementName = "getExcludeIpResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getExcludeIpCall(long[] groupIds, out ExcludeIpType[] excludeIpTypes)
        {
            // Out parameters are omitted from the argument array, so only groupIds is serialized.
            // results[0] still holds the first out value.
            object[] results = this.Invoke("getExcludeIpCall", new object[] { groupIds });
            excludeIpTypes = (ExcludeIpType[])results[0];
        }

        /// <summary>
        /// Takes one ExcludeIpType rather than an array, so one group is written per call.
        /// </summary>
        public ResHeader setExcludeIp(AuthHeader authHeader, ExcludeIpType excludeIpType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setExcludeIpCall(excludeIpType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setExcludeIp", RequestElementName = "setExcludeIpRequest", ResponseElementName = "setExcludeIpResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setExcludeIpCall(ExcludeIpType excludeIpType, out string result)
        {
            // The single item becomes one excludeIpType child of setExcludeIpRequest; the reply
            // string is copied into result.
            object[] results = this.Invoke("setExcludeIpCall", new object[] { excludeIpType });
            result = (string)results[0];
        }

        /// <summary>
        /// Batch read: several group ids go in one request, and the reply is an array.
        /// </summary>
        public ResHeader getExcludeSite(AuthHeader authHeader, long[] groupIds, out ExcludeSiteType[] excludeSiteTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getExcludeSiteCall(groupIds, out excludeSiteTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getExcludeSite", RequestElementName = "getExcludeSiteRequest", ResponseElementName = "getExcludeSiteResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getExcludeSiteCall(long[] groupIds, out ExcludeSiteType[] excludeSiteTypes)
        {
            // The cast fails with InvalidCastException if results[0] holds anything but an
            // ExcludeSiteType array.
            object[] results = this.Invoke("getExcludeSiteCall", new object[] { groupIds });
            excludeSiteTypes = (ExcludeSiteType[])results[0];
        }

        /// <summary>
        /// One ExcludeSiteType per call; the outcome comes back as a string.
        /// </summary>
        public ResHeader setExcludeSite(AuthHeader authHeader, ExcludeSiteType excludeSiteType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setExcludeSiteCall(excludeSiteType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setExcludeSite", RequestElementName = "setExcludeSiteRequest", ResponseElementName = "setExcludeSiteResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setExcludeSiteCall(ExcludeSiteType excludeSiteType, out string result)
        {
            // Only excludeSiteType is in the argument array, because result is out.
            object[] results = this.Invoke("setExcludeSiteCall", new object[] { excludeSiteType });
            result = (string)results[0];
        }

        /// <summary>
        /// Returns region settings for every id in groupIds through the out array.
        /// </summary>
        public ResHeader getRegionConfig(AuthHeader authHeader, long[] groupIds, out RegionConfigType[] regionConfigTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getRegionConfigCall(groupIds, out regionConfigTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getRegionConfig", RequestElementName = "getRegionConfigRequest", ResponseElementName = "getRegionConfigResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getRegionConfigCall(long[] groupIds, out RegionConfigType[] regionConfigTypes)
        {
            // groupIds is serialized under its parameter name inside getRegionConfigRequest.
            object[] results = this.Invoke("getRegionConfigCall", new object[] { groupIds });
            regionConfigTypes = (RegionConfigType[])results[0];
        }

        /// <summary>
        /// Sends one group's region settings, including allRegion, which is always written.
        /// </summary>
        public ResHeader setRegionConfig(AuthHeader authHeader, RegionConfigType regionConfigType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setRegionConfigCall(regionConfigType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setRegionConfig", RequestElementName = "setRegionConfigRequest", ResponseElementName = "setRegionConfigResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setRegionConfigCall(RegionConfigType regionConfigType, out string result)
        {
            // The reply holds one string, at index 0.
            object[] results = this.Invoke("setRegionConfigCall", new object[] { regionConfigType });
            result = (string)results[0];
        }

        /// <summary>
        /// Reads site settings for several groups at once.
        /// </summary>
        public ResHeader getSiteConfig(AuthHeader authHeader, long[] groupIds, out SiteConfigType[] siteConfigTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getSiteConfigCall(groupIds, out siteConfigTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getSiteConfig", RequestElementName = "getSiteConfigRequest", ResponseElementName = "getSiteConfigResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getSiteConfigCall(long[] groupIds, out SiteConfigType[] siteConfigTypes)
        {
            // The returned array replaces nothing on the caller's side; it is a fresh out value.
            object[] results = this.Invoke("getSiteConfigCall", new object[] { groupIds });
            siteConfigTypes = (SiteConfigType[])results[0];
        }

        /// <summary>
        /// One SiteConfigType per call, with both allSite and the two lists.
        /// </summary>
        public ResHeader setSiteConfig(AuthHeader authHeader, SiteConfigType siteConfigType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setSiteConfigCall(siteConfigType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setSiteConfig", RequestElementName = "setSiteConfigRequest", ResponseElementName = "setSiteConfigResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setSiteConfigCall(SiteConfigType siteConfigType, out string result)
        {
            // Invoke resolves setSiteConfigCall by this exact name.
            object[] results = this.Invoke("setSiteConfigCall", new object[] { siteConfigType });
            result = (string)results[0];
        }

        /// <summary>
        /// Reads the siteUrl and targetUrl pairs for each requested group.
        /// </summary>
        public ResHeader getSiteUrl(AuthHeader authHeader, long[] groupIds, out SiteUrlType[] siteUrlTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getSiteUrlCall(groupIds, out siteUrlTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getSiteUrl", RequestElementName = "getSiteUrlRequest", ResponseElementName = "getSiteUrlResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getSiteUrlCall(long[] groupIds, out SiteUrlType[] siteUrlTypes)
        {
            // Only groupIds travels in the request body.
            object[] results = this.Invoke("getSiteUrlCall", new object[] { groupIds });
            siteUrlTypes = (SiteUrlType[])results[0];
        }

        /// <summary>
        /// Writes one group's list of SiteUrlItemType pairs.
        /// </summary>
        public ResHeader setSiteUrl(AuthHeader authHeader, SiteUrlType siteUrlType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setSiteUrlCall(siteUrlType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setSiteUrl", RequestElementName = "setSiteUrlRequest", ResponseElementName = "setSiteUrlResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setSiteUrlCall(SiteUrlType siteUrlType, out string result)
        {
            // result is assigned only after Invoke returns normally.
            object[] results = this.Invoke("setSiteUrlCall", new object[] { siteUrlType });
            result = (string)results[0];
        }

        /// <summary>
        /// Reads the targeting data for each group, including whichever of the four item fields the
        /// server fills.
        /// </summary>
        public ResHeader getTargetInfo(AuthHeader authHeader, long[] groupIds, out TargetInfoType[] targetInfoTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getTargetInfoCall(groupIds, out targetInfoTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getTargetInfo", RequestElementName = "getTargetInfoRequest", ResponseElementName = "getTargetInfoResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getTargetInfoCall(long[] groupIds, out TargetInfoType[] targetInfoTypes)
        {
            // Items the server leaves out stay null in each returned TargetInfoType.
            object[] results = this.Invoke("getTargetInfoCall", new object[] { groupIds });
            targetInfoTypes = (TargetInfoType[])results[0];
        }

        /// <summary>
        /// Writes one TargetInfoType; its item fields that are null are not serialized.
        /// </summary>
        public ResHeader setTargetInfo(AuthHeader authHeader, TargetInfoType targetInfoType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setTargetInfoCall(targetInfoType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setTargetInfo", RequestElementName = "setTargetInfoRequest", ResponseElementName = "setTargetInfoResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setTargetInfoCall(TargetInfoType targetInfoType, out string result)
        {
            // The argument array holds the single targetInfoType; the string reply goes to result.
            object[] results = this.Invoke("setTargetInfoCall", new object[] { targetInfoType });
            result = (string)results[0];
        }

        /// <summary>
        /// Reads both price lists for each group in one call.
        /// </summary>
        public ResHeader getTradeSitePrice(AuthHeader authHeader, long[] groupIds, out TradeSitePriceType[] tradeSitePriceTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getTradeSitePriceCall(groupIds, out tradeSitePriceTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/getTradeSitePrice", RequestElementName = "getTradeSitePriceRequest", ResponseElementName = "getTradeSitePriceResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getTradeSitePriceCall(long[] groupIds, out TradeSitePriceType[] tradeSitePriceTypes)
        {
            // The cast matches the TradeSitePriceType array element of the reply.
            object[] results = this.Invoke("getTradeSitePriceCall", new object[] { groupIds });
            tradeSitePriceTypes = (TradeSitePriceType[])results[0];
        }

        /// <summary>
        /// Writes one group's site and trade price lists together.
        /// </summary>
        public ResHeader setTradeSitePrice(AuthHeader authHeader, TradeSitePriceType tradeSitePriceType, out string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setTradeSitePriceCall(tradeSitePriceType, out result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/GroupConfigService/setTradeSitePrice", RequestElementName = "setTradeSitePriceRequest", ResponseElementName = "setTradeSitePriceResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setTradeSitePriceCall(TradeSitePriceType tradeSitePriceType, out string result)
        {
            // The reply is a single string copied into result.
            object[] results = this.Invoke("setTradeSitePriceCall", new object[] { tradeSitePriceType });
            result = (string)results[0];
        }
    }

    /// <summary>
    /// groupId is always written. Without XmlElement, excludeIp goes inside one excludeIp element
    /// with a child per string; a null array is left out.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class ExcludeIpType
    {
        public long groupId;
        public string[] excludeIp;
    }

    /// <summary>
    /// Same layout as ExcludeIpType, with the list named excludeSite.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class ExcludeSiteType
    {
        public long groupId;
        public string[] excludeSite;
    }

    /// <summary>
    /// allRegion is a bool with no Specified flag, so it is always written, false when unset.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class RegionConfigType
    {
        public long groupId;
        public bool allRegion;
        public RegionItemType[] regionList;
    }

    /// <summary>
    /// allSite is always written. categoryList holds ints and siteList holds strings, each wrapped
    /// in an element named after its field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class SiteConfigType
    {
        public long groupId;
        public bool allSite;
        public int[] categoryList;
        public string[] siteList;
    }

    /// <summary>
    /// One group's list of site and target URL pairs.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class SiteUrlType
    {
        public long groupId;
        public SiteUrlItemType[] siteUrlList;
    }

    /// <summary>
    /// targetType is always written, 0 when unset. Each of ctItem, qtItem, rtItem and vtItem is
    /// omitted from the XML while null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class TargetInfoType
    {
        public long groupId;
        public int targetType;
        public KeywordType[] ctItem;
        public QtItemType qtItem;
        public RtItemType rtItem;
        public VtItemType vtItem;
    }

    /// <summary>
    /// Both lists are arrays under their own wrapper elements; either may be null and then is
    /// omitted.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class TradeSitePriceType
    {
        public long groupId;
        public SitePriceType[] sitePriceList;
        public TradePriceType[] tradePriceList;
    }

    /// <summary>
    /// Both fields are ints, always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class RegionItemType
    {
        public int regionId;
        public int type;
    }

    /// <summary>
    /// Two strings; a null one is not written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class SiteUrlItemType
    {
        public string siteUrl;
        public string targetUrl;
    }

    /// <summary>
    /// status is an int with no Specified flag, so it is sent as 0 when unset.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class KeywordType
    {
        public string word;
        public int status;
    }

    /// <summary>
    /// aliveDays is always written; qtWordList is a string array under a qtWordList element.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class QtItemType
    {
        public int aliveDays;
        public string[] qtWordList;
    }

    /// <summary>
    /// aliveDays is always written; rtRelationList holds RtRelationType entries.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class RtItemType
    {
        public int aliveDays;
        public RtRelationType[] rtRelationList;
    }

    /// <summary>
    /// fcPlanId and relationType are always written. fcUnitId is written only when
    /// fcUnitIdSpecified is true, so an entry with fcPlanId 12 and the flag false sends plan 12 and
    /// relationType 0 but no unit id.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class RtRelationType
    {
        public long fcPlanId;
        public string fcPlanName;
        public long fcUnitId;
        public bool fcUnitIdSpecified;
        public string fcUnitName;
        public int relationType;
    }

    /// <summary>
    /// Two long arrays, each written under its own element and left out while null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class VtItemType
    {
        public long[] relatedPeopleIds;
        public long[] unRelatePeopleIds;
    }

    /// <summary>
    /// price is single precision, about seven significant digits. For example, 1234567.89 is stored
    /// as the nearest float, 1234567.875, before it is written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class SitePriceType
    {
        public float price;
        public string site;
    }

    /// <summary>
    /// tradeId is an int and price a float; both are always written.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class TradePriceType
    {
        public float price;
        public int tradeId;
    }
}
