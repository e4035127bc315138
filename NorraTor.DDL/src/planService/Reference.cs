/*
 * Calls one SOAP operation that fetches plan records for a pair of integer ids. PlanService takes
 * its endpoint from application settings. A caller sets MySoapHeaderValue before calling
 * GetPlanByAccid, so that the username and password travel in the SOAP header. The reply
 * deserializes into AGWebSerivceResponseOfPlan: its RetCode and message fields describe the
 * outcome, and ResultList carries the Plan items.
 */
namespace NorraTor.DDL.planService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfPlan {
        public string ErrorMessage { get; set; }
        public Plan[] ResultList { get; set; }
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Plan {
        public int Accid { get; set; }
        public int Cid { get; set; }
        public string Des1 { get; set; }
        public int Pause { get; set; }
        public string SeId { get; set; }
        public int Status { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "PlanServiceSoap", Namespace = "http://tempuri.org/")]
    public class PlanService : SoapHttpClientProtocol {

        public PlanService() {
            // The settings value is only a starting point; a caller can assign Url after
            // construction to send requests to another endpoint.
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_planService_PlanService;
        }

        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetPlanByAccid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfPlan GetPlanByAccid(int cid, int accid) {
            // Invoke maps this array to the method's parameters by position, so the order cid,
            // accid must match the signature. A SOAP fault surfaces as a SoapException from Invoke
            // rather than as a return value.
            object[] results = this.Invoke("GetPlanByAccid", new object[] { cid, accid });
            return (AGWebSerivceResponseOfPlan)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RetCode {
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }
}
