using NorraTor.Common;

namespace CymeLix.view
{
    /// <summary>
    /// 出价方式
    /// </summary>
    public enum BidMode {
        /// <summary>
        /// Explicit values 0 to 2 keep stored or compared numbers stable if members are reordered.
        /// </summary>
        Normal=0,    //普通模式
        Cycle=1,     //循环模式
        Timing=2     //定时模式
    }
}
