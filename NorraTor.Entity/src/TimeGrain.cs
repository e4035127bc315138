/*
 * Time grain codes held as string constants, read through the type name.
 */
namespace NorraTor.Entity
{
    public struct TimeGrain
    {
        public const string Day = "5";
        public const string Week = "4";
        public const string Month = "3";
        public const string Sum = "8";
    }
}
