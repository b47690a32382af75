/*
 * Collects disk and virtual machine data from a Hyper-V host over WMI and stores it in a
 * hyperVDataClass object that callers reach through HVDATAOBJ. A caller first sets the server
 * name, domain and credentials on that object, then calls setHyperVDetails. That method reads host
 * disks and the OS name from root\CIMV2, then tries root\virtualization, and falls back to
 * root\virtualization\v2 if connecting or reading there throws. Each VM ends up as a string
 * dictionary in HYPERV_HASHTABLE holding its name, first disk image path, name and size, and IDE
 * read and write counters. The nested Utility class and the ReturnCode constants support the WMI
 * method calls that fetch disk image details, and connectionDetails is a separate holder of
 * connection settings.
 */
using System;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.Text.RegularExpressions;

//This class is used to get details from Hyper-V server
namespace Disk_Monitor
{
    public class HyperVClass
    {
        public delegate void addRow();
        private delegate void forMessagebox(string errMsg);
        /// <summary>
        /// Callback shape for filling one VM row: six labels for name, disk file, file location,
        /// file size, disk read and disk write, plus the size as a number and the row index.
        /// </summary>
        public delegate void populateHyperVTable(Label VMNameLabel, Label vhdFileLabel, Label vhdFileLocationLabel
            , Label VMFileSizeLabel, Label diskReadLabel, Label diskWriteLabel, double VMFileSize, int rowNo);
        /// <summary>
        /// Callback shape for one VM's chart entry, taking its size, row index and name.
        /// </summary>
        public delegate void populateHyperVTableChart(double VMSize, int rowNo, string VMName);
        /// <summary>
        /// Reassigned to a fresh dictionary for each VM while the VM list is read, so after a load
        /// it refers to the last VM's dictionary. That same object is also stored in
        /// HYPERV_HASHTABLE, so a change made through either reference shows in both.
        /// </summary>
        public Dictionary<string, string> VMdetails;
        /// <summary>
        /// Raised by setHyperVDetails with an error message when loading fails; attach a handler
        /// before calling it.
        /// </summary>
        public event updateStatus updateStatusEvent;
        public delegate void updateStatus(string message);
        /// <summary>
        /// Root\CIMV2 scope created in setHyperVDetails and reused by both VM readers for the
        /// performance counter queries, so those readers depend on setHyperVDetails having set it
        /// first.
        /// </summary>
        private ManagementScope cimV2scope;

        //Methods for Job completion whenver we invoke WMI methods.
        public class Utility
        {
            //Return Code for required Job operation.
            private static class JobState
            {
                /// <summary>
                /// Values of the JobState property on a WMI job object. JobCompleted keeps polling
                /// only while the state is Starting or Running.
                /// </summary>
                public const ushort New = 2;
                public const ushort Starting = 3;
                public const ushort Running = 4;
                public const ushort Suspended = 5;
                public const ushort ShuttingDown = 6;
                public const ushort Completed = 7;
                public const ushort Terminated = 8;
                public const ushort Killed = 9;
                public const ushort Exception = 10;
                public const ushort Service = 11;
            }

            /// <summary>
            /// Connects the scope, enumerates every instance of the named class and returns the
            /// last one enumerated, so it suits classes expected to have a single instance. Returns
            /// null when the class has no instances.
            /// </summary>
            public static ManagementObject GetServiceObject(ManagementScope scope, string serviceName)
            {
                scope.Connect();
                ManagementPath path = new ManagementPath(serviceName);
                ManagementClass wmiService = new ManagementClass(scope, path, null);
                ManagementObjectCollection instances = wmiService.GetInstances();
                ManagementObject instance = null;
                foreach (ManagementObject tempInstance in instances)
                {
                    instance = tempInstance;
                }
                return instance;
            }

