using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;

namespace com.baidu.api.sem.pro.v1.unitservice
{
	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class updateUnitResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Name="updateUnitResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string updateUnitResponse1;
		
		public updateUnitResponse()
		{
		}
		
		public updateUnitResponse(ResHeader ResHeader, string updateUnitResponse1)
		{
			this.ResHeader = ResHeader;
			this.updateUnitResponse1 = updateUnitResponse1;
		}
	}

	[MessageContract(WrapperName="getUnitIdByPlanIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getUnitIdByPlanIdRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int planId;
		
		public getUnitIdByPlanIdRequest()
		{
		}
		
		public getUnitIdByPlanIdRequest(AuthHeader AuthHeader, int planId)
		{
			this.AuthHeader = AuthHeader;
			this.planId = planId;
		}
	}

	[MessageContract(WrapperName="getUnitIdByPlanIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getUnitIdByPlanIdResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int[] getUnitIdByPlanIdReturn;
		
		public getUnitIdByPlanIdResponse()
		{
		}
		
		public getUnitIdByPlanIdResponse(ResHeader ResHeader, int[] getUnitIdByPlanIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getUnitIdByPlanIdReturn = getUnitIdByPlanIdReturn;
		}
	}
}
