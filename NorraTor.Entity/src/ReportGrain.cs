/*
 * Report grain codes as string constants; their values do not follow member order, so treat them
 * as opaque text.
 */
namespace NorraTor.Entity
{
    public struct ReportGrain
    {
        public const string Account = "2";
        public const string Plan = "10";
        public const string Unit = "11";
        public const string Keyword = "14";
        public const string Creative = "12";
        public const string AD = "99";

        /// <summary>
        /// A second group of codes, also compared as strings.
        /// </summary>
        public const string CreativeKeywordSearch = "999";
        public const string CreativeSearch = "7";
        public const string AccountWebsite = "15";
        public const string PlanWebsite = "16";
        public const string UnitWebsite = "17";
        public const string CreativeUnion = "18";
        public const string CreativeWebsite = "19";
    }
}
