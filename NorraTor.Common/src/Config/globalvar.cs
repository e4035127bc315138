/*
 * Static globals: page-monitoring interval in milliseconds, plus evaluation day, month and year.
 */
namespace NorraTor.Common.Config
{
    public class globalvar
    {
        public static int interval = 15000;//页面监测间隔时间（ms）

        //检查软件是否长期使用期限
        public static int evalday = 31;
        public static int evalmonth = 12; //December 
        public static int evalyear = 2011;
    }
}
