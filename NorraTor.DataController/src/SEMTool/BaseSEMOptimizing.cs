/*
 * Exposes optimization plans (优化方案), their attributes and their keyword and idea details by
 * passing each call to one DataReader held in a field. Most methods return the reader's result as
 * it is. GetAllOpt turns the plan entities into a two-column DataTable. GetOptKwData and
 * GetOptIdeaData fill display fields on each item from RENTETIXCache and the caller's name.
 * GetUkeyKw and GetUkeyIdea wrap arrays in lists. Plans are addressed by an int uid in every call
 * after creation.
 */
using System.Data;
using System.Collections.Generic;
using NorraTor.DDL;
using NorraTor.RENTETIX;
using NorraTor.Entity;
using FennoRix.Entity;

namespace NorraTor.DataController.SEMTool
{
    /// <summary>
    /// 优化方案
    /// </summary>
    public class BaseSEMOptimizing
    {
        /// <summary>
        /// The one reader every method forwards to; the class keeps no other state, so each call's
        /// result depends only on what the reader returns.
        /// </summary>
        private DataReader dataReader = new DataReader();

        /// <summary>
        /// 读取方案列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllOpt()
        {
            // The reader may return null or an empty array; both give a table with the two columns
            // and no rows.
            NorraTor.Entity.AGOptimizing[] agOpts = dataReader.GetAllOpt();
            DataTable dtOpt = new DataTable();
            // The column names are fixed: uid is filled from the entity's Uid and uname from its
            // ParamValue, so callers reading the plan name must use the uname column.
            dtOpt.Columns.Add("uid");
            dtOpt.Columns.Add("uname");
            if (agOpts != null && agOpts.Length > 0)
            {
                for (int i = 0; i < agOpts.Length; i++)
                {
                    // Only a DelFlag of exactly -1 is skipped; every other value, including other
                    // negative numbers, becomes a row.
                    if (agOpts[i].DelFlag == -1)//重跑的数据，不显示
                    {
                        continue;
                    }
                    dtOpt.Rows.Add(new object[] { agOpts[i].Uid, agOpts[i].ParamValue });
                }
            }
            return dtOpt;
        }

        /// <summary>
        /// 增加优化方案
        /// </summary>
        /// <param name="optname"></param>
        /// <returns></returns>
        public int AddOpt(string optname)
        {
            int uid = dataReader.AddOpt(optname);
            return uid;
        }

        /// <summary>
        /// 删除优化方案属性
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="paramname"></param>
        /// <param name="paramvalue"></param>
        /// <returns></returns>
        public int DelOptAttrib(int uid, string paramname, string paramvalue)
        {
            AGOptAttrib agOptAttrib = new AGOptAttrib();
            agOptAttrib.ParamName = paramname;
            agOptAttrib.ParamValue = paramvalue;
            // Only the name and value are set on the attribute object; the plan uid travels as a
            // separate argument, and the reader's count is returned unchanged.
            int count = dataReader.DelOptAttrib(uid, agOptAttrib);
            return count;
        }

        /// <summary>
        /// 增加优化方案属性
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="paramname"></param>
        /// <param name="paramvalue"></param>
        /// <returns></returns>
        public int AddOptAttrib(int uid, string paramname, string paramvalue)
        {
            AGOptAttrib agOptAttrib = new AGOptAttrib();
            agOptAttrib.ParamName = paramname;
            agOptAttrib.ParamValue = paramvalue;
            int count = dataReader.AddOptAttrib(uid, agOptAttrib);
            return count;
        }

