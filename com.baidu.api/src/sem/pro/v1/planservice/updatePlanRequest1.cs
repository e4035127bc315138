namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class updatePlanRequest1 {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public updatePlanRequest updatePlanRequest;
        
        public updatePlanRequest1() {
        }
        
        public updatePlanRequest1(AuthHeader AuthHeader, updatePlanRequest updatePlanRequest) {
            this.AuthHeader = AuthHeader;
            this.updatePlanRequest = updatePlanRequest;
        }
    }
}
