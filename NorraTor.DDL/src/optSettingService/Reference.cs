/*
 * Calls an optimization-setting web service over SOAP. Each of OptService's fourteen methods
 * passes its arguments positionally through the inherited Invoke as a document/literal request,
 * with MySoapHeaderValue attached as a header, and casts the first reply element. AddOpt creates
 * an entry from a name and returns an int. The other Add and Del methods take an int uid, alone or
 * with an OptAttrib, an Idea array or a Keyword array. GetAllOpt and GetOptAttrib return
 * OptimizingGroup arrays, and the idea and keyword lookups return wrappers holding a RetCode,
 * messages and either bytes or a list. Every type here is local to this namespace.
 */
namespace NorraTor.DDL.optSettingService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfByte {
        public string ErrorMessage { get; set; }
        /// <summary>
        /// ResultByte arrives as base64 text in the reply and is decoded into raw bytes. This
        /// client does not interpret their layout.
        /// </summary>
        public byte[] ResultByte { get; set; }
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfIntegerList {
        public string ErrorMessage { get; set; }
        /// <summary>
        /// When the reply has no ResultList element, the property stays null rather than becoming
        /// an empty array.
        /// </summary>
        public int[] ResultList { get; set; }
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
    public class Idea {
        public int Accid { get; set; }
        public string Des1 { get; set; }
        public string Des2 { get; set; }
        public string Des3 { get; set; }
        public string Des4 { get; set; }
        public string Des5 { get; set; }
        public string SeId { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Keyword {
        public int Accid { get; set; }
        public string Des1 { get; set; }
        public string Des2 { get; set; }
        public string Des3 { get; set; }
        public MATCH_TYPE MatchType { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum MATCH_TYPE {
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
    public class OptAttrib {
        public string paramname { get; set; }
        public string paramvalue { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "OptServiceSoap", Namespace = "http://tempuri.org/")]
    public class OptService : SoapHttpClientProtocol {

        public OptService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_optSettingService_OptService;
        }

        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddOpt", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddOpt(string optname, int cid) {
            // Unlike every other Add or Del method here, AddOpt takes no uid. Its int result is
            // returned exactly as the server sends it.
            object[] results = this.Invoke("AddOpt", new object[] { optname, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddOptAttrib", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddOptAttrib(int uid, OptAttrib optAttrib, int cid) {
            object[] results = this.Invoke("AddOptAttrib", new object[] { uid, optAttrib, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddOptIdea", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIntegerList AddOptIdea(int uid, Idea[] idea, int cid) {
            // The idea array is serialized element by element, and a null array is left out of the
            // request.
            object[] results = this.Invoke("AddOptIdea", new object[] { uid, idea, cid });
            return (AGWebSerivceResponseOfIntegerList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddOptKw", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIntegerList AddOptKw(int uid, Keyword[] keyword, int cid) {
            object[] results = this.Invoke("AddOptKw", new object[] { uid, keyword, cid });
            return (AGWebSerivceResponseOfIntegerList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DelOpt", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int DelOpt(int uid, int cid) {
            object[] results = this.Invoke("DelOpt", new object[] { uid, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DelOptAttrib", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int DelOptAttrib(int uid, OptAttrib optAttrib, int cid) {
            object[] results = this.Invoke("DelOptAttrib", new object[] { uid, optAttrib, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DelOptIdea", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIntegerList DelOptIdea(int cid, int uid, Idea[] idea) {
            // DelOptIdea takes cid first and uid second, the reverse of DelOptKw and the Add
            // methods. Both are ints, so swapped arguments compile and are sent as given.
            object[] results = this.Invoke("DelOptIdea", new object[] { cid, uid, idea });
            return (AGWebSerivceResponseOfIntegerList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DelOptKw", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIntegerList DelOptKw(int uid, Keyword[] keyword, int cid) {
            object[] results = this.Invoke("DelOptKw", new object[] { uid, keyword, cid });
            return (AGWebSerivceResponseOfIntegerList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAllOpt", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OptimizingGroup[] GetAllOpt(int cid) {
            // GetAllOpt needs only cid, while GetOptAttrib also narrows by uid. Both return the
            // same OptimizingGroup shape.
            object[] results = this.Invoke("GetAllOpt", new object[] { cid });
            return (OptimizingGroup[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetIdeaByUid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetIdeaByUid(int cid, int uid) {
            // GetIdeaByUid and GetKeywordByUid put cid before uid, while GetOptAttrib puts uid
            // first. The positional Invoke array follows each signature.
            object[] results = this.Invoke("GetIdeaByUid", new object[] { cid, uid });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetIdeaSrc3_Uid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfStringList GetIdeaSrc3_Uid(string[] ukeys, int cid) {
            // ukeys are sent as a string array, and a null array leaves the element out of the
            // request.
            object[] results = this.Invoke("GetIdeaSrc3_Uid", new object[] { ukeys, cid });
            return (AGWebSerivceResponseOfStringList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetKeywordByUid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetKeywordByUid(int cid, int uid) {
            object[] results = this.Invoke("GetKeywordByUid", new object[] { cid, uid });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetKeywordSrc3_Uid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfStringList GetKeywordSrc3_Uid(string[] ukeys, int cid) {
            object[] results = this.Invoke("GetKeywordSrc3_Uid", new object[] { ukeys, cid });
            return (AGWebSerivceResponseOfStringList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetOptAttrib", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OptimizingGroup[] GetOptAttrib(int uid, int cid) {
            object[] results = this.Invoke("GetOptAttrib", new object[] { uid, cid });
            return (OptimizingGroup[])results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class OptimizingGroup {
        public int cid { get; set; }
        /// <summary>
        /// createtime is always present on the deserialized object. If the reply omits it, the
        /// property stays DateTime.MinValue.
        /// </summary>
        public DateTime createtime { get; set; }
        /// <summary>
        /// delflag, lv, st and type are plain ints taken as sent, with no range checked here.
        /// </summary>
        public int delflag { get; set; }
        public int lv { get; set; }
        public string paramname { get; set; }
        public string paramvalue { get; set; }
        public int st { get; set; }
        public int type { get; set; }
        public int uid { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RetCode {
        /// <summary>
        /// These are the same four codes as the keyword client's RetCode, but in a separate type.
        /// Only the member names cross the wire.
        /// </summary>
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }
}