        /// <summary>
        /// 获取优化方案关键词列表
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<AGDescription> GetOptKwData(int uid, string uname)
        {
            // Items are changed in place, so the returned list is the reader's own list with
            // AccName, Uname and MatchType_CN filled in; null passes straight through.
            List<AGDescription> list = dataReader.GetOptKwData(uid);
            if (list != null && list.Count > 0)
            {
                int se = -1;
                foreach (AGDescription ag in list)
                {
                    ag.AccName = RENTETIXCache.GetAccName(ag.Accid);
                    ag.Uname = uname;
                    // The search engine code is looked up by account name, so AccName must be
                    // resolved from Accid first, as done two lines above.
                    se = RENTETIXCache.GetSE(ag.AccName);
                    // MatchType is cast to the Keyword.MATCH_TYPE enum and its name is translated
                    // for that engine; an int with no enum member turns into its digits as a
                    // string.
                    ag.MatchType_CN = MatchTypeService.TransMatchType_CN(se, ((Keyword.MATCH_TYPE)ag.MatchType).ToString());
                }
            }
            return list;
        }

        #region 优化方案创意相关
        /// <summary>
        /// 获取优化方案创意列表
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<AGDescription> GetOptIdeaData(int uid, string uname)
        {
            List<AGDescription> list = dataReader.GetOptIdeaData(uid);
            if (list != null && list.Count > 0)
            {
                foreach (AGDescription ag in list)
                {
                    // Same enrichment as the keyword list, but ideas get no match-type text.
                    ag.AccName = RENTETIXCache.GetAccName(ag.Accid);
                    ag.Uname = uname;
                }
            }
            return list;
        }
        #endregion

        /// <summary>
        /// 获取优化方案的优化属性
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public AGOptimizing[] GetOptAttribData(int uid)
        {
            return dataReader.GetOptAttribData(uid);
        }

        /// <summary>
        /// 删除优化方案
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int DelOpt(int uid)
        {
            return dataReader.DelOpt(uid);
        }

        /// <summary>
        /// 获取ukey创意的关键词
        /// </summary>
        /// <returns></returns>
        public List<string> GetUkeyKw(string[] ukeys)
        {
            // A null array stays null rather than becoming an empty list, so callers must check
            // for null; an empty array gives an empty list.
            string[] kwsArr = dataReader.GetUkeyKw(ukeys);
            if (kwsArr != null)
            {
                return new List<string>(kwsArr);
            }
            return null;
        }

        /// <summary>
        /// 获取ukey关键词的创意
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns></returns>
        public List<string> GetUkeyIdea(string[] ukeys)
        {
            string[] ideaArr = dataReader.GetUkeyIdea(ukeys);
            if (ideaArr != null)
            {
                return new List<string>(ideaArr);
            }
            return null;
        }

        /// <summary>
        /// 添加优化方案明细 关键词相关
        /// </summary>
        /// <param name="uid">方案id</param>
        /// <returns></returns>
        public int[] AddOptKw(int uid, List<AGDescription> agDescriptionList)
        {
            return dataReader.AddOptKw(uid, agDescriptionList);
        }

        /// <summary>
        /// 删除优化方案明细 关键词相关
        /// </summary>
        /// <param name="uid">方案id</param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] DelOptKw(int uid, List<AGDescription> agDescriptionList)
        {
            return dataReader.DelOptKw(uid, agDescriptionList);
        }

        /// <summary>
        /// 添加优化方案明细 创意相关
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int[] AddOptIdea(int uid, List<AGDescription> agDescriptionList)
        {
            return dataReader.AddOptIdea(uid, agDescriptionList);
        }

        /// <summary>
        /// 删除优化方案明细 创意相关
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] DelOptIdea(int uid, List<AGDescription> agDescriptionList)
        {
            return dataReader.DelOptIdea(uid, agDescriptionList);
        }
        /// <summary>
        /// 输出关键词质量度拆解
        /// </summary>
        /// <param name="kwList"></param>
        /// <returns></returns>
        public string[] GetSrc3ByKeyWord(List<AGDescription> kwList)
        {
            return dataReader.GetSrc3ByKeyWord(kwList);
        }

        /// <summary>
        /// Idea counterpart of GetSrc3ByKeyWord: the list goes to the reader unchanged and its
        /// string array comes back as is.
        /// </summary>
        public string[] GetSrc3ByIdea(List<AGDescription> ideaList)
        {
            return dataReader.GetSrc3ByIdea(ideaList);
        }
    }
}
