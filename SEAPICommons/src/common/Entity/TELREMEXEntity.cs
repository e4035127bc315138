/*
 * Status enums for serving state and operation results, each with UNKNOWN = -1.
 */
using System.Xml.Serialization;

namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// AGStatus返回的关键词，创意的状态枚举
    /// </summary>
    public enum AGSERVINGSTATUS
    {
        SERVING, PENDING, INVALID, REJECT, PAUSE, PARTIAL_FAIL, INVALID_PC, INVALID_MOBILE, UNKNOWN = -1
    }
    public enum AGSTATUS
    {
        /// <summary>
        /// SUCCESS aliases SUCESS, so both equal 0; FAIL is 2, PENDING 3.
        /// </summary>
        SUCESS,PARTIAL_FAIL,FAIL,UNKNOWN=-1,PENDING=3,PROCESS=4,SUCCESS=SUCESS
    }
}
