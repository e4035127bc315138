using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;
using com.baidu.api.sem.pro.v1.accountservice;

namespace com.baidu.api.sem.pro.v1.accountservice
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	[DebuggerStepThrough()]
	public class AccountServiceClient : ClientBase<AccountService>, AccountService
	{
				
		public AccountServiceClient()
		{
		}
		
		public AccountServiceClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
		{
		}
		
		public AccountServiceClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public AccountServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public AccountServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
		{
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		getAccountInfoResponse AccountService.getAccountInfo(getAccountInfoRequest request)
		{
			return base.Channel.getAccountInfo(request);
		}
		
		public ResHeader getAccountInfo(AuthHeader AuthHeader, out AccountInfoType getAccountInfoReturn)
		{
			getAccountInfoRequest inValue = new getAccountInfoRequest();
			inValue.AuthHeader = AuthHeader;
			getAccountInfoResponse retVal = ((AccountService)(this)).getAccountInfo(inValue);
			getAccountInfoReturn = retVal.getAccountInfoReturn;
			return retVal.ResHeader;
		}		
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		updateAccountInfoResponse AccountService.updateAccountInfo(updateAccountInfoRequest1 request)
		{
			return base.Channel.updateAccountInfo(request);
		}
		
		public ResHeader updateAccountInfo(AuthHeader AuthHeader, updateAccountInfoRequest updateAccountInfoRequest, out string updateAccountInfoResponse1)
		{
			updateAccountInfoRequest1 inValue = new updateAccountInfoRequest1();
			inValue.AuthHeader = AuthHeader;
			inValue.updateAccountInfoRequest = updateAccountInfoRequest;
			updateAccountInfoResponse retVal = ((AccountService)(this)).updateAccountInfo(inValue);
			updateAccountInfoResponse1 = retVal.updateAccountInfoResponse1;
			return retVal.ResHeader;
		}		
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		getChangedItemIdsResponse AccountService.getChangedItemIds(getChangedItemIdsRequest request)
		{
			return base.Channel.getChangedItemIds(request);
		}
		
		public ResHeader getChangedItemIds(AuthHeader AuthHeader, System.DateTime StartTime, out ItemIdType[] getChangedItemIdsReturn)
		{
			getChangedItemIdsRequest inValue = new getChangedItemIdsRequest();
			inValue.AuthHeader = AuthHeader;
			inValue.StartTime = StartTime;
			getChangedItemIdsResponse retVal = ((AccountService)(this)).getChangedItemIds(inValue);
			getChangedItemIdsReturn = retVal.getChangedItemIdsReturn;
			return retVal.ResHeader;
		}		
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		getOpenDomainsResponse AccountService.getOpenDomains(getOpenDomainsRequest request)
		{
			return base.Channel.getOpenDomains(request);
		}
		
		public ResHeader getOpenDomains(AuthHeader AuthHeader, out string[] getOpenDomainsReturn)
		{
			getOpenDomainsRequest inValue = new getOpenDomainsRequest();
			inValue.AuthHeader = AuthHeader;
			getOpenDomainsResponse retVal = ((AccountService)(this)).getOpenDomains(inValue);
			getOpenDomainsReturn = retVal.getOpenDomainsReturn;
			return retVal.ResHeader;
		}		
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		getBalanceResponse AccountService.getBalance(getBalanceRequest request)
		{
			return base.Channel.getBalance(request);
		}
		
		public ResHeader getBalance(AuthHeader AuthHeader, int type, out float getBalanceReturn)
		{
			getBalanceRequest inValue = new getBalanceRequest();
			inValue.AuthHeader = AuthHeader;
			inValue.type = type;
			getBalanceResponse retVal = ((AccountService)(this)).getBalance(inValue);
			getBalanceReturn = retVal.getBalanceReturn;
			return retVal.ResHeader;
		}
	}
}
