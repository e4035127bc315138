namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addPlan2Request", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addPlan2Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PlanType2 plans;
        
        public addPlan2Request() {
        }
        
        public addPlan2Request(AuthHeader AuthHeader, PlanType2 plans) {
            this.AuthHeader = AuthHeader;
            this.plans = plans;
        }
    }
}
