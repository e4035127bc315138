namespace com.baidu.api.sem.pro.v1.planservice {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml;

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://api.baidu.com/sem/pro/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1433")]
    public enum ScheduleTypeScheduleWeekDay {
        
        /// <remarks/>
        Sun,
        
        /// <remarks/>
        Mon,
        
        /// <remarks/>
        Tue,
        
        /// <remarks/>
        Wed,
        
        /// <remarks/>
        Thu,
        
        /// <remarks/>
        Fri,
        
        /// <remarks/>
        Sat,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/pro/v1", ConfigurationName="planservice.PlanService")]
    public interface PlanService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=addPlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addPlanResponse addPlan(addPlanRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=addPlan2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        addPlan2Response addPlan2(addPlan2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=deletePlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        deletePlanResponse deletePlan(deletePlanRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=updatePlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updatePlanResponse updatePlan(updatePlanRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=updatePlan2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        updatePlan2Response updatePlan2(updatePlan2Request1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=getAllPlan", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllPlanResponse getAllPlan(getAllPlanRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=getAllPlan2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllPlan2Response getAllPlan2(getAllPlan2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=getPlanByPlanId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getPlanByPlanIdResponse getPlanByPlanId(getPlanByPlanIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=getPlanByPlanId2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getPlanByPlanId2Response getPlanByPlanId2(getPlanByPlanId2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=PlanService&method=getAllPlanId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        getAllPlanIdResponse getAllPlanId(getAllPlanIdRequest request);
    }
}
