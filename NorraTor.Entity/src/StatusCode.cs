/*
 * Operation outcomes, SUCCESS being 0; the trailing aliases reuse the four values.
 */
namespace NorraTor.Entity
{
    public enum StatusCode
    {
        SUCCESS,
        FAIL,
        PART_SUCCESS,
        UNKNOWN,
        SUCC = SUCCESS, Successful = SUCCESS, PARTSUCCESS = PART_SUCCESS, UNKOWN = UNKNOWN
    }
}
