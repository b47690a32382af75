/*
 * Wraps one vSphere web-service session to an ESX server and uses it to list virtual machines,
 * take and delete snapshots, and create virtual disks and machines. A constructor either logs in
 * through VimService or adopts a given session, and keeps the property collector and root folder
 * that later queries pass on to the JalderiaEsxManagedObject helpers. EnumerateEsxObjects fills
 * vmlist by walking the inventory from the root folder. The lookup, snapshot and
 * IJalderiaBackupItem members read only that list, so they find nothing until enumeration has run.
 * The CreateNewVM methods locate a datacenter, host, compute resource, resource pool and VM
 * folder, build a VirtualMachineConfigSpec from the host's config target and default devices, and
 * wait on CreateVM_Task.
 */
using System;
using System.Net;
using System.Collections;
using Vim25Api;
using Jalderia.Common;
using Jalderia.Agent.Common;
using System.Collections.Generic;

namespace Jalderia.VmwareEsx
{
    /// <summary>
    /// Root node of the backup item tree: Parent is null and its children are the
    /// JalderiaEsxVirtualMachine objects held in vmlist.
    /// </summary>
    public class JalderiaEsxServer : IJalderiaBackupItemEsx, IJalderiaBackupItem
    {
        /// <summary>
        /// Proxy for every SOAP call in this class. Disconnect sets it back to null, and
        /// internal_init treats a non-null value as an open session that must be logged out before
        /// a new one is made.
        /// </summary>
        internal VimService _service;
        /// <summary>
        /// Result of RetrieveServiceContent. It supplies the property collector, root folder,
        /// session manager, virtual disk manager and about info that the methods below read.
        /// Disconnect sets it to null.
        /// </summary>
        internal ServiceContent ServiceContent;
        /// <summary>
        /// Property collector passed to RetrieveProperties and to each JalderiaEsxManagedObject
        /// helper, so every inventory query runs through it.
        /// </summary>
        protected ManagedObjectReference _propCol;
        /// <summary>
        /// Inventory root. EnumerateEsxObjects starts its traversal here, and the descendant
        /// lookups receive it as their search base.
        /// </summary>
        protected ManagedObjectReference _rootFolder;
        /// <summary>
        /// Reference to the fixed ServiceInstance object. Only internal_init sets it; the
        /// constructor that adopts a session leaves it null.
        /// </summary>
        protected ManagedObjectReference _svcRef;

        /// <summary>
        /// Machines found by EnumerateEsxObjects. Every constructor sets it to a new empty list,
        /// and all the Find methods, the enumerator and the counts read it in insertion order. It
        /// is public, so callers can also change it directly.
        /// </summary>
        public List<JalderiaEsxVirtualMachine> vmlist;
        /// <summary>
        /// Gates LogDebug output. internal_init resets it to false, so a setdebugmode call made
        /// before a reconnect does not carry over.
        /// </summary>
        private bool debugmode;

        /// <summary>
        /// Opens a new session with the full SDK endpoint URL and the given credentials. Any
        /// failure in the web-service calls propagates out of the constructor.
        /// </summary>
        public JalderiaEsxServer(string url, string username, string password)
        {
            internal_init(url, username, password);
        }

        /// <summary>
        /// Exposes the property collector, for example to the machine objects that this server is
        /// passed to.
        /// </summary>
        public ManagedObjectReference GetPropertyCollection()
        {
            return _propCol;
        }
        
        /// <summary>
        /// Connects and logs in. Being public, it can be called again on a live object to
        /// reconnect. Step order matters: the service content must be fetched before Login, because
        /// the session manager reference comes from it.
        /// </summary>
        public void internal_init(string url, string username, string password)
        {
            debugmode = false;
            
            // Ends the previous session before the field is replaced; otherwise the old proxy and
            // server session would be left open with no reference to them.
            if(_service != null)
            {
                Disconnect();
            }

            _service = new VimService();

            _service.Url = url;

            // Holds the session cookie set by Login. The same VimService instance sends it back on
            // later calls, and a fresh container per connection keeps an old session's cookie out
            // of the new one.
            _service.CookieContainer = new CookieContainer();

            _svcRef = new ManagedObjectReference();

            // ServiceInstance is the fixed root object of the vSphere API. RetrieveServiceContent
            // on it works before login and returns the references to every other service.
            _svcRef.type = "ServiceInstance";
            _svcRef.Value = "ServiceInstance";

            ServiceContent = _service.RetrieveServiceContent(_svcRef);
            _propCol = ServiceContent.propertyCollector;
            _rootFolder = ServiceContent.rootFolder;
            // Login is attempted only when the server reports a session manager. Without one, the
            // object stays connected but unauthenticated.
            if (ServiceContent.sessionManager != null)
            {
                _service.Login(ServiceContent.sessionManager, username, password, null);
            }
            // A new empty list replaces the old one, so a reconnect drops every machine found
            // before and EnumerateEsxObjects must run again.
            vmlist = new List<JalderiaEsxVirtualMachine>();
        }
        
        /// <summary>
        /// Builds the endpoint from a bare server name, then connects as the URL constructor does.
        /// </summary>
        public JalderiaEsxServer(JalderiaEsxServerParams arg)
        {
            // Forms the URL as the https scheme, then the server name, then the /sdk path; a port,
            // if wanted, must be part of _server.
            String serverUrl = "https://" + arg._server + "/sdk";
            internal_init(serverUrl,arg._username,arg._password);
        }
        
        /// <summary>
        /// Adopts an already connected service and its content without logging in. _svcRef stays
        /// null, and Disconnect on this object would log out the session the caller handed in.
        /// </summary>
        public JalderiaEsxServer(VimService service, ServiceContent sic)
        {
            _service = service;
            ServiceContent = sic;
            _propCol = ServiceContent.propertyCollector;
            _rootFolder = ServiceContent.rootFolder;
            vmlist = new List<JalderiaEsxVirtualMachine>();
        }

        /// <summary>
        /// Logs out, disposes the proxy and clears both fields. A second call does nothing, because
        /// _service is null by then.
        /// </summary>
        public void Disconnect()
        {
            if (_service != null)
            {
                // Logout must run before ServiceContent is cleared, since it reads the session
                // manager from it.
                _service.Logout(ServiceContent.sessionManager);
                _service.Dispose();
                _service = null;
                ServiceContent = null;
            }
        }

        #region IJalderiaBackupItem Members Impl

        /// <summary>
        /// Yields the machines in vmlist in list order. The list is read lazily, so changes made
        /// before iteration starts are seen.
        /// </summary>
        public IEnumerator<IJalderiaBackupItem> GetEnumerator()
        {
            foreach (JalderiaEsxVirtualMachine vm in this.vmlist)
            {
                yield return vm;
            }
        } 

        /// <summary>
        /// Each read wraps this server in a new JalderiaEsxEnumerable; no enumerable is cached.
        /// </summary>
        public IEnumerable<IJalderiaBackupItem> Items
        {
            get
            {
                JalderiaEsxEnumerable items = new JalderiaEsxEnumerable(this);
                return items;
            }
        }

        /// <summary>
        /// Null marks this server as the top of the backup item hierarchy.
        /// </summary>
        public IJalderiaBackupItem Parent
        {
            get { return null; }
        }

        /// <summary>
        /// Fixed display name; it is not read from the server, so every instance reports the same
        /// text.
        /// </summary>
        public string Name
        {
            get { return "ESX Server"; }
        }

        public string Text
        {
            get { return "ESX Server"; }
        }

        /// <summary>
        /// No extra object is attached to the server node.
        /// </summary>
        public object Tag
        {
            get { return null; }
        }
        #endregion

        #region IJalderiaBackupItemEsx Members Impl

        /// <summary>
        /// Returns the about.apiType string the server reported at connect time, for example
        /// "HostAgent" for a standalone ESX host or "VirtualCenter" for vCenter. It reads
        /// ServiceContent, so it needs a live connection.
        /// </summary>
        public string GetAppType()
        {
            AboutInfo about = ServiceContent.about;
            return about.apiType;
        }

        #endregion

        /*
         * JalderiaEsxServer : The lowest hierarchy of VMWare ESX appliance
         * Virtual machine list is the only thing it contains
         * Below JalderiaEsxVirtualMachine is appear.
         */
        #region VM Handling Blocks

        public int GetNumberOfVMs()
        {
            // Unlike NumberOfVMs there is no null check; it relies on every constructor having
            // created vmlist.
            return vmlist.Count;
        }
        
        public JalderiaEsxVirtualMachine GetVMByIndex(int index)
        {
            // Direct list indexing, so an index outside 0 to Count - 1 throws
            // ArgumentOutOfRangeException.
            return vmlist[index];
        }

        public JalderiaEsxVirtualMachine FindVirtualMachineByName(String name)
        {
            // First machine whose Name equals the argument exactly; string.Equals is ordinal and
            // case-sensitive. Null comes back when vmlist holds no match, including before
            // enumeration.
            foreach(JalderiaEsxVirtualMachine vm in vmlist)
            {
                if(vm.Name.Equals(name))
                {
                    return vm;
                }
            }
            return null;
        }

        /*
         * Find disk by longname and returns it.
         * Longname : reliable disk name which can seperate same named disk in the other vm
         */
        public JalderiaEsxVirtualDisk FindDiskByName(String name)
        {
            // Asks each machine in list order and returns the first disk found. Each machine's own
            // FindDiskByName decides what counts as a match.
            foreach(JalderiaEsxVirtualMachine vm in vmlist)
            {
               JalderiaEsxVirtualDisk d = vm.FindDiskByName(name);
               if(d != null)
               {
                   return d;
               }
            }
            return null;
        }

        /*
         * Find the virtual machine which contain the disk
         * Using longname to determine, not just disk name
         */

        public JalderiaEsxVirtualMachine FindMachineByDiskName(String name)
        {
            // Same scan as FindDiskByName, but returns the machine that answered rather than the
            // disk.
            foreach(JalderiaEsxVirtualMachine vm in vmlist)
            {
                JalderiaEsxVirtualDisk d = vm.FindDiskByName(name);
                if(d != null)
                {
                    return vm;
                }
            }
            return null;
        }
        /*
         * Machine handle name is longname used when calling vmware esx method
         * remove prefix [datastore] and suffix - file name - 
         */

        public JalderiaEsxVirtualMachine FindMachineByHandleName(String name)
        {
            // Each machine's IsMachineHandleName decides the match; the first machine in list
            // order that accepts the name is returned.
            foreach(JalderiaEsxVirtualMachine vm in vmlist)
            {
                if(vm.IsMachineHandleName(name))
                {
                    return vm;
                }
            }
            return null;
        }

        public JalderiaEsxVirtualMachineSnapshot FindSnapshotByHandleName(String name)
        {
            // Searches the snapshots of each machine in turn; the first non-null result wins, and
            // null means no machine knew the handle name.
            foreach(JalderiaEsxVirtualMachine vm in vmlist)
            {
                JalderiaEsxVirtualMachineSnapshot s = vm.FindSnapshotByHandleName(name);
                if(s != null)
                {
                    return s;
                }
            }
            return null;
        }

