/*
 * Holds one keyword result: the word, exact, phrase and broad PV counts, a competition value, a
 * hot month with its PV, a group string and two flags. The properties only store and return their
 * fields, with no checks or conversions.
 */
namespace SEAPICommons.common{
    public class SEKRResult{
        public string Word{
            get { return this.word; }
            set { this.word = value; }
        }
        public long ExactPV{
            get { return this.exactPV; }
            set { this.exactPV = value; }
        }
        public long PhrasePV{
            get { return this.phrasePV; }
            set { this.phrasePV = value; }
        }
        public long BroadPV{
            get { return this.broadPV; }
            set { this.broadPV = value; }
        }
        public int Competition{
            get { return this.competition; }
            set { this.competition = value; }
        }
        public int HotMonth{
            get { return this.hotMonth; }
            set { this.hotMonth = value; }
        }
        public long HotMonthPV{
            get { return this.hotMonthPV; }
            set { this.hotMonthPV = value; }
        }
        public string Group{
            get { return this.group; }
            set { this.group = value; }
        }
        public int Flag1{
            get { return this.flag1; }
            set { this.flag1 = value; }
        }
        public int Flag2{
            get { return this.flag2; }
            set { this.flag2 = value; }
        }

        /// <summary>
        /// Every number starts at -1 and each string at null, so -1 marks a value that was never
        /// filled and stays distinct from a real count of 0.
        /// </summary>
        private string word = null;
        private long exactPV = -1;
        private long phrasePV = -1;
        private long broadPV = -1;
        private int competition = -1;
        private int hotMonth = -1;
        private long hotMonthPV = -1;
        private string group = null;
        private int flag1 = -1;
        private int flag2 = -1;


        public SEKRResult(){
        }
    }
}
