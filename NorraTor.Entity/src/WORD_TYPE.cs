namespace NorraTor.Entity
{
    /// <summary>
    /// POS_UNK is zero and the remaining tags follow implicitly in declaration order.
    /// </summary>
    public enum WORD_TYPE
    {
        POS_UNK = 0,
        /// <summary>
        /// Each tag's number depends on its position, so inserting or moving one shifts every tag
        /// after it.
        /// </summary>
        POS_D_K,		/// < 词语开闭符与引号类词
        POS_D_H,		/// < 。
        POS_A_NZ,       /// < 专有名词,分类词典的专有名词词类
        POS_A_NX,		/// < 字符串
        POS_A_NT,       /// < 机构名词,，分类词典的机构名词词类
        POS_A_NS,	    /// < 地名,分类词典的地名词类
        POS_A_NR,       /// < 人名，分类词典人名词性
        POS_D_Z,		/// < 状态副词
        POS_D_Y,		/// < 词缀
        POS_D_X,		/// < 系动词
        POS_D_W,		/// < 网址词
        POS_D_V,		/// < 动词
        POS_D_U,		/// < 量词
        POS_D_T,		/// < 时间短语
        POS_D_S,		/// < 处所词
        POS_D_R,		/// < 代词
        POS_A_Q,		/// < 数字类串
        POS_D_P,		/// < 介词
        POS_D_O,		/// < 拟声词
        POS_D_N,        /// < 名词,词处理模块名词词类
        POS_D_MQ,	    /// < 数量词
        POS_A_M,        /// < 数量类串
        POS_D_L,        /// < 习语用语
        POS_D_I,		/// < 词头
        POS_D_F,		/// < 方位词
        POS_D_E,		/// < 感叹词
        POS_D_D,		/// < 副词
        POS_D_C,        /// < 连词
        POS_D_B,		/// < 形容词
        POS_D_A			/// < 汉字类串
    }
}
