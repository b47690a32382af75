/*
 * Factory for the V51h level that wraps managed object references in this namespace's classes. Its
 * GetDatastoreList builds the datastore list host by host: it enumerates every HostSystem and asks
 * each host wrapper for its datastores. It merges them into one list without duplicates.
 */
using System;
using System.Collections.Generic;
using AppUtil;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51h
{
    internal class VsUtilV51h : V51v.VsUtilV51v
    {
        public VsUtilV51h(ExtendedAppUtil cb, string uid)
            : base(cb, uid)
        {
        }

        public override VSphere.VsVirtualMachine CreateVirtualMachine(Vim25Api.ManagedObjectReference vimMor)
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

                // The host is created through this factory, so the cast to this namespace's
                // VsHostSystem holds.
                foreach (VSphere.VsDatastore ds in ((VsHostSystem)CreateHostSystem(hostMor)).DatastoreList)
                {
                    // This Equals search skips a datastore already added through an earlier host.
                    // For example, if hosts A and B both list ds1, the result holds only A's ds1.
                    if (retList.FindIndex(delegate(VSphere.VsDatastore item) { return item.Equals(ds); }) < 0)
                    {
                        retList.Add(ds);
                    }
                }
            }

            return retList;
        }
    }
}
