using System.Linq;

namespace FennoRix.Operation
{
    /// <summary>
    /// Operation mode of ad selection application.
    /// There are three modes: Conservative, Aggressive And Refresh
    /// </summary>
    public enum OprMode
    {
        /// <summary>
        /// A source A on the website S1 can be associated with 
        /// adF only if the cache of S1 includes adF.
        /// </summary>
        Conservative,

        /// <summary>
        /// A source A on the website S1 can be associated with 
        /// adF if adF is available on S1 irrespective of S1 cache. 
        /// </summary>
        Aggressive,

        /// <summary>
        /// New ads are obtained from the ad selection application and 
        /// directly associated with a source A.
        /// Cache of s1 is updated : 
        /// known ads are updated, stale ads are deleted. 
        /// </summary>
        ForceRefresh,

        /// <summary>
        /// Links are built by the online service.
        /// </summary>
        Online,

        /// <summary>
        /// Links are built by the desktop client.
        /// </summary>
        RunModeClient,
    }
}
