/*
 * Checks plan, unit, keyword, idea and account inputs and reports the outcome as a typed result
 * object rather than by throwing. Each method creates a result with OPER_TYPE.VALIDATE and sets
 * code to SUCCESS when its inputs pass. On failure it sets code FAIL, failType VALIDATE, a
 * VALIDATE_TYPE naming the field that failed, and the matching errorMsg from
 * OpResult.GetErrorMsgByValidateCode. A string counts as missing when it is null, empty or only
 * whitespace. The three methods taking isUpdate require both description and seid on update but
 * only seid otherwise, and report the description first when both are missing.
 */
using System;
using FennoRix.Entity;

namespace FennoRix.Util
{
    /// <summary>
    /// Has no fields, so its methods do not depend on each other and may be called in any order.
    /// </summary>
    public class AdvancedOperator
    {
        /// <summary>
        /// 验证账户
        /// </summary>
        public PlanOpResult validateAccount(int cid
            , int accid)
        {
            // On success only code is set; failType, validateTYPE and errorMsg are filled only on
            // the failure paths.
            PlanOpResult result = new PlanOpResult(OpResult.OPER_TYPE.VALIDATE);

            // cid is checked before accid, so when both are invalid the result names the cid.
            // Example: cid 0 and accid -5 give INVALIDCID.
            if (cid <= 0)
            {
                result.code = OpResult.STATUS.FAIL;
                result.failType = OpResult.FAIL_TYPE.VALIDATE;
                result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDCID;
                result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
                return result;
            }

            // Zero counts as invalid here; only positive ids pass.
            if (accid <= 0)
            {
                result.code = OpResult.STATUS.FAIL;
                result.failType = OpResult.FAIL_TYPE.VALIDATE;
                result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDACCID;
                result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
                return result;
            }

            result.code = OpResult.STATUS.SUCCESS;
            return result;
        }

