using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;

namespace com.baidu.api.sem.pro.v1.reportservice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ReportConditionType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private ReportObjType ReportTypeField;
		
		private StatRangeType StatRangeField;
		
		private System.DateTime StartDateField;
		
		private bool StartDateFieldSpecified;
		
		private System.DateTime EndDateField;
		
		private bool EndDateFieldSpecified;
		
		private ExpandPlatformType ExpandPlatformField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public ReportObjType ReportType
		{
			get
			{
				return this.ReportTypeField;
			}
			set
			{
				this.ReportTypeField = value;
				this.RaisePropertyChanged("ReportType");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
		public StatRangeType StatRange
		{
			get
			{
				return this.StatRangeField;
			}
			set
			{
				this.StatRangeField = value;
				this.RaisePropertyChanged("StatRange");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public System.DateTime StartDate
		{
			get
			{
				return this.StartDateField;
			}
			set
			{
				this.StartDateField = value;
				this.RaisePropertyChanged("StartDate");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool StartDateSpecified
		{
			get
			{
				return this.StartDateFieldSpecified;
			}
			set
			{
				this.StartDateFieldSpecified = value;
				this.RaisePropertyChanged("StartDateSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
		public System.DateTime EndDate
		{
			get
			{
				return this.EndDateField;
			}
			set
			{
				this.EndDateField = value;
				this.RaisePropertyChanged("EndDate");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool EndDateSpecified
		{
			get
			{
				return this.EndDateFieldSpecified;
			}
			set
			{
				this.EndDateFieldSpecified = value;
				this.RaisePropertyChanged("EndDateSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
		public ExpandPlatformType ExpandPlatform
		{
			get
			{
				return this.ExpandPlatformField;
			}
			set
			{
				this.ExpandPlatformField = value;
				this.RaisePropertyChanged("ExpandPlatform");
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
	public class ReportObjType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private ReportObjTypeReporttype reporttypeField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public ReportObjTypeReporttype reporttype
		{
			get
			{
				return this.reporttypeField;
			}
			set
			{
				this.reporttypeField = value;
				this.RaisePropertyChanged("reporttype");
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
	public class StatRangeType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private StatRangeTypeStatrange statrangeField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public StatRangeTypeStatrange statrange
		{
			get
			{
				return this.statrangeField;
			}
			set
			{
				this.statrangeField = value;
				this.RaisePropertyChanged("statrange");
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
	public class ExpandPlatformType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private ExpandPlatformTypePlatformtype platformtypeField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public ExpandPlatformTypePlatformtype platformtype
		{
			get
			{
				return this.platformtypeField;
			}
			set
			{
				this.platformtypeField = value;
				this.RaisePropertyChanged("platformtype");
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

	[MessageContract(WrapperName="getClassicReportIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getClassicReportIdRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public ReportConditionType reportCondition;
		
		public getClassicReportIdRequest()
		{
		}
		
		public getClassicReportIdRequest(AuthHeader AuthHeader, ReportConditionType reportCondition)
		{
			this.AuthHeader = AuthHeader;
			this.reportCondition = reportCondition;
		}
	}

	[MessageContract(WrapperName="getClassicReportIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getClassicReportIdResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int getClassicReportIdReturn;
		
		public getClassicReportIdResponse()
		{
		}
		
		public getClassicReportIdResponse(ResHeader ResHeader, int getClassicReportIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getClassicReportIdReturn = getClassicReportIdReturn;
		}
	}

	[MessageContract(WrapperName="getReportStateRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getReportStateRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		public getReportStateRequest()
		{
		}
	}

	[MessageContract(WrapperName="getReportStateResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getReportStateResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		public getReportStateResponse()
		{
		}
	}

	[MessageContract(WrapperName="getReportFileUrlRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getReportFileUrlRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int reportId;
		
		public getReportFileUrlRequest()
		{
		}
		
		public getReportFileUrlRequest(AuthHeader AuthHeader, int reportId)
		{
			this.AuthHeader = AuthHeader;
			this.reportId = reportId;
		}
	}

	[MessageContract(WrapperName="getReportFileUrlResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getReportFileUrlResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string getReportFileUrlReturn;
		
		public getReportFileUrlResponse()
		{
		}
		
		public getReportFileUrlResponse(ResHeader ResHeader, string getReportFileUrlReturn)
		{
			this.ResHeader = ResHeader;
			this.getReportFileUrlReturn = getReportFileUrlReturn;
		}
	}

	[MessageContract(WrapperName="getProfessionalReportIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getProfessionalReportIdRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		public getProfessionalReportIdRequest()
		{
		}
	}

	[MessageContract(WrapperName="getProfessionalReportIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getProfessionalReportIdResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		public getProfessionalReportIdResponse()
		{
		}
	}
}
