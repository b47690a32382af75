/*
 * Abstract vSphere cluster wrapper that adds nothing to the VsObject base.
 */
using Vim25Api;


namespace ZENRATEC.Util.VSphere
{
	public abstract class VsCluster : VsObject
	{
        protected VsCluster(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
		{
		}
	}
}