            //Method to check status of job completion and display Progress or error details.
            public static bool JobCompleted(ManagementBaseObject outParams, ManagementScope scope)
            {
                // Called after a WMI method returned Started (4096). outParams["Job"] holds the
                // path of the job object, which is loaded and then re-read once per second until
                // it leaves Starting or Running; progress goes to the console.
                bool jobCompletedSuccessfully = true;
                string jobPath = (string)outParams["Job"];
                ManagementObject job = new ManagementObject(scope, new ManagementPath(jobPath), null);
                job.Get();

                while ((ushort)job["JobState"] == JobState.Starting || (ushort)job["JobState"] == JobState.Running)
                {
                    Console.WriteLine("In progress...{0}% completed.", job["PercentComplete"]);
                    System.Threading.Thread.Sleep(1000);
                    job.Get();
                }

                ushort jobState = (ushort)job["JobState"];

                // Only Completed counts as success. Every other final state, including New or
                // Suspended, which also end the loop, prints the job's ErrorCode and
                // ErrorDescription and returns false.
                if (jobState != JobState.Completed)
                {
                    ushort errorCode = (ushort)job["ErrorCode"];
                    Console.WriteLine("Error Code:{0}", errorCode);
                    Console.WriteLine("ErrorDescription: {0}", (string)job["ErrorDescription"]);
                    jobCompletedSuccessfully = false;
                }
                return jobCompletedSuccessfully;
            }

            // Gets the specified virtual machine object.
            public static ManagementObject GetTargetComputer(string vmElementName, ManagementScope scope)
            {
                // Returns the first Msvm_ComputerSystem whose ElementName equals vmElementName, or
                // null if none matches. The name passes through EscapeWql so quotes and
                // backslashes in it are escaped inside the quoted literal.
                string query = String.Format("select * from Msvm_ComputerSystem Where ElementName = '{0}'",
                HyperVClass.EscapeWql(vmElementName));
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher(scope, new ObjectQuery(query));

                ManagementObjectCollection vmObjects = searcher.Get();
                ManagementObject vm = null;
                foreach (ManagementObject tempVm in vmObjects)
                {
                    vm = tempVm;
                    break;
                }

                return vm;
            }
        }

        //Return Code for WMI invoke methods
        private static class ReturnCode
        {
            /// <summary>
            /// Values of ReturnValue from Hyper-V WMI methods. 0 means the method finished and its
            /// output is in the out-parameters, and 4096 means it started an asynchronous job whose
            /// path is in Job. The remaining values are failure codes; in this class only Completed
            /// and Started are tested.
            /// </summary>
            public const uint Completed = 0;
            public const uint Started = 4096;
            public const uint Failed = 32768;
            public const uint AccessDenied = 32769;
            public const uint NotSupported = 32770;
            public const uint Unknown = 32771;
            public const uint Timeout = 32772;
            public const uint InvalidParameter = 32773;
            public const uint SystemInUse = 32774;
            public const uint InvalidState = 32775;
            public const uint IncorrectDataType = 32776;
            public const uint SystemNotAvailable = 32777;
            public const uint OutofMemory = 32778;
        }

        /// <summary>
        /// Keyed by each fixed disk's DeviceID, for example "C:", with a three-element
        /// List&lt;long&gt; holding total, used and free bytes. Hashtable.Add throws on a DeviceID
        /// already present, and the catch in setHyperVDetails reports that.
        /// </summary>
        public Hashtable diskInfo = new Hashtable();
        /// <summary>
        /// Holds both the input (server name, domain, credentials) and every result of a load;
        /// shared with callers through HVDATAOBJ.
        /// </summary>
        hyperVDataClass hvDataObj = new hyperVDataClass();
        /// <summary>
        /// Helper whose per-volume space methods GetHyperVUsedSpace combines.
        /// </summary>
        commonMethods spaceObj = new commonMethods();

        /// <summary>
        /// Empty; diskInfo, hvDataObj and spaceObj are set by their field initializers.
        /// </summary>
        public HyperVClass()
        {

        }

        /// <summary>
        /// Set the server and credential fields on this object before setHyperVDetails, and read
        /// the totals and HYPERV_HASHTABLE after it. Assigning a new object redirects all later
        /// reads and writes of this class to it.
        /// </summary>
        public hyperVDataClass HVDATAOBJ
        {
            get
            {
                return hvDataObj;
            }
            set
            {
                hvDataObj = value;
            }
        }

        //Escapes a value for use inside a quoted WQL string literal.
        private static string EscapeWql(string value)
        {
            // Null passes through unchanged. Otherwise backslashes are doubled first, and then
            // single and double quotes get a backslash prefix. Doing backslashes first keeps the
            // backslashes added for quotes from being doubled again; for example, dev's\lab
            // becomes dev\'s\\lab.
            if (value == null)
            {
                return null;
            }
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'");
        }

