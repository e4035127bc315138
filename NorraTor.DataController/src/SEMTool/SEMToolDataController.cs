using System.Windows.Forms;
using NorraTor.DataController.SEMTool.KeywordRecommend;
using NorraTor.Interface;

namespace NorraTor.DataController.SEMTool
{
    /// <summary>
    /// Picks the source that keyword suggestions come from.
    /// </summary>
    public enum KeywordRecommendType { FromBaidu, FromAG };

    /// <summary>
    /// The keyword suggestions of a source: the Baidu account's keyword tool or the AG system's backend.
    /// </summary>
    public static class KeywordRecommendFactory
    {
        public static IKeywordRecommend Create(KeywordRecommendType type)
        {
            if (type == KeywordRecommendType.FromAG)
                return new KeywordRecommendFromAG();
            return new KeywordRecommendFromBaidu();
        }
    }

    /// <summary>
    /// 添加竞争对手网站代理函数
    /// </summary>
    /// <param name="index">添加后新对手网站控件的索引号</param>
    public delegate void AddCompeSiteEventHandler(int index);

    /// <summary>
    /// 删除竞争对手网站代理函数
    /// </summary>
    /// <param name="index">被删除的对手网站控件的索引号</param>
    public delegate void DeleteCompeSiteEventHandler(int index);
}
