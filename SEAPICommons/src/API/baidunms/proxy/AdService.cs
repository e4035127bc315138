// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.AdService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.AdService
{
    /// <summary>
    /// Internal holder for the XML namespace that the binding, the request and response wrappers
    /// and every serializable type in this namespace refer to; the sibling proxy namespaces declare
    /// their own copies with the same value.
    /// </summary>
    static class ServiceInfo
    {
        /// <summary>
        /// The request and response namespaces in the method attributes follow this constant, but
        /// the SOAP action URIs spell the same prefix as literal text and would not change with it.
        /// </summary>
        public const string Namespace = "https://api.baidu.com/nms/v2";
    }

    /// <summary>
    /// Written as an outgoing SOAP header on every operation, because each *Call method names the
    /// AuthHeaderValue field in its first SoapHeader attribute. It is a distinct type from the
    /// AuthHeader classes in the sibling NMSAPIV2 namespaces, so an instance built for one client
    /// cannot be passed to another.
    /// </summary>
    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
    }

    /// <summary>
    /// Filled from the response header after a call. Its int fields have no Specified partners, so
    /// any field the server leaves out reads as 0, which cannot be told apart from a real 0.
    /// </summary>
    public class ResHeader : SoapHeader
    {
        public string desc;
        /// <summary>
        /// XmlElement flattens the array: each entry travels as a repeated failures element
        /// directly under the header, not inside one wrapper element, and reading gathers them back
        /// into this array.
        /// </summary>
        [XmlElement("failures")]
        public Failure[] failures;
        public int oprs;
        public int oprtime;
        public int quota;
        public int rquota;
        public int status;
    }

    /// <summary>
    /// Per-item error record carried in ResHeader.failures. Elements in another XML namespace do
    /// not match these fields and leave them at their defaults.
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
    /// Each operation comes as a pair of methods. A wrapper takes an AuthHeader and returns the
    /// ResHeader. A *Call method carries the SOAP metadata and performs the exchange through
    /// Invoke.
    /// </summary>
    [WebServiceBinding(Name = "AdServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class AdServiceClient : SoapHttpClientProtocol
    {
        /// <summary>
        /// Read by the framework while a *Call method builds its request. The wrappers assign it
        /// first. Calling a *Call method directly sends whatever header the previous call left
        /// here.
        /// </summary>
        public AuthHeader AuthHeaderValue;
        /// <summary>
        /// Set by the framework from the response header once Invoke returns. The wrappers hand
        /// back this field, so its value belongs to the most recent call made on this instance.
        /// </summary>
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsAdService"]
        /// </summary>
        public AdServiceClient()
        {
            // AppSettings yields null when the key is absent. The check then leaves Url as the
            // base class holds it, and the caller has to assign Url before any operation.
            string url = ConfigurationManager.AppSettings["NmsAdService"];
            if (url != null) this.Url = url;
        }

        /// <summary>
        /// Order matters: the auth header must be in place before Invoke serializes the request,
        /// and ResHeaderValue is only current after the *Call returns. Because ads is ref, the
        /// array passed in is sent as well and is then replaced by the server's array.
        /// </summary>
        public ResHeader getAdByAdId(AuthHeader authHeader, long[] adIds, ref AdType[] ads)
        {
            this.AuthHeaderValue = authHeader;
            this.getAdByAdIdCall(adIds, ref ads);
            return this.ResHeaderValue;
        }

        /// <summary>
        /// In document/literal wrapped style the body is one getAdByAdIdRequest element whose
        /// children are named after the C# parameters, so renaming adIds or ads changes the XML on
        /// the wire.
        /// </summary>
        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/getAdByAdId", RequestElementName = "getAdByAdIdRequest", ResponseElementName = "getAdByAdIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAdByAdIdCall(long[] adIds, ref AdType[] ads)
        {
            // The first argument must equal this method's name, because Invoke finds the SOAP
            // metadata by that name. The object array follows the parameter list in order and
            // includes ref parameters, so the caller's ads array is serialized too. A SOAP fault
            // makes Invoke throw, and ads keeps its old value.
            object[] results = this.Invoke("getAdByAdIdCall", new object[] { adIds, ads });
            // For a void method the results hold only the ref and out values in declaration order,
            // so index 0 is ads. A null entry leaves ads null.
            ads = (AdType[])results[0];
        }

        /// <summary>
        /// groupId is a long, so it is always written, even when it is 0.
        /// </summary>
        public ResHeader getAdByGroupId(AuthHeader authHeader, long groupId, ref AdType[] ads)
        {
            this.AuthHeaderValue = authHeader;
            this.getAdByGroupIdCall(groupId, ref ads);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/getAdByGroupId", RequestElementName = "getAdByGroupIdRequest", ResponseElementName = "getAdByGroupIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAdByGroupIdCall(long groupId, ref AdType[] ads)
        {
            // The argument order groupId then ads must match the parameter list; results[0] is the
            // returned ad array.
            object[] results = this.Invoke("getAdByGroupIdCall", new object[] { groupId, ads });
            ads = (AdType[])results[0];
        }

        public ResHeader getAdIdByGroupId(AuthHeader authHeader, long groupId, ref long[] adIds)
        {
            this.AuthHeaderValue = authHeader;
            this.getAdIdByGroupIdCall(groupId, ref adIds);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/getAdIdByGroupId", RequestElementName = "getAdIdByGroupIdRequest", ResponseElementName = "getAdIdByGroupIdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getAdIdByGroupIdCall(long groupId, ref long[] adIds)
        {
            object[] results = this.Invoke("getAdIdByGroupIdCall", new object[] { groupId, adIds });
            // The cast is to long[] because this operation returns ids, not AdType items. A
            // response of another shape would make the cast throw InvalidCastException.
            adIds = (long[])results[0];
        }

        /// <summary>
        /// The same array carries the new ads up and is replaced by the server's copy. Read ids
        /// from the returned array, not from the objects originally built.
        /// </summary>
        public ResHeader addAd(AuthHeader authHeader, ref AdType[] ads)
        {
            this.AuthHeaderValue = authHeader;
            this.addAdCall(ref ads);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/addAd", RequestElementName = "addAdRequest", ResponseElementName = "addAdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addAdCall(ref AdType[] ads)
        {
            // results[0] replaces the caller's array reference. Any references the caller kept to
            // the old elements still point at the request objects, not the returned ones.
            object[] results = this.Invoke("addAdCall", new object[] { ads });
            ads = (AdType[])results[0];
        }

        public ResHeader updateAd(AuthHeader authHeader, ref AdType[] ads)
        {
            this.AuthHeaderValue = authHeader;
            this.updateAdCall(ref ads);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/updateAd", RequestElementName = "updateAdRequest", ResponseElementName = "updateAdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updateAdCall(ref AdType[] ads)
        {
            // The returned array replaces the caller's array, as in addAdCall.
            object[] results = this.Invoke("updateAdCall", new object[] { ads });
            ads = (AdType[])results[0];
        }

        /// <summary>
        /// Unlike the get and add operations, the reply here is a single string, which the server
        /// fills.
        /// </summary>
        public ResHeader deleteAd(AuthHeader authHeader, long[] adIds, ref string result)
        {
            this.AuthHeaderValue = authHeader;
            this.deleteAdCall(adIds, ref result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/deleteAd", RequestElementName = "deleteAdRequest", ResponseElementName = "deleteAdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void deleteAdCall(long[] adIds, ref string result)
        {
            // result is ref, so its incoming string is also serialized into the request. Only the
            // string in results[0] is copied back.
            object[] results = this.Invoke("deleteAdCall", new object[] { adIds, result });
            result = (string)results[0];
        }

        public ResHeader copyAd(AuthHeader authHeader, long[] groupIds, long[] adIds, ref string result)
        {
            this.AuthHeaderValue = authHeader;
            this.copyAdCall(groupIds, adIds, ref result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/copyAd", RequestElementName = "copyAdRequest", ResponseElementName = "copyAdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void copyAdCall(long[] groupIds, long[] adIds, ref string result)
        {
            // Values map to parameters by position. Swapping groupIds and adIds in this array
            // still compiles but sends each array under the other's element name.
            object[] results = this.Invoke("copyAdCall", new object[] { groupIds, adIds, result });
            result = (string)results[0];
        }

        public ResHeader replaceAd(AuthHeader authHeader, long[] adIds, long adId, ref string result)
        {
            this.AuthHeaderValue = authHeader;
            this.replaceAdCall(adIds, adId, ref result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/replaceAd", RequestElementName = "replaceAdRequest", ResponseElementName = "replaceAdResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void replaceAdCall(long[] adIds, long adId, ref string result)
        {
            // adId is a single long sent alongside the adIds array. The order adIds, adId, result
            // must match the parameter list.
            object[] results = this.Invoke("replaceAdCall", new object[] { adIds, adId, result });
            result = (string)results[0];
        }

        public ResHeader setAdStatus(AuthHeader authHeader, StatusType[] statusTypes, ref string result)
        {
            this.AuthHeaderValue = authHeader;
            this.setAdStatusCall(statusTypes, ref result);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/AdService/setAdStatus", RequestElementName = "setAdStatusRequest", ResponseElementName = "setAdStatusResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setAdStatusCall(StatusType[] statusTypes, ref string result)
        {
            // statusTypes and result are both sent. The reply string replaces result.
            object[] results = this.Invoke("setAdStatusCall", new object[] { statusTypes, result });
            result = (string)results[0];
        }
    }

    /// <summary>
    /// Pairs named X and XSpecified follow the XmlSerializer convention: X is written only when
    /// XSpecified is true, and reading sets XSpecified when X was present. For example, an AdType
    /// with groupId = 7 and groupIdSpecified = true sends groupId 7, localId 0 and status 0, but no
    /// adId, height, width or type.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class AdType
    {
        public long adId;
        /// <summary>
        /// While this stays false, adId is left out of the XML even though the field holds 0.
        /// </summary>
        public bool adIdSpecified;
        public long groupId;
        public bool groupIdSpecified;
        public string title;
        public string description1;
        public string description2;
        public string destinationUrl;
        public string displayUrl;
        /// <summary>
        /// XmlSerializer writes byte[] as base64 text inside one element.
        /// </summary>
        public byte[] imageData;
        public string imageUrl;
        public long localId;
        public int height;
        public bool heightSpecified;
        public int width;
        public bool widthSpecified;
        public int type;
        public bool typeSpecified;
        /// <summary>
        /// status has no Specified partner, so it is always sent, 0 when unset.
        /// </summary>
        public int status;
    }

    /// <summary>
    /// Both fields are value types and are always written, each entry pairing one adId with one
    /// status.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class StatusType
    {
        public long adId;
        public int status;
    }
}
