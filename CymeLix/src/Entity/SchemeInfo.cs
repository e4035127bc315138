/*
 * Holds one bidding scheme's name, ID, device and flags. Renaming through SchemeName marks the
 * name as no longer the default, while all other values are fixed at construction.
 */
namespace CymeLix.Entity
{
    /// <summary>
    /// 竞价方案
    /// </summary>
    public class SchemeInfo
    {
        public SchemeInfo(string SchemeName, int SchemeId, bool CanModified, bool IsDefaultName, bool IsPcDevice)
        {
            // Writes the field rather than the property, so the rename rule does not clear the
            // IsDefaultName that was passed in.
            this.schemeName = SchemeName;
            this.SchemeId = SchemeId;
            this.CanModified = CanModified;
            this.IsDefaultName = IsDefaultName;
            this.IsPcDevice = IsPcDevice;
        }

        private string schemeName;
        /// <summary>
        /// 方案名称；改名后不再是默认名称
        /// </summary>
        public string SchemeName
        {
            get { return schemeName; }
            set
            {
                schemeName = value;
                IsDefaultName = false;
            }
        }
        public int SchemeId { get; private set; }
        /// <summary>
        /// 可否改名
        /// </summary>
        public bool CanModified { get; private set; }
        /// <summary>
        /// 是否仍是默认名称
        /// </summary>
        public bool IsDefaultName { get; private set; }
        public bool IsPcDevice { get; private set; }
    }
}
