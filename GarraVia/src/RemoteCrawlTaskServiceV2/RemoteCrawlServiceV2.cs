/*
 * A SOAP client of the crawl-task web service; its one operation fetches all regions. The
 * constructor takes the service address from app config, so a missing setting leaves Url null.
 * Region mirrors the service's XML type, and its two properties are bound by name in the service's
 * namespace.
 */
namespace GarraVia.RemoteCrawlTaskServiceV2 {
    using System.Configuration;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP client of the backend crawl-task service (version 2). Its address is the app setting
    /// "GarraVia_RemoteCrawlTaskServiceV2_RemoteCrawlServiceV2".
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="RemoteCrawlServiceV2Soap", Namespace="http://talvazo.cn/")]
    public class RemoteCrawlServiceV2 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public RemoteCrawlServiceV2() {
            this.Url = ConfigurationManager.AppSettings["GarraVia_RemoteCrawlTaskServiceV2_RemoteCrawlServiceV2"];
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talvazo.cn/GetAllRegionInfo", RequestNamespace="http://talvazo.cn/", ResponseNamespace="http://talvazo.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Region[] GetAllRegionInfo() {
            // Sends a wrapped request with no arguments. The first element of the response is the
            // region array.
            object[] results = this.Invoke("GetAllRegionInfo", new object[0]);
            // The cast expects the deserializer to have produced Region[], as the return type
            // declares.
            return ((Region[])(results[0]));
        }
    }

    /// <summary>
    /// A region as the service sends it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://talvazo.cn/")]
    public class Region {

        private int regionIdField;

        private string regionNameField;

        /// <summary>
        /// Filled by XML deserialization from the RegionId element of the response.
        /// </summary>
        public int RegionId {
            get { return this.regionIdField; }
            set { this.regionIdField = value; }
        }

        public string RegionName {
            get { return this.regionNameField; }
            set { this.regionNameField = value; }
        }
    }
}
