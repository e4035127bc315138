using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// Licence of a product: whether it is in force and its period.
    /// </summary>
    public class LicenseInfo
    {
        private bool effective;
        private DateTime startDatetime;
        private DateTime endDatetime;
        private int productId;

        /// <summary>
        /// 是否有效
        /// </summary>
        public bool Effective
        {
            get { return effective; }
            set { effective = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDatetime
        {
            get { return startDatetime; }
            set { startDatetime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDatetime
        {
            get { return endDatetime; }
            set { endDatetime = value; }
        }

        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
    }
}
