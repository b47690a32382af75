/*
 * Abstract resource pool wrapper that adds nothing to the VsObject base.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
    public abstract class VsResourcePool : VsObject
    {
        protected VsResourcePool(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
        {
        }
    }
}
