namespace NorraTor.Entity
{
    /// <summary>
    /// Revenue of one click level: the total and the custom revenues.
    /// </summary>
    public class LevelRev
    {
        private int level;
        private double orev;
        private double[] rev;

        /// <summary>
        /// 层级
        /// </summary>
        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// 收益
        /// </summary>
        public double Orev
        {
            get { return orev; }
            set { orev = value; }
        }

        /// <summary>
        /// 自定义收益
        /// </summary>
        public double[] REV
        {
            get { return rev; }
            set { rev = value; }
        }
    }
}
