// Stand-in for the Google AdWords API client library (Google.Api.Ads.AdWords.Lib and
// Google.Api.Ads.Common.Lib): a user built from header values hands out services that keep
// what they are sent in memory, per client customer id.
using System;
using System.Collections.Generic;
using Google.Api.Ads.AdWords.v201306;
using Google.Api.Ads.Common.Lib;

namespace Google.Api.Ads.Common.Lib
{
    /// <summary>OAuth2 provider of a user; the stand-in signs nobody in.</summary>
    public class AdsOAuthProviderForApplications
    {
        public string ClientId { get; set; }

        /// <summary>
        /// Always throws in this stub, whereas the real provider returns the address of the OAuth2
        /// consent page built from its settings.
        /// </summary>
        public string GetAuthorizationUrl()
        {
            throw new NotSupportedException("OAuth2 sign-in is not available in the AdWords stand-in.");
        }

        /// <summary>
        /// Always throws in this stub, whereas the real provider exchanges the authorization code
        /// for access and refresh tokens and keeps them for later requests.
        /// </summary>
        public void FetchAccessAndRefreshTokens(string code)
        {
            throw new NotSupportedException("OAuth2 sign-in is not available in the AdWords stand-in.");
        }
    }
}

namespace Google.Api.Ads.AdWords.Lib
{
    /// <summary>Names one AdWords service of a version.</summary>
    public class ServiceSignature
    {
        public ServiceSignature(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class AdWordsService
    {
        public static class v201306
        {
            public static readonly ServiceSignature CampaignService = new ServiceSignature("CampaignService");
            public static readonly ServiceSignature BudgetService = new ServiceSignature("BudgetService");
            public static readonly ServiceSignature AdGroupService = new ServiceSignature("AdGroupService");
            public static readonly ServiceSignature AdGroupAdService = new ServiceSignature("AdGroupAdService");
            public static readonly ServiceSignature AdGroupCriterionService = new ServiceSignature("AdGroupCriterionService");
            public static readonly ServiceSignature ManagedCustomerService = new ServiceSignature("ManagedCustomerService");
        }
    }

    public class AdWordsAppConfig
    {
        public string Email { get; set; }
    }

    /// <summary>An advertiser: the header values it was built with select its account store.</summary>
    public class AdWordsUser
    {
        private readonly Dictionary<string, string> headers;

        public AdWordsUser(Dictionary<string, string> headers)
        {
            this.headers = new Dictionary<string, string>(headers);
            Config = new AdWordsAppConfig();
            OAuthProvider = new AdsOAuthProviderForApplications();
        }

        public AdWordsAppConfig Config { get; private set; }
        public AdsOAuthProviderForApplications OAuthProvider { get; private set; }

        internal string ClientCustomerId
        {
            get
            {
                string id;
                headers.TryGetValue("ClientCustomerId", out id);
                return id ?? string.Empty;
            }
        }

        internal AccountStore Store { get { return AccountStore.For(ClientCustomerId); } }

        public object GetService(ServiceSignature signature)
        {
            switch (signature.Name)
            {
                case "CampaignService": return new CampaignService(this);
                case "BudgetService": return new BudgetService(this);
                case "AdGroupService": return new AdGroupService(this);
                case "AdGroupAdService": return new AdGroupAdService(this);
                case "AdGroupCriterionService": return new AdGroupCriterionService(this);
                case "ManagedCustomerService": return new ManagedCustomerService(this);
            }
            throw new ArgumentException("Unknown service " + signature.Name);
        }
    }

    /// <summary>Thrown when the service refuses a request; ApiException holds the errors.</summary>
    public class AdWordsApiException : Exception
    {
        public AdWordsApiException(ApiException apiException, string message) : base(message)
        {
            ApiException = apiException;
        }

        public ApiException ApiException { get; private set; }
    }
}
