using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;

namespace com.baidu.api.sem.pro.v1.accountservice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AccountInfoType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private float flBudgetField;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public float flBudget
		{
			get
			{
				return this.flBudgetField;
			}
			set
			{
				this.flBudgetField = value;
				this.RaisePropertyChanged("flBudget");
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
	public class ItemIdType : object, System.ComponentModel.INotifyPropertyChanged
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
	public class updateAccountInfoRequest : object, System.ComponentModel.INotifyPropertyChanged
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

	[MessageContract(WrapperName="getAccountInfoRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getAccountInfoRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		public getAccountInfoRequest()
		{
		}
	}

	[MessageContract(WrapperName="getAccountInfoResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getAccountInfoResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public AccountInfoType getAccountInfoReturn;
		
		public getAccountInfoResponse()
		{
		}
		
		public getAccountInfoResponse(ResHeader ResHeader, AccountInfoType getAccountInfoReturn)
		{
			this.ResHeader = ResHeader;
			this.getAccountInfoReturn = getAccountInfoReturn;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class updateAccountInfoRequest1
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public updateAccountInfoRequest updateAccountInfoRequest;
		
		public updateAccountInfoRequest1()
		{
		}
		
		public updateAccountInfoRequest1(AuthHeader AuthHeader, updateAccountInfoRequest updateAccountInfoRequest)
		{
			this.AuthHeader = AuthHeader;
			this.updateAccountInfoRequest = updateAccountInfoRequest;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class updateAccountInfoResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Name="updateAccountInfoResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string updateAccountInfoResponse1;
		
		public updateAccountInfoResponse()
		{
		}
		
		public updateAccountInfoResponse(ResHeader ResHeader, string updateAccountInfoResponse1)
		{
			this.ResHeader = ResHeader;
			this.updateAccountInfoResponse1 = updateAccountInfoResponse1;
		}
	}

	[MessageContract(WrapperName="getChangedItemIdsRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getChangedItemIdsRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public System.DateTime StartTime;
		
		public getChangedItemIdsRequest()
		{
		}
		
		public getChangedItemIdsRequest(AuthHeader AuthHeader, System.DateTime StartTime)
		{
			this.AuthHeader = AuthHeader;
			this.StartTime = StartTime;
		}
	}

	[MessageContract(WrapperName="getChangedItemIdsResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getChangedItemIdsResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public ItemIdType[] getChangedItemIdsReturn;
		
		public getChangedItemIdsResponse()
		{
		}
		
		public getChangedItemIdsResponse(ResHeader ResHeader, ItemIdType[] getChangedItemIdsReturn)
		{
			this.ResHeader = ResHeader;
			this.getChangedItemIdsReturn = getChangedItemIdsReturn;
		}
	}

	[MessageContract(WrapperName="getOpenDomainsRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getOpenDomainsRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		public getOpenDomainsRequest()
		{
		}
	}

	[MessageContract(WrapperName="getOpenDomainsResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getOpenDomainsResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string[] getOpenDomainsReturn;
		
		public getOpenDomainsResponse()
		{
		}
		
		public getOpenDomainsResponse(ResHeader ResHeader, string[] getOpenDomainsReturn)
		{
			this.ResHeader = ResHeader;
			this.getOpenDomainsReturn = getOpenDomainsReturn;
		}
	}

	[MessageContract(WrapperName="getBalanceRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getBalanceRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int type;
		
		public getBalanceRequest()
		{
		}
		
		public getBalanceRequest(AuthHeader AuthHeader, int type)
		{
			this.AuthHeader = AuthHeader;
			this.type = type;
		}
	}

	[MessageContract(WrapperName="getBalanceResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getBalanceResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public float getBalanceReturn;
		
		public getBalanceResponse()
		{
		}
		
		public getBalanceResponse(ResHeader ResHeader, float getBalanceReturn)
		{
			this.ResHeader = ResHeader;
			this.getBalanceReturn = getBalanceReturn;
		}
	}
}