        //Method to set Hyper-V server details.
        public void setHyperVDetails()
        {
            // One outer try covers the whole load. Any exception not caught by the inner handlers
            // ends the load and raises updateStatusEvent with its message, and results already
            // written to hvDataObj stay there.
            try
            {
                //Connect to CIMV2 namespace and fetch required informations
                cimV2scope = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\CIMV2");
                // Credentials are set only for a remote host. "localhost" or this machine's name,
                // compared case-insensitively, leaves the scope on the current user's identity,
                // because WMI rejects explicit credentials on local connections. Any other form,
                // such as "." or an IP address, counts as remote.
                if (!((string.Equals(hvDataObj.HYPERV_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase)) || 
                    (string.Equals(hvDataObj.HYPERV_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))))
                {
                    if (!(hvDataObj.HYPERV_DOMAIN.Equals(string.Empty)))
                    {
                        hvDataObj.HYPERV_USERNAME = hvDataObj.HYPERV_DOMAIN + @"\" + hvDataObj.HYPERV_USERNAME;
                    }
                    cimV2scope.Options.Username = hvDataObj.HYPERV_USERNAME;
                    cimV2scope.Options.Password = hvDataObj.HYPERV_PASSWORD;
                }

                // MediaType 12 selects fixed hard disks in Win32_LogicalDisk. Each one adds an
                // entry to diskInfo and adds its Size to HYPERV_TOTALSIZE, which is increased
                // rather than assigned.
                ObjectQuery cimv2Query = new ObjectQuery("Select * FROM Win32_LogicalDisk Where MediaType=12");
                ManagementObjectSearcher cimv2search = new ManagementObjectSearcher(cimV2scope, cimv2Query);
                foreach (ManagementObject mgmtObj in cimv2search.Get())
                {
                    //Total Size of physical disk. Free-Size of physical disk.
                    List<long> diskValueList = new List<long>();
                    // The list order is total, used, free: Size 500 GB with FreeSpace 200 GB gives
                    // [500, 300, 200], stored in bytes.
                    diskValueList.Add(Convert.ToInt64(mgmtObj["Size"]));
                    diskValueList.Add(Convert.ToInt64(mgmtObj["Size"]) - Convert.ToInt64(mgmtObj["FreeSpace"]));
                    diskValueList.Add(Convert.ToInt64(mgmtObj["FreeSpace"]));
                    diskInfo.Add(mgmtObj["DeviceID"], diskValueList);
                    hvDataObj.HYPERV_TOTALSIZE += Convert.ToUInt64(mgmtObj["Size"]);
                }

                // If several instances were returned, the Caption of the last one enumerated would
                // be kept.
                ObjectQuery osQuery = new ObjectQuery("Select * from Win32_OperatingSystem");
                ManagementObjectSearcher osSearcher = new ManagementObjectSearcher(cimV2scope, osQuery);
                foreach (ManagementObject mgmtObj in osSearcher.Get())
                {
                    //OS Name
                    hvDataObj.HYPERV_OSNAME = mgmtObj["Caption"].ToString();
                }
                // Used space comes from a separate DriveType=3 query in GetHyperVUsedSpace rather
                // than from the per-disk lists above. Free size is then total minus that figure;
                // for example, 500 − 300 gives 200.
                hvDataObj.HYPERV_USEDSIZE = GetHyperVUsedSpace(cimV2scope);
                hvDataObj.HYPERV_FREESIZE = hvDataObj.HYPERV_TOTALSIZE - hvDataObj.HYPERV_USEDSIZE;

                //Connect to virtualization namespace
                ManagementScope virtualizationscope = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\virtualization");              
                // Both namespaces are prepared up front. V1 is tried first, and V2 runs only if
                // connecting to V1 or anything inside hyperVVirtualization throws. A failure
                // partway through the V1 read therefore falls back to V2 after V1 may already have
                // added entries and guest size.
                ManagementScope virtualizationscopeV2 = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\virtualization\v2");
                if (!((string.Equals(hvDataObj.HYPERV_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase))
                    || (string.Equals(hvDataObj.HYPERV_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))))
                {
                    // Same local/remote rule as the CIMV2 scope, including the domain-qualified
                    // user name set above.
                    virtualizationscope.Options.Username = hvDataObj.HYPERV_USERNAME;
                    virtualizationscope.Options.Password = hvDataObj.HYPERV_PASSWORD;
                    virtualizationscopeV2.Options.Username = hvDataObj.HYPERV_USERNAME;
                    virtualizationscopeV2.Options.Password = hvDataObj.HYPERV_PASSWORD;
                }
                try
                {
                    virtualizationscope.Connect();
                    hyperVVirtualization();
                }
                catch (Exception)
                {
                    try
                    {
                        virtualizationscopeV2.Connect();
                        hyperVVirtualizationV2();
                    }
                    catch (Exception)
                    {
                        // Neither namespace could be read. Only a console line is written, the
                        // host disk data above is kept, and no event is raised.
                        Console.WriteLine("No HyperV Virtualization namespace");
                    }
                }                
            }
            catch (Exception ex)
            {
                updateStatusEvent.Invoke("Error in loading Hyper V details: " + ex.Message);
            }            
        }

