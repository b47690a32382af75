/*
 * Reads a datastore's summary property and fills the type, id, name and capacity fields kept by
 * the inherited V51v.VsDatastore code. Unlike that parent, which takes the id from the summary
 * URL, this version takes the id straight from the managed object reference value.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51h {
    internal class VsDatastore : V51v.VsDatastore {
        public VsDatastore(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }

        public override bool GetSummary() {
            Vim25Api.DatastoreSummary summary = (Vim25Api.DatastoreSummary)_vsUtil.GetDynamicProperty(_vimMor, "summary");
            switch(summary.type) {
                case "NFS":
                    _type = VsUtil.DsType.NFS;
                    break;
                case "VMFS":
                    _type = VsUtil.DsType.VMFS;
                    break;
                default:
                    return false;
            }
            // Fields are set only once the type is NFS or VMFS. Any other type returns false and
            // leaves them unchanged.
            _uid = _vimMor.Value;
            _name = summary.name;
            _totalCapacity = summary.capacity;
            _freeCapacity = summary.freeSpace;
            return true;
        }
    }
}
