/*
 * Task kinds; members after TRACKINGREPORT continue implicitly, so BAIDUSEARCHREPORT is 5,
 * UNIONREPORT 6, UNIONDAILYREPORT 7.
 */
namespace NorraTor.Entity
{
    public enum TaskType
    {
        KEYWORDREPORT = 1,
        COSTREPORT = 2,
        ADREPORT = 3,
        TRACKINGREPORT = 4 ,//u会员转化数【自然结果或者凤巢】
        BAIDUSEARCHREPORT, //u百度搜索词报告
        UNIONREPORT,//u联盟搜索报告
        UNIONDAILYREPORT //u联盟每日实时数据更新

    }
}
