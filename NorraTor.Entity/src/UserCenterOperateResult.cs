namespace NorraTor.Entity
{
    /// <summary>
    /// Result of a user-centre operation (password or customer update).
    /// </summary>
    public class UserCenterOperateResult
    {
        private StatusCode scode;
        private FailureCode opCode;
        private string errMsg;

        /// <summary>
        /// 状态
        /// </summary>
        public StatusCode Scode
        {
            get { return scode; }
            set { scode = value; }
        }

        /// <summary>
        /// 失败原因
        /// </summary>
        public FailureCode OpCode
        {
            get { return opCode; }
            set { opCode = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMsg
        {
            get { return errMsg; }
            set { errMsg = value; }
        }
    }
}
