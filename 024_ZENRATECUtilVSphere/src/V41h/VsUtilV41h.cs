/*
 * Factory for this API level: each Create method wraps a managed object reference in this
 * namespace's wrapper class. Code that builds objects through this VsUtil instance therefore gets
 * V41h classes. GetDatastoreList builds the datastore list by walking every host and merging each
 * host's datastores into one list.
 */
using System;
using System.Collections.Generic;
using AppUtil;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41h
{
    internal class VsUtilV41h : V41v.VsUtilV41v
    {
        #region public functions

        public VsUtilV41h(ExtendedAppUtil cb, string uid)
            : base(cb, uid)
        {
        }

        public override VSphere.VsVirtualMachine CreateVirtualMachine(ManagedObjectReference vimMor)
        {
            return new VsVirtualMachine(this, vimMor);
        }

        public override VSphere.VsDatastore CreateDatastore(ManagedObjectReference vimMor)
        {
            return new VsDatastore(this, vimMor);
        }

        public override VSphere.VsHostSystem CreateHostSystem(ManagedObjectReference vimMor)
        {
            return new VsHostSystem(this, vimMor);
        }

        public override VSphere.VsCluster CreateCluster(ManagedObjectReference vimMor)
        {
            return new VsCluster(this, vimMor);
        }

        public override VSphere.VsDatacenter CreateDatacenter(ManagedObjectReference vimMor)
        {
            return new VsDatacenter(this, vimMor);
        }

        public override List<VSphere.VsDatastore> GetDatastoreList()
        {
            List<VSphere.VsDatastore> retList = new List<VSphere.VsDatastore>();

            // Each row returned for type "HostSystem" carries the host's reference in its first
            // element.
            foreach (object[] objs in GetMorList(null, "HostSystem"))
            {
                ManagedObjectReference hostMor = objs[0] as ManagedObjectReference;

                // The host is created through this factory, so its datastores come back as this
                // level's wrappers.
                foreach (VSphere.VsDatastore ds in ((VsHostSystem)CreateHostSystem(hostMor)).DatastoreList)
                {
                    // This linear Equals search keeps a datastore reached through several hosts
                    // only once, and the first instance found wins. For example, if hosts A and B
                    // both list ds1, the result holds one ds1. The search makes the merge
                    // quadratic in datastore count.
                    if (retList.FindIndex(delegate(VSphere.VsDatastore item) { return item.Equals(ds); }) < 0)
                    {
                        retList.Add(ds);
                    }
                }
            }

            return retList;
        }

        #endregion
    }
}
