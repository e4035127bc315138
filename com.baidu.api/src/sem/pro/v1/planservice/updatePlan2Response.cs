namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class updatePlan2Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="updatePlan2Response", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public string updatePlan2Response1;
        
        public updatePlan2Response() {
        }
        
        public updatePlan2Response(ResHeader ResHeader, string updatePlan2Response1) {
            this.ResHeader = ResHeader;
            this.updatePlan2Response1 = updatePlan2Response1;
        }
    }
}
