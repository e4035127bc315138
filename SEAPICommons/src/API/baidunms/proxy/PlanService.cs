// SOAP client of the Baidu NMS (display network) API v2, namespace NMSAPIV2.PlanService; each service address comes from appSettings.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NMSAPIV2.PlanService
{
    static class ServiceInfo
    {
        public const string Namespace = "https://api.baidu.com/nms/v2";
    }

    public class AuthHeader : SoapHeader
    {
        public string username;
        public string password;
        public string token;
    }

    public class ResHeader : SoapHeader
    {
        public string desc;
        [XmlElement("failures")]
        public Failure[] failures;
        public int oprs;
        public int oprtime;
        public int quota;
        public int rquota;
        public int status;
    }

    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class Failure
    {
        public int code;
        public string message;
        public string position;
        public string content;
    }

    [WebServiceBinding(Name = "PlanServiceClientSoapBinding", Namespace = ServiceInfo.Namespace)]
    public class PlanServiceClient : SoapHttpClientProtocol
    {
        public AuthHeader AuthHeaderValue;
        public ResHeader ResHeaderValue;

        /// <summary>
        /// 服务地址取自配置 appSettings["NmsPlanService"]
        /// </summary>
        public PlanServiceClient()
        {
            string url = ConfigurationManager.AppSettings["NmsPlanService"];
            if (url != null) this.Url = url;
        }

        public ResHeader getPlan(AuthHeader authHeader, string[] planNames, long[] planIds, long[] groupIds, long[] adIds, Status[] status, string[] fields, out Plan[] plans)
        {
            this.AuthHeaderValue = authHeader;
            this.getPlanCall(planNames, planIds, groupIds, adIds, status, fields, out plans);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/PlanService/getPlan", RequestElementName = "getPlanRequest", ResponseElementName = "getPlanResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void getPlanCall(string[] planNames, long[] planIds, long[] groupIds, long[] adIds, Status[] status, string[] fields, out Plan[] plans)
        {
            object[] results = this.Invoke("getPlanCall", new object[] { planNames, planIds, groupIds, adIds, status, fields });
            plans = (Plan[])results[0];
        }

        public ResHeader addPlan(AuthHeader authHeader, ref Plan[] plans)
        {
            this.AuthHeaderValue = authHeader;
            this.addPlanCall(ref plans);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/PlanService/addPlan", RequestElementName = "addPlanRequest", ResponseElementName = "addPlanResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addPlanCall(ref Plan[] plans)
        {
            object[] results = this.Invoke("addPlanCall", new object[] { plans });
            plans = (Plan[])results[0];
        }

        public ResHeader updatePlan(AuthHeader authHeader, ref Plan[] plans)
        {
            this.AuthHeaderValue = authHeader;
            this.updatePlanCall(ref plans);
            return this.ResHeaderValue;
        }

        [SoapHeader("AuthHeaderValue")]
        [SoapHeader("ResHeaderValue", Direction = SoapHeaderDirection.Out)]
        [SoapDocumentMethod("https://api.baidu.com/nms/v2/PlanService/updatePlan", RequestElementName = "updatePlanRequest", ResponseElementName = "updatePlanResponse", RequestNamespace = ServiceInfo.Namespace, ResponseNamespace = ServiceInfo.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void updatePlanCall(ref Plan[] plans)
        {
            object[] results = this.Invoke("updatePlanCall", new object[] { plans });
            plans = (Plan[])results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = ServiceInfo.Namespace)]
    public class Plan
    {
        public long planId;
        public string planName;
        public double budget;
        public string schedule;
        public Status status;
        public string[] negativeWords;
        public string[] exactNegativeWords;
        public PlanDTRegions[] regionTargets;
        public PlanDTDevice[] deviceTargets;
        public PlanDTTimes[] timeTargets;
        public long dmcId;
    }

    public enum Status
    {
        ACTIVE = 0, PAUSE = 1, FINISHED = 2, AFFIRMATION_APPROVAL = 3
    }

    [XmlType(Namespace = ServiceInfo.Namespace)]
    public struct PlanDTRegions
    {
        public int region;
        public int percent;
        public bool percentSpecified;
    }

    [XmlType(Namespace = ServiceInfo.Namespace)]
    public struct PlanDTDevice
    {
        public int device;
        public int percent;
        public bool percentSpecified;
    }

    [XmlType(Namespace = ServiceInfo.Namespace)]
    public struct PlanDTTimes
    {
        public int weekDay;
        public long times;
        public bool timesSpecified;
        public int percent;
        public bool percentSpecified;
    }
}
