using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;

namespace com.baidu.api.sem.pro.v1.keywordservice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class KeywordType : object, System.ComponentModel.INotifyPropertyChanged
	{
		
		private int keywordIdField;
		
		private bool keywordIdFieldSpecified;
		
		private int unitIdField;
		
		private bool unitIdFieldSpecified;
		
		private string keywordField;
		
		private float priceField;
		
		private bool priceFieldSpecified;
		
		private KeywordTypeMatchType matchTypeField;
		
		private bool matchTypeFieldSpecified;
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
		public int keywordId
		{
			get
			{
				return this.keywordIdField;
			}
			set
			{
				this.keywordIdField = value;
				this.RaisePropertyChanged("keywordId");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool keywordIdSpecified
		{
			get
			{
				return this.keywordIdFieldSpecified;
			}
			set
			{
				this.keywordIdFieldSpecified = value;
				this.RaisePropertyChanged("keywordIdSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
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
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
		public string keyword
		{
			get
			{
				return this.keywordField;
			}
			set
			{
				this.keywordField = value;
				this.RaisePropertyChanged("keyword");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
		public float price
		{
			get
			{
				return this.priceField;
			}
			set
			{
				this.priceField = value;
				this.RaisePropertyChanged("price");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool priceSpecified
		{
			get
			{
				return this.priceFieldSpecified;
			}
			set
			{
				this.priceFieldSpecified = value;
				this.RaisePropertyChanged("priceSpecified");
			}
		}
		
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
		public KeywordTypeMatchType matchType
		{
			get
			{
				return this.matchTypeField;
			}
			set
			{
				this.matchTypeField = value;
				this.RaisePropertyChanged("matchType");
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool matchTypeSpecified
		{
			get
			{
				return this.matchTypeFieldSpecified;
			}
			set
			{
				this.matchTypeFieldSpecified = value;
				this.RaisePropertyChanged("matchTypeSpecified");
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

	[MessageContract(WrapperName="addKeywordRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class addKeywordRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public KeywordType[] keywords;
		
		public addKeywordRequest()
		{
		}
		
		public addKeywordRequest(AuthHeader AuthHeader, KeywordType[] keywords)
		{
			this.AuthHeader = AuthHeader;
			this.keywords = keywords;
		}
	}

	[MessageContract(WrapperName="addKeywordResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class addKeywordResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int[] addKeywordReturn;
		
		public addKeywordResponse()
		{
		}
		
		public addKeywordResponse(ResHeader ResHeader, int[] addKeywordReturn)
		{
			this.ResHeader = ResHeader;
			this.addKeywordReturn = addKeywordReturn;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class deleteKeywordRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Name="deleteKeywordRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlArrayItem("keywordIds", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
		public int[] deleteKeywordRequest1;
		
		public deleteKeywordRequest()
		{
		}
		
		public deleteKeywordRequest(AuthHeader AuthHeader, int[] deleteKeywordRequest1)
		{
			this.AuthHeader = AuthHeader;
			this.deleteKeywordRequest1 = deleteKeywordRequest1;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class deleteKeywordResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Name="deleteKeywordResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string deleteKeywordResponse1;
		
		public deleteKeywordResponse()
		{
		}
		
		public deleteKeywordResponse(ResHeader ResHeader, string deleteKeywordResponse1)
		{
			this.ResHeader = ResHeader;
			this.deleteKeywordResponse1 = deleteKeywordResponse1;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class updateKeywordRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Name="updateKeywordRequest", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlArrayItem("keywords", Form=XmlSchemaForm.Unqualified, IsNullable=false)]
		public KeywordType[] updateKeywordRequest1;
		
		public updateKeywordRequest()
		{
		}
		
		public updateKeywordRequest(AuthHeader AuthHeader, KeywordType[] updateKeywordRequest1)
		{
			this.AuthHeader = AuthHeader;
			this.updateKeywordRequest1 = updateKeywordRequest1;
		}
	}

	[MessageContract(IsWrapped=false)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class updateKeywordResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Name="updateKeywordResponse", Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string updateKeywordResponse1;
		
		public updateKeywordResponse()
		{
		}
		
		public updateKeywordResponse(ResHeader ResHeader, string updateKeywordResponse1)
		{
			this.ResHeader = ResHeader;
			this.updateKeywordResponse1 = updateKeywordResponse1;
		}
	}

	[MessageContract(WrapperName="getKeywordByUnitIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getKeywordByUnitIdRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int unitId;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public bool getTemp;
		
		public getKeywordByUnitIdRequest()
		{
		}
		
		public getKeywordByUnitIdRequest(AuthHeader AuthHeader, int unitId, bool getTemp)
		{
			this.AuthHeader = AuthHeader;
			this.unitId = unitId;
			this.getTemp = getTemp;
		}
	}

	[MessageContract(WrapperName="getKeywordByUnitIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getKeywordByUnitIdResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public KeywordType[] getKeywordByUnitIdReturn;
		
		public getKeywordByUnitIdResponse()
		{
		}
		
		public getKeywordByUnitIdResponse(ResHeader ResHeader, KeywordType[] getKeywordByUnitIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getKeywordByUnitIdReturn = getKeywordByUnitIdReturn;
		}
	}

	[MessageContract(WrapperName="getKeywordByKeywordIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getKeywordByKeywordIdRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int[] keywordIds;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public bool getTemp;
		
		public getKeywordByKeywordIdRequest()
		{
		}
		
		public getKeywordByKeywordIdRequest(AuthHeader AuthHeader, int[] keywordIds, bool getTemp)
		{
			this.AuthHeader = AuthHeader;
			this.keywordIds = keywordIds;
			this.getTemp = getTemp;
		}
	}

	[MessageContract(WrapperName="getKeywordByKeywordIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getKeywordByKeywordIdResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public KeywordType[] getKeywordByKeywordIdReturn;
		
		public getKeywordByKeywordIdResponse()
		{
		}
		
		public getKeywordByKeywordIdResponse(ResHeader ResHeader, KeywordType[] getKeywordByKeywordIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getKeywordByKeywordIdReturn = getKeywordByKeywordIdReturn;
		}
	}

	[MessageContract(WrapperName="getKeywordIdByUnitIdRequest", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getKeywordIdByUnitIdRequest
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public AuthHeader AuthHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int unitId;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=1)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public bool getTemp;
		
		public getKeywordIdByUnitIdRequest()
		{
		}
		
		public getKeywordIdByUnitIdRequest(AuthHeader AuthHeader, int unitId, bool getTemp)
		{
			this.AuthHeader = AuthHeader;
			this.unitId = unitId;
			this.getTemp = getTemp;
		}
	}

	[MessageContract(WrapperName="getKeywordIdByUnitIdResponse", WrapperNamespace="https://api.baidu.com/sem/pro/v1", IsWrapped=true)]
	[DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class getKeywordIdByUnitIdResponse
	{
		
		[MessageHeaderAttribute(Namespace="https://api.baidu.com/sem/pro/v1")]
		public ResHeader ResHeader;
		
		[MessageBodyMember(Namespace="https://api.baidu.com/sem/pro/v1", Order=0)]
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public int[] getKeywordIdByUnitIdReturn;
		
		public getKeywordIdByUnitIdResponse()
		{
		}
		
		public getKeywordIdByUnitIdResponse(ResHeader ResHeader, int[] getKeywordIdByUnitIdReturn)
		{
			this.ResHeader = ResHeader;
			this.getKeywordIdByUnitIdReturn = getKeywordIdByUnitIdReturn;
		}
	}
}
