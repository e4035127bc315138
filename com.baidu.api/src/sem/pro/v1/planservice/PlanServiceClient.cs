namespace com.baidu.api.sem.pro.v1.planservice {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PlanServiceClient : System.ServiceModel.ClientBase<PlanService>, PlanService {
        
        public PlanServiceClient() {
        }
        
        public PlanServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PlanServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PlanServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PlanServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addPlanResponse PlanService.addPlan(addPlanRequest request) {
            return base.Channel.addPlan(request);
        }
        
        public ResHeader addPlan(AuthHeader AuthHeader, PlanType plans, out int[] addPlanReturn) {
            addPlanRequest inValue = new addPlanRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.plans = plans;
            addPlanResponse retVal = ((PlanService)(this)).addPlan(inValue);
            addPlanReturn = retVal.addPlanReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addPlan2Response PlanService.addPlan2(addPlan2Request request) {
            return base.Channel.addPlan2(request);
        }
        
        public ResHeader addPlan2(AuthHeader AuthHeader, PlanType2 plans, out int[] addPlan2Return) {
            addPlan2Request inValue = new addPlan2Request();
            inValue.AuthHeader = AuthHeader;
            inValue.plans = plans;
            addPlan2Response retVal = ((PlanService)(this)).addPlan2(inValue);
            addPlan2Return = retVal.addPlan2Return;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deletePlanResponse PlanService.deletePlan(deletePlanRequest request) {
            return base.Channel.deletePlan(request);
        }
        
        public ResHeader deletePlan(AuthHeader AuthHeader, int[] deletePlanRequest1, out string deletePlanResponse1) {
            deletePlanRequest inValue = new deletePlanRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.deletePlanRequest1 = deletePlanRequest1;
            deletePlanResponse retVal = ((PlanService)(this)).deletePlan(inValue);
            deletePlanResponse1 = retVal.deletePlanResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updatePlanResponse PlanService.updatePlan(updatePlanRequest1 request) {
            return base.Channel.updatePlan(request);
        }
        
        public ResHeader updatePlan(AuthHeader AuthHeader, updatePlanRequest updatePlanRequest, out string updatePlanResponse1) {
            updatePlanRequest1 inValue = new updatePlanRequest1();
            inValue.AuthHeader = AuthHeader;
            inValue.updatePlanRequest = updatePlanRequest;
            updatePlanResponse retVal = ((PlanService)(this)).updatePlan(inValue);
            updatePlanResponse1 = retVal.updatePlanResponse1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updatePlan2Response PlanService.updatePlan2(updatePlan2Request1 request) {
            return base.Channel.updatePlan2(request);
        }
        
        public ResHeader updatePlan2(AuthHeader AuthHeader, updatePlan2Request updatePlan2Request, out string updatePlan2Response1) {
            updatePlan2Request1 inValue = new updatePlan2Request1();
            inValue.AuthHeader = AuthHeader;
            inValue.updatePlan2Request = updatePlan2Request;
            updatePlan2Response retVal = ((PlanService)(this)).updatePlan2(inValue);
            updatePlan2Response1 = retVal.updatePlan2Response1;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllPlanResponse PlanService.getAllPlan(getAllPlanRequest request) {
            return base.Channel.getAllPlan(request);
        }
        
        public ResHeader getAllPlan(AuthHeader AuthHeader, out PlanType[] getAllPlanReturn) {
            getAllPlanRequest inValue = new getAllPlanRequest();
            inValue.AuthHeader = AuthHeader;
            getAllPlanResponse retVal = ((PlanService)(this)).getAllPlan(inValue);
            getAllPlanReturn = retVal.getAllPlanReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllPlan2Response PlanService.getAllPlan2(getAllPlan2Request request) {
            return base.Channel.getAllPlan2(request);
        }
        
        public ResHeader getAllPlan2(AuthHeader AuthHeader, out PlanType2[] getAllPlan2Return) {
            getAllPlan2Request inValue = new getAllPlan2Request();
            inValue.AuthHeader = AuthHeader;
            getAllPlan2Response retVal = ((PlanService)(this)).getAllPlan2(inValue);
            getAllPlan2Return = retVal.getAllPlan2Return;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPlanByPlanIdResponse PlanService.getPlanByPlanId(getPlanByPlanIdRequest request) {
            return base.Channel.getPlanByPlanId(request);
        }
        
        public ResHeader getPlanByPlanId(AuthHeader AuthHeader, int[] planIds, out PlanType[] getPlanByPlanIdReturn) {
            getPlanByPlanIdRequest inValue = new getPlanByPlanIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.planIds = planIds;
            getPlanByPlanIdResponse retVal = ((PlanService)(this)).getPlanByPlanId(inValue);
            getPlanByPlanIdReturn = retVal.getPlanByPlanIdReturn;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPlanByPlanId2Response PlanService.getPlanByPlanId2(getPlanByPlanId2Request request) {
            return base.Channel.getPlanByPlanId2(request);
        }
        
        public ResHeader getPlanByPlanId2(AuthHeader AuthHeader, int[] planIds, out PlanType2[] getPlanByPlanId2Return) {
            getPlanByPlanId2Request inValue = new getPlanByPlanId2Request();
            inValue.AuthHeader = AuthHeader;
            inValue.planIds = planIds;
            getPlanByPlanId2Response retVal = ((PlanService)(this)).getPlanByPlanId2(inValue);
            getPlanByPlanId2Return = retVal.getPlanByPlanId2Return;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllPlanIdResponse PlanService.getAllPlanId(getAllPlanIdRequest request) {
            return base.Channel.getAllPlanId(request);
        }
        
        public ResHeader getAllPlanId(AuthHeader AuthHeader, out int[] getAllPlanIdReturn) {
            getAllPlanIdRequest inValue = new getAllPlanIdRequest();
            inValue.AuthHeader = AuthHeader;
            getAllPlanIdResponse retVal = ((PlanService)(this)).getAllPlanId(inValue);
            getAllPlanIdReturn = retVal.getAllPlanIdReturn;
            return retVal.ResHeader;
        }
    }
}
