namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class updatePlan2Request1 {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public updatePlan2Request updatePlan2Request;
        
        public updatePlan2Request1() {
        }
        
        public updatePlan2Request1(AuthHeader AuthHeader, updatePlan2Request updatePlan2Request) {
            this.AuthHeader = AuthHeader;
            this.updatePlan2Request = updatePlan2Request;
        }
    }
}
