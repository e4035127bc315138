using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Web.Services;

namespace NorraTor.DDL.JobGroupApp {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
    public partial class MySoapHeader : System.Web.Services.Protocols.SoapHeader {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class JobDetail {
        private SchedKey jobKeyField;

        private string jobClassField;

        private string jobParamsField;

        private string jobDescriptionField;

        private string p1DescField;

        private string p2DescField;

        private string p3DescField;

        private System.DateTime createTimeField;

        private System.DateTime updateTimeField;

        private int statusField;

        /// <remarks/>
        public SchedKey JobKey {
            get {
                return this.jobKeyField;
            }
            set {
                this.jobKeyField = value;
            }
        }

        /// <remarks/>
        public string JobClass {
            get {
                return this.jobClassField;
            }
            set {
                this.jobClassField = value;
            }
        }

        /// <remarks/>
        public string JobParams {
            get {
                return this.jobParamsField;
            }
            set {
                this.jobParamsField = value;
            }
        }

        /// <remarks/>
        public string JobDescription {
            get {
                return this.jobDescriptionField;
            }
            set {
                this.jobDescriptionField = value;
            }
        }

        /// <remarks/>
        public string P1Desc {
            get {
                return this.p1DescField;
            }
            set {
                this.p1DescField = value;
            }
        }

        /// <remarks/>
        public string P2Desc {
            get {
                return this.p2DescField;
            }
            set {
                this.p2DescField = value;
            }
        }

        /// <remarks/>
        public string P3Desc {
            get {
                return this.p3DescField;
            }
            set {
                this.p3DescField = value;
            }
        }

        /// <remarks/>
        public System.DateTime CreateTime {
            get {
                return this.createTimeField;
            }
            set {
                this.createTimeField = value;
            }
        }

        /// <remarks/>
        public System.DateTime UpdateTime {
            get {
                return this.updateTimeField;
            }
            set {
                this.updateTimeField = value;
            }
        }

        /// <remarks/>
        public int Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
}
