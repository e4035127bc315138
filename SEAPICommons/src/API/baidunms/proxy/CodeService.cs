// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.CodeService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.CodeService
{
    /// <summary>
    /// Internal constant for this namespace; the values in the sibling proxies are equal but are
    /// separate declarations.
    /// </summary>
    static class ServiceInfo
    {
        public const string Namespace = "https://api.baidu.com/nms/v2";
    }

    /// <summary>
    /// Only this namespace's CodeServiceClient takes this header type, through AuthHeaderValue.
    /// </summary>
    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
    }

    /// <summary>
    /// The ints default to 0 when the reply omits them.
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
    /// Two read-only lookups, each a wrapper plus a *Call method that Invoke finds by name.
    /// </summary>
    [WebServiceBinding(Name = "CodeServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class CodeServiceClient : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsCodeService"]
        /// </summary>
        public CodeServiceClient()
        {
            // Reads the NmsCodeService key; when it is missing, Url stays as the base class set
            // it.
            string url = ConfigurationManager.AppSettings["NmsCodeService"];
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// The auth header is set before the call, and the response header is returned after it;
        /// the category list comes back through the ref array.
        /// </summary>
        public ResHeader getAllCategory(AuthHeader authHeader, ref CategoryType[] categoryTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getAllCategoryCall(ref categoryTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CodeService/getAllCategory", RequestElementName = "getAllCategoryRequest", ResponseElementName = "getAllCategoryResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAllCategoryCall(ref CategoryType[] categoryTypes)
        {
            // The only argument is the ref array, which is sent as-is; index 0 of the results is
            // the returned list.
            object[] results = this.Invoke("getAllCategoryCall", new object[] { categoryTypes });
            categoryTypes = (CategoryType[])results[0];
        }

        /// <summary>
        /// Same sequence as getAllCategory, for regions.
        /// </summary>
        public ResHeader getAllRegion(AuthHeader authHeader, ref RegionType[] regionTypes)
        {
            this.AuthHeaderValue = authHeader;
            this.getAllRegionCall(ref regionTypes);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/CodeService/getAllRegion", RequestElementName = "getAllRegionRequest", ResponseElementName = "getAllRegionResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAllRegionCall(ref RegionType[] regionTypes)
        {
            // A null entry in the results leaves regionTypes null.
            object[] results = this.Invoke("getAllRegionCall", new object[] { regionTypes });
            regionTypes = (RegionType[])results[0];
        }
    }

    /// <summary>
    /// All fields except name are ints, always written and 0 when absent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class CategoryType
    {
        public int categoryId;
        public string name;
        public int parentId;
    }

    /// <summary>
    /// type is an int with no Specified flag, so an omitted value reads as 0.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class RegionType
    {
        public int regionId;
        public string name;
        public int parentId;
        public int type;
    }
}
