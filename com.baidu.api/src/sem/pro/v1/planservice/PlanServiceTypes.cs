using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;

namespace com.baidu.api.sem.pro.v1.planservice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class PlanType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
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
	public class PlanType2 : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private int planIdField;
		
		private bool planIdFieldSpecified;
		
		private string planNameField;
		
		private float budgetField;
		
		private bool pauseField;
		
		private bool pauseFieldSpecified;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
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
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
		public string planName
		{
			get
			{
				return this.planNameField;
			}
			set
			{
				this.planNameField = value;
				this.RaisePropertyChanged("planName");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public float budget
		{
			get
			{
				return this.budgetField;
			}
			set
			{
				this.budgetField = value;
				this.RaisePropertyChanged("budget");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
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

	[MessageContract(WrapperName="addPlanRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class addPlanRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public PlanType plans;
		
		public addPlanRequest()
		{
		}
		
		public addPlanRequest(AuthHeader AuthHeader, PlanType plans)
		{
			this.AuthHeader = AuthHeader;
			this.plans = plans;
		}
	}
}
