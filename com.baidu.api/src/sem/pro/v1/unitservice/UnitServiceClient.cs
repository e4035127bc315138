namespace com.baidu.api.sem.pro.v1.unitservice {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class UnitServiceClient : System.ServiceModel.ClientBase<UnitService>, UnitService {
        
        public UnitServiceClient() {
        }
        
        public UnitServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UnitServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UnitServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UnitServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addUnitResponse UnitService.addUnit(addUnitRequest request) {
            return base.Channel.addUnit(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteUnitResponse UnitService.deleteUnit(deleteUnitRequest request) {
            return base.Channel.deleteUnit(request);
        }
        
        public ResHeader deleteUnit(AuthHeader AuthHeader, int[] deleteUnitRequest1, out string deleteUnitResponse1) {
            deleteUnitRequest inValue = new deleteUnitRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.deleteUnitRequest1 = deleteUnitRequest1;
            deleteUnitResponse retVal = ((UnitService)(this)).deleteUnit(inValue);
            deleteUnitResponse1 = retVal.deleteUnitResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUnitByPlanIdResponse UnitService.getUnitByPlanId(getUnitByPlanIdRequest request) {
            return base.Channel.getUnitByPlanId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUnitByUnitIdResponse UnitService.getUnitByUnitId(getUnitByUnitIdRequest request) {
            return base.Channel.getUnitByUnitId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateUnitResponse UnitService.updateUnit(updateUnitRequest request) {
            return base.Channel.updateUnit(request);
        }
        
        public ResHeader updateUnit(AuthHeader AuthHeader, UnitType[] updateUnitRequest1, out string updateUnitResponse1) {
            updateUnitRequest inValue = new updateUnitRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.updateUnitRequest1 = updateUnitRequest1;
            updateUnitResponse retVal = ((UnitService)(this)).updateUnit(inValue);
            updateUnitResponse1 = retVal.updateUnitResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUnitIdByPlanIdResponse UnitService.getUnitIdByPlanId(getUnitIdByPlanIdRequest request) {
            return base.Channel.getUnitIdByPlanId(request);
        }
        
        public ResHeader getUnitIdByPlanId(AuthHeader AuthHeader, int planId, out int[] getUnitIdByPlanIdReturn) {
            getUnitIdByPlanIdRequest inValue = new getUnitIdByPlanIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.planId = planId;
            getUnitIdByPlanIdResponse retVal = ((UnitService)(this)).getUnitIdByPlanId(inValue);
            getUnitIdByPlanIdReturn = retVal.getUnitIdByPlanIdReturn;
            return retVal.ResHeader;
        }
    }
}
