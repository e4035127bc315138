/*
 * Hands out one shared factory and maps a media number to a new account-tree object for that
 * media.
 */
using NorraTor.Interface;

namespace NorraTor.DataController.AccData
{
    public class AccDataFactory
    {
        private static AccDataFactory instance = null;

        /// <summary>
        /// The first call creates the instance, and later calls return the same one.
        /// </summary>
        public static AccDataFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new AccDataFactory();
            }
            return instance;
        }

        /// <summary>
        /// The account tree of a media: 1 Baidu, 2 Google, 3 Sogou, 10 Qihoo; any other value
        /// gives null.
        /// </summary>
        public IAccountTreeData CreateAccountTreeData(int se)
        {
            // Each call returns a new object, so two calls for the same media do not share maps.
            switch (se)
            {
                case 1:
                    return new BaiduAccData();
                case 2:
                    return new GoogleAccData();
                case 3:
                    return new SogouAccData();
                case 10:
                    return new QihooAccData();
            }
            return null;
        }
    }
}
