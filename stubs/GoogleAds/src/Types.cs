// Stand-in for the data types of the Google AdWords API v201306 (Google.Api.Ads.AdWords.v201306)
// that 015 SEAPICommons reads and writes.
using System;

namespace Google.Api.Ads.AdWords.v201306
{
    /// <summary>
    /// Plain public data fields with no behaviour, covering AdWords v201306 reads and writes.
    /// Selectors carry predicates, a date range, ordering and paging. Operations pair an operator
    /// with one operand, return values carry partial failure errors, and pages carry a total count.
    /// Polymorphic members, such as a campaign's settings or a configuration's bids, hold
    /// subclasses of empty abstract bases.
    /// </summary>
    public enum Operator { ADD, REMOVE, SET }
    public enum PredicateOperator { EQUALS, NOT_EQUALS, IN, NOT_IN, GREATER_THAN, GREATER_THAN_EQUALS, LESS_THAN, LESS_THAN_EQUALS }
    public enum SortOrder { ASCENDING, DESCENDING }
    public enum CampaignStatus { ACTIVE, DELETED, PAUSED }
    public enum ServingStatus { SERVING, NONE, ENDED, PENDING, SUSPENDED }
    public enum AdGroupStatus { ENABLED, DELETED, PAUSED }
    public enum AdGroupAdStatus { ENABLED, DISABLED, PAUSED }
    public enum UserStatus { ENABLED, REMOVED, PAUSED }
    public enum KeywordMatchType { EXACT, PHRASE, BROAD }
    public enum BiddingStrategyType { MANUAL_CPC, MANUAL_CPM, BUDGET_OPTIMIZER }
    public enum BudgetBudgetPeriod { DAILY }
    public enum BudgetBudgetDeliveryMethod { STANDARD, ACCELERATED }
    public enum CpcBidSource { ADGROUP, CRITERION }
    public enum AdType { TEXT_AD, IMAGE_AD, UNKNOWN }
    public enum DownloadFormat { CSV, GZIPPED_CSV, TSV, XML }
    public enum ReportDefinitionReportType { CAMPAIGN_PERFORMANCE_REPORT, ADGROUP_PERFORMANCE_REPORT, AD_PERFORMANCE_REPORT, KEYWORDS_PERFORMANCE_REPORT }
    public enum ReportDefinitionDateRangeType { TODAY, YESTERDAY, ALL_TIME, CUSTOM_DATE }

    public class Selector
    {
        public string[] fields;
        public Predicate[] predicates;
        public DateRange dateRange;
        public OrderBy[] ordering;
        public Paging paging;
    }

    public class Predicate
    {
        public string field;
        public PredicateOperator @operator;
        public string[] values;
    }

    public class DateRange
    {
        public string min;
        public string max;
    }

    public class OrderBy
    {
        public string field;
        public SortOrder sortOrder;
    }

    public class Paging
    {
        public int startIndex;
        public int numberResults;
    }

    public class Money
    {
        public long microAmount;
    }

    public class Budget
    {
        public long budgetId;
        public string name;
        public BudgetBudgetPeriod period;
        public Money amount;
        public BudgetBudgetDeliveryMethod deliveryMethod;
    }

    public abstract class BiddingScheme
    {
    }

    public class ManualCpcBiddingScheme : BiddingScheme
    {
        public bool enhancedCpcEnabled;
    }

    public abstract class Bids
    {
    }

    public class CpcBid : Bids
    {
        public Money bid;
        public Money contentBid;
        public CpcBidSource cpcBidSource;
    }

    public class BiddingStrategyConfiguration
    {
        public BiddingStrategyType biddingStrategyType;
        public BiddingScheme biddingScheme;
        public Bids[] bids;
    }

    public class NetworkSetting
    {
        public bool targetGoogleSearch;
        public bool targetSearchNetwork;
        public bool targetContentNetwork;
        public bool targetPartnerSearchNetwork;
    }

