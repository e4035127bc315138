/*
 * Holds encode settings as mutable property bags with fixed defaults and no validation.
 * EncodeOption carries three feature switches that start false, a tracking entry URL, a tracking
 * mode of 0, a GAParams instance, a run mode starting at OprMode.Conservative and a click mode of
 * 1. GAParams holds five utm_ strings that start empty rather than null.
 */
using System.Web;
using FennoRix.Util;
using FennoRix.Entity;
using MySQLPackage;
using MySql.Data.MySqlClient;

namespace FennoRix.Operation
{
    public class EncodeOption
    {
        private bool boolUseBaiduPPC = false;
        public bool UseBaiduPPC
        {
            get
            {
                return boolUseBaiduPPC;
            }
            set
            {
                boolUseBaiduPPC = value;
            }
        }
        private bool boolUseGA = false;
        public bool UseGA
        {
            get
            {
                return boolUseGA;
            }
            set
            {
                boolUseGA = value;
            }
        }
        private bool boolUseAGKWID = false;
        public bool UseAGKWID
        {
            get
            {
                return boolUseAGKWID;
            }
            set
            {
                boolUseAGKWID = value;
            }
        }
        /// <summary>
        /// Defaults to a fixed absolute URL; a value assigned here is stored as it is, without
        /// being parsed.
        /// </summary>
        private string agTrackingEntry = "http://tracking.example/tt.aspx";
        public string AGTrackingEntry
        {
            get
            {
                return agTrackingEntry;
            }
            set
            {
                agTrackingEntry = value;
            }
        }
        /// <summary>
        /// Plain int with no range check; any value can be stored.
        /// </summary>
        private int agTrackingMode = 0;
        public int AGTrackingMode
        {
            get
            {
                return agTrackingMode;
            }
            set
            {
                agTrackingMode = value;
            }
        }
        /// <summary>
        /// Each EncodeOption creates its own GAParams, but the setter stores the given reference,
        /// so two options assigned the same GAParams share later edits.
        /// </summary>
        private GAParams gaParams = new GAParams();
        public GAParams GAParams
        {
            get
            {
                return gaParams;
            }
            set
            {
                gaParams = value;
            }
        }
        private OprMode runMode = OprMode.Conservative;
        public OprMode RunMode
        {
            get
            {
                return runMode;
            }
            set
            {
                runMode = value;
            }
        }
        /// <summary>
        /// Starts at 1, the same default as DecodeOption.UseClickMode; the two are separate fields
        /// and are not kept in step.
        /// </summary>
        private int useClickMode = 1;
        public int UseClickMode
        {
            get
            {
                return useClickMode;
            }
            set
            {
                useClickMode = value;
            }
        }
    }

    public class GAParams
    {
        /// <summary>
        /// These five values stay non-null unless a caller assigns null through a setter.
        /// </summary>
        private string utm_source = string.Empty;
        public string UTM_Source
        {
            get
            {
                return utm_source;
            }
            set
            {
                utm_source = value;
            }
        }
        private string utm_medium = string.Empty;
        public string UTM_Medium
        {
            get
            {
                return utm_medium;
            }
            set
            {
                utm_medium = value;
            }
        }
        private string utm_term = string.Empty;
        public string UTM_Term
        {
            get
            {
                return utm_term;
            }
            set
            {
                utm_term = value;
            }
        }
        private string utm_content = string.Empty;
        public string UTM_Content
        {
            get
            {
                return utm_content;
            }
            set
            {
                utm_content = value;
            }
        }
        private string utm_campaign = string.Empty;
        public string UTM_Campaign
        {
            get
            {
                return utm_campaign;
            }
            set
            {
                utm_campaign = value;
            }
        }
    }
}
