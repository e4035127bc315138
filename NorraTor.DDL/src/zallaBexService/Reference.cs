/*
 * Calls a SOAP account service that adds, updates, deletes and lists accounts for a customer id,
 * and looks up channels, media and per-customer settings. AccountService1 reads its endpoint from
 * settings and attaches MySoapHeaderValue to every operation; here the header also carries a
 * ProductId. The add calls wrap their results in AGWebSerivceResponseOfAccount with a RetCode. The
 * list, delete and update calls return bare arrays, ints or a CustomerSetting straight from the
 * reply. Account is both the request body for writes and the element type of every account list.
 */
namespace NorraTor.DDL.zallaBexService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfAccount {
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Account items come back here only for the two add operations; the other account lookups
        /// return Account arrays directly, without this wrapper.
        /// </summary>
        public Account[] ResultList { get; set; }
        public RetCode RetCode { get; set; }
        public string RetMessage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Account {
        public string AccName { get; set; }
        /// <summary>
        /// This and the other pass or token fields are ordinary string members, serialized into the
        /// SOAP body along with the rest of the account.
        /// </summary>
        public string AccPass { get; set; }
        public int Accid { get; set; }
        public int ChannelId { get; set; }
        public int Cid { get; set; }
        public string ClientId { get; set; }
        /// <summary>
        /// An int rather than a bool, so it is always sent, as 0 when unset.
        /// </summary>
        public int DeleteFlag { get; set; }
        public string DevToken { get; set; }
        public string MccClientId { get; set; }
        public string MccName { get; set; }
        public string MccPass { get; set; }
        public int MediaId { get; set; }
        public int Pause { get; set; }
        public string Token { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AccountService1Soap", Namespace = "http://tempuri.org/")]
    public class AccountService1 : SoapHttpClientProtocol {

        public AccountService1() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_zallaBexService_AccountService1;
        }

        /// <summary>
        /// Set this before any call; every operation in this class is marked to send it.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddAccountV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfAccount AddAccountV2(Account account) {
            // The whole Account object is the only argument, so every property is serialized,
            // including value-type fields that were never set.
            object[] results = this.Invoke("AddAccountV2", new object[] { account });
            return (AGWebSerivceResponseOfAccount)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddSearchAndNetWorkAccount", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfAccount AddSearchAndNetWorkAccount(Account account) {
            // Same argument and reply types as AddAccountV2; only the operation name and SOAP
            // action differ.
            object[] results = this.Invoke("AddSearchAndNetWorkAccount", new object[] { account });
            return (AGWebSerivceResponseOfAccount)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DeleteAccount", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int DeleteAccount(string userName, int cid) {
            // Identifies the account by userName and cid rather than by Accid.
            object[] results = this.Invoke("DeleteAccount", new object[] { userName, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAGDefaultAccount", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Account[] GetAGDefaultAccount(int mediaId, int channelId, int cid) {
            // Returns a bare Account array, so this reply has no RetCode; a SOAP fault surfaces as
            // an exception from Invoke.
            object[] results = this.Invoke("GetAGDefaultAccount", new object[] { mediaId, channelId, cid });
            return (Account[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAllAccount", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Account[] GetAllAccount(int cid) {
            // Only cid is sent, unlike GetAGDefaultAccount, which also sends media and channel
            // ids.
            object[] results = this.Invoke("GetAllAccount", new object[] { cid });
            return (Account[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAllChannel", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Channel[] GetAllChannel() {
            // The operation takes no parameters, so an empty argument array is passed.
            object[] results = this.Invoke("GetAllChannel", new object[] {  });
            return (Channel[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAllMedia", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Media[] GetAllMedia() {
            object[] results = this.Invoke("GetAllMedia", new object[] {  });
            return (Media[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetCustomerSettings", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CustomerSetting GetCustomerSettings(int cid) {
            // The reply deserializes to a single CustomerSetting rather than a list or a wrapper.
            object[] results = this.Invoke("GetCustomerSettings", new object[] { cid });
            return (CustomerSetting)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateAccount", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateAccount(Account account) {
            // Returns the server's int directly; its meaning is set by the server, not by RetCode.
            object[] results = this.Invoke("UpdateAccount", new object[] { account });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateAccountStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateAccountStatus(string userName, int status, int cid) {
            // status is an int, and the account is again named by userName plus cid.
            object[] results = this.Invoke("UpdateAccountStatus", new object[] { userName, status, cid });
            return (int)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Channel {
        public int ChannelId { get; set; }
        public string ChannelName { get; set; }
        public int ChannelTypeId { get; set; }
        public DateTime CreateTime { get; set; }
        public int Id { get; set; }
        public int MediaId { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class CustomerSetting {
        public string agTrackingEntry { get; set; }
        public int cid { get; set; }
        public bool useAgTracking { get; set; }
        /// <summary>
        /// The other two flags are bools, but this is an int, so it can carry more than two states.
        /// </summary>
        public int useClickMode { get; set; }
        public bool useLocalAccount { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Media {
        public DateTime CreateTime { get; set; }
        public int Id { get; set; }
        public int MediaId { get; set; }
        public string MediaName { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        /// <summary>
        /// Serialized with Password and Username in every header; as a value type it always
        /// appears, as 0 when not set.
        /// </summary>
        public int ProductId { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RetCode {
        /// <summary>
        /// XmlSerializer writes these by name, so the server must use the same spellings.
        /// </summary>
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }
}
