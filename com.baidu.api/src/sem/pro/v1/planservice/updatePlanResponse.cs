namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class updatePlanResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="updatePlanResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public string updatePlanResponse1;
        
        public updatePlanResponse() {
        }
        
        public updatePlanResponse(ResHeader ResHeader, string updatePlanResponse1) {
            this.ResHeader = ResHeader;
            this.updatePlanResponse1 = updatePlanResponse1;
        }
    }
}
