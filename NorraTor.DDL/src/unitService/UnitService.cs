/*
 * Calls one SOAP operation that looks up unit records by customer id, account id and a plan
 * string, and defines four event-argument types for asynchronous completions. UnitService takes
 * its endpoint from settings and sends MySoapHeaderValue as the header of GetUnitByPlanId. The
 * reply fills AGWebSerivceResponseOfUnit, which holds only the list and a RetCode. Each
 * CompletedEventArgs class keeps the raw results array alongside the exception, cancellation flag
 * and user state that AsyncCompletedEventArgs holds.
 */
namespace NorraTor.DDL.unitService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfUnit {
        /// <summary>
        /// This response has no message fields, so RetCode is the only status that comes back with
        /// the list.
        /// </summary>
        public Unit[] ResultList { get; set; }
        public RetCode RetCode { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Unit {
        public int Accid { get; set; }
        public int Cid { get; set; }
        public string Des2 { get; set; }
        public int Pause { get; set; }
        public string SeId { get; set; }
        public int Status { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "UnitServiceSoap", Namespace = "http://tempuri.org/")]
    public class UnitService : SoapHttpClientProtocol {

        public UnitService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_unitService_UnitService;
        }

        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetUnitByPlanId", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfUnit GetUnitByPlanId(int cid, int accid, string plan) {
            // plan is a string while cid and accid are ints; the array order cid, accid, plan must
            // match the parameters.
            object[] results = this.Invoke("GetUnitByPlanId", new object[] { cid, accid, plan });
            return (AGWebSerivceResponseOfUnit)results[0];
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class AddUnitCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the same array reference handed to the constructor; no copy is made.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Being internal limits construction to this assembly. exception, cancelled and userState
        /// go straight to AsyncCompletedEventArgs.
        /// </summary>
        internal AddUnitCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DeleteUnitCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal DeleteUnitCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetUnitByPlanIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same pattern as the other completion types: results are stored here and the rest is
        /// forwarded to the base class.
        /// </summary>
        internal GetUnitByPlanIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class UpdateUnitCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal UpdateUnitCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
