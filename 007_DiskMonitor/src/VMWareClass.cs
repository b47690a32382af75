/*
 * Collects storage and machine data for one VMware host by two routes: WMI queries against the
 * server's root\CIMV2 namespace for Windows disk sizes and the OS caption, and the vSphere web
 * service at /sdk for host, virtual machine and datastore properties. Callers pass connection
 * details to setHostDetails first, then call loadData. loadData builds the service URL, connects
 * and logs in through initAll, fills the shared VMWareHostClass object through
 * getHostAndVMDetails, and logs out. Connection failures surface through setVMErrorMessage, WMI
 * failures through updateStatusEvent, and property-read failures through loadData's false return.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using Vim25Api;

namespace Disk_Monitor
{
    public class VMWareClass
    {
        private string VIM_HOST;
        private const String VIM_SDK_URL = "/sdk";
        private string USER_NAME;
        private string PASSWORD;
        /// <summary>
        /// Reference to the ServiceInstance managed object; initSIMORef fills its type and value
        /// before RetrieveServiceContent uses it.
        /// </summary>
        private ManagedObjectReference SIMO_REF = new ManagedObjectReference();
        private string STR_SERVICE_INSTANCE = "ServiceInstance";
        private Vim25Api.VimService VIM_SERVICE;
        private ServiceContent SERVICE_CONTENT;
        private ManagedObjectReference PROP_COLLECTOR;
        private ManagedObjectReference ROOT_FOLDER;
        /// <summary>
        /// Cleared by loadData before the property read and set in getHostAndVMDetails' catch;
        /// loadData returns its negation.
        /// </summary>
        private bool detailsLoadFailed;

        /// <summary>
        /// The host record every public method reads from or writes into. setHostDetails fills its
        /// connection fields, and the two loaders add sizes and lists to it.
        /// </summary>
        VMWareHostClass VMWareDataObj = new VMWareHostClass();
        commonMethods spaceObj = new commonMethods();

        public delegate void setVMError(String serverWithDomain, String message);
        public delegate void updateStatus(String message);

        /// <summary>
        /// Both events are invoked directly without a subscriber check, so a handler must be
        /// attached before loadData or getHostDiskData runs.
        /// </summary>
        public event setVMError setVMErrorMessage;
        public event updateStatus updateStatusEvent;

        public VMWareClass()
        {

        }

        public VMWareHostClass VMDATAOBJ
        {
            get { return VMWareDataObj; }
            set { VMWareDataObj = value; }
        }

        /// <summary>
        /// Installed as the process-wide certificate validation callback. It accepts a server
        /// certificate only when SslPolicyErrors is None, so a self-signed or name-mismatched
        /// certificate makes the HTTPS calls fail.
        /// </summary>
        public bool TrustAllCertificateCallback(object sender, X509Certificate cert,
                                                X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Adds to VMWARE_TOTALSIZE rather than resetting it, so a second call on the same object
        /// counts the disks again. It reads the total size, then the OS caption, then the used
        /// space, and derives the free space last.
        /// </summary>
        public void getHostDiskData()
        {
            try
            {
                // Credentials are set only for a remote server. A connection to the local machine,
                // named as localhost or by this machine's name in any case, uses the current
                // identity.
                System.Management.ManagementScope scope = new System.Management.ManagementScope(@"\\" + VMWareDataObj.VMWARE_SERVERNAME + @"\root\CIMV2");
                if (!String.Equals(VMWareDataObj.VMWARE_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase))
                {
                    if (!String.Equals(VMWareDataObj.VMWARE_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                    {
                        scope.Options.Username = VMWareDataObj.VMWARE_USERNAME;
                        scope.Options.Password = VMWareDataObj.VMWARE_PASSWORD;
                    }
                }

                // The Size of every logical disk matching MediaType=12 is summed in bytes.
                ObjectQuery query = new ObjectQuery("Select * FROM Win32_LogicalDisk Where MediaType=12");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    VMWareDataObj.VMWARE_TOTALSIZE += Convert.ToUInt64(queryObj["Size"]);
                }

                query = new ObjectQuery("Select * from Win32_OperatingSystem");
                searcher = new ManagementObjectSearcher(scope, query);
                // If several rows come back, the caption of the last one stays.
                foreach (ManagementObject res in searcher.Get())
                {
                    VMWareDataObj.VMWARE_OSNAME = res["Caption"].ToString();
                }

                VMWareDataObj.VMWARE_USEDSIZE = GetVMWareUsedSpace(scope);
                // The free size is derived, not read. For example, a total of 500 000 and a used
                // sum of 120 000 give 380 000.
                VMWareDataObj.VMWARE_FREESIZE = VMWareDataObj.VMWARE_TOTALSIZE - VMWareDataObj.VMWARE_USEDSIZE;
            }
            catch (Exception ex)
            {
                // Any failure above, including a missing Caption, is reported here; sizes already
                // added stay on the object.
                updateStatusEvent("Error in loading VMware details: " + ex.Message);
            }
        }

        /// <summary>
        /// Sums Size minus FreeSpace over the logical disks matching DriveType=3, fetching each
        /// figure with a separate commonMethods query per DeviceID. For example, C: with 100 and 40
        /// and D: with 200 and 150 give 60 + 50 = 110. Those helpers return 0 when their query
        /// fails.
        /// </summary>
        private ulong GetVMWareUsedSpace(System.Management.ManagementScope scope)
        {
            ulong vmdisk = 0;
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_LogicalDisk where DriveType=3");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

            foreach (ManagementObject queryObj in searcher.Get())
            {
                vmdisk += spaceObj.GetHDDInitialSpace(scope, queryObj["DeviceID"].ToString())
                    - spaceObj.GetHDDFreeSpace(scope, queryObj["DeviceID"].ToString());
            }

            return vmdisk;
        }

        /// <summary>
        /// Builds the recursive walk that reaches every VirtualMachine from the root folder. The
        /// SelectionSpec named VisitFolders refers back by name to the Folder traversal of the same
        /// name, so the collector descends through nested folders. From a Datacenter it follows
        /// vmFolder and recurses again, for example root folder, childEntity datacenter, vmFolder,
        /// childEntity subfolder, childEntity VM.
        /// </summary>
        public TraversalSpec getVMTraversalSpec()
        {
            //From DataCenter Get to VM Folder
            TraversalSpec dataCenterToVM = new TraversalSpec();
            dataCenterToVM.name = "DataCenterToVMFolder";
            dataCenterToVM.type = "Datacenter";
            dataCenterToVM.path = "vmFolder";
            dataCenterToVM.skip = false;
            SelectionSpec ss = new SelectionSpec();
            ss.name = "VisitFolders";
            SelectionSpec[] ss1 = { ss };
            dataCenterToVM.selectSet = ss1;

            //From Folder go to child entity (DataCenter/Folder)
            TraversalSpec visitFolders = new TraversalSpec();
            visitFolders.name = "VisitFolders";
            visitFolders.type = "Folder";
            visitFolders.path = "childEntity";
            visitFolders.skip = false;
            // The folder step lists both the name back-reference and the datacenter step. Without
            // ss the collector would not descend past one folder level.
            SelectionSpec[] ss2 = { ss, dataCenterToVM };
            visitFolders.selectSet = ss2;

            return visitFolders;

        }

        /// <summary>
        /// Keeps the first collector it sees; later connections on the same instance keep using it.
        /// </summary>
        private void initPropertyCollector()
        {
            if (PROP_COLLECTOR == null)
            {
                try
                {
                    PROP_COLLECTOR = SERVICE_CONTENT.propertyCollector;
                }
                catch (Exception e)
                {
                }
            }
        }

        private void initRootFolder()
        {
            if (ROOT_FOLDER == null)
            {
                try
                {
                    ROOT_FOLDER = SERVICE_CONTENT.rootFolder;
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// The steps must run in this order. The service needs SIMO_REF and VIM_HOST,
        /// RetrieveServiceContent supplies the session manager that Login needs, and the property
        /// collector and root folder come from that same content. Any exception from these steps is
        /// reported once through setVMErrorMessage with the server's domain name, and false is
        /// returned.
        /// </summary>
        private Boolean initAll()
        {
            try
            {
                // The assignment is static and applies to every HTTPS request the process makes,
                // not only this instance's.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(TrustAllCertificateCallback);
                initSIMORef();
                initVimPort(VIM_HOST);
                initServiceContent();
                connect(USER_NAME, PASSWORD);
                initPropertyCollector();
                initRootFolder();

                GC.Collect();
            }
            catch (Exception ex)
            {
                setVMErrorMessage(VMWareDataObj.VMWARE_SERVERNAMEWITHDOMAIN, ex.Message);
                return false;
            }
            return true;
        }

        private void connect(string uname, string pword)
        {
            VIM_SERVICE.Login(SERVICE_CONTENT.sessionManager, uname, pword, null);
        }

        /// <summary>
        /// Each call makes a new VimService with a fresh cookie container. The container holds the
        /// session cookie set by Login, which later calls on the same service send back.
        /// </summary>
        private void initVimPort(string url)
        {
            VIM_SERVICE = new Vim25Api.VimService();
            try
            {
                VIM_SERVICE.Url = url;
                VIM_SERVICE.CookieContainer = new System.Net.CookieContainer();
            }
            catch (System.UriFormatException e)
            {
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Fetched only when not already held. On a web, SOAP or other failure, the message goes to
        /// the console and SERVICE_CONTENT stays null. connect then throws when it reads
        /// sessionManager, and initAll reports that.
        /// </summary>
        private void initServiceContent()
        {
            if (SERVICE_CONTENT == null)
            {
                try
                {
                    SERVICE_CONTENT = VIM_SERVICE.RetrieveServiceContent(SIMO_REF);
                }
                catch (System.Net.WebException webEx)
                {
                    Console.WriteLine("Web Exception in VMware Class" + webEx.Message);
                }
                catch (System.Web.Services.Protocols.SoapException soapEx)
                {
                    Console.WriteLine("Soap Exception in VMware Class" + soapEx.Message);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine("General Exception in VMware Class" + ex.Message);
                }
            }
        }

        private void initSIMORef()
        {
            SIMO_REF.type = STR_SERVICE_INSTANCE;
            SIMO_REF.Value = STR_SERVICE_INSTANCE;
        }

        /// <summary>
        /// Same recursive folder walk as getVMTraversalSpec, but from each Datacenter it follows
        /// the datastore property, which yields Datastore objects directly and points back to
        /// VisitFolders.
        /// </summary>
        public TraversalSpec getDataStoreTraversalSpec()
        {
            //From Folder go to child entity (DataCenter/Folder)
            SelectionSpec ss = new SelectionSpec();
            ss.name = "VisitFolders";
            SelectionSpec[] ss1 = { ss };

            //From DataCenter go to DataStore
            TraversalSpec datacenterToDataStore = new TraversalSpec();
            datacenterToDataStore.name = "DataCenterToDataStore";
            datacenterToDataStore.type = "Datacenter";
            datacenterToDataStore.path = "datastore";
            datacenterToDataStore.skip = false;
            datacenterToDataStore.selectSet = ss1;

            TraversalSpec visitFolders = new TraversalSpec();
            visitFolders.name = "VisitFolders";
            visitFolders.type = "Folder";
            visitFolders.path = "childEntity";
            visitFolders.skip = false;
            SelectionSpec[] ss2 = { ss, datacenterToDataStore };
            visitFolders.selectSet = ss2;

            return visitFolders;
        }

        /// <summary>
        /// From a Datacenter the walk leads to its hostFolder, whose child entities include
        /// ComputeResource objects. A ComputeResource then leads through host to its HostSystem
        /// objects. All three steps sit in the folder's selectSet, so each applies wherever the
        /// recursion meets the matching type.
        /// </summary>
        public TraversalSpec getHostSystemTraversalSpec()
        {
            //From ComputeResource Get to HostSystem
            TraversalSpec computeResourceToHostSystem = new TraversalSpec();
            computeResourceToHostSystem.name = "computeResourceToHostSystem";
            computeResourceToHostSystem.type = "ComputeResource";
            computeResourceToHostSystem.path = "host";
            computeResourceToHostSystem.skip = false;
            SelectionSpec ss = new SelectionSpec();
            ss.name = "VisitFolders";
            SelectionSpec[] ss1 = { ss };
            computeResourceToHostSystem.selectSet = ss1;

            //From DataCenter Get to HostSystemFolder
            TraversalSpec dataCenterToHostSystem = new TraversalSpec();
            dataCenterToHostSystem.name = "DataCenterToHostFolder";
            dataCenterToHostSystem.type = "Datacenter";
            dataCenterToHostSystem.path = "hostFolder";
            dataCenterToHostSystem.skip = false;
            dataCenterToHostSystem.selectSet = ss1;

            TraversalSpec visitFolders = new TraversalSpec();
            visitFolders.name = "VisitFolders";
            visitFolders.type = "Folder";
            visitFolders.path = "childEntity";
            visitFolders.skip = false;
            SelectionSpec[] ss2 = { ss, dataCenterToHostSystem, computeResourceToHostSystem };
            visitFolders.selectSet = ss2;
            return visitFolders;
        }

        /// <summary>
        /// Only stores the details; nothing connects until loadData. un and pw serve both the
        /// vSphere login and the remote WMI connection.
        /// </summary>
        public void setHostDetails(string serverWithDomain, string hn, int p, string un, string pw)
        {
            VMWareDataObj.VMWARE_SERVERNAMEWITHDOMAIN = serverWithDomain;
            VMWareDataObj.VMWARE_SERVERNAME = hn;
            VMWareDataObj.VMWARE_PORT = p;
            VMWareDataObj.VMWARE_USERNAME = un;
            VMWareDataObj.VMWARE_PASSWORD = pw;
        }

        public bool loadData()
        {
            if (VMWareDataObj.VMWARE_PORT == 443)
            {
                VIM_HOST = "https://" + VMWareDataObj.VMWARE_SERVERNAME + VIM_SDK_URL;
            }
            else
            {
                VIM_HOST = "https://" + VMWareDataObj.VMWARE_SERVERNAME + ":" + VMWareDataObj.VMWARE_PORT + VIM_SDK_URL;
            }
            USER_NAME = VMWareDataObj.VMWARE_USERNAME;
            PASSWORD = VMWareDataObj.VMWARE_PASSWORD;

            // On a connection or login failure initAll has already raised setVMErrorMessage, and
            // no logout is attempted.
            if (!initAll())
            {
                return false;
            }
            Console.WriteLine("initialise successful");

            // getHostAndVMDetails catches its own errors and records them, so this method returns
            // false when the data could not be read in full.
            detailsLoadFailed = false;
            getHostAndVMDetails(VMWareDataObj);

            // Logout runs whether or not the property read succeeded; an exception from Logout
            // itself is not caught here and reaches the caller.
            VIM_SERVICE.Logout(SERVICE_CONTENT.sessionManager);
            return !detailsLoadFailed;
        }

        /// <summary>
        /// Reads hosts, virtual machines and datastores in one RetrieveProperties call with three
        /// filters. Each filter starts at ROOT_FOLDER with skip set, so the folder itself is not
        /// returned, and asks only for the listed property paths of one type. Results come back in
        /// one array and are sorted by managed object type. Host data sets fields on vmhd, while
        /// machines and datastores are appended to vmList and dsList. Any exception ends the rest
        /// of the loop, sets detailsLoadFailed and leaves what was added so far.
        /// </summary>
        public void getHostAndVMDetails(VMWareHostClass vmhd)
        {
            try
            {
                //***Datastore Info***//
                TraversalSpec datastoreTraversalPath = getDataStoreTraversalSpec();
                PropertySpec propertySpec = new PropertySpec();
                {
                    propertySpec.all = false;
                    propertySpec.pathSet = new string[] { "summary.name", "summary.capacity", "summary.freeSpace" };
                    propertySpec.type = "Datastore";
                }
                PropertySpec[] propertySpecArr = new PropertySpec[] { propertySpec };
                ObjectSpec objectSpec = new ObjectSpec();
                {
                    objectSpec.obj = (ROOT_FOLDER);
                    objectSpec.skip = true;
                    objectSpec.selectSet = new SelectionSpec[] { datastoreTraversalPath };
                }
                ObjectSpec[] objectSpecArr = new ObjectSpec[] { objectSpec };
                PropertyFilterSpec dsStorage = new PropertyFilterSpec();
                {
                    dsStorage.propSet = propertySpecArr;
                    dsStorage.objectSet = objectSpecArr;
                }

                //***Host Info***//
                TraversalSpec hostSystemTraversalPath = getHostSystemTraversalSpec();

                PropertySpec propertySpec1 = new PropertySpec();
                {
                    propertySpec1.all = false;
                    propertySpec1.pathSet = new string[] { "name", "config.product.name", "datastore", "config.product.version", "configManager.storageSystem", "summary" };
                    propertySpec1.type = "HostSystem";
                }
                PropertySpec[] propertySpecArr1 = new PropertySpec[] { propertySpec1 };
                ObjectSpec objectSpec1 = new ObjectSpec();
                {
                    objectSpec1.obj = (ROOT_FOLDER);
                    objectSpec1.skip = true;
                    objectSpec1.selectSet = new SelectionSpec[] { hostSystemTraversalPath };
                }
                ObjectSpec[] objectSpecArr1 = new ObjectSpec[] { objectSpec1 };
                PropertyFilterSpec hostProp = new PropertyFilterSpec();
                {
                    hostProp.propSet = propertySpecArr1;
                    hostProp.objectSet = objectSpecArr1;
                }


                //***VM Info***//
                TraversalSpec vmTraversalPath = getVMTraversalSpec();
                PropertySpec propertySpec2 = new PropertySpec();
                {
                    propertySpec2.all = false;
                    propertySpec2.pathSet = new string[] { "name", "runtime.powerState", "summary.config.guestFullName", "storage.perDatastoreUsage", "layoutEx" };
                    propertySpec2.type = "VirtualMachine";
                }
                PropertySpec[] propertySpecArr2 = new PropertySpec[] { propertySpec2 };
                ObjectSpec objectSpec2 = new ObjectSpec();
                {
                    objectSpec2.obj = (ROOT_FOLDER);
                    objectSpec2.skip = true;
                    objectSpec2.selectSet = new SelectionSpec[] { vmTraversalPath };
                }
                ObjectSpec[] objectSpecArr2 = new ObjectSpec[] { objectSpec2 };
                PropertyFilterSpec vmPropertyPath = new PropertyFilterSpec();
                {
                    vmPropertyPath.propSet = (propertySpecArr2);
                    vmPropertyPath.objectSet = (objectSpecArr2);
                }

                PropertyFilterSpec[] propertyFilterSpecArr = new PropertyFilterSpec[] { hostProp, vmPropertyPath, dsStorage };

                ObjectContent[] ObjectContent = VIM_SERVICE.RetrieveProperties(PROP_COLLECTOR, propertyFilterSpecArr);

                if (ObjectContent != null)
                {
                    for (int i = 0; i < ObjectContent.Length; i++)
                    {
                        ManagedObjectReference mr = ObjectContent[i].obj;
                        DynamicProperty[] dp_arr = ObjectContent[i].propSet;

                        if (mr.type.Equals("HostSystem"))
                        {
                            if (dp_arr != null)
                            {
                                for (int j = 0; j < dp_arr.Length; j++)
                                {
                                    if (dp_arr[j].name.Equals("name"))
                                    {
                                        vmhd.DnsName = dp_arr[j].val.ToString();
                                    }

                                    else if (dp_arr[j].name.Equals("config.product.name"))
                                    {
                                        vmhd.VMServerName = dp_arr[j].val.ToString();
                                    }
                                    else if (dp_arr[j].name.Equals("config.product.version"))
                                    {
                                        vmhd.VMServerVersion = dp_arr[j].val.ToString();
                                    }

                                    else if (dp_arr[j].name.Equals("summary"))
                                    {
                                    }

                                    else if (dp_arr[j].name.Equals("configManager.storageSystem"))
                                    {
                                        ManagedObjectReference mr1 = (ManagedObjectReference)dp_arr[j].val;
                                    }
                                }
                            }

                            // Each HostSystem result replaces HostSystem and ServerData, so with
                            // several hosts only the last one returned is kept. ServerData is
                            // named from vmhd.VMWARE_SERVERNAME rather than the DNS name read
                            // above, and is always marked powered on.
                            vmhd.HostSystem = mr;

                            vmhd.ServerData = new VMDataClass();
                            vmhd.ServerData.VMWARE_VMNAME = vmhd.VMWARE_SERVERNAME;
                            vmhd.ServerData.PowerOn = true;
                        }
                        else if (mr.type.Equals("VirtualMachine"))
                        {
                            VMDataClass vmHolder = new VMDataClass();
                            vmHolder.VMWARE_VIRTUALMACHINE = mr;

                            int[] keysOfDisks = null;
                            long sizeOfAllDisks = 0;

                            if (dp_arr != null)
                            {
                                for (int j = 0; j < dp_arr.Length; j++)
                                {
                                    if (dp_arr[j].name.Equals("name"))
                                    {
                                        vmHolder.VMWARE_VMNAME = dp_arr[j].val.ToString();
                                    }
                                    else if (dp_arr[j].name.Equals("runtime.powerState"))
                                    {
                                        // States other than these three leave both flags at their
                                        // defaults. A suspended machine gets PowerSuspended while
                                        // PowerOn stays false.
                                        if (dp_arr[j].val.ToString().Equals("poweredOn"))
                                        {
                                            vmHolder.PowerOn = true;
                                        }
                                        else if (dp_arr[j].val.ToString().Equals("poweredOff"))
                                        {
                                            vmHolder.PowerOn = false;
                                        }
                                        else if (dp_arr[j].val.ToString().Equals("suspended"))
                                        {
                                            vmHolder.PowerSuspended = true;
                                        }
                                    }
                                    else if (dp_arr[j].name.Equals("summary.config.guestFullName"))
                                    {
                                        vmHolder.GuestOSName = dp_arr[j].val.ToString();
                                    }
                                    else if (dp_arr[j].name.Equals("layoutEx"))
                                    {
                                        // A VM without disks has no disk layout and keeps a size of
                                        // 0. Otherwise chain and file are assumed not null; if one
                                        // is null, the shared catch ends the whole loop.
                                        Vim25Api.VirtualMachineFileLayoutEx layEx = (Vim25Api.VirtualMachineFileLayoutEx)dp_arr[j].val;
                                        Vim25Api.VirtualMachineFileLayoutExDiskLayout[] diskLayouts = layEx.disk ?? new Vim25Api.VirtualMachineFileLayoutExDiskLayout[0];
                                        Vim25Api.VirtualMachineFileLayoutExFileInfo[] fileInfos = layEx.file;

                                        // For each chain unit, the first file whose key matches
                                        // one of the unit's fileKey values sets the disk name and
                                        // datastore, and the sizes of later matches are summed.
                                        // For example, keys [4, 5] with file 4 "[ds1]
                                        // vm1/vm1.vmdk" of 500 bytes and file 5 "[ds1]
                                        // vm1/vm1-flat.vmdk" of 40 000 bytes give name vm1.vmdk,
                                        // location ds1 and 40 000 added. Files are visited in
                                        // layEx.file order, not key order.
                                        foreach (Vim25Api.VirtualMachineFileLayoutExDiskLayout eachDiskLayout in diskLayouts)
                                        {
                                            Vim25Api.VirtualMachineFileLayoutExDiskUnit[] diskUnits = eachDiskLayout.chain;
                                            foreach (Vim25Api.VirtualMachineFileLayoutExDiskUnit eachUnit in diskUnits)
                                            {
                                                keysOfDisks = eachUnit.fileKey;
                                                // Reset per unit, so each unit's first match is left
                                                // out of the size, and its name and location
                                                // overwrite those of earlier units. The values from
                                                // the last matching unit remain.
                                                int eachCount = 0;
                                                foreach (Vim25Api.VirtualMachineFileLayoutExFileInfo fileInfo in fileInfos)
                                                {
                                                    foreach (int eachKey in keysOfDisks)
                                                    {
                                                        if (eachKey == fileInfo.key)
                                                        {
                                                            if (eachCount == 0)
                                                            {
                                                                vmHolder.VMWARE_DISKFILENAME = fileInfo.name.Substring(fileInfo.name.LastIndexOf("/") + 1);

                                                                string strGridsplitter = "]";
                                                                // Splitting "[ds1] vm1/vm1.vmdk" on "]" gives "[ds1"
                                                                // first, and Substring(1) drops its first character
                                                                // to leave ds1.
                                                                string[] strGridArray = Regex.Split(fileInfo.name, strGridsplitter);
                                                                vmHolder.VMWARE_DISKFILELOCATION = strGridArray[0].Substring(1, strGridArray[0].Length - 1);

                                                            }

                                                            if (eachCount != 0)
                                                            {
                                                                sizeOfAllDisks += fileInfo.size;
                                                            }
                                                            eachCount++;
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                vmHolder.VMWARE_DISKFILESIZE = sizeOfAllDisks;
                                // Added to VMWareDataObj, not vmhd; loadData passes VMWareDataObj,
                                // so both are the same object there.
                                VMWareDataObj.VMWARE_GUESTSIZE = VMWareDataObj.VMWARE_GUESTSIZE + Convert.ToUInt64(sizeOfAllDisks);
                            }

                            // Added even when no properties came back, carrying the defaults of a
                            // new VMDataClass.
                            vmhd.vmList.Add(vmHolder);

                        }

                        else if (mr.type.Equals("Datastore"))
                        {
                            dataStoreClass ds = new dataStoreClass();

                            if (dp_arr != null)
                            {
                                for (int j = 0; j < dp_arr.Length; j++)
                                {
                                    if (dp_arr[j].name.Equals("summary.name"))
                                    {
                                        ds.DS_NAME = dp_arr[j].val.ToString();
                                    }

                                    else if (dp_arr[j].name.Equals("summary.capacity"))
                                    {
                                        // A negative or non-numeric value makes Convert.ToUInt64
                                        // throw, which ends the loop through the shared catch.
                                        ds.DS_CAPACITY = Convert.ToUInt64(dp_arr[j].val);
                                    }

                                    else if (dp_arr[j].name.Equals("summary.freeSpace"))
                                    {
                                        ds.DS_FREESPACE = Convert.ToUInt64(dp_arr[j].val);
                                    }
                                }
                            }

                            vmhd.dsList.Add(ds);
                        }
                    }
                }

                GC.Collect();
            }
            catch (Exception e)
            {
                // Only the stack trace is printed; loadData turns the flag into its false return.
                detailsLoadFailed = true;
                Console.WriteLine(e.StackTrace);
            }
        }

    }
}
