/*
 * SOAP client for rule schemas held per cid, with the schema record and the byte-carrying reply it
 * uses. Every call attaches MySoapHeaderValue as a SOAP header. GetAllAGSchema and
 * DownLoadfileDataZip return an AGWebSerivceResponseOfByte, whose ResultByte holds the payload and
 * whose RetCode reports the outcome; callers get the bytes as received. UpLoadfileData sends raw
 * bytes under a file name, AddAGSchema sends a whole AGSchema, and GetName and GetServiceVer
 * address a schema by cid and schema key.
 */
namespace NorraTor.DDL.agRuleService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AGRuleServiceSoap", Namespace = "http://tempuri.org/")]
    public class AGRuleService : SoapHttpClientProtocol {

        public AGRuleService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_agRuleService_AGRuleService;
        }

        /// <summary>
        /// The SoapHeader attributes name this property by string, so it must keep this name and be
        /// set before each call.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddAGSchema", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddAGSchema(int cid, AGSchema agSchemaData) {
            // The int result is returned as the service gives it.
            object[] results = this.Invoke("AddAGSchema", new object[] { cid, agSchemaData });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DownLoadfileDataZip", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte DownLoadfileDataZip(int cid, string userName, string schemaKey) {
            // userName here is a body parameter, separate from Username in the header.
            object[] results = this.Invoke("DownLoadfileDataZip", new object[] { cid, userName, schemaKey });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAllAGSchema", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetAllAGSchema(int cid) {
            object[] results = this.Invoke("GetAllAGSchema", new object[] { cid });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetName", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetName(int cid, string schemaKey) {
            object[] results = this.Invoke("GetName", new object[] { cid, schemaKey });
            return (string)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetServiceVer", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public float GetServiceVer(int cid, string schemaKey) {
            object[] results = this.Invoke("GetServiceVer", new object[] { cid, schemaKey });
            // The reply is unboxed straight to float, so a reply of any other type makes this cast
            // throw.
            return (float)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpLoadfileData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpLoadfileData(int cid, byte[] data, string fileName) {
            // The whole file goes out in one request; XmlSerializer encodes byte[] as base64 text.
            object[] results = this.Invoke("UpLoadfileData", new object[] { cid, data, fileName });
            return (int)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGSchema {
        public int CID { get; set; }
        public DateTime CreateTime { get; set; }
        public string Name { get; set; }
        public int RuleCount { get; set; }
        public string SchemaKey { get; set; }
        public int ScopeCount { get; set; }
        public int Status { get; set; }
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// Version is an int, whereas GetServiceVer returns a float.
        /// </summary>
        public int Version { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum AGWEB_RESULT {
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfByte {
        public string ErrorMessage { get; set; }
        public byte[] ResultByte { get; set; }
        public AGWEB_RESULT RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }
}
