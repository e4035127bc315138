/*
 * Data shapes exchanged with the task service: a credentials header, and a task item with its
 * target and actual times, status, key and result. The file also defines completion delegates and
 * event-args types for four asynchronous calls. Each event-args class stores the raw reply array
 * given to its constructor beside the error, cancel flag and user state kept by
 * AsyncCompletedEventArgs. The SchedKey here carries only KeyStr and is a different type from the
 * SchedKey classes in the other service namespaces.
 */
namespace NorraTor.DDL.Task {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class MySoapHeader : SoapHeader {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class TaskItem {
        /// <summary>
        /// DateTime fields are not nullable, so an unset value is serialized as DateTime.MinValue
        /// rather than left out.
        /// </summary>
        public DateTime ActualTime { get; set; }
        public TaskResult Result { get; set; }
        public int Status { get; set; }
        public DateTime TargetTime { get; set; }
        public SchedKey TaskKey { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class TaskResult {
        public string FileUrl { get; set; }
        public string RetMsg { get; set; }
        public string ErrMsg { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class SchedKey {
        public string KeyStr { get; set; }
    }

    /// <summary>
    /// Each delegate is the handler signature for one call's completion and pairs with the
    /// event-args class of the same prefix.
    /// </summary>
    public delegate void GetTaskItemListCompletedEventHandler(object sender, GetTaskItemListCompletedEventArgs e);

    public delegate void GetTaskListByCidGroupIdAppIdWithDateCompletedEventHandler(object sender, GetTaskListByCidGroupIdAppIdWithDateCompletedEventArgs e);

    public delegate void GetTaskListByCidGroupIdAppIdCompletedEventHandler(object sender, GetTaskListByCidGroupIdAppIdCompletedEventArgs e);

    public delegate void GetTheLastTaskCompletedEventHandler(object sender, GetTheLastTaskCompletedEventArgs e);

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetTaskItemListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly can build these args.
        /// </summary>
        internal GetTaskItemListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetTaskListByCidGroupIdAppIdWithDateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetTaskListByCidGroupIdAppIdWithDateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetTaskListByCidGroupIdAppIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetTaskListByCidGroupIdAppIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetTheLastTaskCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetTheLastTaskCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
