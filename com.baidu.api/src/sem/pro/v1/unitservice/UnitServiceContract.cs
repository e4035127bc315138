namespace com.baidu.api.sem.pro.v1.unitservice {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/sem/pro/v1", ConfigurationName="unitservice.UnitService")]
    public interface UnitService {
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=UnitService&method=addUnit", ReplyAction="*")]
        com.baidu.api.sem.pro.v1.unitservice.addUnitResponse addUnit(com.baidu.api.sem.pro.v1.unitservice.addUnitRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=UnitService&method=deleteUnit", ReplyAction="*")]
        com.baidu.api.sem.pro.v1.unitservice.deleteUnitResponse deleteUnit(com.baidu.api.sem.pro.v1.unitservice.deleteUnitRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=UnitService&method=getUnitByPlanId", ReplyAction="*")]
        com.baidu.api.sem.pro.v1.unitservice.getUnitByPlanIdResponse getUnitByPlanId(com.baidu.api.sem.pro.v1.unitservice.getUnitByPlanIdRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=UnitService&method=getUnitByUnitId", ReplyAction="*")]
        com.baidu.api.sem.pro.v1.unitservice.getUnitByUnitIdResponse getUnitByUnitId(com.baidu.api.sem.pro.v1.unitservice.getUnitByUnitIdRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=UnitService&method=updateUnit", ReplyAction="*")]
        com.baidu.api.sem.pro.v1.unitservice.updateUnitResponse updateUnit(com.baidu.api.sem.pro.v1.unitservice.updateUnitRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/sem/pro/v1/?class=UnitService&method=getUnitIdByPlanId", ReplyAction="*")]
        com.baidu.api.sem.pro.v1.unitservice.getUnitIdByPlanIdResponse getUnitIdByPlanId(com.baidu.api.sem.pro.v1.unitservice.getUnitIdByPlanIdRequest request);
    }
}
