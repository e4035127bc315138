/*
 * Search engine kinds; BAIDU is 0, the default, GOOGLE 1, SOGOU 2.
 */
namespace NorraTor.Entity
{
    public enum SE_TYPE
    {
        BAIDU=0,
        GOOGLE,
        SOGOU
    }
}
