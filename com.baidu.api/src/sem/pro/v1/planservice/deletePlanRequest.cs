namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class deletePlanRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("planIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Name="deletePlanRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] deletePlanRequest1;
        
        public deletePlanRequest() {
        }
        
        public deletePlanRequest(AuthHeader AuthHeader, int[] deletePlanRequest1) {
            this.AuthHeader = AuthHeader;
            this.deletePlanRequest1 = deletePlanRequest1;
        }
    }
}
