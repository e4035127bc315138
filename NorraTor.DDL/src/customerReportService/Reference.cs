/*
 * Calls a customer reporting web service over SOAP. Each of CustomerReportService's five methods
 * goes through the inherited Invoke as a document/literal request, with MySoapHeaderValue attached
 * as a header, and casts the first reply element. Four of them return report data as a byte array,
 * which XmlSerializer carries as base64 text and hands back decoded; the layout of those bytes is
 * left to the caller. ReportOption and AnalysisOption hold the query filters, and the enums inside
 * them travel by member name.
 */
namespace NorraTor.DDL.customerReportService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AnalysisOption {
        /// <summary>
        /// A null accidList is omitted from the request rather than sent as an empty list.
        /// </summary>
        public int[] accidList { get; set; }
        public DateTime endDate { get; set; }
        public bool isgroupbyaccid { get; set; }
        public STAT_TYPE reportStatType { get; set; }
        public DateTime startDate { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "CustomerReportServiceSoap", Namespace = "http://tempuri.org/")]
    public class CustomerReportService : SoapHttpClientProtocol {

        public CustomerReportService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_customerReportService_CustomerReportService;
        }

        /// <summary>
        /// This header state is read at every call. Its MySoapHeader is a separate type from the
        /// same-named classes in the keyword and option clients, so instances of those cannot be
        /// assigned here.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetKWAnalysisData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetKWAnalysisData(AnalysisOption option, int cid) {
            object[] results = this.Invoke("GetKWAnalysisData", new object[] { option, cid });
            return (byte[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetKWValidData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetKWValidData(int[] accidint, System.DateTime startDate, System.DateTime endDate, int cid) {
            // Unlike the other report calls, this one takes its filters as loose arguments instead
            // of an option object. They are sent in this order, with cid last.
            object[] results = this.Invoke("GetKWValidData", new object[] { accidint, startDate, endDate, cid });
            return (byte[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetUpdateTime", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UpdateTimeInfo[] GetUpdateTime(UpdateTimeInfo[] tempList, int cid) {
            // The list sent and the list returned share the UpdateTimeInfo type. tempList is only
            // serialized out and is not changed by the reply.
            object[] results = this.Invoke("GetUpdateTime", new object[] { tempList, cid });
            return (UpdateTimeInfo[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetZipCostAndRev", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetZipCostAndRev(ReportOption option, int cid) {
            object[] results = this.Invoke("GetZipCostAndRev", new object[] { option, cid });
            return (byte[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetZipSearchWord", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetZipSearchWord(ReportOption option, int cid) {
            object[] results = this.Invoke("GetZipSearchWord", new object[] { option, cid });
            return (byte[])results[0];
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ReportOption {
        public int[] accidList { get; set; }
        public DateTime endDate { get; set; }
        public STAT_LEVEL reportStatLevel { get; set; }
        public TIME_LEVEL reportTimeLevel { get; set; }
        /// <summary>
        /// revDateMode is a bare int sent as given, and this client applies no range to it.
        /// </summary>
        public int revDateMode { get; set; }
        public DateTime startDate { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum STAT_LEVEL {
        /// <summary>
        /// With no explicit numbers, the members count from 0 in declaration order, from ACCID = 0
        /// to SEARCHWORD = 5. XmlSerializer writes the member name, so reordering changes only the
        /// in-process numbers, while renaming changes the request.
        /// </summary>
        ACCID,
        AD1,
        AD2,
        AD3,
        IDEA,
        SEARCHWORD,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum TIME_LEVEL {
        /// <summary>
        /// By position the members are DAY = 0, MONTH = 1, SUM = 2 and WEEK = 3. These numbers stay
        /// inside the process, since the wire form is the name.
        /// </summary>
        DAY,
        MONTH,
        SUM,
        WEEK,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum STAT_TYPE {
        // No caller names a member; an enum without members can't be serialized, and then no call of this
        // client can be made. These are the analyses AnalysisDataRes carries (match types, quality).
        MATCHTYPE,
        QUALITY,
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
