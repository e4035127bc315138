/*
 * Client proxies for SOAP services over HTTP, built on SoapHttpClientProtocol. Service1 reads its
 * endpoint from the application settings. It offers four blocking calls, each sending an
 * AuthHeader, a cid and an accid and reading back a string. AuthHeader goes inside the message
 * body as an ordinary parameter, not as a SOAP header. statusinfo and the CompletedEventArgs
 * classes are serializable or event-argument shapes that carry no logic.
 */
namespace NorraTor.DDL.AGReportDownloadWebService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AuthHeader {
        public string password { get; set; }
        public string userName { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol {

        /// <summary>
        /// The URL comes from the settings, so the endpoint can change through configuration;
        /// setting Url afterwards overrides it for this instance.
        /// </summary>
        public Service1() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_AGReportDownloadWebService_Service1;
        }

        [SoapDocumentMethod("http://tempuri.org/DownloadGroup", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DownloadGroup(AuthHeader authHeader, int cid, int accid) {
            // Invoke blocks until the reply arrives, serializing the array in the same order as
            // the method's parameters. A fault or HTTP error comes back as an exception. Element 0
            // of the result is the return value.
            object[] results = this.Invoke("DownloadGroup", new object[] { authHeader, cid, accid });
            return (string)results[0];
        }

        /// <summary>
        /// Same wrapped pattern as DownloadGroup; only the action and operation name change.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/DownloadIdea", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DownloadIdea(AuthHeader authHeader, int cid, int accid) {
            // The string cast fails at run time if the service's declared return type ever stops
            // being a string.
            object[] results = this.Invoke("DownloadIdea", new object[] { authHeader, cid, accid });
            return (string)results[0];
        }

        /// <summary>
        /// Same request shape as DownloadGroup, aimed at the DownloadKeyword operation.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/DownloadKeyword", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DownloadKeyword(AuthHeader authHeader, int cid, int accid) {
            object[] results = this.Invoke("DownloadKeyword", new object[] { authHeader, cid, accid });
            return (string)results[0];
        }

        /// <summary>
        /// Same request shape as DownloadGroup, aimed at the DownloadPlan operation.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/DownloadPlan", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DownloadPlan(AuthHeader authHeader, int cid, int accid) {
            // Blocking like the other three calls; a caller on a UI thread waits until the reply
            // comes back.
            object[] results = this.Invoke("DownloadPlan", new object[] { authHeader, cid, accid });
            return (string)results[0];
        }
    }

    /// <summary>
    /// Has no members, so it serializes to an empty element in the tempuri namespace.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class statusinfo {
    }

    /// <summary>
    /// The classes from here on all follow one pattern. Error, Cancelled and UserState come from
    /// AsyncCompletedEventArgs, and the raw result array is kept in a private field.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadSogouDailyReportCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the service's result values as received; no member of this class reads it.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly can create these arguments.
        /// </summary>
        internal DownloadSogouDailyReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadBaiduDailyReportCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Passes exception, cancellation and user state to the base class unchanged.
        /// </summary>
        internal DownloadBaiduDailyReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadSogouStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same shape as the other argument classes; only the type name differs.
        /// </summary>
        internal DownloadSogouStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadBaiduStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal DownloadBaiduStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CustomerDownloadStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Stores the results array by reference, without copying.
        /// </summary>
        internal CustomerDownloadStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadPlanCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same constructor pattern as the classes above.
        /// </summary>
        internal DownloadPlanCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadGroupCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same constructor pattern as the classes above.
        /// </summary>
        internal DownloadGroupCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadKeywordCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same constructor pattern as the classes above.
        /// </summary>
        internal DownloadKeywordCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DownloadIdeaCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same constructor pattern as the classes above.
        /// </summary>
        internal DownloadIdeaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetDownloadParamCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Same constructor pattern as the classes above.
        /// </summary>
        internal GetDownloadParamCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
