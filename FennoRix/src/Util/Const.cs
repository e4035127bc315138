/*
 * Fixed lookup tables. matchtypes pairs each Chinese label with a code held as a string, and
 * statusName maps integer status codes to Chinese labels, with 102 and -2 both labelled as failed.
 */
using System.Collections.Generic;

namespace FennoRix.Util
{
    public class Const
    {
        public static string[,] matchtypes =
        {
            {"完全匹配", "1"},
            {"广泛匹配", "2"},
            {"短语匹配", "3"},
            {"Google内容联盟组", "91"},
            {"Google内容联盟网站", "4"},
            {"硬广", "99"}
        };

        /// <summary>
        /// 广告活动中的状态->对应的具体含义
        /// </summary>
        public static Dictionary<int, string> statusName = new Dictionary<int, string>(){
            {-1,"已删除"},
            {0,"已取消"},
            {1,"排队中"},
            {2,"处理中"},
            {100," 成功结束"},
            {101,"成功结束，但是有警告信息"},
            {102,"失败结束"},
            {-2,"失败结束"}
        };
    }
}
