namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPlanByPlanId2Request", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getPlanByPlanId2Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("planIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] planIds;
        
        public getPlanByPlanId2Request() {
        }
        
        public getPlanByPlanId2Request(AuthHeader AuthHeader, int[] planIds) {
            this.AuthHeader = AuthHeader;
            this.planIds = planIds;
        }
    }
}
