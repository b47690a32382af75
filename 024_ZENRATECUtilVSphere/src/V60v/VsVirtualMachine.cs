/*
 * Virtual machine wrapper for vCenter sessions that keeps the 5.x behavior.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60v
{
    class VsVirtualMachine : V51v.VsVirtualMachine
    {
        public VsVirtualMachine(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
        {

        }
    }
}
