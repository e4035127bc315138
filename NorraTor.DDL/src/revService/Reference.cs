/*
 * Calls a report-oriented SOAP service that returns definition lists, per-date update times and
 * byte payloads for a customer id. RevWebService reads its endpoint from application settings and
 * sends MySoapHeaderValue as the SOAP header on every operation, so credentials must be assigned
 * before the first call. GetRevDef and GetRevDetailDef return typed lists.
 * GetRevMinUpdateTimeByDate takes and returns UpdateTimeInfo arrays. The three GetZip methods
 * return raw bytes in AGWebSerivceResponseOfByte. ReportOption, STAT_LEVEL and TIME_LEVEL shape
 * the request for GetZipRevRoute.
 */
namespace NorraTor.DDL.revService {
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
        public byte[] ResultByte { get; set; }
        /// <summary>
        /// Unlike the other responses in this namespace, RetCode here is a plain int, so it is
        /// compared against numeric values such as (int)RetCode.SUCCESS, which is 0.
        /// </summary>
        public int RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfNewRevDetailDef {
        public string ErrorMessage { get; set; }
        public NewRevDetailDef[] ResultList { get; set; }
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfRevDef {
        public string ErrorMessage { get; set; }
        public RevDef[] ResultList { get; set; }
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    /// <summary>
    /// This header type belongs to this namespace only. The header classes in the other service
    /// namespaces have the same shape but are distinct types and cannot be assigned to
    /// RevWebService.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class NewRevDetailDef {
        public int eid { get; set; }
        public string ename { get; set; }
        public string evtp1 { get; set; }
        public string evtp2 { get; set; }
        public string evtp3 { get; set; }
        public string evtp4 { get; set; }
        public int valtype1 { get; set; }
        public int valtype2 { get; set; }
        public int valtype3 { get; set; }
        public int valtype4 { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ReportOption {
        public int[] accidList { get; set; }
        public DateTime endDate { get; set; }
        /// <summary>
        /// XmlSerializer writes enums by member name, so the server must recognize names such as
        /// AD1 or WEEK; the numeric position of a declaration does not travel.
        /// </summary>
        public STAT_LEVEL reportStatLevel { get; set; }
        public TIME_LEVEL reportTimeLevel { get; set; }
        public int revDateMode { get; set; }
        public DateTime startDate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RetCode {
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class RevDef {
        public string cal { get; set; }
        public int eid { get; set; }
        public string name { get; set; }
        public int revIndex { get; set; }
        public int valtype { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "RevWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class RevWebService : SoapHttpClientProtocol {

        public RevWebService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_revService_RevWebService;
        }

        /// <summary>
        /// Every operation below reads this through its SoapHeader attribute, so it must be set
        /// before calling; the same value goes out with each later request until it is replaced.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetRevDef", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfRevDef GetRevDef(int cid) {
            // With the wrapped document style, Invoke wraps cid in a GetRevDef request element,
            // and the single return value comes back as element 0 of results.
            object[] results = this.Invoke("GetRevDef", new object[] { cid });
            return (AGWebSerivceResponseOfRevDef)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetRevDetailDef", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfNewRevDetailDef GetRevDetailDef(int cid) {
            object[] results = this.Invoke("GetRevDetailDef", new object[] { cid });
            return (AGWebSerivceResponseOfNewRevDetailDef)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetRevMinUpdateTimeByDate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UpdateTimeInfo[] GetRevMinUpdateTimeByDate(UpdateTimeInfo[] timeInfoList, int cid) {
            // The UpdateTimeInfo array is sent as given. The returned array is freshly
            // deserialized from the reply, so it is a different object from the one passed in.
            object[] results = this.Invoke("GetRevMinUpdateTimeByDate", new object[] { timeInfoList, cid });
            return (UpdateTimeInfo[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetZipRevRoute", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetZipRevRoute(ReportOption reportOption, int cid) {
            // ResultByte is returned exactly as received, with no decoding here; check RetCode
            // before relying on it.
            object[] results = this.Invoke("GetZipRevRoute", new object[] { reportOption, cid });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetZipTrackingEvent", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetZipTrackingEvent(System.DateTime startDate, System.DateTime endDate, int[] eids, int cid) {
            // startDate, endDate, eids and cid are positional, so adding or reordering parameters
            // requires the same change to this array.
            object[] results = this.Invoke("GetZipTrackingEvent", new object[] { startDate, endDate, eids, cid });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetZipTrackingEventRoute", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetZipTrackingEventRoute(System.DateTime startDate, System.DateTime endDate, int[] eids, int cid) {
            // Takes the same arguments as GetZipTrackingEvent; the two calls differ only in
            // operation name and SOAP action.
            object[] results = this.Invoke("GetZipTrackingEventRoute", new object[] { startDate, endDate, eids, cid });
            return (AGWebSerivceResponseOfByte)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum STAT_LEVEL {
        /// <summary>
        /// No explicit numbers are given, so AD1 is 0 through IDEA at 3 in memory, but the XML
        /// carries only the names.
        /// </summary>
        AD1,
        AD2,
        AD3,
        IDEA,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum TIME_LEVEL {
        /// <summary>
        /// Not in calendar order: DAY is 0, MONTH 1, SUM 2 and WEEK 3. Only the names reach the
        /// server.
        /// </summary>
        DAY,
        MONTH,
        SUM,
        WEEK,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class UpdateTimeInfo {
        public int accid { get; set; }
        public int cid { get; set; }
        public DateTime rptDate { get; set; }
        public DateTime updateTime { get; set; }
    }
}
