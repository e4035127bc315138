namespace NorraTor.Entity
{
    /// <summary>
    /// Login error codes.
    /// </summary>
    public enum ErrCode
    {
        UNKNOWN,
        INCORRECT_PWD,
        USER_NOT_EXIST
    }
}
