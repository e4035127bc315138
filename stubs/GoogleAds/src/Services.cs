// Stand-in for the Google AdWords API v201306 services (Campaign, Budget, AdGroup, AdGroupAd,
// AdGroupCriterion, ManagedCustomer): a plain ad service that keeps what it is sent in memory,
// one store per client customer id, and answers get/mutate from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Google.Api.Ads.AdWords.Lib;

namespace Google.Api.Ads.AdWords.v201306
{
    /// <summary>Objects of one advertiser account, kept for the life of the process.</summary>
    internal class AccountStore
    {
        private static readonly Dictionary<string, AccountStore> stores = new Dictionary<string, AccountStore>();
        private static long nextId = 1000;

        public readonly List<Campaign> Campaigns = new List<Campaign>();
        public readonly List<Budget> Budgets = new List<Budget>();
        public readonly List<AdGroup> AdGroups = new List<AdGroup>();
        public readonly List<AdGroupAd> Ads = new List<AdGroupAd>();
        public readonly List<AdGroupCriterion> Criteria = new List<AdGroupCriterion>();
        public string CustomerId;

        public static AccountStore For(string clientCustomerId)
        {
            lock (stores)
            {
                AccountStore store;
                if (!stores.TryGetValue(clientCustomerId, out store))
                {
                    store = new AccountStore { CustomerId = clientCustomerId };
                    stores.Add(clientCustomerId, store);
                }
                return store;
            }
        }

        public static IEnumerable<AccountStore> All
        {
            get { lock (stores) { return stores.Values.ToList(); } }
        }

        public static long NewId()
        {
            lock (stores) { return ++nextId; }
        }
    }

    /// <summary>Selector and mutate logic shared by the services.</summary>
    internal static class ServiceLogic
    {
        /// <summary>Value of a selector field ("Id", "CampaignId", "KeywordText", ...) on an entity.</summary>
        public static object FieldValue(object entity, string field)
        {
            if (entity == null || string.IsNullOrEmpty(field)) return null;
            if (field == "Status" && entity is BiddableAdGroupCriterion) return ((BiddableAdGroupCriterion)entity).userStatus;
            if (field.StartsWith("Keyword") && entity is AdGroupCriterion)
                return FieldValue(((AdGroupCriterion)entity).criterion, field.Substring("Keyword".Length));
            string name = char.ToLowerInvariant(field[0]) + field.Substring(1);
            FieldInfo fi = entity.GetType().GetField(name);
            if (fi != null) return fi.GetValue(entity);
            if (entity is AdGroupAd) return FieldValue(((AdGroupAd)entity).ad, field);
            if (entity is AdGroupCriterion) return FieldValue(((AdGroupCriterion)entity).criterion, field);
            return null;
        }

        public static bool Matches(object entity, Predicate[] predicates)
        {
            if (predicates == null) return true;
            foreach (Predicate p in predicates)
            {
                if (p == null) continue;
                object v = FieldValue(entity, p.field);
                if (!Passes(v == null ? null : v.ToString(), p)) return false;
            }
            return true;
        }

        /// <summary>Whether a field value meets a predicate; ordering operators compare numbers.</summary>
        public static bool Passes(string s, Predicate p)
        {
            switch (p.@operator)
            {
                case PredicateOperator.GREATER_THAN:
                case PredicateOperator.GREATER_THAN_EQUALS:
                case PredicateOperator.LESS_THAN:
                case PredicateOperator.LESS_THAN_EQUALS:
                    double a, b;
                    if (p.values == null || p.values.Length == 0 || !double.TryParse(s, out a) || !double.TryParse(p.values[0], out b)) return false;
                    if (p.@operator == PredicateOperator.GREATER_THAN) return a > b;
                    if (p.@operator == PredicateOperator.GREATER_THAN_EQUALS) return a >= b;
                    if (p.@operator == PredicateOperator.LESS_THAN) return a < b;
                    return a <= b;
                case PredicateOperator.NOT_EQUALS:
                case PredicateOperator.NOT_IN:
                    return p.values == null || !p.values.Contains(s);
                default:
                    return p.values != null && p.values.Contains(s);
            }
        }

