namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllPlan2Request", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getAllPlan2Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        public getAllPlan2Request() {
        }
        
        public getAllPlan2Request(AuthHeader AuthHeader) {
            this.AuthHeader = AuthHeader;
        }
    }
}
