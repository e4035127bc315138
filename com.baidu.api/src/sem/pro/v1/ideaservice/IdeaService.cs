using System.ServiceModel;
using System.Xml.Serialization;

namespace com.baidu.api.sem.pro.v1.ideaservice {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="addIdeaRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addIdeaRequest {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute("ideas", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType[] ideas;
        
        public addIdeaRequest() {
        }
        
        public addIdeaRequest(AuthHeader AuthHeader, IdeaType[] ideas) {
            this.AuthHeader = AuthHeader;
            this.ideas = ideas;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="addIdeaResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addIdeaResponse {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("addIdeaReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] addIdeaReturn;
        
        public addIdeaResponse() {
        }
        
        public addIdeaResponse(ResHeader ResHeader, int[] addIdeaReturn) {
            this.ResHeader = ResHeader;
            this.addIdeaReturn = addIdeaReturn;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="addIdea2Request", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addIdea2Request {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute("ideas", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType2[] ideas;
        
        public addIdea2Request() {
        }
        
        public addIdea2Request(AuthHeader AuthHeader, IdeaType2[] ideas) {
            this.AuthHeader = AuthHeader;
            this.ideas = ideas;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="addIdea2Response", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class addIdea2Response {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("addIdea2Return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] addIdea2Return;
        
        public addIdea2Response() {
        }
        
        public addIdea2Response(ResHeader ResHeader, int[] addIdea2Return) {
            this.ResHeader = ResHeader;
            this.addIdea2Return = addIdea2Return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class deleteIdeaRequest {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlArrayItemAttribute("ideaIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [MessageBodyMemberAttribute(Name="deleteIdeaRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] deleteIdeaRequest1;
        
        public deleteIdeaRequest() {
        }
        
        public deleteIdeaRequest(AuthHeader AuthHeader, int[] deleteIdeaRequest1) {
            this.AuthHeader = AuthHeader;
            this.deleteIdeaRequest1 = deleteIdeaRequest1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class deleteIdeaResponse {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [MessageBodyMemberAttribute(Name="deleteIdeaResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public string deleteIdeaResponse1;
        
        public deleteIdeaResponse() {
        }
        
        public deleteIdeaResponse(ResHeader ResHeader, string deleteIdeaResponse1) {
            this.ResHeader = ResHeader;
            this.deleteIdeaResponse1 = deleteIdeaResponse1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class updateIdeaRequest {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlArrayItemAttribute("ideas", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [MessageBodyMemberAttribute(Name="updateIdeaRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType[] updateIdeaRequest1;
        
        public updateIdeaRequest() {
        }
        
        public updateIdeaRequest(AuthHeader AuthHeader, IdeaType[] updateIdeaRequest1) {
            this.AuthHeader = AuthHeader;
            this.updateIdeaRequest1 = updateIdeaRequest1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class updateIdeaResponse {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [MessageBodyMemberAttribute(Name="updateIdeaResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public string updateIdeaResponse1;
        
        public updateIdeaResponse() {
        }
        
        public updateIdeaResponse(ResHeader ResHeader, string updateIdeaResponse1) {
            this.ResHeader = ResHeader;
            this.updateIdeaResponse1 = updateIdeaResponse1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class updateIdea2Request {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlArrayItemAttribute("ideas", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [MessageBodyMemberAttribute(Name="updateIdea2Request", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType2[] updateIdea2Request1;
        
        public updateIdea2Request() {
        }
        
        public updateIdea2Request(AuthHeader AuthHeader, IdeaType2[] updateIdea2Request1) {
            this.AuthHeader = AuthHeader;
            this.updateIdea2Request1 = updateIdea2Request1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class updateIdea2Response {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [MessageBodyMemberAttribute(Name="updateIdea2Response", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public string updateIdea2Response1;
        
        public updateIdea2Response() {
        }
        
        public updateIdea2Response(ResHeader ResHeader, string updateIdea2Response1) {
            this.ResHeader = ResHeader;
            this.updateIdea2Response1 = updateIdea2Response1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByUnitIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByUnitIdRequest {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int unitId;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
        public bool getTemp;
        
        public getIdeaByUnitIdRequest() {
        }
        
        public getIdeaByUnitIdRequest(AuthHeader AuthHeader, int unitId, bool getTemp) {
            this.AuthHeader = AuthHeader;
            this.unitId = unitId;
            this.getTemp = getTemp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByUnitIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByUnitIdResponse {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("getIdeaByUnitIdReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType[] getIdeaByUnitIdReturn;
        
        public getIdeaByUnitIdResponse() {
        }
        
        public getIdeaByUnitIdResponse(ResHeader ResHeader, IdeaType[] getIdeaByUnitIdReturn) {
            this.ResHeader = ResHeader;
            this.getIdeaByUnitIdReturn = getIdeaByUnitIdReturn;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByUnitId2Request", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByUnitId2Request {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int unitId;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
        public bool getTemp;
        
        public getIdeaByUnitId2Request() {
        }
        
        public getIdeaByUnitId2Request(AuthHeader AuthHeader, int unitId, bool getTemp) {
            this.AuthHeader = AuthHeader;
            this.unitId = unitId;
            this.getTemp = getTemp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByUnitId2Response", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByUnitId2Response {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("getIdeaByUnitId2Return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType2[] getIdeaByUnitId2Return;
        
        public getIdeaByUnitId2Response() {
        }
        
        public getIdeaByUnitId2Response(ResHeader ResHeader, IdeaType2[] getIdeaByUnitId2Return) {
            this.ResHeader = ResHeader;
            this.getIdeaByUnitId2Return = getIdeaByUnitId2Return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByIdeaIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByIdeaIdRequest {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute("ideaIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] ideaIds;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
        public bool getTemp;
        
        public getIdeaByIdeaIdRequest() {
        }
        
        public getIdeaByIdeaIdRequest(AuthHeader AuthHeader, int[] ideaIds, bool getTemp) {
            this.AuthHeader = AuthHeader;
            this.ideaIds = ideaIds;
            this.getTemp = getTemp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByIdeaIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByIdeaIdResponse {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("getIdeaByIdeaIdReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType[] getIdeaByIdeaIdReturn;
        
        public getIdeaByIdeaIdResponse() {
        }
        
        public getIdeaByIdeaIdResponse(ResHeader ResHeader, IdeaType[] getIdeaByIdeaIdReturn) {
            this.ResHeader = ResHeader;
            this.getIdeaByIdeaIdReturn = getIdeaByIdeaIdReturn;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByIdeaId2Request", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByIdeaId2Request {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute("ideaIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] ideaIds;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
        public bool getTemp;
        
        public getIdeaByIdeaId2Request() {
        }
        
        public getIdeaByIdeaId2Request(AuthHeader AuthHeader, int[] ideaIds, bool getTemp) {
            this.AuthHeader = AuthHeader;
            this.ideaIds = ideaIds;
            this.getTemp = getTemp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaByIdeaId2Response", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaByIdeaId2Response {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("getIdeaByIdeaId2Return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public IdeaType2[] getIdeaByIdeaId2Return;
        
        public getIdeaByIdeaId2Response() {
        }
        
        public getIdeaByIdeaId2Response(ResHeader ResHeader, IdeaType2[] getIdeaByIdeaId2Return) {
            this.ResHeader = ResHeader;
            this.getIdeaByIdeaId2Return = getIdeaByIdeaId2Return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaIdByUnitIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaIdByUnitIdRequest {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public AuthHeader AuthHeader;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int unitId;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
        public bool getTemp;
        
        public getIdeaIdByUnitIdRequest() {
        }
        
        public getIdeaIdByUnitIdRequest(AuthHeader AuthHeader, int unitId, bool getTemp) {
            this.AuthHeader = AuthHeader;
            this.unitId = unitId;
            this.getTemp = getTemp;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getIdeaIdByUnitIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
    public class getIdeaIdByUnitIdResponse {
        
        [MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
        public ResHeader ResHeader;
        
        [XmlElementAttribute("getIdeaIdByUnitIdReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [MessageBodyMemberAttribute(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
        public int[] getIdeaIdByUnitIdReturn;
        
        public getIdeaIdByUnitIdResponse() {
        }
        
        public getIdeaIdByUnitIdResponse(ResHeader ResHeader, int[] getIdeaIdByUnitIdReturn) {
            this.ResHeader = ResHeader;
            this.getIdeaIdByUnitIdReturn = getIdeaIdByUnitIdReturn;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IdeaServiceClient : System.ServiceModel.ClientBase<IdeaService>, IdeaService {
        
        public IdeaServiceClient() {
        }
        
        public IdeaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IdeaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IdeaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IdeaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addIdeaResponse IdeaService.addIdea(addIdeaRequest request) {
            return base.Channel.addIdea(request);
        }
        
        public ResHeader addIdea(AuthHeader AuthHeader, IdeaType[] ideas, out int[] addIdeaReturn) {
            addIdeaRequest inValue = new addIdeaRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.ideas = ideas;
            addIdeaResponse retVal = ((IdeaService)(this)).addIdea(inValue);
            addIdeaReturn = retVal.addIdeaReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addIdea2Response IdeaService.addIdea2(addIdea2Request request) {
            return base.Channel.addIdea2(request);
        }
        
        public ResHeader addIdea2(AuthHeader AuthHeader, IdeaType2[] ideas, out int[] addIdea2Return) {
            addIdea2Request inValue = new addIdea2Request();
            inValue.AuthHeader = AuthHeader;
            inValue.ideas = ideas;
            addIdea2Response retVal = ((IdeaService)(this)).addIdea2(inValue);
            addIdea2Return = retVal.addIdea2Return;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteIdeaResponse IdeaService.deleteIdea(deleteIdeaRequest request) {
            return base.Channel.deleteIdea(request);
        }
        
        public ResHeader deleteIdea(AuthHeader AuthHeader, int[] deleteIdeaRequest1, out string deleteIdeaResponse1) {
            deleteIdeaRequest inValue = new deleteIdeaRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.deleteIdeaRequest1 = deleteIdeaRequest1;
            deleteIdeaResponse retVal = ((IdeaService)(this)).deleteIdea(inValue);
            deleteIdeaResponse1 = retVal.deleteIdeaResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateIdeaResponse IdeaService.updateIdea(updateIdeaRequest request) {
            return base.Channel.updateIdea(request);
        }
        
        public ResHeader updateIdea(AuthHeader AuthHeader, IdeaType[] updateIdeaRequest1, out string updateIdeaResponse1) {
            updateIdeaRequest inValue = new updateIdeaRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.updateIdeaRequest1 = updateIdeaRequest1;
            updateIdeaResponse retVal = ((IdeaService)(this)).updateIdea(inValue);
            updateIdeaResponse1 = retVal.updateIdeaResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateIdea2Response IdeaService.updateIdea2(updateIdea2Request request) {
            return base.Channel.updateIdea2(request);
        }
        
        public ResHeader updateIdea2(AuthHeader AuthHeader, IdeaType2[] updateIdea2Request1, out string updateIdea2Response1) {
            updateIdea2Request inValue = new updateIdea2Request();
            inValue.AuthHeader = AuthHeader;
            inValue.updateIdea2Request1 = updateIdea2Request1;
            updateIdea2Response retVal = ((IdeaService)(this)).updateIdea2(inValue);
            updateIdea2Response1 = retVal.updateIdea2Response1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdeaByUnitIdResponse IdeaService.getIdeaByUnitId(getIdeaByUnitIdRequest request) {
            return base.Channel.getIdeaByUnitId(request);
        }
        
        public ResHeader getIdeaByUnitId(AuthHeader AuthHeader, int unitId, bool getTemp, out IdeaType[] getIdeaByUnitIdReturn) {
            getIdeaByUnitIdRequest inValue = new getIdeaByUnitIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.unitId = unitId;
            inValue.getTemp = getTemp;
            getIdeaByUnitIdResponse retVal = ((IdeaService)(this)).getIdeaByUnitId(inValue);
            getIdeaByUnitIdReturn = retVal.getIdeaByUnitIdReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdeaByUnitId2Response IdeaService.getIdeaByUnitId2(getIdeaByUnitId2Request request) {
            return base.Channel.getIdeaByUnitId2(request);
        }
        
        public ResHeader getIdeaByUnitId2(AuthHeader AuthHeader, int unitId, bool getTemp, out IdeaType2[] getIdeaByUnitId2Return) {
            getIdeaByUnitId2Request inValue = new getIdeaByUnitId2Request();
            inValue.AuthHeader = AuthHeader;
            inValue.unitId = unitId;
            inValue.getTemp = getTemp;
            getIdeaByUnitId2Response retVal = ((IdeaService)(this)).getIdeaByUnitId2(inValue);
            getIdeaByUnitId2Return = retVal.getIdeaByUnitId2Return;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdeaByIdeaIdResponse IdeaService.getIdeaByIdeaId(getIdeaByIdeaIdRequest request) {
            return base.Channel.getIdeaByIdeaId(request);
        }
        
        public ResHeader getIdeaByIdeaId(AuthHeader AuthHeader, int[] ideaIds, bool getTemp, out IdeaType[] getIdeaByIdeaIdReturn) {
            getIdeaByIdeaIdRequest inValue = new getIdeaByIdeaIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.ideaIds = ideaIds;
            inValue.getTemp = getTemp;
            getIdeaByIdeaIdResponse retVal = ((IdeaService)(this)).getIdeaByIdeaId(inValue);
            getIdeaByIdeaIdReturn = retVal.getIdeaByIdeaIdReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdeaByIdeaId2Response IdeaService.getIdeaByIdeaId2(getIdeaByIdeaId2Request request) {
            return base.Channel.getIdeaByIdeaId2(request);
        }
        
        public ResHeader getIdeaByIdeaId2(AuthHeader AuthHeader, int[] ideaIds, bool getTemp, out IdeaType2[] getIdeaByIdeaId2Return) {
            getIdeaByIdeaId2Request inValue = new getIdeaByIdeaId2Request();
            inValue.AuthHeader = AuthHeader;
            inValue.ideaIds = ideaIds;
            inValue.getTemp = getTemp;
            getIdeaByIdeaId2Response retVal = ((IdeaService)(this)).getIdeaByIdeaId2(inValue);
            getIdeaByIdeaId2Return = retVal.getIdeaByIdeaId2Return;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIdeaIdByUnitIdResponse IdeaService.getIdeaIdByUnitId(getIdeaIdByUnitIdRequest request) {
            return base.Channel.getIdeaIdByUnitId(request);
        }
        
        public ResHeader getIdeaIdByUnitId(AuthHeader AuthHeader, int unitId, bool getTemp, out int[] getIdeaIdByUnitIdReturn) {
            getIdeaIdByUnitIdRequest inValue = new getIdeaIdByUnitIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.unitId = unitId;
            inValue.getTemp = getTemp;
            getIdeaIdByUnitIdResponse retVal = ((IdeaService)(this)).getIdeaIdByUnitId(inValue);
            getIdeaIdByUnitIdReturn = retVal.getIdeaIdByUnitIdReturn;
            return retVal.ResHeader;
        }
    }
}
