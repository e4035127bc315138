/*
 * Calls a domain-authority web service over SOAP. Each of AGAuthorityService's four methods passes
 * its arguments through the inherited Invoke as a document/literal request to the Url read from
 * settings at construction, then casts the first element of the reply. The class declares no SOAP
 * header. Instead, credentials travel inside the message body as the AuthHeader argument that
 * every method takes first.
 */
namespace NorraTor.DDL.authorityService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AGAuthorityServiceSoap", Namespace = "http://tempuri.org/")]
    public class AGAuthorityService : SoapHttpClientProtocol {

        public AGAuthorityService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_authorityService_AGAuthorityService;
        }

        [SoapDocumentMethod("http://tempuri.org/AddAGDomainBatch", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddAGDomainBatch(AuthHeader ah, int cid, string[] urls) {
            object[] results = this.Invoke("AddAGDomainBatch", new object[] { ah, cid, urls });
            return (int)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetAGDomain", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGDomainInfo[] GetAGDomain(AuthHeader ah, int cid) {
            object[] results = this.Invoke("GetAGDomain", new object[] { ah, cid });
            return (AGDomainInfo[])results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetAuthorityLimit", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetAuthorityLimit(AuthHeader ah, int cid, string domainLimit) {
            object[] results = this.Invoke("GetAuthorityLimit", new object[] { ah, cid, domainLimit });
            return (int)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/UpdateAGDomainBatch", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateAGDomainBatch(AuthHeader ah, int cid, string[] ids, string[] urls) {
            // ids and urls are sent as two separate arrays. Nothing in this client checks that
            // they have the same length or pairs their elements.
            object[] results = this.Invoke("UpdateAGDomainBatch", new object[] { ah, cid, ids, urls });
            return (int)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGDomainInfo {
        /// <summary>
        /// id is an int here, while UpdateAGDomainBatch takes ids as strings. Values read from
        /// GetAGDomain must be converted before they are used in an update.
        /// </summary>
        public int id { get; set; }
        public string url { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AuthHeader {
        public string password { get; set; }
        public string userName { get; set; }
    }
}
