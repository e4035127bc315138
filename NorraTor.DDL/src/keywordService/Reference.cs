/*
 * Calls a keyword web service over SOAP. Each of KeywordService's three methods goes through the
 * inherited Invoke as a document/literal request carrying MySoapHeaderValue as a header, and casts
 * the first reply element to one of two response wrappers. Each wrapper pairs a RetCode with two
 * message strings and a ResultList of either Keyword objects or strings. Keyword, MySoapHeader,
 * MATCH_TYPE and RetCode are declared here separately from the same-named types of the other
 * clients and cannot be swapped with them.
 */
namespace NorraTor.DDL.keywordService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfKeyword {
        public string ErrorMessage { get; set; }
        public Keyword[] ResultList { get; set; }
        /// <summary>
        /// RetCode has four members, so a check for SUCCESS alone treats PartialSuccess and
        /// AlreadyExist as failures.
        /// </summary>
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfStringList {
        public string ErrorMessage { get; set; }
        public string[] ResultList { get; set; }
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Keyword {
        public int Accid { get; set; }
        public int Cid { get; set; }
        public string Des1 { get; set; }
        public string Des2 { get; set; }
        public string Des3 { get; set; }
        public MATCH_TYPE MatchType { get; set; }
        public double MiniPrice { get; set; }
        public int Pause { get; set; }
        public double Price { get; set; }
        public double Qs { get; set; }
        public string SeId { get; set; }
        public string Src3 { get; set; }
        public int Status { get; set; }
        public int Tag { get; set; }
        public string TrackingUrl { get; set; }
        public int Uid { get; set; }
        /// <summary>
        /// UpdateTime is always written when a Keyword is sent, as DateTime.MinValue if it was
        /// never set.
        /// </summary>
        public DateTime UpdateTime { get; set; }
        public string Url { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "KeywordServiceSoap", Namespace = "http://tempuri.org/")]
    public class KeywordService : SoapHttpClientProtocol {

        public KeywordService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_keywordService_KeywordService;
        }

        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetKeywordByUkey", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfKeyword GetKeywordByUkey(string[] ukeys, int cid) {
            object[] results = this.Invoke("GetKeywordByUkey", new object[] { ukeys, cid });
            return (AGWebSerivceResponseOfKeyword)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetKeywordByUnitId", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfKeyword GetKeywordByUnitId(int cid, int accid, string plan, string group) {
            // cid comes first here but last in the other two methods. Arguments are positional in
            // the Invoke array, so their order must match this signature.
            object[] results = this.Invoke("GetKeywordByUnitId", new object[] { cid, accid, plan, group });
            return (AGWebSerivceResponseOfKeyword)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetSrc3ByKeyWord", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfStringList GetSrc3ByKeyWord(Keyword[] keyWordArr, int cid) {
            // The method takes whole Keyword objects, so every property of each element is
            // serialized into the request, including value types left at their defaults.
            object[] results = this.Invoke("GetSrc3ByKeyWord", new object[] { keyWordArr, cid });
            return (AGWebSerivceResponseOfStringList)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum MATCH_TYPE {
        /// <summary>
        /// The explicit numbers are used only inside the process. XmlSerializer sends the member
        /// name, so renaming a member changes what the server receives.
        /// </summary>
        UNKNOWN = 0,
        EXACT = 1,
        BROAD = 2,
        PHRASE = 3,
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RetCode {
        /// <summary>
        /// This is a separate copy of the RetCode declared in the option client. Values of the two
        /// types cannot be compared without a conversion.
        /// </summary>
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }
}
