namespace NorraTor.DDL.ideaService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Idea {
        
        private int idField;
        
        private int cidField;
        
        private int accidField;
        
        private int uidField;
        
        private string seIdField;

        private string src1Field;

        private string src2Field;

        private string src3Field;

        private string des1Field;
        
        private string des2Field;
        
        private string des3Field;
        
        private string des4Field;

        private string des5Field;

        private string urlField;

        private string trackingUrlField;

        private string ukeyField;

        private int pauseField;

        private int statusField;
        
        private int tagField;
        
        private System.DateTime createTimeField;
        
        private System.DateTime updateTimeField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int Cid {
            get {
                return this.cidField;
            }
            set {
                this.cidField = value;
            }
        }
        
        public int Accid {
            get {
                return this.accidField;
            }
            set {
                this.accidField = value;
            }
        }
        
        public int Uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        public string SeId {
            get {
                return this.seIdField;
            }
            set {
                this.seIdField = value;
            }
        }
        
        public string Src1 {
            get {
                return this.src1Field;
            }
            set {
                this.src1Field = value;
            }
        }
        
        public string Src2 {
            get {
                return this.src2Field;
            }
            set {
                this.src2Field = value;
            }
        }
        
        public string Src3 {
            get {
                return this.src3Field;
            }
            set {
                this.src3Field = value;
            }
        }
        
        public string Des1 {
            get {
                return this.des1Field;
            }
            set {
                this.des1Field = value;
            }
        }
        
        public string Des2 {
            get {
                return this.des2Field;
            }
            set {
                this.des2Field = value;
            }
        }
        
        public string Des3 {
            get {
                return this.des3Field;
            }
            set {
                this.des3Field = value;
            }
        }
        
        public string Des4 {
            get {
                return this.des4Field;
            }
            set {
                this.des4Field = value;
            }
        }
        
        public string Des5 {
            get {
                return this.des5Field;
            }
            set {
                this.des5Field = value;
            }
        }
        
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public string TrackingUrl {
            get {
                return this.trackingUrlField;
            }
            set {
                this.trackingUrlField = value;
            }
        }
        
        public string Ukey {
            get {
                return this.ukeyField;
            }
            set {
                this.ukeyField = value;
            }
        }
        
        public int Pause {
            get {
                return this.pauseField;
            }
            set {
                this.pauseField = value;
            }
        }
        
        public int Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        public System.DateTime CreateTime {
            get {
                return this.createTimeField;
            }
            set {
                this.createTimeField = value;
            }
        }
        
        public System.DateTime UpdateTime {
            get {
                return this.updateTimeField;
            }
            set {
                this.updateTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGWebSerivceResponseOfStringList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGWebSerivceResponseOfIdeaOperResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGWebSerivceResponseOfIdea))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract class AGWebSerivceResponse {
        
        private RetCode retCodeField;
        
        private string retMessageField;
        
        private string errorMessageField;
        
        public RetCode RetCode {
            get {
                return this.retCodeField;
            }
            set {
                this.retCodeField = value;
            }
        }
        
        public string RetMessage {
            get {
                return this.retMessageField;
            }
            set {
                this.retMessageField = value;
            }
        }
        
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AGWebSerivceResponseOfStringList : AGWebSerivceResponse {
        
        private string[] resultListField;
        
        public string[] ResultList {
            get {
                return this.resultListField;
            }
            set {
                this.resultListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AGWebSerivceResponseOfIdea : AGWebSerivceResponse {
        
        private Idea[] resultListField;
        
        public Idea[] ResultList {
            get {
                return this.resultListField;
            }
            set {
                this.resultListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AGWebSerivceResponseOfIdeaOperResult : AGWebSerivceResponse {
        
        private IdeaOpResult[] resultListField;
        
        public IdeaOpResult[] ResultList {
            get {
                return this.resultListField;
            }
            set {
                this.resultListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AddIdeaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddIdeaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdeaOperResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdeaOperResult)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateIdeaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateIdeaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdeaOperResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdeaOperResult)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeleteIdeaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteIdeaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdeaOperResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdeaOperResult)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetIdeaByUnitIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetIdeaByUnitIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdea Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdea)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetSrc3ByIdeaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSrc3ByIdeaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public NorraTor.DDL.ideaService.AGWebSerivceResponseOfStringList Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NorraTor.DDL.ideaService.AGWebSerivceResponseOfStringList)(this.results[0]));
            }
        }
    }
}
