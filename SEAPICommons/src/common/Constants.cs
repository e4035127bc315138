/*
 * Groups the integer status codes as nested constants. The values are 0, 1, 2 and 4 through 7,
 * with 3 unused, and OTHERS is the negative value -1.
 */
namespace SEAPICommons.common
{
    /// <summary>
    /// 常量
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// AG 状态码，与 AGSERVINGSTATUS 及 CLFunction.TransAGStatus 的编号一致
        /// </summary>
        public class STATUS
        {
            public const int ENABLED = 0;
            public const int APPROVE = 1;
            public const int DISABLED = 2;
            public const int PAUSED = 4;
            public const int ADGROUP_PART_DISABLE = 5;
            public const int COMPUTER_DISABLE = 6;
            public const int MOBILE_DISABLED = 7;
            public const int OTHERS = -1;
        }
    }
}
