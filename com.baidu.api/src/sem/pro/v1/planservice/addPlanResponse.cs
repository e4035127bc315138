namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addPlanResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addPlanResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("addPlanReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] addPlanReturn;
        
        public addPlanResponse() {
        }
        
        public addPlanResponse(ResHeader ResHeader, int[] addPlanReturn) {
            this.ResHeader = ResHeader;
            this.addPlanReturn = addPlanReturn;
        }
    }
}
