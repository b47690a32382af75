/*
 * Host wrapper whose CreateIscsiDatastore formats a new iSCSI target as VMFS 3. It first asks the
 * server for create options on the target's device path, then submits the first option's spec.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41v
{
    internal class VsHostSystem : V51v.VsHostSystem
    {
        #region public functions

        public VsHostSystem(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        /// <summary>
        /// Create VMFS 3 on new iSCSI target
        /// </summary>
        /// <param name="dsName"></param>
        /// <param name="targetIqn"></param>
        /// <returns></returns>
        public override ManagedObjectReference CreateIscsiDatastore(string dsName, string targetIqn)
        {
            const int VMFS_MAJOR_VERSION_3 = 3;

            // Element 0 of the returned options is used as offered, and the device path comes from
            // GetDevicePathForCreateVmfs for the given IQN.
            VmfsDatastoreCreateSpec spec = (VmfsDatastoreCreateSpec)
                _vsUtil.VimSvc.QueryVmfsDatastoreCreateOptions(this.DsSystemMor,
                    this.GetDevicePathForCreateVmfs(targetIqn),
                    VMFS_MAJOR_VERSION_3,
                    false)[0].spec;

            // The volume name is the only field changed before the spec is submitted.
            spec.vmfs.volumeName = dsName;

            // Format VMFS3
            return _vsUtil.VimSvc.CreateVmfsDatastore(this.DsSystemMor, spec);
        }

        #endregion
    }
}
