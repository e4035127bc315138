namespace NorraTor.DDL.AsynchCrawlTaskService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCrawlResultByIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetCrawlResultByIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public KeywordResult[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((KeywordResult[])(this.results[0]));
            }
        }
    }
}
namespace NorraTor.DDL {
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// AGRuleService对应的数据接入类型AGRuleServiceDataSource
    /// </summary>
    class AGRuleServiceDataSource
    {
        public List<NorraTor.Entity.AGSchema> GetAllAGSchema()
        {
            try
            {
                NorraTor.DDL.agRuleService.AGRuleService ucbjOld = new NorraTor.DDL.agRuleService.AGRuleService();
                NorraTor.DDL.agRuleService.MySoapHeader authHeader = new agRuleService.MySoapHeader();
                authHeader.Username = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ucbjOld.MySoapHeaderValue = authHeader;

                //改为bytes传入结果集，在客户端再通过反序列化获取结果集，这里减少传输负载大小，减少网络流量，加快传输速度
                NorraTor.DDL.agRuleService.AGWebSerivceResponseOfByte response = ucbjOld.GetAllAGSchema(NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID);
                NorraTor.Function.CLLog.Debug("[AGRuleServiceDataSource.GetAllAGSchema] - RetCode=" + response.RetCode + ", RetMessage=" + response.RetMessage + ", ErrorMessage=" + response.ErrorMessage);
                if ((NorraTor.DDL.agRuleService.AGWEB_RESULT.SUCCESS == response.RetCode) && (response.ResultByte != null))
                {
                    //使用解压方法解压数据
                    List<AGTaskWebService.entity.AGSchema> agSchemaServiceList = (List<AGTaskWebService.entity.AGSchema>)NorraTor.Function.CLFunction.UnzipResult(response.ResultByte);

                    return transAGSchemaData(agSchemaServiceList);
                }
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("执行GetAllAGSchema()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        ///转换账户结构同步数据 
        /// 在从任务服务器端获取数据后，因为账户结构数据在客户端被分在两个系统中，一份被反序列化为任务服务器端的数据，另一份为主客户端端的数据。因此这里要按照C/S双版的数据格式进行封装
        /// </summary>
        /// <param name="agSchemaServiceList"></param>
        /// <returns></returns>
        private List<NorraTor.Entity.AGSchema> transAGSchemaData(List<AGTaskWebService.entity.AGSchema> agSchemaServiceList)
        {
            try
            {
                List<NorraTor.Entity.AGSchema> agschemaList = new List<NorraTor.Entity.AGSchema>();

                if (agSchemaServiceList != null)
                {
                    for (int i = 0; i < agSchemaServiceList.Count; i++)
                    {
                        NorraTor.Entity.AGSchema agSchema = new NorraTor.Entity.AGSchema();

                        agSchema.CID = agSchemaServiceList[i].CID;
                        agSchema.CreateTime = agSchemaServiceList[i].CreateTime;
                        agSchema.ID = agSchemaServiceList[i].ID;
                        agSchema.Modified = agSchemaServiceList[i].Modified;
                        agSchema.Name = agSchemaServiceList[i].Name;
                        agSchema.RuleCount = agSchemaServiceList[i].RuleCount;
                        agSchema.SchemaKey = agSchemaServiceList[i].SchemaKey;
                        agSchema.Scope = agSchemaServiceList[i].Scope;
                        agSchema.ScopeCount = agSchemaServiceList[i].ScopeCount;
                        agSchema.Status = agSchemaServiceList[i].Status;
                        agSchema.UpdateTime = agSchemaServiceList[i].UpdateTime;
                        agSchema.Version = agSchemaServiceList[i].Version;

                        agSchema.AllRules = new List<NorraTor.Entity.AGRule>();

                        if (agSchemaServiceList[i].AllRules != null)
                        {
                            int ruleNum = agSchemaServiceList[i].AllRules.Count;

                            for (int j = 0; j < ruleNum; j++)
                            {
                                AGTaskWebService.entity.AGRule agRule = agSchemaServiceList[i].AllRules[j];

                                NorraTor.Entity.AGRule ruleObj = new NorraTor.Entity.AGRule();
                                
                                ruleObj.BidType = agRule.BidType;
                                ruleObj.BidValue = agRule.BidValue;
                                ruleObj.ConditionType = agRule.ConditionType;
                                ruleObj.ID = agRule.ID;
                                ruleObj.Name = agRule.Name;
                                ruleObj.OprType = agRule.OprType;
                                ruleObj.RuleKey = agRule.RuleKey;
                                ruleObj.SchemaKey = agRule.SchemaKey;
                                ruleObj.Scope = agRule.Scope;


                                ruleObj.AllConditions = new List<NorraTor.Entity.AGConditon>();

                                List<AGTaskWebService.entity.AGCondition> agCondList = agRule.AllConditions;

                                if (agCondList != null)
                                {
                                    int agCondNum = agCondList.Count;

                                    for (int k = 0; k < agCondNum; k++)
                                    {
                                        AGTaskWebService.entity.AGCondition sourceCondition = agCondList[k];

                                        NorraTor.Entity.AGConditon obj = new NorraTor.Entity.AGConditon();

                                        obj.ID = sourceCondition.ID;
                                        obj.LogicSymbol = sourceCondition.LogicSymbol;
                                        obj.RuleKey=sourceCondition.RuleKey;
                                        obj.SchemaKey=sourceCondition.SchemaKey;
                                        obj.Target=sourceCondition.Target;
                                        obj.TargetValue=sourceCondition.TargetValue;
                                        obj.TimeLevel=sourceCondition.TimeLevel;

                                        ruleObj.AllConditions.Add(obj);

                                    }

                                }


                                agSchema.AllRules.Add(ruleObj);
                            }



                        }




                        agschemaList.Add(agSchema);



                    }

                }

                return agschemaList;
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("执行transAGSchemaData()时发生错误！", ex);
            }

            return null;


        }

        /// <summary>
        /// 获取指定账户账户结构配置数据的最新版本
        /// </summary>
        /// <param name="schemaKey"></param>
        /// <returns></returns>
        public float GetServiceVer(string schemaKey)
        {
            try
            {
                NorraTor.DDL.agRuleService.AGRuleService ucbjOld = new NorraTor.DDL.agRuleService.AGRuleService();
                NorraTor.DDL.agRuleService.MySoapHeader authHeader = new agRuleService.MySoapHeader();
                authHeader.Username = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ucbjOld.MySoapHeaderValue = authHeader;
                float result = ucbjOld.GetServiceVer(NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID, schemaKey);
                return result;
            }
            catch (Exception ex)
            {
                 NorraTor.Function.CLLog.Error("执行GetServiceVer()时发生错误！", ex);
            }
            return -1;
        }
        /// <summary>
        /// 获取账户结构名称
        /// </summary>
        /// <param name="schemaKey"></param>
        /// <returns></returns>
        public string GetName(string schemaKey)
        {
            try
            {
                NorraTor.DDL.agRuleService.AGRuleService ucbjOld = new NorraTor.DDL.agRuleService.AGRuleService();
                NorraTor.DDL.agRuleService.MySoapHeader authHeader = new agRuleService.MySoapHeader();
                authHeader.Username = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ucbjOld.MySoapHeaderValue = authHeader;
                string result = ucbjOld.GetName(NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID, schemaKey);
                return result;
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("执行GetName()时发生错误！", ex);
            }
            return null;
        }
        /// <summary>
        /// 从远程服务器取回账户结构配置文件
        /// </summary>
        /// <param name="schemaKey"></param>
        /// <returns></returns>
        public byte[] DownLoadfileData(string schemaKey)
        {
            try
            {

                NorraTor.DDL.agRuleService.AGRuleService ucbjOld = new NorraTor.DDL.agRuleService.AGRuleService();
                NorraTor.DDL.agRuleService.MySoapHeader authHeader = new agRuleService.MySoapHeader();
                authHeader.Username = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ucbjOld.MySoapHeaderValue = authHeader;
                NorraTor.DDL.agRuleService.AGWebSerivceResponseOfByte response = ucbjOld.DownLoadfileDataZip(NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID, NorraTor.Common.UserInfoHelper.GetInstance().Account.UserName.Trim(), schemaKey);
                NorraTor.Function.CLLog.Debug("[AGRuleServiceDataSource.DownLoadfileData] - RetCode=" + response.RetCode + ", RetMessage=" + response.RetMessage + ", ErrorMessage=" + response.ErrorMessage);
                if ((NorraTor.DDL.agRuleService.AGWEB_RESULT.SUCCESS == response.RetCode) && (response.ResultByte != null))
                {
                    byte[] result = NorraTor.Function.CLFunction.UnzipResult(response.ResultByte) as byte[];
                    return result;
                }
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("执行DownLoadfileData()时发生错误！", ex);
            }
            return null;
        }
        /// <summary>
        /// 将账户结构配置文件文件上载到远程服务器
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int UpLoadfileData(byte[] data, string fileName)
        {
            try
            {

                NorraTor.DDL.agRuleService.AGRuleService ucbjOld = new NorraTor.DDL.agRuleService.AGRuleService();
                NorraTor.DDL.agRuleService.MySoapHeader authHeader = new agRuleService.MySoapHeader();
                authHeader.Username = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ucbjOld.MySoapHeaderValue = authHeader;
                int result = ucbjOld.UpLoadfileData(NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID, data, fileName);
                return result;
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("执行UpLoadfileData()时发生错误！", ex);
            }
            return -1;
        }

        /// <summary>
        /// 将账户结构插入到远程服务器的账户结构配置文件中
        /// </summary>
        /// <param name="agSchema"></param>
        /// <returns></returns>
        public int AddAGSchema(NorraTor.Entity.AGSchema agSchema)
        {
            try
            {
                NorraTor.DDL.agRuleService.AGRuleService ucbjOld = new NorraTor.DDL.agRuleService.AGRuleService();
                NorraTor.DDL.agRuleService.MySoapHeader authHeader = new agRuleService.MySoapHeader();
                authHeader.Username = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ucbjOld.MySoapHeaderValue = authHeader;
                if (agSchema != null)
                {
                    NorraTor.DDL.agRuleService.AGSchema agSchemaData = new agRuleService.AGSchema();
                    agSchemaData.SchemaKey = agSchema.SchemaKey;
                    agSchemaData.CID = agSchema.CID;
                    agSchemaData.Name = agSchema.Name;
                    agSchemaData.CreateTime = agSchema.CreateTime;
                    agSchemaData.UpdateTime = agSchema.UpdateTime;
                    agSchemaData.ScopeCount = agSchema.ScopeCount;
                    agSchemaData.RuleCount = agSchema.RuleCount;
                    agSchemaData.Version = agSchema.Version;
                    agSchemaData.Status = agSchema.Status;
                    int result = ucbjOld.AddAGSchema(NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID, agSchemaData);
                    return result;
                }



            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("执行AddAGSchema()时发生错误！", ex);
            }
            return -1;

        }
    }
}
namespace NorraTor.DDL.ideaService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IdeaServiceSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGWebSerivceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpResult))]
    public class IdeaService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private MySoapHeader mySoapHeaderValueField;
        
        private System.Threading.SendOrPostCallback AddIdeaOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateIdeaOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteIdeaOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIdeaByUnitIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSrc3ByIdeaOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public IdeaService() {
            this.Url = global::NorraTor.DDL.Properties.Settings.Default.NorraTor_DDL_ideaService_IdeaService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public event AddIdeaCompletedEventHandler AddIdeaCompleted;
        
        /// <remarks/>
        public event UpdateIdeaCompletedEventHandler UpdateIdeaCompleted;
        
        /// <remarks/>
        public event DeleteIdeaCompletedEventHandler DeleteIdeaCompleted;
        
        /// <remarks/>
        public event GetIdeaByUnitIdCompletedEventHandler GetIdeaByUnitIdCompleted;
        
        /// <remarks/>
        public event GetSrc3ByIdeaCompletedEventHandler GetSrc3ByIdeaCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddIdea", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIdeaOperResult AddIdea(Idea[] ideaList, int cid) {
            object[] results = this.Invoke("AddIdea", new object[] {
                        ideaList,
                        cid});
            return ((AGWebSerivceResponseOfIdeaOperResult)(results[0]));
        }
        
        /// <remarks/>
        public void AddIdeaAsync(Idea[] ideaList, int cid) {
            this.AddIdeaAsync(ideaList, cid, null);
        }
        
        /// <remarks/>
        public void AddIdeaAsync(Idea[] ideaList, int cid, object userState) {
            if ((this.AddIdeaOperationCompleted == null)) {
                this.AddIdeaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddIdeaOperationCompleted);
            }
            this.InvokeAsync("AddIdea", new object[] {
                        ideaList,
                        cid}, this.AddIdeaOperationCompleted, userState);
        }
        
        private void OnAddIdeaOperationCompleted(object arg) {
            if ((this.AddIdeaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddIdeaCompleted(this, new AddIdeaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateIdea", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIdeaOperResult UpdateIdea(Idea[] ideaList, int cid) {
            object[] results = this.Invoke("UpdateIdea", new object[] {
                        ideaList,
                        cid});
            return ((AGWebSerivceResponseOfIdeaOperResult)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateIdeaAsync(Idea[] ideaList, int cid) {
            this.UpdateIdeaAsync(ideaList, cid, null);
        }
        
        /// <remarks/>
        public void UpdateIdeaAsync(Idea[] ideaList, int cid, object userState) {
            if ((this.UpdateIdeaOperationCompleted == null)) {
                this.UpdateIdeaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateIdeaOperationCompleted);
            }
            this.InvokeAsync("UpdateIdea", new object[] {
                        ideaList,
                        cid}, this.UpdateIdeaOperationCompleted, userState);
        }
        
        private void OnUpdateIdeaOperationCompleted(object arg) {
            if ((this.UpdateIdeaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateIdeaCompleted(this, new UpdateIdeaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteIdea", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIdeaOperResult DeleteIdea(Idea[] ideaList, int cid) {
            object[] results = this.Invoke("DeleteIdea", new object[] {
                        ideaList,
                        cid});
            return ((AGWebSerivceResponseOfIdeaOperResult)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteIdeaAsync(Idea[] ideaList, int cid) {
            this.DeleteIdeaAsync(ideaList, cid, null);
        }
        
        /// <remarks/>
        public void DeleteIdeaAsync(Idea[] ideaList, int cid, object userState) {
            if ((this.DeleteIdeaOperationCompleted == null)) {
                this.DeleteIdeaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteIdeaOperationCompleted);
            }
            this.InvokeAsync("DeleteIdea", new object[] {
                        ideaList,
                        cid}, this.DeleteIdeaOperationCompleted, userState);
        }
        
        private void OnDeleteIdeaOperationCompleted(object arg) {
            if ((this.DeleteIdeaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteIdeaCompleted(this, new DeleteIdeaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetIdeaByUnitId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfIdea GetIdeaByUnitId(int cid, int accid, string src1, string src2) {
            object[] results = this.Invoke("GetIdeaByUnitId", new object[] {
                        cid,
                        accid,
                        src1,
                        src2});
            return ((AGWebSerivceResponseOfIdea)(results[0]));
        }
        
        /// <remarks/>
        public void GetIdeaByUnitIdAsync(int cid, int accid, string src1, string src2) {
            this.GetIdeaByUnitIdAsync(cid, accid, src1, src2, null);
        }
        
        /// <remarks/>
        public void GetIdeaByUnitIdAsync(int cid, int accid, string src1, string src2, object userState) {
            if ((this.GetIdeaByUnitIdOperationCompleted == null)) {
                this.GetIdeaByUnitIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIdeaByUnitIdOperationCompleted);
            }
            this.InvokeAsync("GetIdeaByUnitId", new object[] {
                        cid,
                        accid,
                        src1,
                        src2}, this.GetIdeaByUnitIdOperationCompleted, userState);
        }
        
        private void OnGetIdeaByUnitIdOperationCompleted(object arg) {
            if ((this.GetIdeaByUnitIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIdeaByUnitIdCompleted(this, new GetIdeaByUnitIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MySoapHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSrc3ByIdea", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AGWebSerivceResponseOfStringList GetSrc3ByIdea(Idea[] ideaArray, int cid) {
            object[] results = this.Invoke("GetSrc3ByIdea", new object[] {
                        ideaArray,
                        cid});
            return ((AGWebSerivceResponseOfStringList)(results[0]));
        }
        
        /// <remarks/>
        public void GetSrc3ByIdeaAsync(Idea[] ideaArray, int cid) {
            this.GetSrc3ByIdeaAsync(ideaArray, cid, null);
        }
        
        /// <remarks/>
        public void GetSrc3ByIdeaAsync(Idea[] ideaArray, int cid, object userState) {
            if ((this.GetSrc3ByIdeaOperationCompleted == null)) {
                this.GetSrc3ByIdeaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSrc3ByIdeaOperationCompleted);
            }
            this.InvokeAsync("GetSrc3ByIdea", new object[] {
                        ideaArray,
                        cid}, this.GetSrc3ByIdeaOperationCompleted, userState);
        }
        
        private void OnGetSrc3ByIdeaOperationCompleted(object arg) {
            if ((this.GetSrc3ByIdeaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSrc3ByIdeaCompleted(this, new GetSrc3ByIdeaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
    public class MySoapHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string usernameField;
        
        private string passwordField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <remarks/>
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdeaOpResult))]
    public class OpResult {
        
        private STATUS codeField;
        
        private FAIL_TYPE failTypeField;
        
        private OPER_TYPE operTypeField;
        
        private VALIDATE_TYPE validateTYPEField;
        
        private string returnMsgField;
        
        private string errorMsgField;
        
        /// <remarks/>
        public STATUS code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public FAIL_TYPE failType {
            get {
                return this.failTypeField;
            }
            set {
                this.failTypeField = value;
            }
        }
        
        /// <remarks/>
        public OPER_TYPE operType {
            get {
                return this.operTypeField;
            }
            set {
                this.operTypeField = value;
            }
        }
        
        /// <remarks/>
        public VALIDATE_TYPE validateTYPE {
            get {
                return this.validateTYPEField;
            }
            set {
                this.validateTYPEField = value;
            }
        }
        
        /// <remarks/>
        public string returnMsg {
            get {
                return this.returnMsgField;
            }
            set {
                this.returnMsgField = value;
            }
        }
        
        /// <remarks/>
        public string errorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IdeaOpResult : OpResult {
        
        private Idea myIdeaField;
        
        /// <remarks/>
        public Idea MyIdea {
            get {
                return this.myIdeaField;
            }
            set {
                this.myIdeaField = value;
            }
        }
    }
}
