/*
 * Common creative type; inherits all fields from SECreativeBaiduV3 and adds nothing.
 */
using SEAPICommons.common.Entity.baiduV3;

namespace SEAPICommons.common
{
    public class SECreative : SECreativeBaiduV3
    {
        public SECreative() { }
    }
}
