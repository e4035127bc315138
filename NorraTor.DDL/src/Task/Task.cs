namespace NorraTor.DDL.Task {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TaskSoap", Namespace="http://tempuri.org/")]
    public class Task : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private MySoapHeader mySoapHeaderValueField;
        
        private System.Threading.SendOrPostCallback GetTaskItemListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTaskListByCidGroupIdAppIdWithDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTaskListByCidGroupIdAppIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTheLastTaskOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public Task() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_Task_Task;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public MySoapHeader MySoapHeaderValue {
            get {
                return this.mySoapHeaderValueField;
            }
            set {
                this.mySoapHeaderValueField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetTaskItemListCompletedEventHandler GetTaskItemListCompleted;
        
        public event GetTaskListByCidGroupIdAppIdWithDateCompletedEventHandler GetTaskListByCidGroupIdAppIdWithDateCompleted;
        
        public event GetTaskListByCidGroupIdAppIdCompletedEventHandler GetTaskListByCidGroupIdAppIdCompleted;
        
        public event GetTheLastTaskCompletedEventHandler GetTheLastTaskCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTaskItemList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TaskItem[] GetTaskItemList(string tckey, System.DateTime startTime, System.DateTime endTime, int cid) {
            object[] results = this.Invoke("GetTaskItemList", new object[] {
                        tckey,
                        startTime,
                        endTime,
                        cid});
            return ((TaskItem[])(results[0]));
        }
        
        public void GetTaskItemListAsync(string tckey, System.DateTime startTime, System.DateTime endTime, int cid) {
            this.GetTaskItemListAsync(tckey, startTime, endTime, cid, null);
        }
        
        public void GetTaskItemListAsync(string tckey, System.DateTime startTime, System.DateTime endTime, int cid, object userState) {
            if ((this.GetTaskItemListOperationCompleted == null)) {
                this.GetTaskItemListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTaskItemListOperationCompleted);
            }
            this.InvokeAsync("GetTaskItemList", new object[] {
                        tckey,
                        startTime,
                        endTime,
                        cid}, this.GetTaskItemListOperationCompleted, userState);
        }
        
        private void OnGetTaskItemListOperationCompleted(object arg) {
            if ((this.GetTaskItemListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTaskItemListCompleted(this, new GetTaskItemListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTaskListByCidGroupIdAppIdWithDate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TaskItem[] GetTaskListByCidGroupIdAppIdWithDate(int cid, System.DateTime startTime, System.DateTime endTime, int groupid, int appid) {
            object[] results = this.Invoke("GetTaskListByCidGroupIdAppIdWithDate", new object[] {
                        cid,
                        startTime,
                        endTime,
                        groupid,
                        appid});
            return ((TaskItem[])(results[0]));
        }
        
        public void GetTaskListByCidGroupIdAppIdWithDateAsync(int cid, System.DateTime startTime, System.DateTime endTime, int groupid, int appid) {
            this.GetTaskListByCidGroupIdAppIdWithDateAsync(cid, startTime, endTime, groupid, appid, null);
        }
        
        public void GetTaskListByCidGroupIdAppIdWithDateAsync(int cid, System.DateTime startTime, System.DateTime endTime, int groupid, int appid, object userState) {
            if ((this.GetTaskListByCidGroupIdAppIdWithDateOperationCompleted == null)) {
                this.GetTaskListByCidGroupIdAppIdWithDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTaskListByCidGroupIdAppIdWithDateOperationCompleted);
            }
            this.InvokeAsync("GetTaskListByCidGroupIdAppIdWithDate", new object[] {
                        cid,
                        startTime,
                        endTime,
                        groupid,
                        appid}, this.GetTaskListByCidGroupIdAppIdWithDateOperationCompleted, userState);
        }
        
        private void OnGetTaskListByCidGroupIdAppIdWithDateOperationCompleted(object arg) {
            if ((this.GetTaskListByCidGroupIdAppIdWithDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTaskListByCidGroupIdAppIdWithDateCompleted(this, new GetTaskListByCidGroupIdAppIdWithDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTaskListByCidGroupIdAppId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TaskItem[] GetTaskListByCidGroupIdAppId(int cid, int groupid, int appid) {
            object[] results = this.Invoke("GetTaskListByCidGroupIdAppId", new object[] {
                        cid,
                        groupid,
                        appid});
            return ((TaskItem[])(results[0]));
        }
        
        public void GetTaskListByCidGroupIdAppIdAsync(int cid, int groupid, int appid) {
            this.GetTaskListByCidGroupIdAppIdAsync(cid, groupid, appid, null);
        }
        
        public void GetTaskListByCidGroupIdAppIdAsync(int cid, int groupid, int appid, object userState) {
            if ((this.GetTaskListByCidGroupIdAppIdOperationCompleted == null)) {
                this.GetTaskListByCidGroupIdAppIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTaskListByCidGroupIdAppIdOperationCompleted);
            }
            this.InvokeAsync("GetTaskListByCidGroupIdAppId", new object[] {
                        cid,
                        groupid,
                        appid}, this.GetTaskListByCidGroupIdAppIdOperationCompleted, userState);
        }
        
        private void OnGetTaskListByCidGroupIdAppIdOperationCompleted(object arg) {
            if ((this.GetTaskListByCidGroupIdAppIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTaskListByCidGroupIdAppIdCompleted(this, new GetTaskListByCidGroupIdAppIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTheLastTask", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTheLastTask(string tckey, int cid) {
            object[] results = this.Invoke("GetTheLastTask", new object[] {
                        tckey,
                        cid});
            return ((string)(results[0]));
        }
        
        public void GetTheLastTaskAsync(string tckey, int cid) {
            this.GetTheLastTaskAsync(tckey, cid, null);
        }
        
        public void GetTheLastTaskAsync(string tckey, int cid, object userState) {
            if ((this.GetTheLastTaskOperationCompleted == null)) {
                this.GetTheLastTaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTheLastTaskOperationCompleted);
            }
            this.InvokeAsync("GetTheLastTask", new object[] {
                        tckey,
                        cid}, this.GetTheLastTaskOperationCompleted, userState);
        }
        
        private void OnGetTheLastTaskOperationCompleted(object arg) {
            if ((this.GetTheLastTaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTheLastTaskCompleted(this, new GetTheLastTaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
