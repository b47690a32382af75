/*
 * Cluster wrapper at this API level that adds nothing, so all behavior comes from the V51v
 * cluster.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51h
{
    internal class VsCluster : V51v.VsCluster
    {
        #region public functions

        public VsCluster(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
