namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPlanByPlanId2Response", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getPlanByPlanId2Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("getPlanByPlanId2Return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public PlanType2[] getPlanByPlanId2Return;
        
        public getPlanByPlanId2Response() {
        }
        
        public getPlanByPlanId2Response(ResHeader ResHeader, PlanType2[] getPlanByPlanId2Return) {
            this.ResHeader = ResHeader;
            this.getPlanByPlanId2Return = getPlanByPlanId2Return;
        }
    }
}
