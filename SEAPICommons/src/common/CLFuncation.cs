/*
 * Converts region identifiers between English names and integer codes. The two static arrays are
 * parallel, both 37 entries long, and the name at index i pairs with the code at index i. Each
 * conversion is a linear scan that returns the partner at the matching index. RegionV1ToV2 and
 * RegionV2ToV1 map whole arrays element by element, keeping order and length, and return null for
 * null input. Unmatched entries become -1 or "ErrCode" instead of throwing, so callers must check
 * for those values.
 */
using log4net;

namespace SEAPICommons.common
{
    public class CLFuncation
    {
        /// <summary>
        /// Names are matched with ==, an ordinal, case-sensitive comparison, so "beijing" or "
        /// Beijing" is not found. Moving or inserting an entry here without the same change in
        /// regionsV2 silently pairs names with the wrong codes.
        /// </summary>
        private static string[] regionsV1 = {
                                                "Beijing",
                                                "Shanghai",
                                                "Tianjin",
                                                "Canton",
                                                "Fujian",
                                                "Hainan",
                                                "Anhui",
                                                "Guizhou",
                                                "Gansu",
                                                "Guangxi",
                                                "Hebei",
                                                "Henan",
                                                "Heilongjiang",
                                                "Hubei",
                                                "Hunan",
                                                "Jilin",
                                                "Jiangsu",
                                                "Jiangxi",
                                                "Liaoning",
                                                "InnerMongolia",
                                                "Ningxia",
                                                "Qinghai",
                                                "Shandong",
                                                "Shanxi",
                                                "Shaanxi",
                                                "Sichuan",
                                                "Tibet",
                                                "Xinjiang",
                                                "Yunnan",
                                                "Zhejiang",
                                                "Chongqing",
                                                "HongKong",
                                                "Taiwan",
                                                "Macau",
                                                "Japan",
                                                "Abroad",
                                                "All"
                                            };

        /// <summary>
        /// Paired by index with regionsV1: index 2 pairs "Tianjin" with 3000, and index 5 pairs
        /// "Hainan" with 8000. Each code appears once, so the reverse lookup has one answer.
        /// </summary>
        private static int[] regionsV2 = {
                                                1000,
                                                2000,
                                                3000,
                                                4000,
                                                5000,
                                                8000,
                                                9000,
                                                10000,
                                                11000,
                                                12000,
                                                13000,
                                                14000,
                                                15000,
                                                16000,
                                                17000,
                                                18000,
                                                19000,
                                                20000,
                                                21000,
                                                22000,
                                                23000,
                                                24000,
                                                25000,
                                                26000,
                                                27000,
                                                28000,
                                                29000,
                                                30000,
                                                31000,
                                                32000,
                                                33000,
                                                34000,
                                                35000,
                                                36000,
                                                200000,
                                                300000,
                                                9999999
                                        };

        /// <summary>
        /// The output has the same length and order as the input; {"Tianjin", "Mars"} becomes
        /// {3000, -1}, and a null element also yields -1.
        /// </summary>
        public static int[] RegionV1ToV2(string[] regions)
        {
            if (regions == null)
                return null;

            int[] ret = new int[regions.Length];

            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = getRegionCode(regions[i]);
            }

            return ret;
        }

        /// <summary>
        /// Unknown codes do not stop the loop; {8000, 7000} becomes {"Hainan", "ErrCode"}.
        /// </summary>
        public static string[] RegionV2ToV1(int[] regions)
        {
            if (regions == null)
                return null;

            string[] ret = new string[regions.Length];

            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = getRegionName(regions[i]);
            }

            return ret;
        }

        /// <summary>
        /// Returns the code at the first matching index; since names are unique, that is the only
        /// match.
        /// </summary>
        private static int getRegionCode(string region)
        {
            for (int i = 0; i < regionsV1.Length; i++)
            {
                if (regionsV1[i] == region)
                {
                    return regionsV2[i];
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns "ErrCode" for any code missing from the table, including 0 and negative values.
        /// </summary>
        private static string getRegionName(int regionCode)
        {
            for (int i = 0; i < regionsV2.Length; i++)
            {
                if (regionsV2[i] == regionCode)
                {
                    return regionsV1[i];
                }
            }

            return "ErrCode";
        }
    }
}