    public abstract class Setting
    {
    }

    public class KeywordMatchSetting : Setting
    {
        public bool optIn;
    }

    public class Campaign
    {
        public long id;
        public string name;
        public CampaignStatus status;
        public ServingStatus servingStatus;
        public Budget budget;
        public BiddingStrategyConfiguration biddingStrategyConfiguration;
        public NetworkSetting networkSetting;
        public Setting[] settings;
    }

    public class AdGroup
    {
        public long id;
        public long campaignId;
        public string campaignName;
        public string name;
        public AdGroupStatus status;
        public BiddingStrategyConfiguration biddingStrategyConfiguration;
    }

    public class Ad
    {
        public long id;
        public string url;
        public string displayUrl;
    }

    public class TextAd : Ad
    {
        public string headline;
        public string description1;
        public string description2;
    }

    public class AdGroupAd
    {
        public long adGroupId;
        public Ad ad;
        public AdGroupAdStatus status;
    }

    /// <summary>
    /// Unlike the AdWords library, where CriterionType is a settable value filled from the reply,
    /// this stub derives it from the runtime class name. So it cannot be set, and a bare Criterion
    /// reports "Criterion".
    /// </summary>
    public class Criterion
    {
        public long id;
        /// <summary>Kind of criterion, named after its class ("Keyword").</summary>
        public string CriterionType { get { return GetType().Name; } }
    }

    public class Keyword : Criterion
    {
        public string text;
        public KeywordMatchType matchType;
    }

    public class AdGroupCriterion
    {
        public long adGroupId;
        public Criterion criterion;
    }

    public class BiddableAdGroupCriterion : AdGroupCriterion
    {
        public UserStatus userStatus;
        public string destinationUrl;
        public BiddingStrategyConfiguration biddingStrategyConfiguration;
    }

    public class NegativeAdGroupCriterion : AdGroupCriterion
    {
    }

    public class ManagedCustomer
    {
        public string login;
        public string companyName;
        public long customerId;
        public bool canManageClients;
    }

    public class ApiError
    {
        public string fieldPath;
        public string trigger;
        public string errorString;
        public string ApiErrorType;
    }

    public class ApiException
    {
        public ApiError[] errors;
    }

    public abstract class Operation
    {
        public Operator @operator;
    }

    public class CampaignOperation : Operation { public Campaign operand; }
    public class BudgetOperation : Operation { public Budget operand; }
    public class AdGroupOperation : Operation { public AdGroup operand; }
    public class AdGroupAdOperation : Operation { public AdGroupAd operand; }
    public class AdGroupCriterionOperation : Operation { public AdGroupCriterion operand; }

    public class CampaignReturnValue { public Campaign[] value; public ApiError[] partialFailureErrors; }
    public class BudgetReturnValue { public Budget[] value; public ApiError[] partialFailureErrors; }
    public class AdGroupReturnValue { public AdGroup[] value; public ApiError[] partialFailureErrors; }
    public class AdGroupAdReturnValue { public AdGroupAd[] value; public ApiError[] partialFailureErrors; }
    public class AdGroupCriterionReturnValue { public AdGroupCriterion[] value; public ApiError[] partialFailureErrors; }

    public class CampaignPage { public Campaign[] entries; public int totalNumEntries; }
    public class AdGroupPage { public AdGroup[] entries; public int totalNumEntries; }
    public class AdGroupAdPage { public AdGroupAd[] entries; public int totalNumEntries; }
    public class AdGroupCriterionPage { public AdGroupCriterion[] entries; public int totalNumEntries; }
    public class ManagedCustomerPage { public ManagedCustomer[] entries; public int totalNumEntries; }

    public class ReportDefinition
    {
        public string reportName;
        public ReportDefinitionReportType reportType;
        public DownloadFormat downloadFormat;
        public ReportDefinitionDateRangeType dateRangeType;
        public Selector selector;
        public bool includeZeroImpressions;
    }
}
