/*
 * Calls a SOAP service that creates, updates and deletes task groups, task definitions and
 * schedule configurations, and downloads task data as byte payloads. Every operation in
 * AGTaskService takes a customer id first and sends MySoapHeaderValue as its header, so
 * credentials are assigned once on the instance before any call. Add, update and delete calls
 * return a bare int or string from the server. The Get and Read calls wrap their bytes in
 * AGWebSerivceResponseOfByte together with a RetCode. AGTaskInfo nests its AGTaskScheduleConfig
 * entries in AllTaskTime, so one call carries a task and its schedules together.
 */
namespace NorraTor.DDL.taskService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGTaskGroup {
        public DateTime BeginTime { get; set; }
        public int CID { get; set; }
        public DateTime EndTime { get; set; }
        public string GroupNames { get; set; }
        public int ID { get; set; }
        public int OprType { get; set; }
        public int Pause { get; set; }
        /// <summary>
        /// Task ids travel as one string rather than a list; DelTaskGroup takes the same form in
        /// its taskIDs argument.
        /// </summary>
        public string TaskIDs { get; set; }
        public string TaskName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGTaskInfo {
        /// <summary>
        /// Serialized as nested AGTaskScheduleConfig elements inside the task, so AddTaskInfo and
        /// UpdateTaskInfo send the schedules along with the task.
        /// </summary>
        public AGTaskScheduleConfig[] AllTaskTime { get; set; }
        public int CID { get; set; }
        public string[] Detail { get; set; }
        public int ID { get; set; }
        public int Pause { get; set; }
        public int Status { get; set; }
        public string TaskID { get; set; }
        public string TaskName { get; set; }
        public int TaskType { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGTaskScheduleConfig {
        public int ID { get; set; }
        /// <summary>
        /// DateTime is a value type, so these dates are always serialized; an unset one is sent as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime OneTimeBeginDate { get; set; }
        public DateTime OneTimeEndDate { get; set; }
        public string RecurringDate { get; set; }
        public int RecurringTimeLevel { get; set; }
        public int RunType { get; set; }
        public DateTime TaskBegin { get; set; }
        public DateTime TaskEnd { get; set; }
        public string TaskID { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AGTaskServiceSoap", Namespace = "http://tempuri.org/")]
    public class AGTaskService : SoapHttpClientProtocol {

        /// <summary>
        /// Url comes from application settings at construction; assign Url afterwards to point one
        /// instance at another server.
        /// </summary>
        public AGTaskService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_taskService_AGTaskService;
        }

        /// <summary>
        /// The SoapHeader attributes below refer to this property by its name string, so renaming
        /// it means changing every attribute too.
        /// </summary>
        public MySoapHeader MySoapHeaderValue { get; set; }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddTaskGroup", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddTaskGroup(int cid, AGTaskGroup agTaskGroup) {
            // The server's int reply is unboxed from results[0]. A SOAP fault throws from Invoke
            // instead, so no return value is produced in that case.
            object[] results = this.Invoke("AddTaskGroup", new object[] { cid, agTaskGroup });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddTaskInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string AddTaskInfo(int cid, AGTaskInfo info) {
            // Unlike the other write calls, this one returns a string, cast directly from
            // results[0].
            object[] results = this.Invoke("AddTaskInfo", new object[] { cid, info });
            return (string)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/AddTaskScheduleConfig", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int AddTaskScheduleConfig(int cid, AGTaskScheduleConfig agTaskScheduleConfig) {
            object[] results = this.Invoke("AddTaskScheduleConfig", new object[] { cid, agTaskScheduleConfig });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DelTaskGroup", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int DelTaskGroup(int cid, int id, string taskIDs) {
            // The group id and the taskIDs string are both sent, as separate request elements in
            // this order after cid.
            object[] results = this.Invoke("DelTaskGroup", new object[] { cid, id, taskIDs });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DelTaskScheduleConfig", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int DelTaskScheduleConfig(int cid, int id) {
            // Deletes by the numeric schedule id alone, whereas the group delete also takes a
            // taskIDs string.
            object[] results = this.Invoke("DelTaskScheduleConfig", new object[] { cid, id });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAGTaskGroupZip", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetAGTaskGroupZip(int cid) {
            // Only cid is sent. The whole reply, including RetCode and ResultByte, deserializes
            // into the AGWebSerivceResponseOfByte type of this namespace.
            object[] results = this.Invoke("GetAGTaskGroupZip", new object[] { cid });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAGTaskResultZip", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetAGTaskResultZip(int cid, string taskID) {
            // Both arguments go out in request order: cid, then taskID.
            object[] results = this.Invoke("GetAGTaskResultZip", new object[] { cid, taskID });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/GetAllTaskInfoZip", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte GetAllTaskInfoZip(int cid, string taskID) {
            // Takes the same cid and taskID pair as GetAGTaskResultZip but calls a different
            // server operation.
            object[] results = this.Invoke("GetAllTaskInfoZip", new object[] { cid, taskID });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/ReadRusultFileZip", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfByte ReadRusultFileZip(int cid, string fileName) {
            // fileName is sent as given, as a string element of the request.
            object[] results = this.Invoke("ReadRusultFileZip", new object[] { cid, fileName });
            return (AGWebSerivceResponseOfByte)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateTaskGroup", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateTaskGroup(int cid, AGTaskGroup agTaskGroup) {
            // Sends the whole AGTaskGroup with every property, because value-type fields such as
            // Pause and OprType are always serialized.
            object[] results = this.Invoke("UpdateTaskGroup", new object[] { cid, agTaskGroup });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateTaskGroupPause", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateTaskGroupPause(int cid, int id, int pause) {
            // Sends only the group id and the pause value, a narrower request than
            // UpdateTaskGroup.
            object[] results = this.Invoke("UpdateTaskGroupPause", new object[] { cid, id, pause });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateTaskInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateTaskInfo(int cid, AGTaskInfo info) {
            object[] results = this.Invoke("UpdateTaskInfo", new object[] { cid, info });
            return (int)results[0];
        }

        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UpdateTaskScheduleConfig", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateTaskScheduleConfig(int cid, AGTaskScheduleConfig agTaskScheduleConfig) {
            // cid goes first, then the full AGTaskScheduleConfig, mirroring AddTaskScheduleConfig.
            object[] results = this.Invoke("UpdateTaskScheduleConfig", new object[] { cid, agTaskScheduleConfig });
            return (int)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class AGWebSerivceResponseOfByte {
        public string ErrorMessage { get; set; }
        public byte[] ResultByte { get; set; }
        /// <summary>
        /// RetCode here is the enum of this namespace and is written by member name in the XML.
        /// </summary>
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
    public enum RetCode {
        /// <summary>
        /// Renaming a member changes the XML value, because XmlSerializer writes enum names rather
        /// than numbers.
        /// </summary>
        SUCCESS = 0,
        FAIL = 1,
        PartialSuccess = 2,
        AlreadyExist = 3,
    }
}
