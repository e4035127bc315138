namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class deletePlanResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="deletePlanResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public string deletePlanResponse1;
        
        public deletePlanResponse() {
        }
        
        public deletePlanResponse(ResHeader ResHeader, string deletePlanResponse1) {
            this.ResHeader = ResHeader;
            this.deletePlanResponse1 = deletePlanResponse1;
        }
    }
}