        public static T[] Select<T>(IEnumerable<T> items, Selector selector, out int total)
        {
            List<T> result;
            lock (items) { result = items.Where(e => Matches(e, selector == null ? null : selector.predicates)).ToList(); }
            if (selector != null && selector.ordering != null)
            {
                foreach (OrderBy o in selector.ordering.Reverse())
                {
                    // Keys are compared as text in this stub, so an id of 999 sorts after 1000;
                    // the service orders numeric fields by number.
                    Func<T, string> key = e => Convert.ToString(FieldValue(e, o.field));
                    result = (o.sortOrder == SortOrder.DESCENDING ? result.OrderByDescending(key) : result.OrderBy(key)).ToList();
                }
            }
            total = result.Count;
            if (selector != null && selector.paging != null)
                result = result.Skip(selector.paging.startIndex).Take(selector.paging.numberResults).ToList();
            // The kept objects themselves come back with every field set, so a caller's change to
            // one alters the store; the service returns fresh objects holding only the fields
            // named in selector.fields.
            return result.ToArray();
        }

        /// <summary>Copies the values an update carries onto the kept object; ids stay as kept.</summary>
        public static void Merge(object target, object source)
        {
            foreach (FieldInfo fi in source.GetType().GetFields())
            {
                object v = fi.GetValue(source);
                if (fi.FieldType.IsValueType)
                {
                    if (fi.Name == "id" || fi.Name == "budgetId" || fi.Name == "adGroupId" || fi.Name == "campaignId") continue;
                    fi.SetValue(target, v);
                }
                else if (v != null)
                {
                    object current = fi.GetValue(target);
                    if (current != null && current.GetType() == v.GetType() && !(v is string) && !(v is Array) && !(v is Budget))
                        Merge(current, v);
                    else
                        fi.SetValue(target, v);
                }
            }
        }

        public static ApiError NotFound(int index, string path)
        {
            return new ApiError
            {
                fieldPath = "operations[" + index + "].operand." + path,
                trigger = "",
                errorString = "EntityNotFound.INVALID_ID",
                ApiErrorType = "EntityNotFound"
            };
        }

        /// <summary>Runs ADD/SET/REMOVE on a list; an unknown id fails the whole call.</summary>
        public static List<T> Mutate<T>(List<T> items, IList<Operation> ops, Func<Operation, T> operand,
            Func<T, long> getId, Action<T, long> setId, string idPath, Action<T> onAdd)
        {
            lock (items)
            {
                List<ApiError> errors = new List<ApiError>();
                for (int i = 0; i < ops.Count; i++)
                {
                    // Only unknown ids fail here; the service also rejects missing or invalid
                    // fields and duplicate names, which this stub accepts.
                    if (ops[i].@operator != Operator.ADD && !items.Any(e => getId(e) == getId(operand(ops[i]))))
                        errors.Add(NotFound(i, idPath));
                }
                if (errors.Count > 0)
                {
                    ApiException ex = new ApiException { errors = errors.ToArray() };
                    throw new AdWordsApiException(ex, "[" + string.Join(", ", errors.Select(e => e.errorString + " @ " + e.fieldPath)) + "]");
                }
                List<T> result = new List<T>();
                foreach (Operation op in ops)
                {
                    T item = operand(op);
                    switch (op.@operator)
                    {
                        case Operator.ADD:
                            setId(item, AccountStore.NewId());
                            if (onAdd != null) onAdd(item);
                            items.Add(item);
                            result.Add(item);
                            break;
                        case Operator.SET:
                            T kept = items.First(e => getId(e) == getId(item));
                            Merge(kept, item);
                            result.Add(kept);
                            break;
                        // Any operator but ADD and SET removes the kept object; the service does
                        // not accept REMOVE for campaigns or ad groups, which it removes through
                        // their status instead.
                        default:
                            T removed = items.First(e => getId(e) == getId(item));
                            items.Remove(removed);
                            result.Add(removed);
                            break;
                    }
                }
                return result;
            }
        }
    }

    public abstract class AdWordsServiceBase
    {
        internal readonly AdWordsUser User;
        internal AdWordsServiceBase(AdWordsUser user) { User = user; }
        internal AccountStore Store { get { return User.Store; } }
    }

    public class CampaignService : AdWordsServiceBase
    {
        internal CampaignService(AdWordsUser user) : base(user) { }

        public CampaignPage get(Selector selector)
        {
            int total;
            Campaign[] entries = ServiceLogic.Select(Store.Campaigns, selector, out total);
            return new CampaignPage { entries = entries, totalNumEntries = total };
        }

