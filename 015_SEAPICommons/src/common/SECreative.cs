using SEAPICommons.common.Entity.atom;
using SEAPICommons.common.Entity.baidu;
using SEAPICommons.common.Entity.baiduV3;
using SEAPICommons.common.Entity.google;

namespace SEAPICommons.common
{
    /// <summary>
    /// All fields come from the base type, and this class adds none of its own.
    /// </summary>
    public class SECreative : SECreativeBaiduV3
    {
        public SECreative() { }
    }
}
