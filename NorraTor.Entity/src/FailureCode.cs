/*
 * Failure reasons; members take implicit values, so UNKNOWN is 0 and the default.
 */
namespace NorraTor.Entity
{
    public enum FailureCode
    {
        UNKNOWN,
        DATABASE_REFUSED,
        AUTHENTICATION_ERROR,
        NO_AUTHORITY,
        PARAMETER_ERROR,
        OBJECT_NOT_EXIST,
        OBJECT_EXIST,
        GEN_CID_FAIL,
        GEN_UID_FAIL
    }
}
