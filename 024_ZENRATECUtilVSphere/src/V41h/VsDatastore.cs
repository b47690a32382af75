/*
 * Datastore wrapper that overrides GetSummary to fill type, uid, name and capacities from the
 * server's "summary" property. Unlike the V41v base, it takes the uid from the managed object
 * reference instead of parsing the summary URL.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41h
{
    /// <summary>
    /// vSphere 4.1 datastore API
    /// </summary>
    internal class VsDatastore : V41v.VsDatastore
    {
        #region public functions

        public VsDatastore(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        /// <summary>
        /// Get datastore summary
        /// </summary>
        /// <returns></returns>
        public override bool GetSummary()
        {
            DatastoreSummary sum = (DatastoreSummary)_vsUtil.GetDynamicProperty(_vimMor, "summary");

            switch (sum.type)
            {
                case "NFS":
                    _type = VsUtil.DsType.NFS;
                    break;
                case "VMFS":
                    _type = VsUtil.DsType.VMFS;
                    break;
                // Any type other than NFS or VMFS returns false and leaves type, uid, name and
                // capacities unchanged.
                default:
                    return false;
            }

            // The uid is the reference value, so it names the vSphere object rather than the NFS
            // share or VMFS volume behind it.
            _uid = _vimMor.Value;
            _name = sum.name;
            _totalCapacity = (decimal)sum.capacity;
            _freeCapacity = (decimal)sum.freeSpace;

            return true;
        }

        #endregion
    }
}
