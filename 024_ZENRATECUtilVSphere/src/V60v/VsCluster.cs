/*
 * Cluster wrapper for vCenter sessions that keeps the 5.x behavior unchanged.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60v
{
    class VsCluster : V51v.VsCluster
    {
        public VsCluster(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
        {

        }
    }
}
