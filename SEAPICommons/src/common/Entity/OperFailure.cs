/*
 * Describes one failed item of a batch operation: the object that failed, a code, a message and a
 * position, each kept behind its own property.
 */
namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 请求失败节点
    /// </summary>
    public class OperFailure
    {
        private object failureObj = null;
        private object failureCode = null;
        /// <summary>
        /// -1 means that no position was set. GoogleUnitService never sets this value, so its
        /// failures keep -1 and carry the failed unit in FailureObj instead.
        /// </summary>
        private int failurePosition = -1;
        private string failureMsg = string.Empty;

        public OperFailure() { }

        /// <summary>
        /// 失败编号
        /// </summary>
        public object FailureCode
        {
            get { return failureCode; }
            set { failureCode = value; }
        }

        /// <summary>
        /// 失败消息
        /// </summary>
        public string FailureMessage
        {
            get { return failureMsg; }
            set { failureMsg = value; }
        }

        /// <summary>
        /// 因非正常原因失败的对象数据
        /// </summary>
        public object FailureObj
        {
            get { return failureObj; }
            set { failureObj = value; }
        }


        /// <summary>
        /// 失败的位置，在一组操作中，此属性被赋值
        /// </summary>
        public int FailurePosition
        {
            get { return failurePosition; }
            set { failurePosition = value; }
        }
    }
}
