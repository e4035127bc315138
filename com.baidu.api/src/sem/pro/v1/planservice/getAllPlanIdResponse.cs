namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllPlanIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getAllPlanIdResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("getAllPlanIdReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] getAllPlanIdReturn;
        
        public getAllPlanIdResponse() {
        }
        
        public getAllPlanIdResponse(ResHeader ResHeader, int[] getAllPlanIdReturn) {
            this.ResHeader = ResHeader;
            this.getAllPlanIdReturn = getAllPlanIdReturn;
        }
    }
}
