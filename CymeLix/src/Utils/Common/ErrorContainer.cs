/*
 * Hands out one eagerly created instance whose only member is the fixed message shown when a
 * ranking cannot be fetched.
 */
namespace CymeLix.Utils.Common
{
    /// <summary>
    /// 界面上显示的错误提示
    /// </summary>
    public class ErrorContainer
    {
        /// <summary>
        /// Created when the class is first used, so GetInstance needs no lock.
        /// </summary>
        private static ErrorContainer _instance = new ErrorContainer();

        private ErrorContainer() { }

        public static ErrorContainer GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// 无法获取排名
        /// </summary>
        public string CantFetchPosError
        {
            get { return "无法获取排名"; }
        }
    }
}
