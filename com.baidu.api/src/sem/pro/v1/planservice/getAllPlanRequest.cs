namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllPlanRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getAllPlanRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        public getAllPlanRequest() {
        }
        
        public getAllPlanRequest(AuthHeader AuthHeader) {
            this.AuthHeader = AuthHeader;
        }
    }
}