        /// <summary>A campaign names its shared budget by budgetId; it is kept pointing at that budget.</summary>
        public CampaignReturnValue mutate(CampaignOperation[] operations)
        {
            foreach (CampaignOperation op in operations)
            {
                if (op.operand == null || op.operand.budget == null) continue;
                Budget budget;
                lock (Store.Budgets) { budget = Store.Budgets.FirstOrDefault(b => b.budgetId == op.operand.budget.budgetId); }
                if (budget != null) op.operand.budget = budget;
            }
            List<Campaign> value = ServiceLogic.Mutate(Store.Campaigns, operations, o => ((CampaignOperation)o).operand,
                c => c.id, (c, id) => c.id = id, "id", null);
            return new CampaignReturnValue { value = value.ToArray() };
        }
    }

    public class BudgetService : AdWordsServiceBase
    {
        internal BudgetService(AdWordsUser user) : base(user) { }

        public BudgetReturnValue mutate(BudgetOperation[] operations)
        {
            List<Budget> value = ServiceLogic.Mutate(Store.Budgets, operations, o => ((BudgetOperation)o).operand,
                b => b.budgetId, (b, id) => b.budgetId = id, "budgetId", null);
            return new BudgetReturnValue { value = value.ToArray() };
        }
    }

    public class AdGroupService : AdWordsServiceBase
    {
        internal AdGroupService(AdWordsUser user) : base(user) { }

        public AdGroupPage get(Selector selector)
        {
            int total;
            AdGroup[] entries = ServiceLogic.Select(Store.AdGroups, selector, out total);
            return new AdGroupPage { entries = entries, totalNumEntries = total };
        }

        public AdGroupReturnValue mutate(AdGroupOperation[] operations)
        {
            List<AdGroup> value = ServiceLogic.Mutate(Store.AdGroups, operations, o => ((AdGroupOperation)o).operand,
                g => g.id, (g, id) => g.id = id, "id", g =>
                {
                    Campaign c;
                    lock (Store.Campaigns) { c = Store.Campaigns.FirstOrDefault(x => x.id == g.campaignId); }
                    if (c != null) g.campaignName = c.name;
                });
            return new AdGroupReturnValue { value = value.ToArray() };
        }
    }

    public class AdGroupAdService : AdWordsServiceBase
    {
        internal AdGroupAdService(AdWordsUser user) : base(user) { }

        public AdGroupAdPage get(Selector selector)
        {
            int total;
            AdGroupAd[] entries = ServiceLogic.Select(Store.Ads, selector, out total);
            return new AdGroupAdPage { entries = entries, totalNumEntries = total };
        }

        public AdGroupAdReturnValue mutate(AdGroupAdOperation[] operations)
        {
            List<AdGroupAd> value = ServiceLogic.Mutate(Store.Ads, operations, o => ((AdGroupAdOperation)o).operand,
                a => a.ad == null ? 0 : a.ad.id, (a, id) => a.ad.id = id, "ad.id", null);
            return new AdGroupAdReturnValue { value = value.ToArray() };
        }
    }

    public class AdGroupCriterionService : AdWordsServiceBase
    {
        internal AdGroupCriterionService(AdWordsUser user) : base(user) { }

        public AdGroupCriterionPage get(Selector selector)
        {
            int total;
            AdGroupCriterion[] entries = ServiceLogic.Select(Store.Criteria, selector, out total);
            return new AdGroupCriterionPage { entries = entries, totalNumEntries = total };
        }

        public AdGroupCriterionReturnValue mutate(AdGroupCriterionOperation[] operations)
        {
            List<AdGroupCriterion> value = ServiceLogic.Mutate(Store.Criteria, operations, o => ((AdGroupCriterionOperation)o).operand,
                c => c.criterion == null ? 0 : c.criterion.id, (c, id) => c.criterion.id = id, "criterion.id", null);
            return new AdGroupCriterionReturnValue { value = value.ToArray() };
        }
    }

    /// <summary>Lists the accounts that users of this process have been built for.</summary>
    public class ManagedCustomerService : AdWordsServiceBase
    {
        internal ManagedCustomerService(AdWordsUser user) : base(user) { }

        public ManagedCustomerPage get(Selector selector)
        {
            List<ManagedCustomer> customers = new List<ManagedCustomer>();
            foreach (AccountStore s in AccountStore.All)
            {
                long id;
                long.TryParse(s.CustomerId.Replace("-", ""), out id);
                customers.Add(new ManagedCustomer { customerId = id, login = s.CustomerId, companyName = s.CustomerId });
            }
            int total;
            ManagedCustomer[] entries = ServiceLogic.Select(customers, selector, out total);
            return new ManagedCustomerPage { entries = entries, totalNumEntries = total };
        }
    }
}
