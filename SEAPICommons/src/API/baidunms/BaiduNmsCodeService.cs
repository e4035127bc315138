/*
 * Fetches the full lists of product categories and of regions from the code service and converts
 * each returned record into the program's own entity type. The constructor builds one AuthHeader
 * from the caller's credentials, and every call reuses it. Both public methods follow the same
 * path. They call the client with a ref array and convert that array. They turn each API failure
 * into an OperFailure and log a summary line. They return the status, remaining quota and
 * converted array in an OperResult.
 */
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SEAPICommons.common.Interface.baidunms;
using System;
using NMSAPIV2.CodeService;

namespace SEAPICommons.API.baidunms
{
    /// <summary>
    /// 基础代码服务接口
    /// </summary>
    public class BaiduNmsCodeService : BaseService, IBaiduNmsCodeService
    {
        /// <summary>
        /// Built once in the constructor and sent with every request, so later changes to the
        /// SEAuthHeader passed in are not seen.
        /// </summary>
        private AuthHeader header = null;
        private IAPIInfoService apiInfoService = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="seheader">授权列表</param>
        public BaiduNmsCodeService(SEAuthHeader seheader)
        {
            header = BuildNMSHeader(seheader);
            apiInfoService = new BaiduNmsAPIInfoService();
        }

        /// <summary>
        /// Copies the user, password and token field by field into the client's header type; a null
        /// seheader throws here, so construction fails.
        /// </summary>
        private AuthHeader BuildNMSHeader(SEAuthHeader seheader)
        {
            AuthHeader res = new AuthHeader();
            res.username = seheader.User;
            res.password = seheader.Password;
            res.token = seheader.Token;

            return res;
        }

        /// <summary>
        /// 获取所有推广产品类型信息
        /// </summary>
        /// <returns></returns>
        public OperResult GetAllCategory()
        {
            OperResult res = new OperResult();

            string strFailureMessage = string.Empty;

            CategoryType[] cate = null;

            CodeServiceClient client = new CodeServiceClient();
            // The client fills cate through the ref argument and returns the status header
            // separately; cate stays null if the client leaves it unassigned.
            ResHeader rs = client.getAllCategory(header, ref cate);

            // Conversion runs before the failure check, so Obj gets the converted array, or null,
            // whatever the status.
            SECategory[] cate2 = getSECategoryType(cate);
            
            //如果因为API调用不成功出现了Failures,记录日志
            if (rs.failures != null && rs.failures.Length>0)
            {
                foreach (Failure f in rs.failures)
                {
                    OperFailure of = new OperFailure();
                    // Failure texts are joined with "|": two failures give "msgA(c1)|msgB(c2)",
                    // with no separator before the first.
                    if (!string.IsNullOrEmpty(strFailureMessage)) strFailureMessage += "|";
                    strFailureMessage += f.message+"("+f.content+")";
                    of.FailureCode = f.code;
                    // The caller gets the message looked up from the error table by the numeric
                    // code as text, while the API's own message only goes into the log line.
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    of.FailureObj = f.content;
                    res.FailureCollection.Add(of);
                }
            }

            string message = "[Baidunms.GetAllCategory] - status=" + rs.status +
                                      ", desc=" + rs.desc +
                                      ", quota=" + rs.quota +
                                      ", rquota=" + rs.rquota +
                                      ", failures="+ strFailureMessage;
            // Status 0 is logged at debug level and any other value at error level; the text is
            // the same either way.
            if (0 == rs.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            res.Rquota = rs.rquota;
            // The raw status integer is cast straight to AGSTATUS, so the enum's numeric values
            // must match the API's status codes.
            res.Code = (AGSTATUS)rs.status;
            res.Obj = cate2;
            
            return res;
        }


        /// <summary>
        /// 获取所有推广地域信息
        /// </summary>
        /// <returns></returns>
        public OperResult GetAllRegion()
        {
            OperResult res = new OperResult();

            string strFailureMessage = string.Empty;

            RegionType[] region = null;
            CodeServiceClient client = new CodeServiceClient();
            // Same flow as GetAllCategory, with the region list in place of categories.
            ResHeader rs = client.getAllRegion(header, ref region);

            SERegion[] region2 = getSERegionType(region);

            //如果因为API调用不成功出现了Failures,记录日志
            if (rs.failures != null && rs.failures.Length>0)
            {
                foreach (Failure f in rs.failures)
                {
                    OperFailure of = new OperFailure();
                    if (!string.IsNullOrEmpty(strFailureMessage)) strFailureMessage += "|";
                    strFailureMessage += f.message + "(" + f.content + ")";
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    of.FailureObj = f.content;
                    res.FailureCollection.Add(of);
                }
            }

            string message = "[Baidunms.GetAllRegion] - status=" + rs.status +
                                      ", desc=" + rs.desc +
                                      ", quota=" + rs.quota +
                                      ", rquota=" + rs.rquota +
                                      ", failures=" + strFailureMessage;
            if (0 == rs.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            res.Rquota = rs.rquota;
            res.Code = (AGSTATUS)rs.status;
            res.Obj = region2;
            return res;
        }

        //类型转换
        private SECategory[] getSECategoryType(CategoryType[] categoryType)
        {
            // A null input gives null rather than an empty array, and an empty input gives an
            // empty array.
            if (categoryType == null) return null;
            SECategory[] c = new SECategory[categoryType.Length];
            for (int i = 0; i < categoryType.Length; i++)
            {
                c[i] = new SECategory();
                c[i].CategoryId = categoryType[i].categoryId;
                c[i].Name = categoryType[i].name;
                c[i].ParentId = categoryType[i].parentId;
            }
            return c;
        }

        //类型转换
        private SERegion[] getSERegionType(RegionType[] regionType)
        {
            if (regionType == null) return null;
            SERegion[] region2 = new SERegion[regionType.Length];
            for (int i = 0; i < regionType.Length; i++)
            {
                region2[i] = new SERegion();
                region2[i].Name = regionType[i].name;
                region2[i].ParentId = regionType[i].parentId;
                region2[i].RegionId = regionType[i].regionId;
                region2[i].Type = regionType[i].type;
            }
            return region2;
        }
    }
}