        //Method to fetch detail from V1 version of Hyper-V
        private void hyperVVirtualization()
        {            
            // Sets the version tag and resets the VM counter, then builds its own scope on
            // root\virtualization with the same credential rule. The first loop maps each VM's
            // Name to a fresh dictionary holding only VMName. The second loop fills in disk image
            // and I/O details.
            hvDataObj.HYPERV_VERSION = "V1";
            HVDATAOBJ.NO_OF_VM = 0;
            ManagementScope scope = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\virtualization");
            if (!((string.Equals(hvDataObj.HYPERV_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase)) 
                || (string.Equals(hvDataObj.HYPERV_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))))
            {
                scope.Options.Username = hvDataObj.HYPERV_USERNAME;
                scope.Options.Password = hvDataObj.HYPERV_PASSWORD;
            }

            // The Caption filter keeps the host's own Msvm_ComputerSystem entry out of the VM
            // list.
            ObjectQuery query = new ObjectQuery("select * from Msvm_ComputerSystem where Caption='Virtual Machine'");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            foreach (ManagementObject objectInstance in searcher.Get())
            {
                PropertyDataCollection vmProp = objectInstance.Properties;
                VMdetails = new Dictionary<string, string>();
                if (!(VMdetails.ContainsKey("VMName")))
                {
                    VMdetails.Add("VMName", vmProp["ElementName"].Value.ToString());
                }
                // A Name that is already in HYPERV_HASHTABLE, for example from an earlier load,
                // has its entry replaced with the fresh details.
                hvDataObj.HYPERV_HASHTABLE[objectInstance["Name"].ToString()] = VMdetails;
            }

            // This loop visits every entry in HYPERV_HASHTABLE, not only the VMs returned by the
            // query above, and NO_OF_VM counts all of them. Each key is a VM Name, used to match
            // settings whose InstanceID contains it.
            foreach (DictionaryEntry de in hvDataObj.HYPERV_HASHTABLE)
            {
                HVDATAOBJ.NO_OF_VM += 1;                
                // The % wildcards on both sides make this a substring match on InstanceID,
                // restricted to hard disk image settings; double quotes delimit both literals.
                query = new ObjectQuery("Select * from msvm_resourceallocationsettingdata where InstanceID like \"%"
                + EscapeWql(Convert.ToString(de.Key)) + "%\" and Caption=\"Hard Disk Image\"");
                searcher = new ManagementObjectSearcher(scope, query);
                bool foundVhd = false;
                // Only the first matching disk image is used (break), so a VM with several disks
                // reports one path and one size. Each Add is guarded by ContainsKey because
                // Dictionary.Add throws on an existing key, and a dictionary kept from an earlier
                // load would already hold these keys.
                foreach (ManagementObject objectInstance in searcher.Get())
                {
                    PropertyDataCollection vhdProp = objectInstance.Properties;
                    // Connection is a string array whose first element is the disk image path on
                    // the host.
                    string[] resourceDetails = (string[])vhdProp["Connection"].Value;
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDPath")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDPath", resourceDetails[0]);
                    }
                    string vhdPath = resourceDetails[0];
                    // The file name is the text after the last backslash: D:\VMs\web.vhd gives
                    // web.vhd. A path with no backslash makes LastIndexOf return −1, so
                    // Substring(0) yields the whole string.
                    string vhdName = vhdPath.Substring((vhdPath.LastIndexOf('\\')) + 1);
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDName")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDName", vhdName);
                    }
                    //Get VHD Size info
                    string vhdInfo = GetVirtualHardDiskInfo(resourceDetails[0]);
                    if (vhdInfo != null)
                    {
                        // The info string carries the FileSize property as tagged text. This
                        // marker has no regex metacharacters, so Regex.Split matches it literally
                        // and element 1 holds the text after it; splitting that on "<" keeps what
                        // precedes the closing tag. For example, ...<VALUE>1048576</VALUE>...
                        // gives "1048576". If the marker is absent, index 1 does not exist and the
                        // exception ends the V1 read.
                        string split = "<PROPERTY NAME=\"FileSize\" TYPE=\"uint64\"><VALUE>";
                        string[] vhdFileNameInfo = Regex.Split(vhdInfo, split);
                        string split1 = "<";
                        string vhdSize = Regex.Split(vhdFileNameInfo[1], split1)[0];
                        // Accumulates across all VMs onto the existing HYPERV_GUESTSIZE value; a
                        // non-numeric size makes Convert.ToUInt64 throw.
                        hvDataObj.HYPERV_GUESTSIZE += Convert.ToUInt64(vhdSize);
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDSize")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("VHDSize", vhdSize);
                        }
                    }
                    else
                    {
                        // No info came back, so the size defaults to "0". VHDName was already
                        // added from the path above, so its guard leaves that name in place.
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDSize")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("VHDSize", "0");
                        }
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDName")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("VHDName", "NA");
                        }
                    }
                    foundVhd = true;
                    break;
                }
                // No disk image setting matched, so all three disk keys get placeholders. Every
                // visited entry therefore ends with VHDPath, VHDSize and VHDName.
                if (!foundVhd)
                {
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDPath")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDPath", "NA");
                    }
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDSize")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDSize", "0");
                    }
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDName")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDName", "NA");
                    }
                }

                //Get Disk Read and Disk Write info
                bool foundDisk = false;
                try
                {
                    // Reads I/O counters from the raw IDE controller class through the CIMV2
                    // scope, matching instances whose Name starts with the VM name (trailing %).
                    // Only an exception switches to the emulated formatted class; an empty result
                    // just leaves foundDisk false.
                    query = new ObjectQuery("Select * from Win32_PerfRawData_IdePerfProvider_HyperVVirtualIDEController where Name like \""
                        + EscapeWql(((Dictionary<string, string>)de.Value)["VMName"]) + "%\"");
                    searcher = new ManagementObjectSearcher(cimV2scope, query);
                    string VMFileDiskRead = "NA",VMFileDiskWrite = "NA";
                    foreach (ManagementObject objectInstance in searcher.Get())
                    {
                        PropertyDataCollection diskProp = objectInstance.Properties;
                        VMFileDiskRead = diskProp["ReadBytesPersec"].Value.ToString();
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskRead")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("DiskRead", VMFileDiskRead);
                        }
                        VMFileDiskWrite = diskProp["WriteBytesPersec"].Value.ToString();
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskWrite")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("DiskWrite", VMFileDiskWrite);
                        }
                        foundDisk = true;
                        break;
                    }
                }
                catch (Exception)
                {
                     try
                    {
                        // Fallback class for the same counters. Any error here is swallowed, and
                        // the placeholders below cover it.
                        query = new ObjectQuery("Select * from Win32_PerfFormattedData_IdePerfProvider_HyperVVirtualIDEControllerEmulated where Name like \""
                            + EscapeWql(((Dictionary<string, string>)de.Value)["VMName"]) + "%\"");
                        searcher = new ManagementObjectSearcher(cimV2scope, query);
                        string VMFileDiskRead = "NA", VMFileDiskWrite = "NA";
                        foreach (ManagementObject objectInstance in searcher.Get())
                        {
                            PropertyDataCollection diskProp = objectInstance.Properties;
                            VMFileDiskRead = diskProp["ReadBytesPersec"].Value.ToString();
                            if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskRead")))
                            {
                                ((Dictionary<string, string>)de.Value).Add("DiskRead", VMFileDiskRead);
                            }
                            VMFileDiskWrite = diskProp["WriteBytesPersec"].Value.ToString();
                            if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskWrite")))
                            {
                                ((Dictionary<string, string>)de.Value).Add("DiskWrite", VMFileDiskWrite);
                            }
                            foundDisk = true;
                            break;
                        }                    
                    
                    }
                    catch (Exception)
                    {
                    }
                }
                // No counter instance was read, so DiskRead and DiskWrite become "NA" and the
                // entry still has both keys.
                if(!foundDisk)
                {
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskRead")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("DiskRead", "NA");
                    }
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskWrite")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("DiskWrite", "NA");
                    }
                }
            }           
        }

        //Method for fetching VHD Drive info.
        private string GetVirtualHardDiskInfo(string path)
        {
            // Calls GetVirtualHardDiskInfo on Msvm_ImageManagementService in the V1 namespace for
            // the disk image at path. Only ReturnValue 0 yields the Info string. Any other code,
            // including Started, is printed and null is returned, which the caller turns into size
            // "0".
            ManagementScope scope = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\virtualization", null);
            if (!((string.Equals(hvDataObj.HYPERV_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase))
                || (string.Equals(hvDataObj.HYPERV_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))))
            {
                scope.Options.Username = hvDataObj.HYPERV_USERNAME;
                scope.Options.Password = hvDataObj.HYPERV_PASSWORD;
            }
            scope.Connect();
            // GetServiceObject connects the scope again and returns the service instance the
            // method is invoked on.
            ManagementObject service = Disk_Monitor.HyperVClass.Utility.GetServiceObject(scope, "Msvm_ImageManagementService");

            ManagementBaseObject inParams = service.GetMethodParameters("GetVirtualHardDiskInfo");

            inParams["Path"] = path;

            string vhdInfo = null;

            ManagementBaseObject outParams = service.InvokeMethod("GetVirtualHardDiskInfo", inParams, null);

            if (outParams != null)
            {
                if ((UInt32)(outParams["ReturnValue"]) == ReturnCode.Completed)
                {
                    vhdInfo = (string)outParams["Info"];
                }
                else
                {
                    Console.WriteLine("GetVirtualHardDiskInfo failed. ReturnValue:{0}", (UInt32)outParams["ReturnValue"]);
                }
            }
            else
            {
                Console.WriteLine("WMI failed");
            }
            // The parameter objects and the service are disposed before returning; the returned
            // string is already copied out of outParams.
            inParams.Dispose();
            outParams.Dispose();
            service.Dispose();
            return vhdInfo;
        }       

        //Method to fetch detail from V2 version of Hyper-V
        private void hyperVVirtualizationV2()
        {
            // Mirrors hyperVVirtualization against root\virtualization\v2. Disk images come from
            // msvm_storageallocationsettingdata instead, sizes come from GetVirtualHardDiskState,
            // and the two counter classes are tried in the opposite order. An exception escaping
            // this method is caught in setHyperVDetails, which only writes its console message.
            hvDataObj.HYPERV_VERSION = "V2";
            HVDATAOBJ.NO_OF_VM = 0;
            ManagementScope scope = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\virtualization\v2");
            if (!((string.Equals(hvDataObj.HYPERV_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase))
                || (string.Equals(hvDataObj.HYPERV_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))))
            {
                scope.Options.Username = hvDataObj.HYPERV_USERNAME;
                scope.Options.Password = hvDataObj.HYPERV_PASSWORD;
            }

            ObjectQuery query = new ObjectQuery("select * from Msvm_ComputerSystem where Caption='Virtual Machine'");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            foreach (ManagementObject objectInstance in searcher.Get())
            {
                PropertyDataCollection vmProp = objectInstance.Properties;
                VMdetails = new Dictionary<string, string>();
                if (!(VMdetails.ContainsKey("VMName")))
                {
                    VMdetails.Add("VMName", vmProp["ElementName"].Value.ToString());
                }
                // As in V1, a Name already in the table has its entry replaced with the fresh
                // dictionary.
                hvDataObj.HYPERV_HASHTABLE[objectInstance["Name"].ToString()] = VMdetails;
            }

            foreach (DictionaryEntry de in hvDataObj.HYPERV_HASHTABLE)
            {
                HVDATAOBJ.NO_OF_VM += 1;
                query = new ObjectQuery("Select * from msvm_storageallocationsettingdata where InstanceID like \"%"
                + EscapeWql(Convert.ToString(de.Key)) + "%\" and Caption=\"Hard Disk Image\"");
                searcher = new ManagementObjectSearcher(scope, query);
                bool foundVhd = false;
                foreach (ManagementObject objectInstance in searcher.Get())
                {
                    PropertyDataCollection vhdProp = objectInstance.Properties;
                    // In this namespace the path is the first element of the HostResource array.
                    string[] resourceDetails = (string[])vhdProp["HostResource"].Value;
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDPath")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDPath", resourceDetails[0]);
                    }
                    string vhdPath = resourceDetails[0];
                    string vhdName = vhdPath.Substring((vhdPath.LastIndexOf('\\')) + 1);
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDName")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDName", vhdName);
                    }
                    //Get VHD Size info
                    string vhdInfo = GetVirtualHardDiskState(resourceDetails[0]);
                    // GetVirtualHardDiskState returns its State string only when the method
                    // completes at once. After an asynchronous job it returns null, so this VM
                    // gets VHDSize "0". Otherwise the FileSize parsing matches V1.
                    if (vhdInfo != null)
                    {
                        string split = "<PROPERTY NAME=\"FileSize\" TYPE=\"uint64\"><VALUE>";
                        string[] vhdProps = Regex.Split(vhdInfo, split);
                        string split1 = "<";
                        string vhdSize = Regex.Split(vhdProps[1], split1)[0];
                        hvDataObj.HYPERV_GUESTSIZE += Convert.ToUInt64(vhdSize);
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDSize")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("VHDSize", vhdSize);
                        }
                    }
                    else
                    {
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDSize")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("VHDSize", "0");
                        }
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDName")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("VHDName", "NA");
                        }
                    }
                    foundVhd = true;
                    break;
                }
                if (!foundVhd)
                {
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDPath")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDPath", "NA");
                    }
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDSize")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDSize", "0");
                    }
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("VHDName")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("VHDName", "NA");
                    }
                }

                //Get Disk Read and Disk Write info
                bool foundDisk = false;
                try
                {
                    // Here the emulated formatted counters are tried first. Only an exception, not
                    // an empty result, moves on to the raw class.
                    query = new ObjectQuery("Select * from Win32_PerfFormattedData_IdePerfProvider_HyperVVirtualIDEControllerEmulated where Name like \""
                        + EscapeWql(((Dictionary<string, string>)de.Value)["VMName"]) + "%\"");
                    searcher = new ManagementObjectSearcher(cimV2scope, query);
                    string VMFileDiskRead = "NA", VMFileDiskWrite = "NA";
                    foreach (ManagementObject objectInstance in searcher.Get())
                    {
                        PropertyDataCollection diskProp = objectInstance.Properties;
                        VMFileDiskRead = diskProp["ReadBytesPersec"].Value.ToString();
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskRead")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("DiskRead", VMFileDiskRead);
                        }
                        VMFileDiskWrite = diskProp["WriteBytesPersec"].Value.ToString();
                        if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskWrite")))
                        {
                            ((Dictionary<string, string>)de.Value).Add("DiskWrite", VMFileDiskWrite);
                        }
                        foundDisk = true;
                        break;
                    }
                }
                catch (Exception )
                {
                    try
                    {
                        // Fallback to the raw controller class; errors are swallowed and the
                        // placeholders below fill both keys.
                        query = new ObjectQuery("Select * from Win32_PerfRawData_IdePerfProvider_HyperVVirtualIDEController where Name like \""
                            + EscapeWql(((Dictionary<string, string>)de.Value)["VMName"]) + "%\"");
                        searcher = new ManagementObjectSearcher(cimV2scope, query);
                        string VMFileDiskRead = "NA", VMFileDiskWrite = "NA";
                        foreach (ManagementObject objectInstance in searcher.Get())
                        {
                            PropertyDataCollection diskProp = objectInstance.Properties;
                            VMFileDiskRead = diskProp["ReadBytesPersec"].Value.ToString();
                            if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskRead")))
                            {
                                ((Dictionary<string, string>)de.Value).Add("DiskRead", VMFileDiskRead);
                            }
                            VMFileDiskWrite = diskProp["WriteBytesPersec"].Value.ToString();
                            if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskWrite")))
                            {
                                ((Dictionary<string, string>)de.Value).Add("DiskWrite", VMFileDiskWrite);
                            }
                            foundDisk = true;
                            break;
                        }                    
                    }
                    catch (Exception)
                    {
                    }
                }
                if (!foundDisk)
                {
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskRead")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("DiskRead", "NA");
                    }
                    if (!(((Dictionary<string, string>)de.Value).ContainsKey("DiskWrite")))
                    {
                        ((Dictionary<string, string>)de.Value).Add("DiskWrite", "NA");
                    }
                }
            }
        }

        //Method for fetching VHD Drive info.
        public string GetVirtualHardDiskState(string vhdPath)
        {
            // "V2" in the path reaches the same namespace as "v2" because WMI namespace names are
            // case-insensitive. There is no Connect call here, because GetServiceObject connects
            // the scope itself.
            ManagementScope scope = new ManagementScope(@"\\" + hvDataObj.HYPERV_SERVERNAME + @"\root\virtualization\V2", null);
            if (!((string.Equals(hvDataObj.HYPERV_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase))
                || (string.Equals(hvDataObj.HYPERV_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))))
            {
                scope.Options.Username = hvDataObj.HYPERV_USERNAME;
                scope.Options.Password = hvDataObj.HYPERV_PASSWORD;
            }
            ManagementObject service = Disk_Monitor.HyperVClass.Utility.GetServiceObject(scope,"Msvm_ImageManagementService");

            ManagementBaseObject inParams = service.GetMethodParameters("GetVirtualHardDiskState");
            
            inParams["Path"] = vhdPath;
            
            string vhdInfo = null;
            
            ManagementBaseObject outParams = service.InvokeMethod("GetVirtualHardDiskState", inParams, null);
            
            // Started makes JobCompleted wait for the job and print success or failure, but
            // vhdInfo stays null in that case. Only Completed reads the State out-parameter, and
            // any other code also returns null.
            if ((UInt32)(outParams["ReturnValue"]) == ReturnCode.Started)
            {
                if (Disk_Monitor.HyperVClass.Utility.JobCompleted(outParams, scope))
                {
                    Console.WriteLine("GetVirtualHardDiskState was successful.");
                }
                else
                {
                    Console.WriteLine("GetVirtualHardDiskState was not successful.");
                }
            }
            else if ((UInt32)(outParams["ReturnValue"]) == ReturnCode.Completed)
            {
                vhdInfo = outParams["State"].ToString();
            }
            outParams.Dispose();
            inParams.Dispose();
            service.Dispose();
            return vhdInfo;
        }

        //Method to get HyperV Used space.
        private UInt64 GetHyperVUsedSpace(ManagementScope scope)
        {
            // Sums, over local disks (DriveType 3), the initial space minus the free space that
            // commonMethods reports for each DeviceID. For example, C: 100 and 40 GB plus D: 200
            // and 150 GB give 60 + 50 = 110 GB. It is called with cimV2scope, so the same remote
            // credentials apply.
            UInt64 physicalVolumeSize = 0;
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_LogicalDisk where DriveType=3");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            foreach (ManagementObject logicalVolume in searcher.Get())
            {
                physicalVolumeSize += spaceObj.GetHDDInitialSpace(scope, logicalVolume["DeviceID"].ToString()) -
                            spaceObj.GetHDDFreeSpace(scope, logicalVolume["DeviceID"].ToString());
            }
            return physicalVolumeSize;
        }
    }

    //This is a connection details class used to store connection data
    public class connectionDetails
    {
        /// <summary>
        /// Defaults: empty domain, user name, password and error texts, port "443" kept as a
        /// string, and image index and threshold region 1. Counters start at 0 and flags at false,
        /// and each property below gets and sets its field with no checks.
        /// </summary>
        private string domain = "";
        private string userName = "";
        private string passWord = "";
        private string portno = "443";
        private int serverImageIndex = 1;
        private int selectedTab;
        private int failCount;
        private int thresholdRegion = 1;
        private string errorMsg = "";
        private string vmError = "";
        private bool firstTime;
        private bool autoRefresh;
        private bool refresh;
        private bool noData;
        private bool fromFile;

        public string VM_ERROR_MSG
        {
            get { return vmError; }
            set { vmError = value; }
        }
        
       public bool AUTO_REFRESH
        {
            get { return autoRefresh; }
            set { autoRefresh = value; }
        }
        
       public bool REFRESH
        {
            get { return refresh; }
            set { refresh = value; }
        }

        public bool NO_DATA
        {
            get { return noData; }
            set { noData = value; }
        }

        public string ERROR_MSG
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }

        public int THRESHOLD_REGION
        {
            get { return thresholdRegion; }
            set { thresholdRegion = value; }
        }

        public int SERVER_IMAGE_INDEX
        {
            get { return serverImageIndex; }
            set { serverImageIndex = value; }
        }

        public string DOMAIN
        {
            get { return domain; }
            set { domain = value; }
        }

        public string USERNAME
        {
            get { return userName; }
            set { userName = value; }
        }

        public string PASSWORD
        {
            get { return passWord; }
            set { passWord = value; }
        }

        public string PORTNO
        {
            get { return portno; }
            set { portno = value; }
        }

        public Int32 SELECTED_TAB
        {
            get { return selectedTab; }
            set { selectedTab = value; }
        }

        public Int32 FAIL_COUNT
        {
            get { return failCount; }
            set { failCount = value; }
        }

        public bool FIRST_TIME
        {
            get { return firstTime; }
            set { firstTime = value; }
        }

        public bool FROM_FILE
        {
            get { return fromFile; }
            set { fromFile = value; }
        }
    }     
}
