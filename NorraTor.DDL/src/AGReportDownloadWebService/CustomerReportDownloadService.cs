/*
 * Declares the callback delegates and completion argument types used by a generated SOAP client's
 * event-based asynchronous calls. Each handler delegate receives the sender and an event-args
 * object. The args classes keep the raw object array the proxy returns and expose its first
 * element, cast to a concrete type, through Result. Reading Result first rethrows any error or
 * cancellation recorded in the base AsyncCompletedEventArgs, so a handler should check Error or
 * Cancelled before it reads Result.
 */
namespace NorraTor.DDL.AGReportDownloadWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Each handler delegate here takes the proxy as sender and a completion args object whose
    /// Result holds the reply of the matching asynchronous call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadSogouDailyReportCompletedEventHandler(object sender, DownloadSogouDailyReportCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadBaiduDailyReportCompletedEventHandler(object sender, DownloadBaiduDailyReportCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadGoogleReportCompletedEventHandler(object sender, DownloadGoogleReportCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadSogouStatusCompletedEventHandler(object sender, DownloadSogouStatusCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadBaiduStatusCompletedEventHandler(object sender, DownloadBaiduStatusCompletedEventArgs e);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void CustomerDownloadStatusCompletedEventHandler(object sender, CustomerDownloadStatusCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadPlanCompletedEventHandler(object sender, DownloadPlanCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadGroupCompletedEventHandler(object sender, DownloadGroupCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadKeywordCompletedEventHandler(object sender, DownloadKeywordCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadIdeaCompletedEventHandler(object sender, DownloadIdeaCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DownloadReportCompletedEventHandler(object sender, DownloadReportCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetDownloadParamCompletedEventHandler(object sender, GetDownloadParamCompletedEventArgs e);
    
    /// <summary>
    /// Completion args for the Google report download; the reply is read as a statusinfo object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DownloadGoogleReportCompletedEventArgs : AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw return values the proxy passes in; only element 0 is ever read.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only code in this assembly creates it; the error, cancellation flag and
        /// caller state go straight to AsyncCompletedEventArgs.
        /// </summary>
        internal DownloadGoogleReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public statusinfo Result {
            get {
                // Throws InvalidOperationException if the call was cancelled, or
                // TargetInvocationException wrapping Error if it failed, so a failed call never
                // reaches the cast below.
                this.RaiseExceptionIfNecessary();
                // The first return value cast to statusinfo; a reply of another type throws
                // InvalidCastException.
                return ((statusinfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DownloadReportCompletedEventArgs : AsyncCompletedEventArgs {
        
        /// <summary>
        /// Same layout as the Google args, but here the first return value is the downloaded report
        /// as a byte array.
        /// </summary>
        private object[] results;
        
        internal DownloadReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                // Same check as in the Google args: an error or cancellation surfaces here before
                // the array is read.
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
}
