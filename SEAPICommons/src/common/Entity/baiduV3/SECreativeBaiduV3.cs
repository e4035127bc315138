/*
 * Extends the V2 creative with separate destination and display URLs for PC and mobile. The four
 * strings start as null and are plain get/set pairs, so they stay null unless set, independent of
 * the inherited DestinationUrl and DisplayUrl.
 */
namespace SEAPICommons.common.Entity.baiduV3{
	public class SECreativeBaiduV3 : SECreativeBaiduV2{
		private string pcDestinationUrl = null;
		private string pcDisplayUrl = null;
		private string mobileDestinationUrl = null;
		private string mobileDisplayUrl = null;

		#region baidu V3

		public string PcDestinationUrl{
            get { return this.pcDestinationUrl; }
            set { this.pcDestinationUrl = value; }
        }
        public string PcDisplayUrl{
            get { return this.pcDisplayUrl; }
            set { this.pcDisplayUrl = value; }
        }
        public string MobileDestinationUrl{
            get { return this.mobileDestinationUrl; }
            set { this.mobileDestinationUrl = value; }
        }
        public string MobileDisplayUrl{
            get { return this.mobileDisplayUrl; }
            set { this.mobileDisplayUrl = value; }
        }


		#endregion
    }
}