        #endregion

        #region Inherit of IJalderiaBackupItem and IJalderiaBackupItemEsx

        public int NumberOfVMs()
        {
            // Null-safe count used by ItemCount, giving 0 when vmlist is null.
            if (vmlist != null)
            {
                return vmlist.Count;
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Interface count; it equals the number of machines because the server node has no other
        /// children.
        /// </summary>
        public int ItemCount { get { return NumberOfVMs(); } }
        #endregion
        
        
        #region JalderiaEsxServer 기타 등등
        
        /*
         * Enumeration function for getting virtual machines.
         * When second argument is provided to this function, which is "True",
         * only new virtual machines are added to the virtual machine list.
         * Default option of refresh is "False", which means that every
         * machine found is added.
         */
        public void EnumerateEsxObjects()
        {
            // Default call appends every machine found, without checking for entries already in
            // vmlist.
            EnumerateEsxObjects(false);
        }
        public void EnumerateEsxObjects(bool refresh)
        {
            // Collects the machines that belong to a resource pool. It has no selectSet, so
            // traversal stops at those machines.
            TraversalSpec rpToVm = new TraversalSpec();
            rpToVm.name = "rpToVm";
            rpToVm.type = "ResourcePool";
            rpToVm.path = "vm";
            rpToVm.skip = false;
            
            // Follows child pools. Naming itself in its own selectSet makes the walk recursive, so
            // pools nested at any depth are visited, and rpToVm picks up each pool's machines.
            TraversalSpec rpToRp = new TraversalSpec();
            rpToRp.name = "rpToRp";
            rpToRp.type = "ResourcePool";
            rpToRp.path = "resourcePool";
            rpToRp.skip = false;
            rpToRp.selectSet = new SelectionSpec[2];
            rpToRp.selectSet[0] = new SelectionSpec();
            rpToRp.selectSet[0].name = "rpToRp";
            rpToRp.selectSet[1] = new SelectionSpec();
            rpToRp.selectSet[1].name = "rpToVm";

            // Enters a compute resource's root pool and continues with the same two pool specs, so
            // every pool under a cluster or standalone host is covered.
            TraversalSpec crToRp = new TraversalSpec();
            crToRp.name = "crToRp";
            crToRp.type = "ComputeResource";
            crToRp.path = "resourcePool";
            crToRp.skip = false;
            crToRp.selectSet = new SelectionSpec[2];
            crToRp.selectSet[0] = new SelectionSpec();
            crToRp.selectSet[0].name = "rpToRp";
            crToRp.selectSet[1] = new SelectionSpec();
            crToRp.selectSet[1].name = "rpToVm";
            
            // Reaches the hosts of a compute resource. It has no selectSet, so the walk collects
            // the hosts but goes no further from them.
            TraversalSpec crToH = new TraversalSpec();
            crToH.name = "crToH";
            crToH.type = "ComputeResource";
            crToH.path = "host";
            crToH.skip = false;
            
            // Datacenter to host folder, then back into visitFolders so nested folders, compute
            // resources and pools under it are walked.
            TraversalSpec dcToHf = new TraversalSpec();
            dcToHf.name = "dcToHf";
            dcToHf.type = "Datacenter";
            dcToHf.path = "hostFolder";
            dcToHf.skip = false;
            dcToHf.selectSet = new SelectionSpec[1];
            dcToHf.selectSet[0] = new SelectionSpec();
            dcToHf.selectSet[0].name = "visitFolders";
            
            // Datacenter to VM folder, then back into visitFolders; machines filed in folders are
            // found along this route.
            TraversalSpec dcToVmf = new TraversalSpec();
            dcToVmf.name = "dcToVmf";
            dcToVmf.type = "Datacenter";
            dcToVmf.path = "vmFolder";
            dcToVmf.skip = false;
            dcToVmf.selectSet = new SelectionSpec[1];
            dcToVmf.selectSet[0] = new SelectionSpec();
            dcToVmf.selectSet[0].name = "visitFolders";
            
            // Host to its machines. It can only take effect where a HostSystem is the current
            // object, and visitFolders lists it by name.
            TraversalSpec HToVm = new TraversalSpec();
            HToVm.name = "HToVm";
            HToVm.type = "HostSystem";
            HToVm.path = "vm";
            HToVm.skip = false;
            HToVm.selectSet = new SelectionSpec[1];
            HToVm.selectSet[0] = new SelectionSpec();
            HToVm.selectSet[0].name = "visitFolders";
            
            // Hub of the traversal. A spec named in a selectSet applies only when the current
            // object's type matches that spec's type, so listing all seven here lets one Folder
            // node lead into datacenters, compute resources, hosts and pools.
            TraversalSpec visitFolders = new TraversalSpec();
            visitFolders.name = "visitFolders";
            visitFolders.type = "Folder";
            visitFolders.path = "childEntity";
            visitFolders.skip = false;
            visitFolders.selectSet = new SelectionSpec[7];
            
            visitFolders.selectSet[0] = new SelectionSpec();
            visitFolders.selectSet[0].name = "visitFolders";
            visitFolders.selectSet[1] = new SelectionSpec();
            visitFolders.selectSet[1].name = "dcToHf";
            visitFolders.selectSet[2] = new SelectionSpec();
            visitFolders.selectSet[2].name = "dcToVmf";
            visitFolders.selectSet[3] = new SelectionSpec();
            visitFolders.selectSet[3].name = "crToH";
            visitFolders.selectSet[4] = new SelectionSpec();
            visitFolders.selectSet[4].name = "crToRp";
            visitFolders.selectSet[5] = new SelectionSpec();
            visitFolders.selectSet[5].name = "HToVm";
            visitFolders.selectSet[6] = new SelectionSpec();
            visitFolders.selectSet[6].name = "rpToVm";
            
            // Every named spec must appear in this objectSet selectSet; the name-only
            // SelectionSpec references above resolve against these eight definitions.
            SelectionSpec[] ospec = {visitFolders, dcToVmf, dcToHf, crToH, crToRp, rpToRp, HToVm, rpToVm};

            // Asks only for the name property, and sets all to false with allSpecified true so the
            // server returns just that path. ManagedEntity matches every inventory type, so
            // folders, datacenters, hosts and pools come back too.
            PropertySpec[] propspec = new PropertySpec[1];
            propspec[0] = new PropertySpec();
            propspec[0].all = false;
            propspec[0].allSpecified = true;
            propspec[0].pathSet = new String[1];
            propspec[0].pathSet[0] = "name";
            propspec[0].type = "ManagedEntity";
            
            // With skip false, the root folder itself is included in the results as well as
            // everything reached from it.
            PropertyFilterSpec propfilterspec = new PropertyFilterSpec();
            propfilterspec.propSet = propspec;
            propfilterspec.objectSet = new ObjectSpec[1];
            propfilterspec.objectSet[0] = new ObjectSpec();
            propfilterspec.objectSet[0].obj = _rootFolder;
            propfilterspec.objectSet[0].skip = false;
            propfilterspec.objectSet[0].selectSet = ospec;
            // One round trip returns every object the traversal reached; machines are then picked
            // out on the client by type.
            ObjectContent[] ocarr = _service.RetrieveProperties(_propCol, new PropertyFilterSpec[] { propfilterspec });
            
            // A null result means nothing matched, and vmlist is left as it was.
            if (ocarr != null)
            {
                ObjectContent oc = null;
                ManagedObjectReference mor = null;
                for (int i = 0; i < ocarr.Length; i++)
                {
                    oc = ocarr[i];
                    mor = oc.obj;
                    DynamicProperty[] dps = oc.propSet;
                    // Only references of type VirtualMachine become list entries; every other
                    // entity returned by the traversal is ignored.
                    if (mor.type.Equals("VirtualMachine"))
                    {
                        JalderiaEsxVirtualMachine pevm = new JalderiaEsxVirtualMachine(mor, this);
                        // In refresh mode a machine is added only when no entry with the same name
                        // exists. Existing entries are kept as they are, and machines that have
                        // gone from the server stay in the list.
                        if (refresh)
                        {
                            JalderiaEsxVirtualMachine pevmlast = FindVirtualMachineByName(pevm._vmName);
                            if (pevmlast == null)
                            {
                                vmlist.Add(pevm);
                            }
                        }
                        else
                        {
                            // Without refresh nothing is cleared first, so calling this twice
                            // lists each machine twice.
                            vmlist.Add(pevm);
                        }
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Takes a new snapshot of the machine that owns a live disk and returns the name of the
        /// same disk inside that snapshot. Null is returned when the disk is unknown, the snapshot
        /// fails, or the snapshot or disk cannot be found after refresh.
        /// </summary>
        public String CreateSnapshitAndGetDiskName(String diskname, String newsnapshotname)
        {
            // Searches the cached vmlist, so EnumerateEsxObjects must have run before a disk name
            // can match.
            JalderiaEsxVirtualDisk disk = FindDiskByName(diskname);
            if (disk == null)
            {
                Console.WriteLine("CSGDN: No such disk found\n");
                return null;
            }
            // A disk with no owning machine belongs to a snapshot. Its name is returned unchanged
            // and no new snapshot is taken.
            if (disk._vmparent == null)
            {
                Console.WriteLine("CSGDN: Disk is already snapshot disk\n");

                // 이미 스냅샷 디스크임. 
                return diskname;
            }
            // disk number
            int diskkey = disk._key;

            // The device key is kept because the same disk keeps its key in the snapshot, so it
            // links the live disk to its copy.
            JalderiaEsxVirtualMachine diskvm = disk._vmparent;

            // create snapshot -- 스냅샷 생성 요청
            bool snapresult = diskvm.CreateSnapshot(newsnapshotname, "JALDERIA backup");
            if (!snapresult)
            {
                Console.WriteLine("CSGDN: Error creating snapshot");
                return null;
            }
            // The machine's snapshot data must be reloaded first; otherwise FindSnapshotByName
            // would not see the snapshot just made.
            diskvm.RefreshVMAfterSnapshot(newsnapshotname);
            JalderiaEsxVirtualMachineSnapshot pevms;
            pevms = diskvm.FindSnapshotByName(newsnapshotname);
            if (pevms == null)
            {
                Console.WriteLine("CSGDN: Can't find snapshot after refresh");
                return null;
            }
            JalderiaEsxVirtualDisk pevd;
            // Picks the snapshot's disk by the key saved from the live disk. For example, a live
            // disk with key 2000 maps to the snapshot disk that also has key 2000.
            pevd = pevms.FindDiskByKey(diskkey);
            if (pevd == null)
            {
                Console.WriteLine("CSGDN: Can't find disk by key after refresh");
                return null;
            }
            return pevd._diskName;
        }

        //Delete VM Snapshot
        public bool DeleteSnapshotByDiskName(String diskname)
        {
            // Deletes the snapshot that a snapshot disk belongs to. It returns false for unknown
            // disks, for disks of a running machine state, when no owning machine is found, or
            // when deletion fails.
            JalderiaEsxVirtualDisk disk = FindDiskByName(diskname);
            if (disk == null)
            {
                Console.WriteLine("DSBDN: Disk not found\n");
                return false;
            }
            // A disk with an owning machine is part of the live state, not a snapshot, so there is
            // nothing to delete.
            if (disk._vmparent != null)
            {
                Console.WriteLine("DSBDN: Disk is related to current VM state\n");

                return false;
            }
            // A snapshot disk reaches its machine through its snapshot, so deletion runs on that
            // machine with the snapshot's own reference.
            JalderiaEsxVirtualMachineSnapshot pevms = disk._snapparent;
            JalderiaEsxVirtualMachine pevm = pevms.GetVMParent();
            if (pevm == null)
            {
                Console.WriteLine("DSBDN: Can't get VM for disk snapshot\n");
                return false;
            }
            
            bool result;
            result = pevm.DeleteSnapshot(pevms._snapmor);
            if (result)
            {
                // After a successful delete the machine's cached snapshots are refreshed, and that
                // refresh result becomes the return value.
                result = pevm.RefreshVMAfterDeleteSnapshot(pevms);
                return result;
            }
            Console.WriteLine("DSBDN: Snapshot delete failed\n");
            return false;
        }
        
        /*
         * The followings are ESX VM creation functions
         */
        public bool CreateVirtualDiskFromScratch(String diskname, String adaptertype, String disktype, long sizeKb)
        {
            // virtualDiskManager is a member of the service content, not a property of the root folder.
            object[] dcprops = new object[] { ServiceContent.virtualDiskManager };
            
                // The object array only wraps the reference, so this cast unpacks the single
                // virtual disk manager reference.
                ManagedObjectReference vdmmor = (ManagedObjectReference)dcprops[0];

                // A server with no virtual disk manager cannot create disks, so the method stops
                // here.
                if (vdmmor == null)
                {
                    Console.WriteLine("Failed to retrive vdmmor");
                    return false;
                }
                Console.WriteLine("Success retrive vdmmor");
                // Describes the new disk. adapterType and diskType pass through as given, and
                // capacityKb takes kilobytes, not megabytes.
                FileBackedVirtualDiskSpec vspec = new FileBackedVirtualDiskSpec();
                vspec.adapterType = adaptertype;
                vspec.diskType = disktype;
                vspec.capacityKb = sizeKb;
                // The datacenter argument is null, so diskname has to be a full datastore path
                // such as "[ds1] vm/disk.vmdk".
                ManagedObjectReference outTask = _service.CreateVirtualDisk_Task(vdmmor, diskname, null, vspec);
                
                // Blocks until the task ends. Only the exact string "success" counts as created;
                // any other result returns false.
                string resultvc = JalderiaEsxManagedObject.WaitForTask(_service, _propCol, outTask);
                if (resultvc == "success")
                {
                    return true;
                }
                return false;
        }

        /// <summary>
        /// Turns LogDebug console output on or off for this instance.
        /// </summary>
        public void setdebugmode(bool mode)
        {
            debugmode = mode;
        }

        /// <summary>
        /// Writes to the console only when debug mode is on; otherwise the message is dropped.
        /// </summary>
        public void LogDebug(string s)
        {
            if (debugmode)
            {
                Console.WriteLine(s);
            }
        }

        /// <summary>
        /// Each wrapper forwards to the JalderiaEsxManagedObject helper of the same name, adding
        /// this session's service, property collector and, where taken, the root folder.
        /// </summary>
        internal ManagedObjectReference WrapGetDecendentMoRef(ManagedObjectReference root, string type, string name)
        {
            return JalderiaEsxManagedObject.GetDecendentMoRef(_service, _propCol, _rootFolder, root, type, name);
        }
        
        /// <summary>
        /// Reads one reference-valued property of an object, such as a compute resource's
        /// environmentBrowser or resource pool.
        /// </summary>
        internal ManagedObjectReference WrapGetMoRefProp(ManagedObjectReference objMor, string propName)
        {
            return JalderiaEsxManagedObject.GetMoRefProp(_service, _propCol, objMor, propName);
        }
        
        internal ArrayList WrapGetDecendentMoRefs(ManagedObjectReference root, string type)
        {
            return JalderiaEsxManagedObject.GetDecendentMoRefs(_service, _propCol, _rootFolder, root, type);
        }
        
        /// <summary>
        /// Used by the CreateNewVM methods to list compute resources under a host folder.
        /// </summary>
        internal ArrayList WrapGetDecendentMoRefs1(ManagedObjectReference root, string type)
        {
        	return JalderiaEsxManagedObject.GetDecendentMoRefs1(_service, _propCol, _rootFolder, root, type);
        }
        
        internal ManagedObjectReference WrapGetFirstDecendentMoRef(ManagedObjectReference root, string type)
        {
            return JalderiaEsxManagedObject.GetFirstDecendentMoRef(_service, _propCol, _rootFolder, root, type);	
        }

        /// <summary>
        /// Returns the raw property value as object; callers cast it to the type they expect for
        /// that property name.
        /// </summary>
        internal object WrapGetDynamicProperty(ManagedObjectReference mor, string propName)
        {
        	return JalderiaEsxManagedObject.GetDynamicProperty(_service, _propCol, mor, propName);
		}
        
        /// <summary>
        /// A compute resource's environment browser reports which networks and datastores the given
        /// host can offer a new machine.
        /// </summary>
        internal ConfigTarget getConfigTargetForHost(ManagedObjectReference computeResMor, ManagedObjectReference hostMor)
        {
        	ManagedObjectReference envBrowser = WrapGetMoRefProp(computeResMor, "environmentBrowser");
            ConfigTarget configTarget = _service.QueryConfigTarget(envBrowser, hostMor);
            return configTarget;
		}

        /// <summary>
        /// Asks the environment browser for the default config option of the host; a null key
        /// selects the default. Returns that option's default devices, or null when no option comes
        /// back.
        /// </summary>
        internal VirtualDevice[] getDefaultDevices(ManagedObjectReference computeResMor, ManagedObjectReference hostMor)
        {
            ManagedObjectReference envBrowser = WrapGetMoRefProp(computeResMor, "environmentBrowser");
            VirtualMachineConfigOption configOpt = _service.QueryConfigOption(envBrowser, null, hostMor);
            
            VirtualDevice[] defaultDevices = null;
            if(configOpt == null)
            {
                return null;
            }
            defaultDevices = configOpt.defaultDevice;

            return defaultDevices;
        }

        /// <summary>
        /// Wraps a datastore name in brackets, so "ds1" gives "[ds1]". A null or empty name gives
        /// "[Local]".
        /// </summary>
        internal string getDatastoreVolumeName(string volName)
        {
            string retStr = null;
            if(volName != null && volName.Length > 0)
            {
                retStr = "[" + volName + "]";
            }
            else
            {
            	//default is internal storage
                retStr = "[Local]";
            }

            return retStr;
        }

        /// <summary>
        /// Builds an add spec with file creation for a flat, thick, persistent disk on the given
        /// controller at unit 0, with key 0.
        /// </summary>
        internal VirtualDeviceConfigSpec createVirtualDisk(string volName, int diskCtlrKey, ManagedObjectReference datastoreRef, int diskSizeMB)
        {
            string watchyou = getDatastoreVolumeName(volName);
            VirtualDeviceConfigSpec diskSpec = new VirtualDeviceConfigSpec();
            diskSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
            diskSpec.fileOperationSpecified = true;
            diskSpec.operation = VirtualDeviceConfigSpecOperation.add;
            diskSpec.operationSpecified = true;

            VirtualDisk virtDisk = new VirtualDisk();
            VirtualDiskFlatVer2BackingInfo virtDiskBackInfo = new VirtualDiskFlatVer2BackingInfo();
            
            // The backing file name is only the bracketed datastore name, such as "[ds1]", with no
            // folder or file part.
            virtDiskBackInfo.fileName = watchyou;
            virtDiskBackInfo.diskMode = "persistent";
            virtDiskBackInfo.thinProvisioned = false;
            virtDiskBackInfo.thinProvisionedSpecified = true;
            virtDisk.key = 0;
            virtDisk.controllerKey = diskCtlrKey;
            virtDisk.unitNumber = 0;
            virtDisk.backing = virtDiskBackInfo;
            // diskSizeMB is in megabytes; capacityInKB takes kilobytes.
            virtDisk.capacityInKB = (long)diskSizeMB * 1024;
            virtDisk.controllerKeySpecified = true;
            virtDisk.unitNumberSpecified = true;
            
            diskSpec.device = virtDisk;
            return diskSpec;
        }

        /// <summary>
        /// Same as createVirtualDisk, but the caller chooses the device key and unit number, so
        /// several disks can share one spec list without clashing.
        /// </summary>
        internal VirtualDeviceConfigSpec createVirtualDiskEx(string volName, int diskCtlrKey, ManagedObjectReference datastoreRef, int diskSizeMB, int diskKey, int unitNumber)
        {
            string watchyou = getDatastoreVolumeName(volName);
            VirtualDeviceConfigSpec diskSpec = new VirtualDeviceConfigSpec();
            diskSpec.fileOperation = VirtualDeviceConfigSpecFileOperation.create;
            diskSpec.fileOperationSpecified = true;
            diskSpec.operation = VirtualDeviceConfigSpecOperation.add;
            diskSpec.operationSpecified = true;

            VirtualDisk virtDisk = new VirtualDisk();
            VirtualDiskFlatVer2BackingInfo virtDiskBackInfo = new VirtualDiskFlatVer2BackingInfo();
            
            // The unit number is appended to the bracketed datastore name, so datastore "ds1" with
            // unit 2 gives "[ds1]2".
            virtDiskBackInfo.fileName = watchyou+unitNumber.ToString();
            virtDiskBackInfo.diskMode = "persistent";
            virtDiskBackInfo.thinProvisioned = false;
            virtDiskBackInfo.thinProvisionedSpecified = true;
            virtDisk.key = diskKey;
            virtDisk.controllerKey = diskCtlrKey;
            virtDisk.unitNumber = unitNumber;
            virtDisk.backing = virtDiskBackInfo;
            // The cast to long comes before the multiply, so large sizes do not overflow int. For
            // example, 4096 MB becomes 4,194,304 KB.
            virtDisk.capacityInKB = (long)diskSizeMB * 1024;
            virtDisk.controllerKeySpecified = true;
            virtDisk.unitNumberSpecified = true;
            
            diskSpec.device = virtDisk;
            return diskSpec;
        }
        
        

       /// <summary>
       /// Builds a spec for a machine with one BusLogic SCSI controller, a floppy, an optional
       /// CD-ROM and NIC, and two disks of diskSizeMB each. Datastore problems are thrown as
       /// exceptions.
       /// </summary>
       public VirtualMachineConfigSpec createVMConfigSpec(string vmName, string datastoreName, int diskSizeMB, ManagedObjectReference computeResMor, ManagedObjectReference hostMor)
        {
            // Both host queries go through the compute resource's environment browser, so
            // computeResMor must be the resource that contains hostMor.
            ConfigTarget configTarget = getConfigTargetForHost(computeResMor, hostMor);

            VirtualDevice[] defaultDevices = getDefaultDevices(computeResMor, hostMor);
            

            VirtualMachineConfigSpec vmSpec = new VirtualMachineConfigSpec();

                
            // Uses the first network the host reports as accessible; networkName stays null when
            // none is accessible or the list is null.
            string networkName = null;
            if(configTarget.network != null)
            {
                for(int i=0; i<configTarget.network.Length;i++)
                {
                    VirtualMachineNetworkInfo netArr = configTarget.network[i];
                    NetworkSummary net = netArr.network;
                    if(net.accessible)
                    {
                        networkName = net.name;
                        break;
                    }
                }
            }
            // Find datastore name and ManagedObjectReference
            ManagedObjectReference datastoreRef = null;
            // A named datastore must exist and be accessible. The first entry with that name
            // decides: an inaccessible match throws at once instead of looking further.
            if(datastoreName != null)
            {
                bool found = false;
                for(int i=0; i<configTarget.datastore.Length; i++)
                {
                    VirtualMachineDatastoreInfo vmdsi = configTarget.datastore[i];
                    DatastoreSummary datastore = vmdsi.datastore;
                     if (datastore.name.Equals(datastoreName)) {
                          found = true;
                          if (datastore.accessible) {
                              datastoreName = datastore.name;
                              datastoreRef = datastore.datastore;
                              break;
                           }
                           else
                           {
                            throw new System.Exception("Specified Datastore is not accessible");
                            }
                    }
                }
                 if (!found){
                    throw new System.Exception("Specified Datastore is not Found");
                 }
            } else {
                // With no name given, the first accessible datastore in the config target is used,
                // and its name replaces the null argument.
                bool found = false;
                for(int i=0; i<configTarget.datastore.Length; i++)
                {
                    VirtualMachineDatastoreInfo vmdsi = configTarget.datastore[i];
                    DatastoreSummary datastore = vmdsi.datastore;
                    if(datastore.accessible)
                    {
                        datastoreName = datastore.name;
                        datastoreRef = datastore.datastore;
                        found = true;
                        break;
                    }
                }
                if(!found)
                {
                    throw new System.Exception("No Datastore found on host");
                }
             }

            // vmPathName is only the bracketed datastore name, such as "[ds1]"; the same text
            // prefixes the CD image and disk file names below.
            string watchyou = getDatastoreVolumeName(datastoreName);
            VirtualMachineFileInfo vmfi = new VirtualMachineFileInfo();
            vmfi.vmPathName = watchyou; 
            vmSpec.files = vmfi;

            // Key 1 ties the new controller to both disks, which set controllerKey to this value.
            int diskCtlrKey = 1;

            VirtualDeviceConfigSpec scsiCtlrSpec = new VirtualDeviceConfigSpec();
            scsiCtlrSpec.operation = VirtualDeviceConfigSpecOperation.add;
            scsiCtlrSpec.operationSpecified = true;
            // The new controller goes on bus 0 with no bus sharing.
            VirtualBusLogicController scsiCtlr = new VirtualBusLogicController();
            scsiCtlr.busNumber = 0;
            scsiCtlrSpec.device = scsiCtlr;
            scsiCtlr.key = diskCtlrKey;
            scsiCtlr.sharedBus = VirtualSCSISharing.noSharing;
            String scsiTypeName = scsiCtlr.GetType().Name;

            VirtualDevice ideCtlr = null;
            // Finds the first default device whose runtime type name is VirtualIDEController; the
            // CD-ROM is attached to it.
            for(int d=0; d< defaultDevices.Length; d++)
            {
                if(defaultDevices[d].GetType().Name.Equals("VirtualIDEController"))
                {
                    ideCtlr = defaultDevices[d];
                    break;
                }
            }
        
            // Floppy with key 3 backed by the host's /dev/fd0 device.
            VirtualDeviceConfigSpec floppySpec = new VirtualDeviceConfigSpec();
            floppySpec.operation = VirtualDeviceConfigSpecOperation.add;
            floppySpec.operationSpecified = true;
            VirtualFloppy floppy = new VirtualFloppy();
            VirtualFloppyDeviceBackingInfo flpBacking = new VirtualFloppyDeviceBackingInfo();
            flpBacking.deviceName = "/dev/fd0";
            floppy.backing = flpBacking;
            floppy.key = 3;
            floppySpec.device = floppy;

            VirtualDeviceConfigSpec cdSpec = null;
            // The CD-ROM is built only when an IDE controller exists. It uses the default
            // controller's key, unit 0, key 20, and an ISO named testcd.iso on the chosen
            // datastore.
            if(ideCtlr != null)
            {
                cdSpec = new VirtualDeviceConfigSpec();
                cdSpec.operation = VirtualDeviceConfigSpecOperation.add;
                cdSpec.operationSpecified = true;
                VirtualCdrom cdrom = new VirtualCdrom();
                VirtualCdromIsoBackingInfo cdDeviceBacking = new VirtualCdromIsoBackingInfo();
                cdDeviceBacking.datastore = datastoreRef;
                cdDeviceBacking.fileName = watchyou + "testcd.iso";
                cdrom.backing = cdDeviceBacking;
                cdrom.key = 20;
                cdrom.controllerKey = ideCtlr.key;
                cdrom.controllerKeySpecified = true;
                cdrom.unitNumberSpecified = true;
                cdrom.unitNumber = 0;
                cdSpec.device = cdrom;
            }

            VirtualDeviceConfigSpec[] diskSpecs = new VirtualDeviceConfigSpec[2];
            diskSpecs[0] = createVirtualDiskEx(datastoreName, diskCtlrKey, datastoreRef, diskSizeMB,0,0);
            // The second disk takes key -1; key 1 is the SCSI controller's.
            diskSpecs[1] = createVirtualDiskEx(datastoreName, diskCtlrKey, datastoreRef, diskSizeMB,-1,1);

            VirtualDeviceConfigSpec nicSpec = new VirtualDeviceConfigSpec();
            // With no accessible network the NIC spec is left with no device or operation, but it
            // still fills its slot in the device list.
            if(networkName != null)
            {
                nicSpec.operation = VirtualDeviceConfigSpecOperation.add;
                nicSpec.operationSpecified = true;
                VirtualEthernetCard nic =  new VirtualPCNet32();
                VirtualEthernetCardNetworkBackingInfo nicBacking = new VirtualEthernetCardNetworkBackingInfo();
                nicBacking.deviceName = networkName;
                nic.addressType = "generated";
                nic.backing = nicBacking;
                nic.key = 4;
                nicSpec.device = nic;
            }

            VirtualDeviceConfigSpec[] deviceConfigSpec = null;
            // With IDE the list holds six specs: controller, floppy, first disk, CD-ROM, NIC,
            // second disk. Without IDE it holds five, with the NIC at 3 and the second disk at 4.
            if(ideCtlr != null)
            {
                deviceConfigSpec = new VirtualDeviceConfigSpec[6];
                deviceConfigSpec[5] = diskSpecs[1];

                deviceConfigSpec[3] = cdSpec;
                deviceConfigSpec[4] = nicSpec;
            }
            else
            {
                deviceConfigSpec = new VirtualDeviceConfigSpec[5];
                deviceConfigSpec[4] = diskSpecs[1];

                deviceConfigSpec[3] = nicSpec;
            }
            deviceConfigSpec[0] = scsiCtlrSpec;
            deviceConfigSpec[1] = floppySpec;
            deviceConfigSpec[2] = diskSpecs[0];
            vmSpec.deviceChange = deviceConfigSpec;
             
            return vmSpec;
        }
        /*
         * Create config spec for new ESX virtual machine
         */
        public VirtualMachineConfigSpec createVMConfigSpecEx(string vmName, string datastoreName, int[] diskSizeMB, ManagedObjectReference computeResMor, ManagedObjectReference hostMor)
        {
            // Same steps as createVMConfigSpec, except that diskSizeMB holds one size per disk and
            // every disk goes on the single BusLogic controller with key 1.
            ConfigTarget configTarget = getConfigTargetForHost(computeResMor, hostMor);

            VirtualDevice[] defaultDevices = getDefaultDevices(computeResMor, hostMor);
            

            VirtualMachineConfigSpec vmSpec = new VirtualMachineConfigSpec();

                
            string networkName = null;
            if(configTarget.network != null)
            {
                for(int i=0; i<configTarget.network.Length;i++)
                {
                    VirtualMachineNetworkInfo netArr = configTarget.network[i];
                    NetworkSummary net = netArr.network;
                    if(net.accessible)
                    {
                        networkName = net.name;
                        break;
                    }
                }
            }
            // Find datastore name and ManagedObjectReference
            ManagedObjectReference datastoreRef = null;
            if(datastoreName != null)
            {
                bool found = false;
                for(int i=0; i<configTarget.datastore.Length; i++)
                {
                    VirtualMachineDatastoreInfo vmdsi = configTarget.datastore[i];
                    DatastoreSummary datastore = vmdsi.datastore;
                     if (datastore.name.Equals(datastoreName)) {
                          found = true;
                          if (datastore.accessible) {
                              datastoreName = datastore.name;
                              datastoreRef = datastore.datastore;
                              break;
                           }
                           else
                           {
                            throw new System.Exception("Specified Datastore is not accessible");
                            }
                    }
                }
                 if (!found){
                    throw new System.Exception("Specified Datastore is not Found");
                 }
            } else {
                bool found = false;
                for(int i=0; i<configTarget.datastore.Length; i++)
                {
                    VirtualMachineDatastoreInfo vmdsi = configTarget.datastore[i];
                    DatastoreSummary datastore = vmdsi.datastore;
                    if(datastore.accessible)
                    {
                        datastoreName = datastore.name;
                        datastoreRef = datastore.datastore;
                        found = true;
                        break;
                    }
                }
                if(!found)
                {
                    throw new System.Exception("No Datastore found on host");
                }
             }

            string watchyou = getDatastoreVolumeName(datastoreName);
            VirtualMachineFileInfo vmfi = new VirtualMachineFileInfo();
            vmfi.vmPathName = watchyou; 
            vmSpec.files = vmfi;

            int diskCtlrKey = 1;

            VirtualDeviceConfigSpec scsiCtlrSpec = new VirtualDeviceConfigSpec();
            scsiCtlrSpec.operation = VirtualDeviceConfigSpecOperation.add;
            scsiCtlrSpec.operationSpecified = true;
            VirtualBusLogicController scsiCtlr = new VirtualBusLogicController();
            scsiCtlr.busNumber = 0;
            scsiCtlrSpec.device = scsiCtlr;
            scsiCtlr.key = diskCtlrKey;
            scsiCtlr.sharedBus = VirtualSCSISharing.noSharing;
            String scsiTypeName = scsiCtlr.GetType().Name;

            VirtualDevice ideCtlr = null;
            for(int d=0; d< defaultDevices.Length; d++)
            {
                if(defaultDevices[d].GetType().Name.Equals("VirtualIDEController"))
                {
                    ideCtlr = defaultDevices[d];
                    break;
                }
            }
        
            VirtualDeviceConfigSpec floppySpec = new VirtualDeviceConfigSpec();
            floppySpec.operation = VirtualDeviceConfigSpecOperation.add;
            floppySpec.operationSpecified = true;
            VirtualFloppy floppy = new VirtualFloppy();
            VirtualFloppyDeviceBackingInfo flpBacking = new VirtualFloppyDeviceBackingInfo();
            flpBacking.deviceName = "/dev/fd0";
            floppy.backing = flpBacking;
            floppy.key = 3;
            floppySpec.device = floppy;

            VirtualDeviceConfigSpec cdSpec = null;
            if(ideCtlr != null)
            {
                cdSpec = new VirtualDeviceConfigSpec();
                cdSpec.operation = VirtualDeviceConfigSpecOperation.add;
                cdSpec.operationSpecified = true;
                VirtualCdrom cdrom = new VirtualCdrom();
                VirtualCdromIsoBackingInfo cdDeviceBacking = new VirtualCdromIsoBackingInfo();
                cdDeviceBacking.datastore = datastoreRef;
                cdDeviceBacking.fileName = watchyou + "testcd.iso";
                cdrom.backing = cdDeviceBacking;
                cdrom.key = 20;
                cdrom.controllerKey = ideCtlr.key;
                cdrom.controllerKeySpecified = true;
                cdrom.unitNumberSpecified = true;
                cdrom.unitNumber = 0;
                cdSpec.device = cdrom;
            }
            // An empty diskSizeMB gives no disks; the controller, floppy, CD-ROM and NIC specs are
            // still added.
            VirtualDeviceConfigSpec[] diskSpecs = new VirtualDeviceConfigSpec[diskSizeMB.Length];
            for (int q = 0; q < diskSizeMB.Length; q++)
            {
                // The unit number is the array index and the disk key its negative, which is never
                // the controller's (1), floppy's (3) or nic's (4) key. All disks share SCSI
                // controller key 1. For example, three disks get units 0, 1 and 2, keys 0, -1, -2.
                diskSpecs[q] = createVirtualDiskEx(datastoreName, diskCtlrKey, datastoreRef, diskSizeMB[q], -q, q);
            }

            VirtualDeviceConfigSpec nicSpec = new VirtualDeviceConfigSpec();
            if(networkName != null)
            {
                nicSpec.operation = VirtualDeviceConfigSpecOperation.add;
                nicSpec.operationSpecified = true;
                VirtualEthernetCard nic =  new VirtualPCNet32();
                VirtualEthernetCardNetworkBackingInfo nicBacking = new VirtualEthernetCardNetworkBackingInfo();
                nicBacking.deviceName = networkName;
                nic.addressType = "generated";
                nic.backing = nicBacking;
                nic.key = 4;
                nicSpec.device = nic;
            }

            // With IDE the list is controller, floppy, CD-ROM, NIC, then the disks from index 4.
            // Without IDE it is controller, floppy, NIC, then the disks from index 3. For example,
            // two disks with IDE need six slots.
            VirtualDeviceConfigSpec[] deviceConfigSpec = null;
            if(ideCtlr != null)
            {
                deviceConfigSpec = new VirtualDeviceConfigSpec[4 + diskSizeMB.Length];
                for (int z = 0; z < diskSizeMB.Length; z++)
                {
                    deviceConfigSpec[4 + z] = diskSpecs[z];
                }
                deviceConfigSpec[2] = cdSpec;
                deviceConfigSpec[3] = nicSpec;
            }
            else
            {
                deviceConfigSpec = new VirtualDeviceConfigSpec[3 + diskSizeMB.Length];
                for (int z = 0; z < diskSizeMB.Length; z++)
                {
                    deviceConfigSpec[3 + z] = diskSpecs[z];
                }
                deviceConfigSpec[2] = nicSpec;
            }
            deviceConfigSpec[0] = scsiCtlrSpec;
            deviceConfigSpec[1] = floppySpec;

            vmSpec.deviceChange = deviceConfigSpec;
             
            return vmSpec;
        }

        /// <summary>
        /// Places disks on the two default IDE controllers, creating no controller specs. The first
        /// disk goes on the bus 0 controller and every later disk on the bus 1 controller.
        /// </summary>
        internal VirtualDeviceConfigSpec[] CreateIDEDiskConfigEx(string datastoreName, ManagedObjectReference datastoreRef, int[] diskSizeMB, VirtualDevice ideCtrl, VirtualDevice ideCtrl2)
        {
            VirtualDeviceConfigSpec[] diskSpecs = new VirtualDeviceConfigSpec[diskSizeMB.Length];
            for (int q = 0; q < diskSizeMB.Length; q++)
            {
                int ctlrKey;
                
                // The first disk (q = 0) uses ideCtrl, whose unit 0 holds the CD-ROM in
                // createVMConfigSpecEx2, so it takes unit 1. All later disks use ideCtrl2.
                if (q > 0)
                {
                    ctlrKey = ideCtrl2.key;
                }
                else
                {
                    ctlrKey = ideCtrl.key;
                }
                // The unit number alternates starting at 1. For example, q = 0 gives unit 1, q = 1
                // gives unit 0 and q = 2 gives unit 1. The disk key is -(q + 1), so keys run -1,
                // -2, -3 and never meet the floppy's (3) or nic's (4) key.
                int qq = (q + 1) % 2;
                // First disk is index 1
                diskSpecs[q] = createVirtualDiskEx(datastoreName, ctlrKey, datastoreRef, diskSizeMB[q], -(q + 1), qq);
            }
            return diskSpecs;
        }

        /*
         * EsxDiskControllerType can be used on the ESX virtual machine diskctlr creation.
         */
        internal VirtualDeviceConfigSpec[] CreateVMDiskConfigEx(string datastoreName, ManagedObjectReference datastoreRef, EsxDiskControllerType controllerType, int[] diskSizeMB, ManagedObjectReference computeResMor, ManagedObjectReference hostMor)
        {
         // Create ctlr number : ceil(diskppersize/15)
            int ctlrnum = (diskSizeMB.Length / 15);
         
            // Rounds up so a partly filled controller still counts. For example, 20 disks give 20
            // / 15 = 1 plus 1 for the remainder, so 2 controllers; exactly 15 gives 1, and 0 disks
            // give 0.
            if (diskSizeMB.Length % 15 != 0)
                ctlrnum++;

            // Controller specs fill the first ctlrnum slots and disk specs follow. With 20 disks,
            // indexes 0 and 1 are controllers and 2 to 21 are disks.
            VirtualDeviceConfigSpec[] diskSpecs = new VirtualDeviceConfigSpec[ctlrnum + diskSizeMB.Length];

            for (int objnum = 0; objnum < ctlrnum; objnum++)
            {

                LogDebug("CreateVMCfg: SCSI controller " + objnum.ToString());
                diskSpecs[objnum] = new VirtualDeviceConfigSpec();
                diskSpecs[objnum].operation = VirtualDeviceConfigSpecOperation.add;
                diskSpecs[objnum].operationSpecified = true;
                // The enum picks the controller class. Any value not named here, including
                // EsxBusLogic and EsxIDE, falls to the BusLogic default.
                switch (controllerType)
                {
                    case EsxDiskControllerType.EsxParaVirtual:
                        ParaVirtualSCSIController paravirtCtrl =
                                   new ParaVirtualSCSIController();
                        paravirtCtrl.busNumber = objnum;
                        // Controller keys start at 1000 (1000 + objnum) so they match the
                        // diskctlrnum computed for each disk below and stay clear of the floppy's
                        // (3), nic's (4) and cdrom's (20) keys. If either numbering changes, disks
                        // point at a controller key that no spec adds.
                        paravirtCtrl.key = 1000 + objnum;
                        paravirtCtrl.sharedBus = VirtualSCSISharing.noSharing;
                        // Each controller claims SCSI unit 7 for itself, which is why the disk
                        // loop below never gives a disk unit 7.
                        paravirtCtrl.scsiCtlrUnitNumber = 7;
                        paravirtCtrl.scsiCtlrUnitNumberSpecified = true;
                        diskSpecs[objnum].device = paravirtCtrl;
                        String paravirtCtrlName = paravirtCtrl.GetType().Name;
                        break;
                    case EsxDiskControllerType.EsxLSILogic:
                        VirtualLsiLogicController lsiCtrl =
                                new VirtualLsiLogicController();
                        lsiCtrl.busNumber = objnum;
                        lsiCtrl.key = 1000 + objnum;
                        lsiCtrl.sharedBus = VirtualSCSISharing.noSharing;
                        lsiCtrl.scsiCtlrUnitNumber = 7;
                        lsiCtrl.scsiCtlrUnitNumberSpecified = true;
                        diskSpecs[objnum].device = lsiCtrl;
                        String lsiCtrlName = lsiCtrl.GetType().Name;
                        break;
                    case EsxDiskControllerType.EsxLSILogicSAS:
                        VirtualLsiLogicSASController lsiSASCtrl =
                                new VirtualLsiLogicSASController();
                        lsiSASCtrl.busNumber = objnum;
                        lsiSASCtrl.key = 1000 + objnum;
                        lsiSASCtrl.sharedBus = VirtualSCSISharing.noSharing;
                        lsiSASCtrl.scsiCtlrUnitNumber = 7;
                        lsiSASCtrl.scsiCtlrUnitNumberSpecified = true;
                        diskSpecs[objnum].device = lsiSASCtrl;
                        String lsiSASCtrlName = lsiSASCtrl.GetType().Name;
                        break;
                    default:
                        VirtualBusLogicController buslogicCtrl =
                                    new VirtualBusLogicController();
                        // As in the other branches, each controller takes its own bus number.
                        buslogicCtrl.busNumber = objnum;
                        buslogicCtrl.key = 1000 + objnum;
                        buslogicCtrl.sharedBus = VirtualSCSISharing.noSharing;
                        buslogicCtrl.scsiCtlrUnitNumber = 7;
                        buslogicCtrl.scsiCtlrUnitNumberSpecified = true;
                        diskSpecs[objnum].device = buslogicCtrl;
                        String buslogicCtrlName = buslogicCtrl.GetType().Name;
                        break;
                }
                // Scsi device id = 7 is used by the controller itself,
                // so a controller takes up to 15 disks with unit numbers 0 to 15 except 7
            }
            // Each run of 15 disks shares one controller. For example, j = 6 gives controller 1000
            // unit 6, j = 7 gives unit 8, j = 14 gives unit 15, and j = 15 starts controller 1001
            // at unit 0.
            for (int j = 0; j < diskSizeMB.Length; j++)
            {
                
                // Disk Controller Number
                int diskctlrnum = 1000 + j / 15;
                // startnumber
                int startpos = (j % 15);
                // if 7, skip off one
                // number which is resulting 
                // 0~6 , 8~15 . 
                if (startpos >= 7)
                    startpos = startpos + 1;

                LogDebug("CreateVMCfg: Disk " + j.ToString() + ",Controller " + diskctlrnum.ToString() + ", unit " + startpos.ToString());
                // The disk key is -j, so keys run 0, -1, -2 across all controllers and never meet
                // a controller's key (1000 up) or the floppy's (3) or nic's (4) key that
                // createVMConfigSpecEx2 adds. Only the unit number restarts on each controller.
                diskSpecs[ctlrnum + j] = createVirtualDiskEx(datastoreName, diskctlrnum, datastoreRef, diskSizeMB[j], -j, startpos);
            }
         

                // The caller appends these specs, controllers first, after its floppy, CD-ROM and
                // NIC specs.
                return diskSpecs;
           
        }

        /// <summary>
        /// Depth-first, pre-order search below one pool: the pool's own summary name is checked
        /// first, then each child pool in order. The first exact, case-sensitive match wins.
        /// </summary>
        internal ManagedObjectReference GetNamedResourcePoolPool(ManagedObjectReference poolMor, String name)
        {
            ResourcePoolSummary summary = (ResourcePoolSummary)WrapGetDynamicProperty(poolMor, "summary");
            if (summary == null)
            {
                return null;
            }
            LogDebug("CreateVM: Scan resource pool " + summary.name);
            if (summary.name.Equals(name))
            {
                return poolMor;
            }
            // A pool with no child pools ends this branch with null, and the caller moves to the
            // next sibling.
            ManagedObjectReference[] subpools = (ManagedObjectReference[])WrapGetDynamicProperty(poolMor, "resourcePool");
            if (subpools == null)
            {
                return null;
            }

            for (int i = 0; i < subpools.Length; i++)
            {
                ManagedObjectReference result = GetNamedResourcePoolPool(subpools[i], name);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the search at a compute resource's root pool. The root itself can match, and null
        /// means no pool under it has that name.
        /// </summary>
        internal ManagedObjectReference GetNamedResourcePool(ManagedObjectReference crMor, String name)
        {
            // Every compute resource has one root pool; null here means the property read returned
            // nothing.
            ManagedObjectReference rootPool = WrapGetMoRefProp(crMor, "resourcePool");
            if (rootPool == null)
            {
                return null;
            }
            ResourcePoolSummary summary = (ResourcePoolSummary)WrapGetDynamicProperty(rootPool, "summary");
            if (summary == null)
            {
                return null;
            }
            LogDebug("CreateVM: Scan root resource pool " + summary.name);
            if (summary.name.Equals(name))
            { 
                return rootPool;
            }
            ManagedObjectReference[] subpools = (ManagedObjectReference[])WrapGetDynamicProperty(rootPool, "resourcePool");
            if (subpools == null)
            {
                return null;
            }

            for (int i = 0; i < subpools.Length; i++)
            {
                ManagedObjectReference result = GetNamedResourcePoolPool(subpools[i], name);
                if (result != null)
                {
                    return result;
                }
            }


            return null;
            
        }
		
		/*
		 * New ESX virtual machine is created here.
		 * User provide vm name, datastore name, space of disk, annotation, memory size, 
		 * num of virtual CPU, virtual OS to be created, and resource pool.
		 * 
		 * Return value is true when the creation is successful. Otherwise, False.
		 */
        public bool CreateNewVM(string datacenterName, string hostName, string vmname, string datastorename, int diskSizeMB, string vmannotation, int memorySizeMB, int numCPU, string guestId, string resourcePoolName)
        {

            // Creates a machine with one or two disks of equal size through createVMConfigSpec. It
            // returns true only when CreateVM_Task reports success.
            LogDebug("CreateVM: Invoke");
            // Looks for the named datacenter with a null search root. When the name is not found,
            // the first datacenter under the root folder is used instead.
            ManagedObjectReference datacenterMor = JalderiaEsxManagedObject.GetDecendentMoRef(_service, _propCol, _rootFolder, null, "Datacenter", datacenterName);
            if (datacenterMor == null)
            {
                LogDebug("CreateVM: Datacenter " + datacenterName + " not found");

                // The fallback ignores datacenterName, so a wrong name still creates the machine
                // in the first datacenter found.
                datacenterMor = JalderiaEsxManagedObject.GetFirstDecendentMoRef(_service, _propCol, _rootFolder, _rootFolder, "Datacenter");

                if (datacenterMor == null)
                {
                    LogDebug("CreateVM: Datacenter second change access failed");
                    return false;
                }
                else
                {
                    LogDebug("CreateVM: First datacenter MOR valid");
                    string dcName = (string)WrapGetDynamicProperty(datacenterMor, "name");
                    LogDebug("CreateVM: Datacenter name is " + dcName);

                }

            }
            else
            {
                LogDebug("CreateVM: Datacenter " + datacenterName + " MOR valid");

            }


            // Lookups above sit outside the try, so their exceptions reach the caller, while
            // anything thrown below, including the datastore errors from createVMConfigSpec, is
            // logged and turned into false.
            try
            {

                // The host folder is the search base for compute resources and for a named host.
                ManagedObjectReference hostFolderMor = JalderiaEsxManagedObject.GetMoRefProp(_service, _propCol, datacenterMor, "hostFolder");
                if (hostFolderMor == null)
                {
                    LogDebug("CreateVM: Host Folder MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Host Folder MOR valid");
                    string hfname = (string)WrapGetDynamicProperty(hostFolderMor, "name");
                    LogDebug("CreateVM: Host Folder name is " + hfname);
                }


                LogDebug("CreateVM: Start retrive Computer resources");
                // Collects compute resources, which include standalone hosts and clusters, so the
                // loop below can find the one owning the chosen host.
                ArrayList crmors = this.WrapGetDecendentMoRefs1(hostFolderMor, "ComputeResource");
                LogDebug("CreateVM: Finish retrive Computer resources");
                ManagedObjectReference hostMor = null;
                // With no host name, the first HostSystem under the datacenter is used; a given
                // name that is not found ends the call with false.
                if (hostName == null)
                {
                    hostMor = WrapGetFirstDecendentMoRef(datacenterMor, "HostSystem");
                }
                else
                {
                    hostMor = WrapGetDecendentMoRef(hostFolderMor, "HostSystem", hostName);
                    if (hostMor == null)
                    {
                        LogDebug("CreateVM: Host " + hostName + " not found");
                        return false;
                    }
                }

                if (hostMor == null)
                {
                    LogDebug("CreateVM: Host MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Host MOR valid");
                }
                // The host's name is read back from the server, so later matching uses the
                // server's spelling even when the host was chosen by default.
                hostName = (string)WrapGetDynamicProperty(hostMor, "name");
                LogDebug("CreateVM: Host name is " + hostName);

                ManagedObjectReference computeResMor = null;
                if (crmors == null)
                {
                    LogDebug("CreateVM: Computer resources are null");
                }
                else
                {
                    LogDebug("CreateVM: Computer resources count is " + crmors.Count.ToString());
                }
                // Finds the compute resource whose host list contains a host with that exact name;
                // the first match wins.
                for (int index = 0; index < crmors.Count; index++)
                {
                    LogDebug("CreateVM: Retrive hrmors iteration " + index.ToString());
                    object omor = crmors[index];
                    if (omor == null)
                    {
                        LogDebug("Create VM: crmor[iteraton] == null");
                    }
                    else
                    {
                        LogDebug("Create VM: crmor[iteration] != null");
                    }
                    LogDebug("CreateVM: Continue 1");
                    ManagedObjectReference crmor = (ManagedObjectReference)crmors[index];
                    LogDebug("CreateVM: continue 2");
                    ManagedObjectReference[] hrmors = (ManagedObjectReference[])WrapGetDynamicProperty(crmor, "host");
                    if (hrmors != null)
                    {
                        if (hrmors.Length > 0)
                        {
                            for (int j = 0; j < hrmors.Length; j++)
                            {
                                string tempHostName = (string)WrapGetDynamicProperty(hrmors[j], "name");
                                if (tempHostName.Equals(hostName))
                                {
                                    computeResMor = (ManagedObjectReference)crmors[index];
                                    // Pushing both counters past their limits ends the inner and
                                    // the outer loop at once, keeping the first match.
                                    index = crmors.Count + 1;
                                    j = hrmors.Length + 1;
                                }
                            }
                        }
                    }

                }
                if (computeResMor == null)
                {
                    LogDebug("CreateVM: No computer resource found on specified host");
                    return false;
                }
                LogDebug("CreateVM: Computer resources MORs valid");
                ManagedObjectReference resourcePoolMor = null;
                // Without a name the compute resource's root pool is used; with a name,
                // GetNamedResourcePool searches under it, and no match leaves the pool reference
                // null.
                if (resourcePoolName == null)
                {
                    resourcePoolMor = WrapGetMoRefProp(computeResMor, "resourcePool");
                }
                else
                {
                    LogDebug("CreateVM: Try to get named resource pool " + resourcePoolName);
                    resourcePoolMor = GetNamedResourcePool(computeResMor, resourcePoolName);
                }

                // New machines are registered in the datacenter's VM folder.
                ManagedObjectReference vmFolderMor = WrapGetMoRefProp(datacenterMor, "vmFolder");

                if (resourcePoolMor == null)
                {
                    LogDebug("CreateVM: Resource pool MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Resource pool MOR is valid");
                    String tempStr = (string)WrapGetDynamicProperty(resourcePoolMor, "name");
                    LogDebug("CreateVM: Resource pool name is " + tempStr.ToString());
                }

                if (vmFolderMor == null)
                {
                    LogDebug("CreateVM: VM Folder MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: VM Folder MOR is valid");
                    String vmFolderName = (string)WrapGetDynamicProperty(vmFolderMor, "name");
                    LogDebug("CreateVM: VM folder name is " + vmFolderName.ToString());
                }

                // vmname is set on the spec right after; the spec builder picks the network,
                // datastore and devices.
                VirtualMachineConfigSpec vmcs = createVMConfigSpec(vmname, datastorename, diskSizeMB, computeResMor, hostMor);

                // The name, annotation, memory, CPU count and guest id are set only here. The
                // Specified flags make the serializer send memoryMB and numCPUs, whose values are
                // ints.
                vmcs.name = vmname;
                vmcs.annotation = vmannotation;
                vmcs.memoryMB = memorySizeMB;
                vmcs.memoryMBSpecified = true;
                vmcs.numCPUs = numCPU;
                vmcs.numCPUsSpecified = true;
                vmcs.guestId = guestId;

                // Places the machine in the VM folder and resource pool on the chosen host.
                ManagedObjectReference taskmor = _service.CreateVM_Task(vmFolderMor, vmcs, resourcePoolMor, hostMor);

                // Waits for the creation task; the result string is compared exactly with
                // "success".
                string result = JalderiaEsxManagedObject.WaitForTask(_service, _propCol, taskmor);

                if (result.Equals("success"))
                {
                    return true;
                }
                else
                {
                    LogDebug("CreateVM: Result of creation is " + result);
                }

                return false;

            }
            catch (Exception ee)
            {
                // Exceptions are only logged, and only in debug mode, so a false result gives no
                // other clue to the cause.
                LogDebug(ee.Message.ToString());
                return false;
            }

        }
		
		/*
		 * Create argument can define multiple disks according to the disk size array.
		 * Except for that, it's almost same with upper function, which is CreateNewVM.
		 */
        public bool CreateNewVMEx(string datacenterName, string hostName, string vmname, string datastorename, int[] diskSizeMB, string vmannotation, int memorySizeMB, int numCPU, string guestId, string resourcePoolName)
        {

            // Same lookup and creation steps as CreateNewVM, but diskSizeMB is an array and the
            // spec comes from createVMConfigSpecEx, one disk per entry on a single SCSI
            // controller.
            LogDebug("CreateVM: Invoke");
            ManagedObjectReference datacenterMor = JalderiaEsxManagedObject.GetDecendentMoRef(_service, _propCol, _rootFolder, null, "Datacenter", datacenterName);
            if (datacenterMor == null)
            {
                LogDebug("CreateVM: Datacenter " + datacenterName + " not found");

                datacenterMor = JalderiaEsxManagedObject.GetFirstDecendentMoRef(_service, _propCol, _rootFolder, _rootFolder, "Datacenter");

                if (datacenterMor == null)
                {
                    LogDebug("CreateVM: Datacenter second change access failed");
                    return false;
                }
                else
                {
                    LogDebug("CreateVM: First datacenter MOR valid");
                    string dcName = (string)WrapGetDynamicProperty(datacenterMor, "name");
                    LogDebug("CreateVM: Datacenter name is " + dcName);

                }

            }
            else
            {
                LogDebug("CreateVM: Datacenter " + datacenterName + " MOR valid");

            }


            try
            {

                ManagedObjectReference hostFolderMor = JalderiaEsxManagedObject.GetMoRefProp(_service, _propCol, datacenterMor, "hostFolder");
                if (hostFolderMor == null)
                {
                    LogDebug("CreateVM: Host Folder MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Host Folder MOR valid");
                    string hfname = (string)WrapGetDynamicProperty(hostFolderMor, "name");
                    LogDebug("CreateVM: Host Folder name is " + hfname);
                }


                LogDebug("CreateVM: Start retrive Computer resources");
                ArrayList crmors = this.WrapGetDecendentMoRefs1(hostFolderMor, "ComputeResource");
                LogDebug("CreateVM: Finish retrive Computer resources");
                ManagedObjectReference hostMor = null;
                if (hostName == null)
                {
                    hostMor = WrapGetFirstDecendentMoRef(datacenterMor, "HostSystem");
                }
                else
                {
                    hostMor = WrapGetDecendentMoRef(hostFolderMor, "HostSystem", hostName);
                    if (hostMor == null)
                    {
                        LogDebug("CreateVM: Host " + hostName + " not found");
                        return false;
                    }
                }

                if (hostMor == null)
                {
                    LogDebug("CreateVM: Host MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Host MOR valid");
                }
                hostName = (string)WrapGetDynamicProperty(hostMor, "name");
                LogDebug("CreateVM: Host name is " + hostName);

                ManagedObjectReference computeResMor = null;
                if (crmors == null)
                {
                    LogDebug("CreateVM: Computer resources are null");
                }
                else
                {
                    LogDebug("CreateVM: Computer resources count is " + crmors.Count.ToString());
                }
                for (int index = 0; index < crmors.Count; index++)
                {
                    LogDebug("CreateVM: Retrive hrmors iteration " + index.ToString());
                    object omor = crmors[index];
                    if (omor == null)
                    {
                        LogDebug("Create VM: crmor[iteraton] == null");
                    }
                    else
                    {
                        LogDebug("Create VM: crmor[iteration] != null");
                    }
                    LogDebug("CreateVM: Continue 1");
                    ManagedObjectReference crmor = (ManagedObjectReference)crmors[index];
                    LogDebug("CreateVM: continue 2");
                    ManagedObjectReference[] hrmors = (ManagedObjectReference[])WrapGetDynamicProperty(crmor, "host");
                    if (hrmors != null)
                    {
                        if (hrmors.Length > 0)
                        {
                            for (int j = 0; j < hrmors.Length; j++)
                            {
                                string tempHostName = (string)WrapGetDynamicProperty(hrmors[j], "name");
                                if (tempHostName.Equals(hostName))
                                {
                                    computeResMor = (ManagedObjectReference)crmors[index];
                                    index = crmors.Count + 1;
                                    j = hrmors.Length + 1;
                                }
                            }
                        }
                    }

                }
                if (computeResMor == null)
                {
                    LogDebug("CreateVM: No computer resource found on specified host");
                    return false;
                }
                LogDebug("CreateVM: Computer resources MORs valid");
                ManagedObjectReference resourcePoolMor = null;
                if (resourcePoolName == null)
                {
                    resourcePoolMor = WrapGetMoRefProp(computeResMor, "resourcePool");
                }
                else
                {
                    LogDebug("CreateVM: Try to get named resource pool " + resourcePoolName);
                    resourcePoolMor = GetNamedResourcePool(computeResMor, resourcePoolName);
                }

                ManagedObjectReference vmFolderMor = WrapGetMoRefProp(datacenterMor, "vmFolder");

                if (resourcePoolMor == null)
                {
                    LogDebug("CreateVM: Resource pool MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Resource pool MOR is valid");
                    String tempStr = (string)WrapGetDynamicProperty(resourcePoolMor, "name");
                    LogDebug("CreateVM: Resource pool name is " + tempStr.ToString());
                }

                if (vmFolderMor == null)
                {
                    LogDebug("CreateVM: VM Folder MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: VM Folder MOR is valid");
                    String vmFolderName = (string)WrapGetDynamicProperty(vmFolderMor, "name");
                    LogDebug("CreateVM: VM folder name is " + vmFolderName.ToString());
                }

                // Each entry of diskSizeMB becomes one disk on controller key 1 with units
                // counting from 0.
                VirtualMachineConfigSpec vmcs = createVMConfigSpecEx(vmname, datastorename, diskSizeMB, computeResMor, hostMor);

                vmcs.name = vmname;
                vmcs.annotation = vmannotation;
                vmcs.memoryMB = memorySizeMB;
                vmcs.memoryMBSpecified = true;
                vmcs.numCPUs = numCPU;
                vmcs.numCPUsSpecified = true;
                vmcs.guestId = guestId;

                ManagedObjectReference taskmor = _service.CreateVM_Task(vmFolderMor, vmcs, resourcePoolMor, hostMor);

                string result = JalderiaEsxManagedObject.WaitForTask(_service, _propCol, taskmor);

                if (result.Equals("success"))
                {
                    return true;
                }
                else
                {
                    LogDebug("CreateVM: Result of creation is " + result);
                }

                return false;

            }
            catch (Exception ee)
            {
                LogDebug(ee.Message.ToString());
                return false;
            }
        }


        
        /// <summary>
        /// Like createVMConfigSpecEx, but the disk controller type is chosen by the caller. IDE
        /// disks go on the host's default IDE controllers, and other types get new SCSI
        /// controllers, one per 15 disks.
        /// </summary>
        public VirtualMachineConfigSpec createVMConfigSpecEx2(string vmName, string datastoreName, EsxDiskControllerType diskCtlType, int[] diskSizeMB, ManagedObjectReference computeResMor, ManagedObjectReference hostMor)
        {
            LogDebug("CreateVMCfg: Invoke");
            ConfigTarget configTarget = getConfigTargetForHost(computeResMor, hostMor);

            VirtualDevice[] defaultDevices = getDefaultDevices(computeResMor, hostMor);


            VirtualMachineConfigSpec vmSpec = new VirtualMachineConfigSpec();


            string networkName = null;
            if (configTarget.network != null)
            {
                for (int i = 0; i < configTarget.network.Length; i++)
                {
                    VirtualMachineNetworkInfo netArr = configTarget.network[i];
                    NetworkSummary net = netArr.network;
                    if (net.accessible)
                    {
                        networkName = net.name;
                        break;
                    }
                }
            }
            // Find datastore name and ManagedObjectReference
            ManagedObjectReference datastoreRef = null;
            if (datastoreName != null)
            {
                bool found = false;
                for (int i = 0; i < configTarget.datastore.Length; i++)
                {
                    VirtualMachineDatastoreInfo vmdsi = configTarget.datastore[i];
                    DatastoreSummary datastore = vmdsi.datastore;
                    if (datastore.name.Equals(datastoreName))
                    {
                        found = true;
                        if (datastore.accessible)
                        {
                            datastoreName = datastore.name;
                            datastoreRef = datastore.datastore;
                            break;
                        }
                        else
                        {
                            throw new System.Exception("Specified Datastore is not accessible");
                        }
                    }
                }
                if (!found)
                {
                    throw new System.Exception("Specified Datastore is not Found");
                }
            }
            else
            {
                bool found = false;
                for (int i = 0; i < configTarget.datastore.Length; i++)
                {
                    VirtualMachineDatastoreInfo vmdsi = configTarget.datastore[i];
                    DatastoreSummary datastore = vmdsi.datastore;
                    if (datastore.accessible)
                    {
                        datastoreName = datastore.name;
                        datastoreRef = datastore.datastore;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    throw new System.Exception("No Datastore found on host");
                }
            }
            LogDebug("CreateVMCfg: checkpoint 1");
            string watchyou = getDatastoreVolumeName(datastoreName);
            VirtualMachineFileInfo vmfi = new VirtualMachineFileInfo();
            vmfi.vmPathName = watchyou;
            vmSpec.files = vmfi;
            LogDebug("CreateVMCfg: checkpoint 2");

            LogDebug("CreateVMCfg: checkpoint 3");


            // Picks the default IDE controllers by bus number: bus 0 gets the CD-ROM and the first
            // IDE disk, bus 1 gets the other IDE disks.
            VirtualDevice idectlr1 = null;
            VirtualDevice idectlr2 = null;
            for (int d = 0; d < defaultDevices.Length; d++)
            {
                if (defaultDevices[d].GetType().Name.Equals("VirtualIDEController"))
                {
                    VirtualIDEController ctrl = (VirtualIDEController)defaultDevices[d];
                    if (ctrl.busNumber == 0)
                    {
                        idectlr1 = defaultDevices[d];
                    }
                    if (ctrl.busNumber == 1)
                    {
                        idectlr2 = defaultDevices[d];
                    }
                }
            }
            VirtualDeviceConfigSpec[] diskspecs = null;
            // Only EsxIDE takes the IDE path; every other value gets new SCSI controller specs
            // from CreateVMDiskConfigEx.
            if (diskCtlType.Equals(EsxDiskControllerType.EsxIDE))
            {
                diskspecs = CreateIDEDiskConfigEx(datastoreName, datastoreRef, diskSizeMB, idectlr1, idectlr2);
            }
            else
            {
                diskspecs = CreateVMDiskConfigEx(datastoreName, datastoreRef, diskCtlType, diskSizeMB, computeResMor, hostMor);
            }
            LogDebug("CreateVMCfg: checkpoint 4");
            VirtualDeviceConfigSpec floppySpec = new VirtualDeviceConfigSpec();
            floppySpec.operation = VirtualDeviceConfigSpecOperation.add;
            floppySpec.operationSpecified = true;
            VirtualFloppy floppy = new VirtualFloppy();
            VirtualFloppyDeviceBackingInfo flpBacking = new VirtualFloppyDeviceBackingInfo();
            flpBacking.deviceName = "/dev/fd0";
            floppy.backing = flpBacking;
            floppy.key = 3;
            floppySpec.device = floppy;

            VirtualDeviceConfigSpec cdSpec = null;
            // As in the other builders, the CD-ROM is added only when an IDE controller exists,
            // here the one on bus 0.
            if (idectlr1 != null)
            {
                cdSpec = new VirtualDeviceConfigSpec();
                cdSpec.operation = VirtualDeviceConfigSpecOperation.add;
                cdSpec.operationSpecified = true;
                VirtualCdrom cdrom = new VirtualCdrom();
                VirtualCdromIsoBackingInfo cdDeviceBacking = new VirtualCdromIsoBackingInfo();
                cdDeviceBacking.datastore = datastoreRef;
                cdDeviceBacking.fileName = watchyou + "testcd.iso";
                cdrom.backing = cdDeviceBacking;
                cdrom.key = 20;
                cdrom.controllerKey = idectlr1.key;
                cdrom.controllerKeySpecified = true;
                cdrom.unitNumberSpecified = true;
                cdrom.unitNumber = 0;
                cdSpec.device = cdrom;
            }

            VirtualDeviceConfigSpec nicSpec = new VirtualDeviceConfigSpec();
            if (networkName != null)
            {
                nicSpec.operation = VirtualDeviceConfigSpecOperation.add;
                nicSpec.operationSpecified = true;
                VirtualEthernetCard nic = new VirtualPCNet32();
                VirtualEthernetCardNetworkBackingInfo nicBacking = new VirtualEthernetCardNetworkBackingInfo();
                nicBacking.deviceName = networkName;
                nic.addressType = "generated";
                nic.backing = nicBacking;
                nic.key = 4;
                nicSpec.device = nic;
            }

            LogDebug("CreateVMCfg: checkpoint 5");
            // No separate controller slot comes first: the layout is floppy, CD-ROM, NIC, then
            // diskspecs, which for SCSI types already begin with the controller specs. Without a
            // bus 0 IDE controller it is floppy, NIC, then diskspecs.
            VirtualDeviceConfigSpec[] deviceConfigSpec = null;
            if (idectlr1 != null)
            {
                deviceConfigSpec = new VirtualDeviceConfigSpec[3 + diskspecs.Length];
                // base floppy spec == 3 specs

                deviceConfigSpec[0] = floppySpec;

                deviceConfigSpec[1] = cdSpec;
                deviceConfigSpec[2] = nicSpec;
                for (int z = 0; z < diskspecs.Length; z++)
                {
                    deviceConfigSpec[3 + z] = diskspecs[z];
                }
            }
            else
            {
                deviceConfigSpec = new VirtualDeviceConfigSpec[2 + diskspecs.Length];
                // base floppy spec == 2 specs
                deviceConfigSpec[0] = floppySpec;
                deviceConfigSpec[1] = nicSpec;
                for (int z = 0; z < diskspecs.Length; z++)
                {
                    deviceConfigSpec[2 + z] = diskspecs[z];
                }
            }

            LogDebug("CreateVMCfg: Finish");
            vmSpec.deviceChange = deviceConfigSpec;

            return vmSpec;
        }

        /*
         * ESX Virtual machine creating with second method.
         * This method enable virtual machine creation with multiple disks, even
         * the virtual machine has multiple disk controller.
         */
        public bool CreateNewVMEx2(string datacenterName, string hostName, string vmname, string datastorename, EsxDiskControllerType diskctlType, int[] diskSizeMB, string vmannotation, int memorySizeMB, int numCPU, string guestId, string resourcePoolName)
        {

            // Same lookup and creation steps as CreateNewVMEx, passing diskctlType through to
            // createVMConfigSpecEx2 so the disks can sit on several controllers of the chosen
            // type.
            LogDebug("CreateVM: Invoke");
            ManagedObjectReference datacenterMor = JalderiaEsxManagedObject.GetDecendentMoRef(_service, _propCol, _rootFolder, null, "Datacenter", datacenterName);
            if (datacenterMor == null)
            {
                LogDebug("CreateVM: Datacenter " + datacenterName + " not found");

                datacenterMor = JalderiaEsxManagedObject.GetFirstDecendentMoRef(_service, _propCol, _rootFolder, _rootFolder, "Datacenter");

                if (datacenterMor == null)
                {
                    LogDebug("CreateVM: Datacenter second change access failed");
                    return false;
                }
                else
                {
                    LogDebug("CreateVM: First datacenter MOR valid");
                    string dcName = (string)WrapGetDynamicProperty(datacenterMor, "name");
                    LogDebug("CreateVM: Datacenter name is " + dcName);

                }

            }
            else
            {
                LogDebug("CreateVM: Datacenter " + datacenterName + " MOR valid");

            }


            try
            {

                ManagedObjectReference hostFolderMor = JalderiaEsxManagedObject.GetMoRefProp(_service, _propCol, datacenterMor, "hostFolder");
                if (hostFolderMor == null)
                {
                    LogDebug("CreateVM: Host Folder MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Host Folder MOR valid");
                    string hfname = (string)WrapGetDynamicProperty(hostFolderMor, "name");
                    LogDebug("CreateVM: Host Folder name is " + hfname);
                }


                LogDebug("CreateVM: Start retrive Computer resources");
                ArrayList crmors = this.WrapGetDecendentMoRefs1(hostFolderMor, "ComputeResource");
                LogDebug("CreateVM: Finish retrive Computer resources");
                ManagedObjectReference hostMor = null;
                if (hostName == null)
                {
                    hostMor = WrapGetFirstDecendentMoRef(datacenterMor, "HostSystem");
                }
                else
                {
                    hostMor = WrapGetDecendentMoRef(hostFolderMor, "HostSystem", hostName);
                    if (hostMor == null)
                    {
                        LogDebug("CreateVM: Host " + hostName + " not found");
                        return false;
                    }
                }

                if (hostMor == null)
                {
                    LogDebug("CreateVM: Host MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Host MOR valid");
                }
                hostName = (string)WrapGetDynamicProperty(hostMor, "name");
                LogDebug("CreateVM: Host name is " + hostName);

                ManagedObjectReference computeResMor = null;
                if (crmors == null)
                {
                    LogDebug("CreateVM: Computer resources are null");
                }
                else
                {
                    LogDebug("CreateVM: Computer resources count is " + crmors.Count.ToString());
                }
                for (int index = 0; index < crmors.Count; index++)
                {
                    LogDebug("CreateVM: Retrive hrmors iteration " + index.ToString());
                    object omor = crmors[index];
                    if (omor == null)
                    {
                        LogDebug("Create VM: crmor[iteraton] == null");
                    }
                    else
                    {
                        LogDebug("Create VM: crmor[iteration] != null");
                    }
                    LogDebug("CreateVM: Continue 1");
                    ManagedObjectReference crmor = (ManagedObjectReference)crmors[index];
                    LogDebug("CreateVM: continue 2");
                    ManagedObjectReference[] hrmors = (ManagedObjectReference[])WrapGetDynamicProperty(crmor, "host");
                    if (hrmors != null)
                    {
                        if (hrmors.Length > 0)
                        {
                            for (int j = 0; j < hrmors.Length; j++)
                            {
                                string tempHostName = (string)WrapGetDynamicProperty(hrmors[j], "name");
                                if (tempHostName.Equals(hostName))
                                {
                                    computeResMor = (ManagedObjectReference)crmors[index];
                                    index = crmors.Count + 1;
                                    j = hrmors.Length + 1;
                                }
                            }
                        }
                    }

                }
                if (computeResMor == null)
                {
                    LogDebug("CreateVM: No computer resource found on specified host");
                    return false;
                }
                LogDebug("CreateVM: Computer resources MORs valid");
                ManagedObjectReference resourcePoolMor = null;
                if (resourcePoolName == null)
                {
                    resourcePoolMor = WrapGetMoRefProp(computeResMor, "resourcePool");
                }
                else
                {
                    LogDebug("CreateVM: Try to get named resource pool " + resourcePoolName);
                    resourcePoolMor = GetNamedResourcePool(computeResMor, resourcePoolName);
                }

                ManagedObjectReference vmFolderMor = WrapGetMoRefProp(datacenterMor, "vmFolder");

                if (resourcePoolMor == null)
                {
                    LogDebug("CreateVM: Resource pool MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: Resource pool MOR is valid");
                    String tempStr = (string)WrapGetDynamicProperty(resourcePoolMor, "name");
                    LogDebug("CreateVM: Resource pool name is " + tempStr.ToString());
                }

                if (vmFolderMor == null)
                {
                    LogDebug("CreateVM: VM Folder MOR is null");
                }
                else
                {
                    LogDebug("CreateVM: VM Folder MOR is valid");
                    String vmFolderName = (string)WrapGetDynamicProperty(vmFolderMor, "name");
                    LogDebug("CreateVM: VM folder name is " + vmFolderName.ToString());
                }

                // The controller type is passed through; disk count and sizes come from diskSizeMB
                // as in CreateNewVMEx.
                VirtualMachineConfigSpec vmcs = createVMConfigSpecEx2(vmname, datastorename, diskctlType, diskSizeMB, computeResMor, hostMor);

                vmcs.name = vmname;
                vmcs.annotation = vmannotation;
                vmcs.memoryMB = memorySizeMB;
                vmcs.memoryMBSpecified = true;
                vmcs.numCPUs = numCPU;
                vmcs.numCPUsSpecified = true;
                vmcs.guestId = guestId;

                ManagedObjectReference taskmor = _service.CreateVM_Task(vmFolderMor, vmcs, resourcePoolMor, hostMor);

                string result = JalderiaEsxManagedObject.WaitForTask(_service, _propCol, taskmor);

                if (result.Equals("success"))
                {
                    return true;
                }
                else
                {
                    LogDebug("CreateVM: Result of creation is " + result);
                }

                return false;

            }
            catch (Exception ee)
            {
                LogDebug(ee.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Fixed summary text for the root node; nothing is read from the server.
        /// </summary>
        public string GetSummaryInfo()
        {
            return "ESX Server Root";
        }
        #endregion

        /*
         * Enumeration which defines virtual machine controller type.
         */
        public enum EsxDiskControllerType
        {
            /// <summary>
            /// Default controller type; CreateVMDiskConfigEx builds BusLogic controllers for this
            /// value through its default branch.
            /// </summary>
            EsxBusLogic,
            EsxParaVirtual,
            EsxLSILogic,
            EsxLSILogicSAS,
            /// <summary>
            /// Selects the IDE path in createVMConfigSpecEx2, which uses the existing IDE
            /// controllers and adds no controller specs.
            /// </summary>
            EsxIDE,
        };

    }

}
