using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
using System.Xml;
using com.baidu.api.sem.pro.v1.ideaservice;

namespace com.baidu.api.sem.pro.v1.ideaservice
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
}
