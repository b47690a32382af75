/*
 * Datastore wrapper that reads the "host" and "summary" properties from the server.
 * GetHostMountList sorts the datastore's hosts into mounted and unmounted lists by each mount's
 * accessible flag, creating host wrappers through the shared VsUtil factory. GetSummary sets the
 * type and capacities and derives the uid from the summary URL. An NFS URL yields host:share, and
 * a VMFS URL yields the VMFS UUID.
 */
using System.Collections.Generic;
using System.Linq;
using Vim25Api;
using System.Text.RegularExpressions;

namespace ZENRATEC.Util.VSphere.V41v
{
    /// <summary>
    /// vSphere 4.1 datastore API
    /// </summary>
    internal class VsDatastore : V51v.VsDatastore
    {
        #region public functions

        public VsDatastore(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        /// <summary>
        /// Get host mount list of the datastore
        /// </summary>
        /// <returns></returns>
        public override bool GetHostMountList()
        {
            // Both lists are replaced on every call, so results from an earlier call are discarded
            // rather than appended to.
            _mountedHostList = new List<VSphere.VsHostSystem>();
            _unmountedHostList = new List<VSphere.VsHostSystem>();

            // An empty mount array leaves both lists empty and still returns true.
            DatastoreHostMount[] mounts = (DatastoreHostMount[])_vsUtil.GetDynamicProperty(_vimMor, "host");

            foreach (DatastoreHostMount mount in mounts)
            {
                ManagedObjectReference hostMor = mount.key;
                VsHostSystem vsHost = (VsHostSystem)_vsUtil.CreateHostSystem(hostMor);

                // A host listed in the datastore's host property but reported as not accessible
                // goes to the unmounted list.
                if (mount.mountInfo.accessible)
                {
                    _mountedHostList.Add(vsHost);
                }
                else
                {
                    _unmountedHostList.Add(vsHost);
                }
            }

            return true;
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

                    // vSphere use IP to mount NFS instead of hostname
                    _uid = GetNfsUidFromUrl(sum.url);
                    break;
                case "VMFS":
                    _type = VsUtil.DsType.VMFS;

                    // If the URL does not have the expected form, the helper returns null and the
                    // uid becomes null, yet the method still returns true.
                    _uid = GetIscsiUidFromUrl(sum.url);
                    break;
                default:
                    // Other types return false before the name or capacities are assigned.
                    return false;
            }

            _name = sum.name;
            _totalCapacity = (decimal)sum.capacity;
            _freeCapacity = (decimal)sum.freeSpace;

            return true;
        }

        #endregion

        #region internal functions

        /// <summary>
        /// Extract NFS UID from NFS URL
        /// </summary>
        /// <param name="url">URL source</param>
        /// <returns></returns>
        protected string GetNfsUidFromUrl(string url)
        {
            MatchCollection matches = Regex.Matches(url, "^netfs://(?<remoteHost>[^/]+)/(?<remoteShare>.+)/$");
            // No match returns null instead of throwing.
            if (matches.Count == 0) return null;

            return matches[0].Groups["remoteHost"].Value + ":" + matches[0].Groups["remoteShare"].Value;
        }

        /// <summary>
        /// Extract iSCSI UID from VMFS URL
        /// </summary>
        /// <param name="url">URL source</param>
        /// <returns></returns>
        protected string GetIscsiUidFromUrl(string url)
        {
            MatchCollection matches = Regex.Matches(url, "^sanfs://vmfs_uuid:(?<uid>.+)/$");
            if (matches.Count == 0) return null;

            return matches[0].Groups["uid"].Value;
        }

        #endregion
    }
}
