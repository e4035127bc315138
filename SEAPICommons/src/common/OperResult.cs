/*
 * Carries the outcome of a service operation back to callers: a status code, the remaining quota,
 * a numeric value, a string value, a message, a result object and a collection of per-item
 * failures. The Baidu NMS plan service fills one after each add or update. It sets Code from the
 * response status, Message from the "|"-joined failure texts, Obj from the converted entities and
 * Rquota from the header.
 */
using System;
using System.Collections;

using SEAPICommons.common.Entity; 

namespace SEAPICommons.common
{
    public class OperResult
    {
        #region member and initial

        /// <summary>
        /// Starts at SUCESS, so a result whose code is never assigned reports success.
        /// </summary>
        private AGSTATUS code = AGSTATUS.SUCESS;

        private ArrayList arrcode = new ArrayList();

        /// <summary>
        /// Stays -1 until set; AddPlan leaves it at -1 when the first returned campaign has id 0,
        /// and UpdatePlan never sets it.
        /// </summary>
        private long ivalue = -1;

        private string svalue = null;

        private string message = null;

        private object obj = null;

        private object objSuccess = null;

        /// <summary>
        /// Created with the result, so FailureCollection is non-null unless a caller assigns null
        /// through the setter; the plan service appends to it without checking.
        /// </summary>
        private OperFailureCollection orfc = new OperFailureCollection();

        /// <summary>
        /// Stays 0 until set; the plan service copies the response header's remaining quota here.
        /// </summary>
        private int rquota = 0;

        #endregion

        #region property
        public int Rquota
        {
            get
            {
                return rquota;
            }
            set
            {
                rquota = value;
            }
        }
        public string Svalue
        {
            get
            {
                return svalue;
            }
            set
            {
                svalue = value;
            }
        }

        public long Ivalue
        {
            get
            {
                return ivalue;
            }
            set
            {
                ivalue = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        /// <summary>
        /// Untyped, so callers must cast it; the plan service stores an SEPlan array here, or null
        /// when the service returned no campaigns.
        /// </summary>
        public object Obj
        {
            get
            {
                return obj;
            }
            set
            {
                obj = value;
            }
        }

        public AGSTATUS Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public OperFailureCollection FailureCollection
        {
            get
            {
                return orfc;
            }
            set
            {
                orfc = value;
            }
        }
        #endregion

        #region private mothed
        private AGSTATUS getCode()
        {
            if (arrcode.Count == 0)
                return code;

            int f = 0;
            int s = 0;
            for (int i = 0; i < arrcode.Count; i++)
            {
                if (int.Parse(arrcode[i].ToString()) == (int)AGSTATUS.PARTIAL_FAIL)
                {
                    return AGSTATUS.PARTIAL_FAIL;
                }

                if (int.Parse(arrcode[i].ToString()) == (int)AGSTATUS.FAIL)
                {
                    f++;
                }
                else
                {
                    s++;
                }
            }
            if (f == 0)
                return AGSTATUS.FAIL;
            else if (f == arrcode.Count)
                return AGSTATUS.SUCESS;
            else
                return AGSTATUS.PARTIAL_FAIL;
        }
        #endregion
    }

    
}
