/*
 * SOAP client for managing task configurations and their triggers, with the data shapes it sends
 * and receives. Every call carries MySoapHeaderValue as a SOAP header, so callers set Username and
 * Password on it before calling. A configuration is addressed by a task key string together with
 * cid. AddTaskConf creates a configuration and its triggers in one call, while UpdateTaskConf and
 * UpdateTrigger change them separately. The read methods return TaskConfWithTriggerList, which is
 * a configuration extended with a status and its trigger list.
 */
namespace NorraTor.DDL.TaskConfAndTrigger {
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

    /// <summary>
    /// A five-field key used for both configurations (TaskConfKey) and triggers (Trkey). It is
    /// unrelated to the one-field SchedKey in the Task namespace.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class SchedKey {
        public int AppId { get; set; }
        public int Cid { get; set; }
        public int GroupId { get; set; }
        public string KeyStr { get; set; }
        public string Name { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "TaskConfAndTriggerSoap", Namespace = "http://tempuri.org/")]
    public class TaskConfAndTrigger : SoapHttpClientProtocol {

        public TaskConfAndTrigger() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_TaskConfAndTrigger_TaskConfAndTrigger;
        }

        /// <summary>
        /// The SoapHeader attributes below name this property by string, so renaming it means
        /// changing every one of them. Whatever it holds at call time is what gets sent.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddTaskConf", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddTaskConf(TaskConfigItem taskConfigItem, TriggerItem[] triggers, int cid) {
            // Arguments go by position in signature order: configuration, triggers, then cid.
            // Invoke looks up this method's SOAP details by the name string.
            object[] results = this.Invoke("AddTaskConf", new object[] { taskConfigItem, triggers, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetInputUrl", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetInputUrl(int cid) {
            object[] results = this.Invoke("GetInputUrl", new object[] { cid });
            return (string)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetTaskConfWithTriggerList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public TaskConfWithTriggerList GetTaskConfWithTriggerList(string taskKey, int cid) {
            // The key goes out as a plain string, but the returned item carries its key as a
            // SchedKey in TaskConfKey.
            object[] results = this.Invoke("GetTaskConfWithTriggerList", new object[] { taskKey, cid });
            return (TaskConfWithTriggerList)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetTaskConfigWithTriggerListListByCid", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public TaskConfWithTriggerList[] GetTaskConfigWithTriggerListListByCid(int cid) {
            // Returns one TaskConfWithTriggerList per configuration that the service lists for
            // this cid.
            object[] results = this.Invoke("GetTaskConfigWithTriggerListListByCid", new object[] { cid });
            return (TaskConfWithTriggerList[])results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/TaskConfStatusChange", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int TaskConfStatusChange(string taskKey, int cid, int status) {
            // Both the status argument and the int result pass through unchanged; their meanings
            // are set by the service.
            object[] results = this.Invoke("TaskConfStatusChange", new object[] { taskKey, cid, status });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateTaskConf", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateTaskConf(TaskConfigItem taskConfigItem, int cid) {
            // Sends only the configuration; triggers are changed one at a time through
            // UpdateTrigger.
            object[] results = this.Invoke("UpdateTaskConf", new object[] { taskConfigItem, cid });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateTrigger", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateTrigger(TriggerItem triggerItem, int cid) {
            object[] results = this.Invoke("UpdateTrigger", new object[] { triggerItem, cid });
            return (int)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class TaskConfWithTriggerList : TaskConfigItem {
        public int Status { get; set; }
        public TriggerItem[] triggerlist { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlInclude(typeof(TaskConfWithTriggerList))]
    public class TaskConfigItem {
        public string CusP1 { get; set; }
        public string CusP2 { get; set; }
        public string InputFileUrl { get; set; }
        public string Jobkey { get; set; }
        public string ParamStr { get; set; }
        public SchedKey TaskConfKey { get; set; }
        public int Timeout { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class TriggerItem {
        public string Cronexp { get; set; }
        /// <summary>
        /// These DateTime fields are non-nullable, so a trigger sent without an EndTime carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime EndTime { get; set; }
        public int Misfireinstruction { get; set; }
        public DateTime NextFireTime { get; set; }
        public DateTime PrevFireTime { get; set; }
        public DateTime StartTime { get; set; }
        public SchedKey Trkey { get; set; }
        public int Type { get; set; }
    }
}
