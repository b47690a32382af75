/*
 * Cluster wrapper at this API level that adds nothing, so all behavior comes from the V41v
 * cluster.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41h
{
    internal class VsCluster : V41v.VsCluster
    {
        #region public functions

        public VsCluster(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
