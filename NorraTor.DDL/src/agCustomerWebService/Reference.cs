/*
 * SOAP client for reading and updating a customer record, with its data shapes. Both calls send
 * MySoapHeaderValue as a SOAP header. Both return a CustomerAGWebserviceResp, which bundles an
 * OperateCode, an error code, a message and the CustomerInfo in Value.
 */
namespace NorraTor.DDL.agCustomerWebService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class CustomerAGWebserviceResp {
        public ErrorCodeOfCustomer ErrorCodeOfCustomer { get; set; }
        public string ErrorMessage { get; set; }
        public OperateCode OperateCode { get; set; }
        public CustomerInfo Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class CustomerInfo {
        public string address { get; set; }
        public int cid { get; set; }
        public string cname { get; set; }
        public string company { get; set; }
        public string contact { get; set; }
        public DateTime createtime { get; set; }
        public int deleteflag { get; set; }
        public string domain { get; set; }
        public string email { get; set; }
        public string modifier { get; set; }
        public int status { get; set; }
        public string telephone { get; set; }
        public DateTime updatetime { get; set; }
        public string url { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "CustomerWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class CustomerWebService : SoapHttpClientProtocol {

        public CustomerWebService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_agCustomerWebService_CustomerWebService;
        }

        /// <summary>
        /// The SoapHeader attributes name this property by string, so it must be set before each
        /// call and keep this name.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetCustomerByCid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CustomerAGWebserviceResp GetCustomerByCid(int cid) {
            object[] results = this.Invoke("GetCustomerByCid", new object[] { cid });
            return (CustomerAGWebserviceResp)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateCustomer", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CustomerAGWebserviceResp UpdateCustomer(CustomerInfo agCustomer) {
            // Sends the whole CustomerInfo. XmlSerializer writes every field, so unset DateTime
            // fields go out as DateTime.MinValue and unset ints as 0.
            object[] results = this.Invoke("UpdateCustomer", new object[] { agCustomer });
            return (CustomerAGWebserviceResp)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum ErrorCodeOfCustomer {
        AUTHENTICATION_ERROR,
        DATABASE_REFUSED,
        GEN_CID_FAIL,
        NO_AUTHORITY,
        OBJECT_EXIST,
        OBJECT_NOT_EXIST,
        PARAMETER_ERROR,
        UNKNOWN,
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public int ProductId { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum OperateCode {
        FAIL,
        PART_SUCCESS,
        SUCCESS,
    }
}
