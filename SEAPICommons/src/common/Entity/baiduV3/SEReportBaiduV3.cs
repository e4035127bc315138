/*
 * Adds a device value and a device status to SEReport; DeviceStatus starts at -1, while device
 * starts at 0, the int default.
 */
namespace SEAPICommons.common.Entity.baiduV3{
    public class SEReportBaiduV3 : SEReport{
        private int _device;
        private int deviceStatus = -1;

        #region Baidu V3

        public int DeviceStatus{
            get { return this.deviceStatus; }
            set { this.deviceStatus = value; }
        }
        public int device{
            get { return this._device; }
            set { this._device = value; }
        }


        #endregion
    }
}
