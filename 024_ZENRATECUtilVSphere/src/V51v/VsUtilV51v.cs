/*
 * Acts as the V51v helper. Its Create methods are the factory that the other wrappers call through
 * _vsUtil, so every wrapper it makes belongs to this namespace and the casts in those classes
 * hold. It also lists hosts, datacenters and datastores, either across the inventory through
 * GetMorList or under one object through GetDynamicProperty, and wraps each reference as it goes.
 * GetDatastoreList without an argument merges the datastores found under datacenters with those
 * found under hosts, dropping repeats by Equals.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    // VirtualCenter 5.1 SDK
    internal class VsUtilV51v : VsUtil {
        public VsUtilV51v(ExtendedAppUtil cb, string uid) : base(cb, uid) {
        }

        public override ZENRATEC.Util.VSphere.VsHostDatastoreBrowser CreateDatastoreBrowser(Vim25Api.ManagedObjectReference vimMor) {
            return new VsHostDatastoreBrowser(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsResourcePool CreateResourcePool(Vim25Api.ManagedObjectReference vimMor) {
            return new VsResourcePool(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsVirtualMachine CreateVirtualMachine(Vim25Api.ManagedObjectReference vimMor) {
            return new VsVirtualMachine(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsDatastore CreateDatastore(Vim25Api.ManagedObjectReference vimMor) {
            return new VsDatastore(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsHostSystem CreateHostSystem(Vim25Api.ManagedObjectReference vimMor) {
            return new VsHostSystem(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsCluster CreateCluster(Vim25Api.ManagedObjectReference vimMor) {
            return new VsCluster(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsFolder CreateFolder(Vim25Api.ManagedObjectReference vimMor) {
            return new VsFolder(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsDatacenter CreateDatacenter(Vim25Api.ManagedObjectReference vimMor) {
            return new VsDatacenter(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsTask CreateVsTask(Vim25Api.ManagedObjectReference vimMor) {
            return new VsTask(this, vimMor);
        }

        public override VsObject CreateVsObject(Vim25Api.ManagedObjectReference vimMor) {
            // Exactly four managed object types are mapped. Any other type string, such as
            // VirtualMachine or Folder, returns null instead of throwing.
            switch(vimMor.type) {
                case "Datastore":
                    return CreateDatastore(vimMor);
                case "HostSystem":
                    return CreateHostSystem(vimMor);
                case "ClusterComputeResource":
                    return CreateCluster(vimMor);
                case "Datacenter":
                    return CreateDatacenter(vimMor);
                default:
                    return null;
            }
        }

        public override List<ZENRATEC.Util.VSphere.VsHostSystem> GetHostSystemList() {
            List<ZENRATEC.Util.VSphere.VsHostSystem> l = new List<ZENRATEC.Util.VSphere.VsHostSystem>();
            // Each entry that GetMorList returns is an object array with the managed object
            // reference at index 0.
            ArrayList hostList = GetMorList(null, "HostSystem");
            foreach(object[] h in hostList) {
                Vim25Api.ManagedObjectReference hostMor = h[0] as Vim25Api.ManagedObjectReference;
                VsHostSystem hostSystem = (VsHostSystem)CreateHostSystem(hostMor);
                l.Add(hostSystem);
            }
            return l;
        }

        public override List<ZENRATEC.Util.VSphere.VsDatacenter> GetDataCenter() {
            List<ZENRATEC.Util.VSphere.VsDatacenter> l = new List<ZENRATEC.Util.VSphere.VsDatacenter>();
            ArrayList dcList = GetMorList(null, "Datacenter");
            foreach(object[] dc in dcList) {
                Vim25Api.ManagedObjectReference dcMor = dc[0] as Vim25Api.ManagedObjectReference;
                VsDatacenter dataCenter = (VsDatacenter)CreateDatacenter(dcMor);
                l.Add(dataCenter);
            }
            return l;
        }

        public override List<ZENRATEC.Util.VSphere.VsDatastore> GetDatastoreList() {
            List<ZENRATEC.Util.VSphere.VsDatastore> l = new List<ZENRATEC.Util.VSphere.VsDatastore>();
            // VMFS, NFS
            ArrayList dcList = GetMorList(null, "Datacenter");
            foreach(object[] dc in dcList) {
                Vim25Api.ManagedObjectReference dcMor = dc[0] as Vim25Api.ManagedObjectReference;
                VsDatacenter dataCenter = (VsDatacenter)CreateDatacenter(dcMor);
                foreach(ZENRATEC.Util.VSphere.VsDatastore ds in dataCenter.DatastoreList) {
                    // FindIndex with Equals keeps the first wrapper for each datastore, so a
                    // datastore seen in two datacenters is listed once. The lookup scans the whole
                    // result list for every candidate.
                    if(l.FindIndex(item => item.Equals(ds)) < 0) {
                        l.Add(ds);
                    }
                }
            }
            // VMFS
            ArrayList hsList = GetMorList(null, "HostSystem");
            // Host datastores are added after the datacenter ones, so a datastore found both ways
            // keeps the wrapper and position from the datacenter side.
            foreach(object[] hs in hsList) {
                Vim25Api.ManagedObjectReference hsMor = hs[0] as Vim25Api.ManagedObjectReference;
                VsHostSystem hostSystem = (VsHostSystem)CreateHostSystem(hsMor);
                foreach(ZENRATEC.Util.VSphere.VsDatastore ds in hostSystem.DatastoreList) {
                    if(l.FindIndex(item => item.Equals(ds)) < 0) {
                        l.Add(ds);
                    }
                }
            }
            return l;
        }

        public override List<ZENRATEC.Util.VSphere.VsDatastore> GetDatastoreList(Vim25Api.ManagedObjectReference vimMor) {
            List<ZENRATEC.Util.VSphere.VsDatastore> l = new List<ZENRATEC.Util.VSphere.VsDatastore>();
            // Works for any object whose datastore property holds a reference array. The
            // references are read in one call and each is wrapped, with no deduplication.
            Vim25Api.ManagedObjectReference[] datastorelist = (Vim25Api.ManagedObjectReference[])GetDynamicProperty(vimMor, "datastore");
            foreach(Vim25Api.ManagedObjectReference h in datastorelist) {
                VsDatastore dataStore = (VsDatastore)CreateDatastore(h);
                l.Add(dataStore);
            }
            return l;
        }

        public override List<ZENRATEC.Util.VSphere.VsHostSystem> GetHostSystemList(Vim25Api.ManagedObjectReference vimMor) {

            List<ZENRATEC.Util.VSphere.VsHostSystem> l = new List<ZENRATEC.Util.VSphere.VsHostSystem>();
            // Same pattern as GetDatastoreList with a reference argument, but reading the host
            // property, again with no deduplication.
            Vim25Api.ManagedObjectReference[] hslist = (Vim25Api.ManagedObjectReference[])GetDynamicProperty(vimMor, "host");
            foreach(Vim25Api.ManagedObjectReference h in hslist) {
                VsHostSystem hostSystem = (VsHostSystem)CreateHostSystem(h);
                l.Add(hostSystem);
            }
            return l;
        }

        public override List<ZENRATEC.Util.VSphere.VsHostSystem> GetDCHostSystemList(Vim25Api.ManagedObjectReference vimMor) {
            List<ZENRATEC.Util.VSphere.VsHostSystem> l = new List<ZENRATEC.Util.VSphere.VsHostSystem>();
            // Walks from the datacenter to its hostFolder and then to its childEntity list, taking
            // hosts only from direct children of type ClusterComputeResource or ComputeResource.
            // Hosts under nested folders are not reached.
            Vim25Api.ManagedObjectReference hostFolder = GetMorProperty(vimMor, "hostFolder");
            Vim25Api.DynamicProperty[] hcs = GetDynamicPropertyArray(hostFolder, "childEntity");
            // Element 0 of the returned property array holds the childEntity references.
            Vim25Api.ManagedObjectReference[] ns = hcs[0].val as Vim25Api.ManagedObjectReference[];
            foreach(Vim25Api.ManagedObjectReference h in ns) {
                // For example, a hostFolder with one cluster of two hosts and one standalone
                // ComputeResource with one host gives three hosts, in child order.
                if(h.type == "ClusterComputeResource" || h.type == "ComputeResource") {
                    Vim25Api.DynamicProperty[] hs = GetDynamicPropertyArray(h, "host");
                    Vim25Api.ManagedObjectReference[] hosts = (Vim25Api.ManagedObjectReference[])hs[0].val;
                    foreach(Vim25Api.ManagedObjectReference host in hosts) {
                        VsHostSystem hostSystem = (VsHostSystem)CreateHostSystem(host);
                        l.Add(hostSystem);
                    }
                }
            }
            return l;
        }

        public override string GetName(Vim25Api.ManagedObjectReference vimMor) {
            // Reads the name property, which works for any managed object that has a name.
            return (string)GetDynamicProperty(vimMor, "name");
        }
    }
}
