/*
 * Holds process-wide indexing settings in one lazily created shared instance and loads the region
 * list from the remote crawl web service. GetInstance creates the instance on first call and sets
 * BasePath to the application's startup folder at that point. The other settings are plain
 * read/write properties with no validation or locking of their own. CommonLock starts as null, so
 * a caller must assign it before using it in a lock statement, which throws on null.
 * GetAllRegionInfo turns each service Region into a RemoteRegion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarraVia.Entity;
using GarraVia.RemoteCrawlTaskServiceV2;

namespace GarraVia.Common
{
    /// <summary>
    /// 색인 설정에 대한 싱글톤 객체
    /// </summary>
    public class Settings
    {
        #region 개별 클래스 변수
        private string basePath = null;
        private bool isSave = false;
        private string ourDomain = null;
        private string cmptArrStr = null;
        private object commonLock = null;
        private string prefix = null;
        private int asynchTimeout = 1;
        private int asynchRetryCnt = 180;
        #endregion

        /// <summary>
        /// The constructor is public, so instances can also be made outside GetInstance; such
        /// instances do not get BasePath filled in.
        /// </summary>
        public Settings()
        {
        }

        #region 싱글톤 객체 생성
        private static Settings setting = null;
        private static object InitLock = new object();

        public static Settings GetInstance() {
            if (setting == null) {
                lock (InitLock) {
                    // The second check inside the lock stops a thread that waited on InitLock from
                    // replacing the instance another thread just created.
                    if (setting == null) {
                        setting = new Settings();
                        // BasePath is set only here, once, when the shared instance is first
                        // created.
                        setting.BasePath = Application.StartupPath;
                    }
                }
            }
            return setting;
        }
        #endregion

        #region public 함수
        public int AsynchRetryCnt {
            get { return asynchRetryCnt; }
            set { asynchRetryCnt = value; }
        }

        public int AsynchTimeout {
            get { return asynchTimeout; }
            set { asynchTimeout = value; }
        }

        public string BasePath {
            get { return basePath; }
            set { basePath = value; }
        }

        public object CommonLock {
            get { return commonLock; }
            set { commonLock = value; }
        }

        public bool IsSave {
            get { return isSave; }
            set { isSave = value; }
        }

        public string OurDomain {
            get { return ourDomain; }
            set { ourDomain = value; }
        }

        public string CmptArrStr {
            get { return cmptArrStr; }
            set { cmptArrStr = value; }
        }

        public string Prefix {
            get { return prefix; }
            set { prefix = value; }
        }
        #endregion

        /// <summary>
        /// 서비스에서 지역 하나씩 가져오는 버전 (WEBSERVICE)
        /// </summary>
        public List<RemoteRegion> GetAllRegionInfo()
        {
            List<RemoteRegion> regions = new List<RemoteRegion>();
            try
            {
                RemoteCrawlServiceV2 service = new RemoteCrawlServiceV2();
                Region[] cubeRegions = service.GetAllRegionInfo();

                // When the service returns null, the method returns an empty list instead of
                // failing.
                if (cubeRegions != null)
                {
                    for (int i = 0; i < cubeRegions.Length; i++)
                    {
                        Region region = cubeRegions[i];
                        regions.Add(new RemoteRegion(region.RegionId, region.RegionName));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one partway through the loop, is logged and swallowed,
                // and the regions already added are still returned.
                Logger.Error(ex.Message, ex);
            }
            return regions;
        }
    }
}
