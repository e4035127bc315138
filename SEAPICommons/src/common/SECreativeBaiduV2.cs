/*
 * Holds one creative's data as plain get/set properties over private fields declared below them.
 * No property validates or converts, and each setter simply stores the value it is given. The
 * constructor does nothing, so all state comes from the field initializers.
 */
namespace SEAPICommons.common{
	using System;

    public class SECreativeBaiduV2{
        #region Property
        public long CreativeId{
            get { return this.creativeId; }
            set { this.creativeId = value; }
        }
        public long AdgroupId{
            get { return this.adgroupId; }
            set { this.adgroupId = value; }
        }
        public long PlanId{
            get { return this.planId; }
            set { this.planId = value; }
        }
        public string AdgroupName{
            get { return this.adgroupName; }
            set { this.adgroupName = value; }
        }
        public string PlanName{
            get { return this.planName; }
            set { this.planName = value; }
        }
        public string Title{
            get { return this.title; }
            set { this.title = value; }
        }
        public string Description1{
            get { return this.description1; }
            set { this.description1 = value; }
        }
        public string Description2{
            get { return this.description2; }
            set { this.description2 = value; }
        }
        public string DestinationUrl{
            get { return this.destinationUrl; }
            set { this.destinationUrl = value; }
        }
        public string DisplayUrl{
            get { return this.displayUrl; }
            set { this.displayUrl = value; }
        }
        /// <summary>
        /// Pause and PauseStatus are separate values with nothing linking them; setting one leaves
        /// the other unchanged.
        /// </summary>
        public bool Pause{
            get { return this.pause; }
            set { this.pause = value; }
        }
        public int PauseStatus{
            get { return this.pauseStatus; }
            set { this.pauseStatus = value; }
        }
        public int Status{
            get { return this.status; }
            set { this.status = value; }
        }
        public int Creativeline{
            get { return this.creativeline; }
            set { this.creativeline = value; }
        }
        /// <summary>
        /// Stores and returns the array reference itself, so later changes to the caller's array
        /// are seen through this property.
        /// </summary>
        public byte[] ImageData{
            get { return this.imageData; }
            set { this.imageData = value; }
        }
        public string ImageUrl{
            get { return this.imageUrl; }
            set { this.imageUrl = value; }
        }
        public long LocalId{
            get { return this.localId; }
            set { this.localId = value; }
        }
        public int Type{
            get { return this.type; }
            set { this.type = value; }
        }
        public int Height{
            get { return this.height; }
            set { this.height = value; }
        }
        public int Width{
            get { return this.width; }
            set { this.width = value; }
        }
        #endregion

        #region Private
        /// <summary>
        /// Numbers start at -1 and references at null, so a caller can tell a never-assigned id or
        /// count from one set to 0. Pause alone starts at false.
        /// </summary>
        private long planId = -1;
        private long creativeId = -1;
        private long adgroupId = -1;
        private string adgroupName = null;
        private string planName = null;
        private string title = null;
        private string description1 = null;
        private string description2 = null;
        private string destinationUrl = null;
        private string displayUrl = null;
        private bool pause = false;
        private int pauseStatus = -1;
        private int status = -1;
        private int creativeline = -1;
        private byte[] imageData = null;
        private string imageUrl = null;
        private long localId = -1;
        private int type = -1;
        private int height = -1;
        private int width = -1;
        #endregion

        /// <summary>
        /// Empty on purpose in effect: the defaults come from the field initializers, which run
        /// before this body.
        /// </summary>
        public SECreativeBaiduV2(){
        }
    }
}
