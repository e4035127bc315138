using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;
using com.baidu.api.sem.pro.v1.unitservice;

namespace com.baidu.api.sem.pro.v1.unitservice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AuthHeader : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private string passwordField;
		
		private string tokenField;
		
		private string usernameField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public string password
		{
			get
			{
				return this.passwordField;
			}
			set
			{
				this.passwordField = value;
				this.RaisePropertyChanged("password");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
		public string token
		{
			get
			{
				return this.tokenField;
			}
			set
			{
				this.tokenField = value;
				this.RaisePropertyChanged("token");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public string username
		{
			get
			{
				return this.usernameField;
			}
			set
			{
				this.usernameField = value;
				this.RaisePropertyChanged("username");
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class Failure : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private int codeField;
		
		private string messageField;
		
		private int positionField;
		
		private string contentField;
		
		private string columnField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public int code
		{
			get
			{
				return this.codeField;
			}
			set
			{
				this.codeField = value;
				this.RaisePropertyChanged("code");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
		public string message
		{
			get
			{
				return this.messageField;
			}
			set
			{
				this.messageField = value;
				this.RaisePropertyChanged("message");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public int position
		{
			get
			{
				return this.positionField;
			}
			set
			{
				this.positionField = value;
				this.RaisePropertyChanged("position");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
		public string content
		{
			get
			{
				return this.contentField;
			}
			set
			{
				this.contentField = value;
				this.RaisePropertyChanged("content");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
		public string column
		{
			get
			{
				return this.columnField;
			}
			set
			{
				this.columnField = value;
				this.RaisePropertyChanged("column");
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ResHeader : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private string descField;
		
		private Failure[] failuresField;
		
		private int oprsField;
		
		private int oprtimeField;
		
		private int quotaField;
		
		private int rquotaField;
		
		private int statusField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public string desc
		{
			get
			{
				return this.descField;
			}
			set
			{
				this.descField = value;
				this.RaisePropertyChanged("desc");
			}
		}
		
		[XmlElementAttribute("failures", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
		public Failure[] failures
		{
			get
			{
				return this.failuresField;
			}
			set
			{
				this.failuresField = value;
				this.RaisePropertyChanged("failures");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public int oprs
		{
			get
			{
				return this.oprsField;
			}
			set
			{
				this.oprsField = value;
				this.RaisePropertyChanged("oprs");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
		public int oprtime
		{
			get
			{
				return this.oprtimeField;
			}
			set
			{
				this.oprtimeField = value;
				this.RaisePropertyChanged("oprtime");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
		public int quota
		{
			get
			{
				return this.quotaField;
			}
			set
			{
				this.quotaField = value;
				this.RaisePropertyChanged("quota");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
		public int rquota
		{
			get
			{
				return this.rquotaField;
			}
			set
			{
				this.rquotaField = value;
				this.RaisePropertyChanged("rquota");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
		public int status
		{
			get
			{
				return this.statusField;
			}
			set
			{
				this.statusField = value;
				this.RaisePropertyChanged("status");
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class UnitType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private int unitIdField;
		
		private bool unitIdFieldSpecified;
		
		private string unitNameField;
		
		private int planIdField;
		
		private bool planIdFieldSpecified;
		
		private string statusField;
		
		private float maxPriceField;
		
		private bool maxPriceFieldSpecified;
		
		private bool pauseField;
		
		private bool pauseFieldSpecified;
		
		private string[] excludeWordField;

		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public int unitId
		{
			get
			{
				return this.unitIdField;
			}
			set
			{
				this.unitIdField = value;
				this.RaisePropertyChanged("unitId");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool unitIdSpecified
		{
			get
			{
				return this.unitIdFieldSpecified;
			}
			set
			{
				this.unitIdFieldSpecified = value;
				this.RaisePropertyChanged("unitIdSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
		public string unitName
		{
			get
			{
				return this.unitNameField;
			}
			set
			{
				this.unitNameField = value;
				this.RaisePropertyChanged("unitName");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public int planId
		{
			get
			{
				return this.planIdField;
			}
			set
			{
				this.planIdField = value;
				this.RaisePropertyChanged("planId");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool planIdSpecified
		{
			get
			{
				return this.planIdFieldSpecified;
			}
			set
			{
				this.planIdFieldSpecified = value;
				this.RaisePropertyChanged("planIdSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
		public string status
		{
			get
			{
				return this.statusField;
			}
			set
			{
				this.statusField = value;
				this.RaisePropertyChanged("status");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
		public float maxPrice
		{
			get
			{
				return this.maxPriceField;
			}
			set
			{
				this.maxPriceField = value;
				this.RaisePropertyChanged("maxPrice");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool maxPriceSpecified
		{
			get
			{
				return this.maxPriceFieldSpecified;
			}
			set
			{
				this.maxPriceFieldSpecified = value;
				this.RaisePropertyChanged("maxPriceSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
		public bool pause
		{
			get
			{
				return this.pauseField;
			}
			set
			{
				this.pauseField = value;
				this.RaisePropertyChanged("pause");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool pauseSpecified
		{
			get
			{
				return this.pauseFieldSpecified;
			}
			set
			{
				this.pauseFieldSpecified = value;
				this.RaisePropertyChanged("pauseSpecified");
			}
		}
		
		[XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
		[XmlArrayItemAttribute("words", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public string[] excludeWord
		{
			get
			{
				return this.excludeWordField;
			}
			set
			{
				this.excludeWordField = value;
				this.RaisePropertyChanged("excludeWord");
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}

	#region Request and Response Wrapped types


	[MessageContract(WrapperName="addUnitRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class addUnitRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement("units", Form=XmlSchemaForm.Unqualified)]
		public UnitType[] units;
		
		public addUnitRequest()
		{
		}
		
		public addUnitRequest(AuthHeader AuthHeader, UnitType[] units)
		{
			this.AuthHeader = AuthHeader;
			this.units = units;
		}
	}

	[MessageContract(WrapperName="addUnitResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[DebuggerStepThrough()]
	public class addUnitResponse
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement("addUnitReturn", Form=XmlSchemaForm.Unqualified)]
		public int[] addUnitReturn;
		
		public addUnitResponse()
		{
		}
		
		public addUnitResponse(ResHeader ResHeader, int[] addUnitReturn)
		{
			this.ResHeader = ResHeader;
			this.addUnitReturn = addUnitReturn;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class deleteUnitRequest
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Name="deleteUnitRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlArrayItem("unitIds", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
		public int[] deleteUnitRequest1;
		
		public deleteUnitRequest()
		{
		}
		
		public deleteUnitRequest(AuthHeader AuthHeader, int[] deleteUnitRequest1)
		{
			this.AuthHeader = AuthHeader;
			this.deleteUnitRequest1 = deleteUnitRequest1;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class deleteUnitResponse
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Name="deleteUnitResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		public string deleteUnitResponse1;
		
		public deleteUnitResponse()
		{
		}
		
		public deleteUnitResponse(ResHeader ResHeader, string deleteUnitResponse1)
		{
			this.ResHeader = ResHeader;
			this.deleteUnitResponse1 = deleteUnitResponse1;
		}
	}

	[MessageContract(WrapperName="getUnitByPlanIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getUnitByPlanIdRequest
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int planId;
		
		public getUnitByPlanIdRequest()
		{
		}
		
		public getUnitByPlanIdRequest(AuthHeader AuthHeader, int planId)
		{
			this.AuthHeader = AuthHeader;
			this.planId = planId;
		}
	}

	[MessageContract(WrapperName="getUnitByPlanIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[DebuggerStepThrough()]
	public class getUnitByPlanIdResponse
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement("getUnitByPlanIdReturn", Form=XmlSchemaForm.Unqualified)]
		public UnitType[] getUnitByPlanIdReturn;
		
		public getUnitByPlanIdResponse()
		{
		}
		
		public getUnitByPlanIdResponse(ResHeader ResHeader, UnitType[] getUnitByPlanIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getUnitByPlanIdReturn = getUnitByPlanIdReturn;
		}
	}

	[MessageContract(WrapperName="getUnitByUnitIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getUnitByUnitIdRequest
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement("unitIds", Form=XmlSchemaForm.Unqualified)]
		public int[] unitIds;
		
		public getUnitByUnitIdRequest()
		{
		}
		
		public getUnitByUnitIdRequest(AuthHeader AuthHeader, int[] unitIds)
		{
			this.AuthHeader = AuthHeader;
			this.unitIds = unitIds;
		}
	}

	[MessageContract(WrapperName="getUnitByUnitIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[DebuggerStepThrough()]
	public class getUnitByUnitIdResponse
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement("getUnitByUnitIdReturn", Form=XmlSchemaForm.Unqualified)]
		public UnitType[] getUnitByUnitIdReturn;
		
		public getUnitByUnitIdResponse()
		{
		}
		
		public getUnitByUnitIdResponse(ResHeader ResHeader, UnitType[] getUnitByUnitIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getUnitByUnitIdReturn = getUnitByUnitIdReturn;
		}
	}

	[MessageContract(IsWrapped=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[DebuggerStepThrough()]
	public class updateUnitRequest
	{
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Name="updateUnitRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlArrayItem("units", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
		public UnitType[] updateUnitRequest1;
		
		public updateUnitRequest()
		{
		}
		
		public updateUnitRequest(AuthHeader AuthHeader, UnitType[] updateUnitRequest1)
		{
			this.AuthHeader = AuthHeader;
			this.updateUnitRequest1 = updateUnitRequest1;
		}
	}
	#endregion
}
