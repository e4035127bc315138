namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPlanByPlanIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getPlanByPlanIdResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("getPlanByPlanIdReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public PlanType[] getPlanByPlanIdReturn;
        
        public getPlanByPlanIdResponse() {
        }
        
        public getPlanByPlanIdResponse(ResHeader ResHeader, PlanType[] getPlanByPlanIdReturn) {
            this.ResHeader = ResHeader;
            this.getPlanByPlanIdReturn = getPlanByPlanIdReturn;
        }
    }
}
