namespace NorraTor.Entity
{
    /// <summary>
    /// Result of one row of a bulk operation (line number, result "成功/错误/忽略", message). Used as
    /// a summary it also counts the rows by result.
    /// </summary>
    public class OperateInfo
    {
        private int lineNum;
        private string operateMsg;
        private string operateResult;
        private int errorNum;
        private int failNum;
        private int succeedNum;

        /// <summary>
        /// 行号
        /// </summary>
        public int LineNum
        {
            get { return lineNum; }
            set { lineNum = value; }
        }

        /// <summary>
        /// 操作信息
        /// </summary>
        public string OperateMsg
        {
            get { return operateMsg; }
            set { operateMsg = value; }
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        public string OperateResult
        {
            get { return operateResult; }
            set { operateResult = value; }
        }

        /// <summary>
        /// 忽略数
        /// </summary>
        public int ErrorNum
        {
            get { return errorNum; }
            set { errorNum = value; }
        }

        /// <summary>
        /// 错误数
        /// </summary>
        public int FailNum
        {
            get { return failNum; }
            set { failNum = value; }
        }

        /// <summary>
        /// 成功数
        /// </summary>
        public int SucceedNum
        {
            get { return succeedNum; }
            set { succeedNum = value; }
        }
    }
}
