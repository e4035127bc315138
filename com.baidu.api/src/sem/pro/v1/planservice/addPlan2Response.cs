namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addPlan2Response", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addPlan2Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("addPlan2Return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] addPlan2Return;
        
        public addPlan2Response() {
        }
        
        public addPlan2Response(ResHeader ResHeader, int[] addPlan2Return) {
            this.ResHeader = ResHeader;
            this.addPlan2Return = addPlan2Return;
        }
    }
}