        /// <summary>
        /// 验证推广计划
        /// </summary>
        public PlanOpResult validatePlan(string des1)
        {
            PlanOpResult result = new PlanOpResult(OpResult.OPER_TYPE.VALIDATE);


            // IsNullOrEmpty runs first, so the || short-circuit keeps Trim from being called on
            // null. A value of "   " trims to "" and fails with INVALIDDES1.
            if (string.IsNullOrEmpty(des1) || string.IsNullOrEmpty(des1.Trim()))
            {
                result.code = OpResult.STATUS.FAIL;
                result.failType = OpResult.FAIL_TYPE.VALIDATE;
                result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES1;
                result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
                return result;
            }

            result.code = OpResult.STATUS.SUCCESS;
            return result;
        }
		/// <summary>
		/// 验证推广组
		/// </summary>
		public UnitOpResult validateUnit(string des2)
		{
		    UnitOpResult result = new UnitOpResult(OpResult.OPER_TYPE.VALIDATE);

			// The same missing-string rule applied to des2, reported as INVALIDDES2.
			if (string.IsNullOrEmpty(des2) || string.IsNullOrEmpty(des2.Trim()))
			{
			    result.code = OpResult.STATUS.FAIL;
			    result.failType = OpResult.FAIL_TYPE.VALIDATE;
			    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES2;
			    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			    return result;
			}

			result.code = OpResult.STATUS.SUCCESS;
			return result;
		}
		/// <summary>
		/// 验证Unit下对应的关键词
		/// </summary>
		public KeywordOpResult validateUnitSrc2Keyword(string Src2)
		{
		    KeywordOpResult result = new KeywordOpResult(OpResult.OPER_TYPE.VALIDATE);

			// A missing Src2 is reported as INVALIDSRC2 inside a KeywordOpResult.
			if (string.IsNullOrEmpty(Src2) || string.IsNullOrEmpty(Src2.Trim()))
			{
			    result.code = OpResult.STATUS.FAIL;
			    result.failType = OpResult.FAIL_TYPE.VALIDATE;
			    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDSRC2;
			    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			    return result;
			}

			result.code = OpResult.STATUS.SUCCESS;
			return result;
		}
		/// <summary>
		/// 验证Unit下对应的创意
		/// </summary>
		public IdeaOpResult validateUnitSrc2Idea(string Src2)
		{
		    IdeaOpResult result = new IdeaOpResult(OpResult.OPER_TYPE.VALIDATE);

			// Same check and same INVALIDSRC2 code as validateUnitSrc2Keyword, but the result
			// comes back as an IdeaOpResult.
			if (string.IsNullOrEmpty(Src2) || string.IsNullOrEmpty(Src2.Trim()))
			{
			    result.code = OpResult.STATUS.FAIL;
			    result.failType = OpResult.FAIL_TYPE.VALIDATE;
			    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDSRC2;
			    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			    return result;
			}

			result.code = OpResult.STATUS.SUCCESS;
			return result;
		}
		/// <summary>
		/// 验证创意
		/// </summary>
		public IdeaOpResult validateIdea(string des3,string seid)
		{
		    IdeaOpResult result = new IdeaOpResult(OpResult.OPER_TYPE.VALIDATE);

            // Both flags are computed up front so the checks below can decide which field to
            // report.
            bool isIdSeidEmpty = string.IsNullOrEmpty(seid) || string.IsNullOrEmpty(seid.Trim());
			bool isIdDesEmpty = string.IsNullOrEmpty(des3) || string.IsNullOrEmpty(des3.Trim());

			// Passes only when both the description and the seid are present.
			if (!isIdDesEmpty&&!isIdSeidEmpty)
			{
			    result.code = OpResult.STATUS.SUCCESS;
			    return result;
			}

			// The description takes precedence. Example: des3 "" and seid "" give INVALIDDES3, not
			// INVALIDIDEASEID.
			if (isIdDesEmpty)
			{
			    result.code = OpResult.STATUS.FAIL;
			    result.failType = OpResult.FAIL_TYPE.VALIDATE;
			    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES3;
			    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			    return result;
			}

			// Reached only when des3 is present and seid is missing.
			result.code = OpResult.STATUS.FAIL;
			result.failType = OpResult.FAIL_TYPE.VALIDATE;
			result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDIDEASEID;
			result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			return result;
		}
		/// <summary>
		/// 验证关键词
		/// </summary>
		public KeywordOpResult validateKeyword(string des3)
		{
		    KeywordOpResult result = new KeywordOpResult(OpResult.OPER_TYPE.VALIDATE);

			// Only the description is required here; no seid is involved.
			bool isIdDesEmpty = string.IsNullOrEmpty(des3) || string.IsNullOrEmpty(des3.Trim());

			if (!isIdDesEmpty)
			{
			    result.code = OpResult.STATUS.SUCCESS;
			    return result;
			}

			result.code = OpResult.STATUS.FAIL;
			result.failType = OpResult.FAIL_TYPE.VALIDATE;
			result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES3;
			result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			return result;
		}
		/// <summary>
		/// 验证创意
		/// </summary>
		public IdeaOpResult validateIdeaSeid(string des3,string seid)
		{
		    IdeaOpResult result = new IdeaOpResult(OpResult.OPER_TYPE.VALIDATE);

			bool isIdSeidEmpty = string.IsNullOrEmpty(seid) || string.IsNullOrEmpty(seid.Trim());

			// A missing seid fails with INVALIDIDEASEID; otherwise the check succeeds.
			if (isIdSeidEmpty)
			{
			    result.code = OpResult.STATUS.FAIL;
			    result.failType = OpResult.FAIL_TYPE.VALIDATE;
			    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDIDEASEID;
			    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			    return result;
			}

			result.code = OpResult.STATUS.SUCCESS;
			return result;
		}
		/// <summary>
		/// 验证关键词
		/// </summary>
		public KeywordOpResult validateKeywordSeid(string des3, string seid,bool isUpdate)
		{
		    KeywordOpResult result = new KeywordOpResult(OpResult.OPER_TYPE.VALIDATE);

		    bool isSeidEmpty = string.IsNullOrEmpty(seid) || string.IsNullOrEmpty(seid.Trim());
		    bool isDesEmpty = string.IsNullOrEmpty(des3) || string.IsNullOrEmpty(des3.Trim());


            // An update needs both fields, while the other branch only needs the seid.
            if(isUpdate)
            {
                if (!isDesEmpty && !isSeidEmpty)
		        {
		            result.code = OpResult.STATUS.SUCCESS;
		            return result;
		        }

		        // When both fields are missing the description is reported. Example: isUpdate
		        // true, des3 null, seid "" give INVALIDDES3.
		        if (isDesEmpty)
		        {
		            result.code = OpResult.STATUS.FAIL;
		            result.failType = OpResult.FAIL_TYPE.VALIDATE;
		            result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES3;
		            result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
		            return result;
		        }

		        // Reached only when des3 is present and seid is missing.
		        result.code = OpResult.STATUS.FAIL;
		        result.failType = OpResult.FAIL_TYPE.VALIDATE;
		        result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDKEYWORDSEID;
		        result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
		        return result;
            }
            else
            {
                // Outside an update the description may be empty. Example: isUpdate false, des3
                // "", seid "k1" give SUCCESS.
                if (isSeidEmpty)
                {
                    result.code = OpResult.STATUS.FAIL;
                    result.failType = OpResult.FAIL_TYPE.VALIDATE;
                    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDKEYWORDSEID;
                    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
                    return result;
                }

                result.code = OpResult.STATUS.SUCCESS;
                return result;

            }
		}
		/// <summary>
		/// 验证Plan SRC1值
		/// </summary>
		public UnitOpResult validatePlanSrc1(string src1)
		{
		    UnitOpResult result = new UnitOpResult(OpResult.OPER_TYPE.VALIDATE);

			// Returns a UnitOpResult although it checks src1; a missing value fails with
			// INVALIDSRC1.
			if (string.IsNullOrEmpty(src1) || string.IsNullOrEmpty(src1.Trim()))
			{
			    result.code = OpResult.STATUS.FAIL;
			    result.failType = OpResult.FAIL_TYPE.VALIDATE;
			    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDSRC1;
			    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
			    return result;
			}

			result.code = OpResult.STATUS.SUCCESS;
			return result;
		}
		/// <summary>
		/// 验证推广计划
		/// </summary>
		public PlanOpResult validatePlanSeid(string des1,string seid,bool isUpdate)
		{
		    PlanOpResult result = new PlanOpResult(OpResult.OPER_TYPE.VALIDATE);

            bool isSeidEmpty = string.IsNullOrEmpty(seid) || string.IsNullOrEmpty(seid.Trim());
			bool isDesEmpty = string.IsNullOrEmpty(des1) || string.IsNullOrEmpty(des1.Trim());

            // Same shape as validateKeywordSeid, but with plan codes INVALIDDES1 and
            // INVALIDPLANSEID.
            if (isUpdate)
            {
                if (!isDesEmpty && !isSeidEmpty)
		        {
		            result.code = OpResult.STATUS.SUCCESS;
		            return result;
		        }

		        // Example: isUpdate true, des1 " ", seid "" give INVALIDDES1, because the
		        // description is checked before the seid.
		        if (isDesEmpty)
		        {
		            result.code = OpResult.STATUS.FAIL;
		            result.failType = OpResult.FAIL_TYPE.VALIDATE;
		            result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES1;
		            result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
		            return result;
		        }

		        result.code = OpResult.STATUS.FAIL;
		        result.failType = OpResult.FAIL_TYPE.VALIDATE;
		        result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDPLANSEID;
		        result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
		        return result;
            }
            else
            {
                // Outside an update only the seid is checked, so a blank des1 still passes when
                // seid is present.
                if (isSeidEmpty)
                {
                    result.code = OpResult.STATUS.FAIL;
                    result.failType = OpResult.FAIL_TYPE.VALIDATE;
                    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDPLANSEID;
                    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
                    return result;
                }

                result.code = OpResult.STATUS.SUCCESS;
                return result;
            }
		}
		/// <summary>
		/// 验证推广组
		/// </summary>
		public UnitOpResult validateUnitSeid(string des2,string seid,bool isUpdate)
		{
		    UnitOpResult result = new UnitOpResult(OpResult.OPER_TYPE.VALIDATE);

            bool isSeidEmpty = string.IsNullOrEmpty(seid) || string.IsNullOrEmpty(seid.Trim());
			bool isDesEmpty = string.IsNullOrEmpty(des2) || string.IsNullOrEmpty(des2.Trim());

            // Same shape as the plan and keyword versions, but with unit codes INVALIDDES2 and
            // INVALIDUNITSEID.
            if (isUpdate)
            {
                if (!isDesEmpty && !isSeidEmpty)
		        {
		            result.code = OpResult.STATUS.SUCCESS;
		            return result;
		        }

		        if (isDesEmpty)
		        {
		            result.code = OpResult.STATUS.FAIL;
		            result.failType = OpResult.FAIL_TYPE.VALIDATE;
		            result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDDES2;
		            result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
		            return result;
		        }

		        // Example: isUpdate true, des2 "a", seid null give INVALIDUNITSEID.
		        result.code = OpResult.STATUS.FAIL;
		        result.failType = OpResult.FAIL_TYPE.VALIDATE;
		        result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDUNITSEID;
		        result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
		        return result;
            }
            else
            {
                // Outside an update only the seid is required; des2 is not checked.
                if (isSeidEmpty)
                {
                    result.code = OpResult.STATUS.FAIL;
                    result.failType = OpResult.FAIL_TYPE.VALIDATE;
                    result.validateTYPE = OpResult.VALIDATE_TYPE.INVALIDUNITSEID;
                    result.errorMsg = OpResult.GetErrorMsgByValidateCode(result.validateTYPE);
                    return result;
                }

                result.code = OpResult.STATUS.SUCCESS;
                return result;
            }
        }
	}
}
