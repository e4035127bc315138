/*
 * Collects the outcome of one operation in public fields: status, failure kind, operation kind,
 * invalid-field kind and two message strings. The nested enums supply those codes. The two static
 * lookups turn a failure or validation code into a fixed Chinese message, so a caller can set
 * failType or validateTYPE and then fill errorMsg from the matching lookup. Every field starts at
 * UNKNOWN or empty, and the constructors set nothing but operType.
 */
using System;

namespace FennoRix.Entity
{
    //收集操作中间结果信息
    [Serializable]
    public class OpResult
    {
        /// <summary>
        /// Numbers are distinct within this enum, so each switch case below matches exactly one
        /// member. UNKNOWN, DB and PRECHECK take the implicit values 0, 1 and 2. The same numbers
        /// recur in VALIDATE_TYPE (33, 444, 777, 999), so a stored integer must be cast back to the
        /// right enum.
        /// </summary>
        public enum FAIL_TYPE
        { UNKNOWN,  DB,  PRECHECK,  ACCOUNTNOEXIST=404,VALIDATE=300,
        PLANEXIST=99, PLANNOEXIST=88, UNITEXIST=77,UNITNOEXIST=33,KEYWORDEXIST=66,KEYWORDNOEXIST=55,
        IDEAEXIST=11,IDEANOEXIST=44, DELETEUNITDB=123,GETDELETEDPLANDB=222,GETDELETEDUNITDB=444,DELETEKEYWORDDB=777, DELETEIDEADB=999
        ,UPDATEKEYWORDDB=456,UPDATEIDEADB=333
        }
            //操作失败类型

        public enum STATUS
        {  UNKNOWN,SUCCESS=100,FAIL=-1}      //操作结果状态
        /// <summary>
        /// Unlike the other enums these take implicit values, UNKNOWN = 0 up to GET = 8, so
        /// reordering members changes their numbers.
        /// </summary>
        public enum OPER_TYPE
        {UNKNOWN, ADD, UPDATE, ACTIVE, DEACTIVE,DELETE,CHECK,VALIDATE,GET}      //操作类型
        public enum VALIDATE_TYPE
        {UNKNOWN, INVALIDCID=5000,INVALIDACCID=2500,INVALIDDES1=2222,INVALIDPLANSEID=666,INVALIDSRC1=777,INVALIDDES2=11
         ,INVALIDUNITSEID=999, INVALIDSRC2=444,INVALIDDES3=33,INVALIDKEYWORDSEID=888,INVALIDIDEASEID=5555
        }
        /// <summary>
        /// Stays UNKNOWN (0) until a caller records SUCCESS (100) or FAIL (-1), so a fresh result
        /// is neither success nor failure.
        /// </summary>
        public STATUS code = STATUS.UNKNOWN;      //操作结果状态码
        public FAIL_TYPE failType = FAIL_TYPE.UNKNOWN;    //操作失败类型
        public OPER_TYPE operType = OPER_TYPE.UNKNOWN;   //操作类型
        public VALIDATE_TYPE validateTYPE = VALIDATE_TYPE.UNKNOWN; //一个对象级别的属性有非法的情况
        public string returnMsg = string.Empty;   //返回RCTR信息
        public string errorMsg = string.Empty;     //错误信息

        /// <summary>
        /// Fixes only the operation kind; status, failure and validation codes stay UNKNOWN.
        /// </summary>
        public OpResult(OPER_TYPE operType)
        {
            this.operType = operType;
        }

        public OpResult()
        {
        }


        /// <summary>
        /// Maps a failure code to its message. UNKNOWN, PRECHECK, VALIDATE, GETDELETEDPLANDB and
        /// GETDELETEDUNITDB have no case of their own and get the default text, the same text DB
        /// returns. Any integer cast to FAIL_TYPE that names no member gets that text too.
        /// </summary>
        public static string GetErrorMsgByFailCode(FAIL_TYPE failtype)
        {
            string returnValue = string.Empty;
            switch (failtype)
            {
                case FAIL_TYPE.ACCOUNTNOEXIST:
                    returnValue = "账户不存在";
                    break;
                case FAIL_TYPE.DB:
                    returnValue = "获取数据发生异常";
                    break;
                case FAIL_TYPE.DELETEIDEADB:
                    returnValue = "删除创意发生异常";
                    break;
                case FAIL_TYPE.DELETEKEYWORDDB:
                    returnValue = "删除关键词发生异常";
                    break;
                case FAIL_TYPE.DELETEUNITDB:
                    returnValue = "删除单元发生异常";
                    break;
                case FAIL_TYPE.IDEAEXIST:
                    returnValue = "创意已存在";
                    break;
                case FAIL_TYPE.IDEANOEXIST:
                    returnValue = "创意不存在";
                    break;
                case FAIL_TYPE.KEYWORDEXIST:
                    returnValue = "关键词已存在";
                    break;
                case FAIL_TYPE.KEYWORDNOEXIST:
                    returnValue = "关键词不存在";
                    break;
                case FAIL_TYPE.PLANEXIST:
                    returnValue = "计划已存在";
                    break;
                case FAIL_TYPE.PLANNOEXIST:
                    returnValue = "计划不存在";
                    break;
                case FAIL_TYPE.UNITEXIST:
                    returnValue = "单元已存在";
                    break;
                case FAIL_TYPE.UNITNOEXIST:
                    returnValue = "单元不存在";
                    break;
                case FAIL_TYPE.UPDATEKEYWORDDB:
                    returnValue = "更新关键词失败";
                    break;
                case FAIL_TYPE.UPDATEIDEADB:
                    returnValue = "更新创意失败";
                    break;
                default:
                    returnValue = "获取数据发生异常";
                    break;
            }
            return returnValue;
        }


        /// <summary>
        /// Maps a validation code to its message. Every member except UNKNOWN has its own case, so
        /// only UNKNOWN, or a cast integer that names no member, falls through to the generic "a
        /// field is invalid" text.
        /// </summary>
        public static string GetErrorMsgByValidateCode(VALIDATE_TYPE validatetype)
        {
            string returnValue = string.Empty;
            switch (validatetype)
            {
                case VALIDATE_TYPE.INVALIDACCID:
                    returnValue = "无效的账户ID";
                    break;
                case VALIDATE_TYPE.INVALIDCID:
                    returnValue = "无效的客户ID";
                    break;
                case VALIDATE_TYPE.INVALIDDES1:
                    returnValue = "无效的计划描述";
                    break;
                case VALIDATE_TYPE.INVALIDDES2:
                    returnValue = "无效的单元描述";
                    break;
                case VALIDATE_TYPE.INVALIDDES3:
                    returnValue = "无效的关键词或创意描述";
                    break;
                case VALIDATE_TYPE.INVALIDIDEASEID:
                    returnValue = "无效的创意媒体ID";
                    break;
                case VALIDATE_TYPE.INVALIDKEYWORDSEID:
                    returnValue = "无效的关键词媒体ID";
                    break;
                case VALIDATE_TYPE.INVALIDPLANSEID:
                    returnValue = "无效的计划媒体ID";
                    break;
                case VALIDATE_TYPE.INVALIDSRC1:
                    returnValue = "无效的计划ID";
                    break;
                case VALIDATE_TYPE.INVALIDSRC2:
                    returnValue = "无效的单元ID";
                    break;
                case VALIDATE_TYPE.INVALIDUNITSEID:
                    returnValue = "无效的单元媒体ID";
                    break;
                default:
                    returnValue = "存在无效的字段";
                    break;
            
            }
            return returnValue;
        }


    }
}
