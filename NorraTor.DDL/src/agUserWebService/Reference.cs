/*
 * SOAP client for the user service, with the login, license and user records it exchanges. Every
 * call sends MySoapHeaderValue, which carries Username, Password and ProductId, as a SOAP header.
 * ValidateUserWithProduct returns a LoginStatus with a status, an error code and message, the user
 * id, and one CusRoleLicense per entry the service lists. Each CusRoleLicense pairs a cid and role
 * with a LicenseInfo validity window. GetUserInfo takes no body arguments and UpdatePassword takes
 * only the new value, and both return a UserAGWebserviceResp.
 */
namespace NorraTor.DDL.agUserWebService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class CusRoleLicense {
        public int cid { get; set; }
        public string cname { get; set; }
        public LicenseInfo licenseInfo { get; set; }
        public int roleId { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum ErrCode {
        INCORRECT_PWD,
        USER_NOT_EXIST,
        UNKNOWN,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum ErrorCodeOfUser {
        AUTHENTICATION_ERROR,
        DATABASE_REFUSED,
        GEN_UID_FAIL,
        NO_AUTHORITY,
        OBJECT_EXIST,
        OBJECT_NOT_EXIST,
        PARAMETER_ERROR,
        UNKNOWN,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class LoginStatus {
        public CusRoleLicense[] cusRoleLicensList { get; set; }
        public ErrCode errCode { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// statusCode defaults to SUCCESS, the first StatusCode member, and errCode defaults to
        /// INCORRECT_PWD. A LoginStatus whose fields were never set therefore reads as a success.
        /// </summary>
        public StatusCode statusCode { get; set; }
        public int userId { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        /// <summary>
        /// ProductId travels in the header, while ValidateUserWithProduct also takes productId in
        /// the body; the two are passed independently.
        /// </summary>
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

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum StatusCode {
        /// <summary>
        /// Member names go on the wire through XmlSerializer. Numeric casts between this enum and
        /// OperateCode do not line up: SUCCESS is 0 here but 2 in OperateCode.
        /// </summary>
        SUCCESS,
        PartialSuccess,
        FAIL,
        UNKNOWN,
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class UserAGWebserviceResp {
        public ErrorCodeOfUser ErrorCodeOfUser { get; set; }
        public string ErrorMessage { get; set; }
        public OperateCode OperateCode { get; set; }
        public UserInfo Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class UserInfo {
        public string contact { get; set; }
        public DateTime createtime { get; set; }
        public string email { get; set; }
        public DateTime lastlogin { get; set; }
        public string modifier { get; set; }
        public string password { get; set; }
        public string telephone { get; set; }
        public DateTime updatetime { get; set; }
        public int userid { get; set; }
        public string username { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "UserWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class UserWebService : SoapHttpClientProtocol {

        public UserWebService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_agUserWebService_UserWebService;
        }

        /// <summary>
        /// The SoapHeader attributes name this property by string, so it must keep this name and be
        /// set before each call.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetUserInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UserAGWebserviceResp GetUserInfo() {
            // The argument array is empty, so only the header tells the service which account is
            // asking.
            object[] results = this.Invoke("GetUserInfo", new object[] {  });
            return (UserAGWebserviceResp)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdatePassword", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UserAGWebserviceResp UpdatePassword(string newpassWord) {
            // The new password goes as a body parameter, while the header carries the Username and
            // Password set on MySoapHeaderValue.
            object[] results = this.Invoke("UpdatePassword", new object[] { newpassWord });
            return (UserAGWebserviceResp)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/ValidateUserWithProduct", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoginStatus ValidateUserWithProduct(int productId) {
            object[] results = this.Invoke("ValidateUserWithProduct", new object[] { productId });
            return (LoginStatus)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class LicenseInfo {
        /// <summary>
        /// The validity window is two DateTime values plus an effective flag; unset dates are
        /// serialized as DateTime.MinValue.
        /// </summary>
        public DateTime startDatetime { get; set; }
        public DateTime endDatetime { get; set; }
        public bool effective { get; set; }
    }
}
