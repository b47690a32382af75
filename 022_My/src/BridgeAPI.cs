/*
 * Wraps one virtual machine reached through the shared Program.Session, whose Accessor reads the
 * machine's properties and whose Service issues power and shutdown calls and supplies the service
 * URL and credentials. DatastoreUrlBuilder turns a "[datastore] folder/file" path into an HTTP
 * file-access URL on the host. VirtualMachine keeps its name and reference, a locally built
 * snapshot list and a provisioned size that GetFilteredDiskPairs accumulates, so GetProvisionedKB
 * is meaningful only after that call. Disk files come back as descriptor/data pairs, obtained
 * either from the extended layout or by downloading and parsing each descriptor. ZipHelper
 * extracts and updates archives with Ionic.Zip, and ServiceContext pairs a session with a property
 * accessor built on it.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Vim25Api;

public sealed class DatastoreUrlBuilder
{
    public DatastoreUrlBuilder()
    {
    }

    /// <summary>
    /// Rejects any input holding '?' and percent-escapes the rest with Uri.EscapeDataString, so '/'
    /// becomes "%2F" and a space "%20"; callers pass bare path pieces, never a URL with a query.
    /// </summary>
    public static string EscapeComponent(string URI)
    {
        if (URI.Contains(StringType.FromChar('?')))
        {
            throw new Exception("Malformed URI: expecting only a prefix in URI without arguments");
        }
        return Uri.EscapeDataString(URI);
    }

    public static string BuildDatastoreUrl(string prefix, string datacenterPath)
    {
        // Extracts the datastore name; for "[ds1] vm/vm.vmx", IndexOf("[") is 0 and IndexOf("]")
        // is 4, so Substring(1, 3) gives "ds1". The length argument equals the name length only
        // when '[' is the first character.
        string datastoreName = DatastoreUrlBuilder.EscapeComponent(prefix.Substring(prefix.IndexOf("[") + 1, prefix.IndexOf("]") - 1));
        // Skips the "] " separator, so "[ds1] vm/vm.vmx" yields "vm/vm.vmx", which escaping turns
        // into "vm%2Fvm.vmx".
        string relativePath = DatastoreUrlBuilder.EscapeComponent(prefix.Substring(prefix.IndexOf("]") + 2));
        // Turns the "%2F" produced by escaping back into "/" in the path part.
        relativePath = relativePath.Replace("%2F", "/");
        // The datacenter path is escaped whole and its slashes stay "%2F", since it travels as a
        // query value rather than as part of the URL path.
        string escapedDatacenter = DatastoreUrlBuilder.EscapeComponent(datacenterPath);
        // Builds the host's "/folder" file-access URL from the service URL. The query passes the
        // escaped datacenter path as dcPath and the escaped datastore name as dsName.
        return string.Concat(new string[] { Program.Session.Service.ServiceUrl.Replace("/sdk/vimService.wsdl", "/folder"), "/", relativePath, "?dcPath=", escapedDatacenter, "&dsName=", datastoreName });
    }
}

public sealed class VirtualMachine
{
    private string _vmName;

    private ManagedObjectReference _vmmor;

    private SnapshotList _snapshotTree;

    /// <summary>
    /// Sum of capacityInKB over the disks selected by GetFilteredDiskPairs. It is only ever added
    /// to, so it stays 0 until that method runs.
    /// </summary>
    private long _SizeInKB;

    public VirtualMachine(string name, ManagedObjectReference mor)
    {
        // The defaults are overwritten by the arguments below; the snapshot list is the one member
        // not taken from the caller.
        this._vmName = string.Empty;
        this._vmmor = null;
        this._snapshotTree = new SnapshotList();
        this._SizeInKB = (long)0;
        this._vmName = name;
        this._vmmor = mor;
    }

    public string GetName()
    {
        return this._vmName;
    }

    public ManagedObjectReference GetReference()
    {
        return this._vmmor;
    }

    public string GetConfigPath()
    {
        // Reads the configuration file path of the machine.
        return Conversions.ToString(Program.Session.Accessor.GetProperty(this._vmmor, "summary.config.vmPathName"));
    }

    public long GetProvisionedKB()
    {
        return this._SizeInKB;
    }

    /// <summary>
    /// Rebuilds the local snapshot list from the "snapshot" property, which is null when the
    /// machine has none. Only the first root and then the first child at each level are added, so
    /// the list is a single chain from root to deepest node and other branches are not loaded.
    /// </summary>
    public void LoadSnapshots()
    {
        this._snapshotTree.Clear();
        VirtualMachineSnapshotInfo property = (VirtualMachineSnapshotInfo)Program.Session.Accessor.GetProperty(this._vmmor, "snapshot");
        if (property != null)
        {
            this._snapshotTree.AddTree(property.rootSnapshotList[0]);
            for (VirtualMachineSnapshotTree[] childSnapshotList = property.rootSnapshotList[0].childSnapshotList; childSnapshotList != null; childSnapshotList = childSnapshotList[0].childSnapshotList)
            {
                this._snapshotTree.AddTree(childSnapshotList[0]);
            }
        }
    }

    /// <summary>
    /// Walks backwards so that removing an entry does not shift entries not yet visited. Every
    /// entry whose name matches exactly (binary, case-sensitive comparison) is removed, and none
    /// are removed when nothing matches.
    /// </summary>
    public void RemoveSnapshot(string SnapshotName)
    {
        ReportLog.LogMessage("Provisioning:14");
        for (int i = this._snapshotTree.Count - 1; i >= 0; i--)
        {
            if (Operators.CompareString(((SnapshotNode)this._snapshotTree[i]).GetName(), SnapshotName, false) == 0)
            {
                this._snapshotTree.RemoveNode((SnapshotNode)this._snapshotTree[i]);
            }
        }
        ReportLog.LogMessage("Provisioning:15");
    }

    /// <summary>
    /// Removes the entry at the highest index, which after LoadSnapshots is the deepest node of the
    /// loaded chain; the list must not be empty.
    /// </summary>
    public void RemoveLastSnapshot()
    {
        ReportLog.LogMessage("Removing:9");
        this._snapshotTree.RemoveNode((SnapshotNode)this._snapshotTree[this._snapshotTree.Count - 1]);
        ReportLog.LogMessage("Removing:10");
    }

    public void CreateSnapshot(string snapshotName, string snapshotid, bool istotallychanged, bool hasparent)
    {
        ReportLog.LogMessage("Provisioning:8");
        this._snapshotTree.CreateSnapshot(this._vmmor, snapshotName, snapshotid, istotallychanged, hasparent);
        ReportLog.LogMessage("Provisioning:9");
    }

    /// <summary>
    /// A machine already powered off (state 0) is left alone; a suspended one (state 2) goes
    /// through the shutdown path like a running one.
    /// </summary>
    public void PowerOff()
    {
        if (this.GetPowerState() == 0)
        {
            return;
        }
        ReportLog.LogMessage("Shutting down Virtual Machine:" + this._vmName);
        // Budget in milliseconds for a graceful shutdown: 300000 ms polled every 5000 ms allows at
        // most 60 checks, about five minutes.
        int num = 300000;
        try
        {
            Program.Session.Service.GetService().ShutdownGuest(this._vmmor);
        }
        catch (Exception)
        {
            // If the guest shutdown request throws, the negative budget skips the polling loop and
            // goes straight to the hard power-off.
            num = -1;
        }
        while (!(this.GetPowerState() == 0 || num < 0))
        {
            Thread.Sleep(5000);
            num -= 5000;
        }
        if (this.GetPowerState() != 0)
        {
            // Forces power-off when the guest did not stop in time. The task is not awaited, and
            // the fixed 5-second sleep is the only pause before returning.
            Program.Session.Service.GetService().PowerOffVM_Task(this._vmmor);
            Thread.Sleep(5000);
            ReportLog.LogMessage("Virtual Machine:" + this._vmName + " Provisioning:7");
        }
        else
        {
            ReportLog.LogMessage("Virtual Machine:" + this._vmName + " Provisioning:1");
        }
    }

    public void PowerOn()
    {
        ReportLog.LogMessage("Provisioning:4" + this._vmName);
        // Starts the power-on task only from the powered-off state and does not wait for it;
        // suspended or running machines are left unchanged.
        if (this.GetPowerState() == 0)
        {
            Program.Session.Service.GetService().PowerOnVM_Task(this._vmmor, null);
        }
    }

    /// <summary>
    /// Maps the runtime power state string to 0 for "poweredOff", 1 for "poweredOn", 2 for
    /// "suspended" and -1 for anything else, using case-sensitive matches.
    /// </summary>
    public int GetPowerState()
    {
        string str = Program.Session.Accessor.GetProperty(this._vmmor, "runtime.powerState").ToString();
        if (Operators.CompareString(str, "poweredOff", false) == 0)
        {
            return 0;
        }
        if (Operators.CompareString(str, "suspended", false) == 0)
        {
            return 2;
        }
        if (Operators.CompareString(str, "poweredOn", false) == 0)
        {
            return 1;
        }
        return -1;
    }

    public string[] GetDataFileNames()
    {
        IEnumerator enumerator = null;
        ArrayList arrayLists = new ArrayList();
        try
        {
            enumerator = ((IEnumerable)Program.Session.Accessor.GetProperty(this._vmmor, "layoutEx.file")).GetEnumerator();
            while (enumerator.MoveNext())
            {
                VirtualMachineFileLayoutExFileInfo current = (VirtualMachineFileLayoutExFileInfo)enumerator.Current;
                string type = current.type;
                // Keeps only the snapshot-related file types from the extended layout, in the
                // order the layout lists them; the result is empty when none are present.
                if (Operators.CompareString(type, "snapshotVmem", false) == 0 || Operators.CompareString(type, "snapshotMemory", false) == 0 || Operators.CompareString(type, "snapshotData", false) == 0 || Operators.CompareString(type, "snapshotList", false) == 0 || Operators.CompareString(type, "snapshotDescriptor", false) == 0 || Operators.CompareString(type, "snapshotManifestList", false) == 0)
                {
                    arrayLists.Add(current.name);
                }
            }
        }
        finally
        {
            // Disposes the enumerator if it is disposable, matching what a foreach would do.
            if (enumerator is IDisposable)
            {
                (enumerator as IDisposable).Dispose();
            }
        }
        return (string[])arrayLists.ToArray(typeof(string));
    }

    /// <summary>
    /// Returns the configuration file path first, then each "layout.snapshot" name placed in the
    /// configuration file's folder, then every snapshot layout file ending in "vmsn".
    /// </summary>
    public string[] GetSnapshotFileNames()
    {
        ArrayList arrayLists = new ArrayList();
        string[] snapshotNames = (string[])Program.Session.Accessor.GetProperty(this._vmmor, "layout.snapshot");
        string fullPath = Conversions.ToString(Program.Session.Accessor.GetProperty(this._vmmor, "summary.config.vmPathName"));
        // For "[ds1] vm/vm.vmx" the folder is "[ds1] vm", so a snapshot name "x" becomes "[ds1]
        // vm/x". The path must contain '/', or Substring receives -1 and throws.
        string folderPath = fullPath.Substring(0, fullPath.LastIndexOf('/'));
        arrayLists.Add(fullPath);
        for (int i = 0; i < snapshotNames.Length; i++)
        {
            arrayLists.Add(string.Concat(folderPath, "/", snapshotNames[i]));
        }
        VirtualMachineFileLayoutSnapshotLayout[] snapshotLayouts = (VirtualMachineFileLayoutSnapshotLayout[])Program.Session.Accessor.GetProperty(this._vmmor, "layout.snapshotLayout");
        for (int j = 0; j < snapshotLayouts.Length; j++)
        {
            string[] snapshotFile = snapshotLayouts[j].snapshotFile;
            for (int k = 0; k < snapshotFile.Length; k++)
            {
                string fileName = snapshotFile[k];
                if (fileName.EndsWith("vmsn"))
                {
                    arrayLists.Add(fileName);
                }
            }
        }
        return (string[])arrayLists.ToArray(typeof(string));
    }

    /// <summary>
    /// Returns disk descriptor and data file names from the extended layout, which is used when the
    /// host API major version is 4 or above.
    /// </summary>
    private string[] retrieveVMFiles_new()
    {
        IEnumerator enumerator = null;
        ArrayList arrayLists = new ArrayList();
        try
        {
            enumerator = ((IEnumerable)Program.Session.Accessor.GetProperty(this._vmmor, "layoutEx.file")).GetEnumerator();
            while (enumerator.MoveNext())
            {
                VirtualMachineFileLayoutExFileInfo current = (VirtualMachineFileLayoutExFileInfo)enumerator.Current;
                string type = current.type;
                if (Operators.CompareString(type, "diskDescriptor", false) == 0 || Operators.CompareString(type, "diskExtent", false) == 0)
                {
                    arrayLists.Add(current.name);
                }
            }
        }
        finally
        {
            if (enumerator is IDisposable)
            {
                (enumerator as IDisposable).Dispose();
            }
        }
        return (string[])arrayLists.ToArray(typeof(string));
    }

    /// <summary>
    /// Builds descriptor/data pairs for older APIs by fetching each disk descriptor file over HTTP
    /// into the application folder, reading the name of its data file and then deleting the local
    /// copy.
    /// </summary>
    private string[] retrieveVMFiles_old()
    {
        VirtualMachineFileLayoutDiskLayout[] diskLayouts = (VirtualMachineFileLayoutDiskLayout[])Program.Session.Accessor.GetProperty(this._vmmor, "layout.disk");
        ArrayList arrayLists = new ArrayList();
        foreach (VirtualMachineFileLayoutDiskLayout diskLayout in diskLayouts)
        {
            foreach (string diskPath in diskLayout.diskFile)
            {
                arrayLists.Add(diskPath);
                string datastoreName = DatastoreUrlBuilder.EscapeComponent(diskPath.Substring(diskPath.IndexOf("[") + 1, diskPath.IndexOf("]") - 1));
                string relativePath = DatastoreUrlBuilder.EscapeComponent(diskPath.Substring(diskPath.IndexOf("]") + 2));
                // Unlike BuildDatastoreUrl, which takes a datacenter path, this passes the
                // machine's escaped inventory path as dcPath.
                string inventoryPath = DatastoreUrlBuilder.EscapeComponent(InventoryLocator.GetInventoryPath(this._vmmor));
                string fileName = diskPath.Substring(diskPath.LastIndexOf("/") + 1);
                string downloadUrl = string.Concat(new string[] { Program.Session.Service.ServiceUrl.Replace("/sdk/vimService.wsdl", "/folder"), "/", relativePath, "?dcPath=", inventoryPath, "&dsName=", datastoreName });
                string localPath = AppDomain.CurrentDomain.BaseDirectory + "/" + fileName;
                using (WebClient webClient = new WebClient())
                {
                    webClient.Credentials = new NetworkCredential(Program.Session.Service.UserName, Program.Session.Service.Password);
                    webClient.DownloadFile(downloadUrl, localPath);
                }
                DiskDescriptor descriptor = new DiskDescriptor(localPath);
                string extentName = descriptor.GetDataFileName();
                // The data file is assumed to sit beside its descriptor: "[ds1] vm/disk.vmdk" plus
                // the name read from the descriptor gives "[ds1] vm/" followed by that name.
                arrayLists.Add(diskPath.Substring(0, diskPath.LastIndexOf("/") + 1) + extentName);
                File.Delete(localPath);
            }
        }
        return (string[])arrayLists.ToArray(typeof(string));
    }

    /// <summary>
    /// Returns disk files as consecutive pairs (descriptor at an even index, data file next) for
    /// the disks named in vmFileList, or for all disks when the list is empty. It also adds those
    /// disks' capacities to _SizeInKB.
    /// </summary>
    public string[] GetFilteredDiskPairs(List<string> vmFileList)
    {
        // Uses only the first character of apiVersion, so "5.5" gives 5, which selects the
        // extended-layout path.
        string[] strArrays = (Conversion.Val(Program.Session.Service.GetServiceContent().about.apiVersion[0]) >= 4 ? this.retrieveVMFiles_new() : this.retrieveVMFiles_old());
        List<string> strs = new List<string>();
        List<int> nums = new List<int>();
        IEnumerator enumerator = null;
        try
        {
            enumerator = ((IEnumerable)Program.Session.Accessor.GetProperty(this._vmmor, "layout.disk")).GetEnumerator();
            while (enumerator.MoveNext())
            {
                VirtualMachineFileLayoutDiskLayout current = (VirtualMachineFileLayoutDiskLayout)enumerator.Current;
                // A disk is selected when its first file (its descriptor) is in the list, or
                // unconditionally when the list is empty; its file names and device key feed the
                // two passes below.
                if (vmFileList.Contains(current.diskFile[0]) | (vmFileList.Count == 0))
                {
                    strs.AddRange(current.diskFile);
                    nums.Add(current.key);
                }
            }
        }
        finally
        {
            if (enumerator is IDisposable)
            {
                (enumerator as IDisposable).Dispose();
            }
        }
        IEnumerator enumerator1 = null;
        try
        {
            enumerator1 = ((IEnumerable)Program.Session.Accessor.GetProperty(this._vmmor, "config.hardware.device")).GetEnumerator();
            while (enumerator1.MoveNext())
            {
                VirtualDevice virtualDevice = (VirtualDevice)enumerator1.Current;
                if ((virtualDevice is VirtualDisk && nums.Contains(virtualDevice.key)))
                {
                    // Sums capacities with checked arithmetic, so an overflow throws instead of
                    // wrapping. The power state is fetched anew for each selected disk.
                    _SizeInKB = checked(_SizeInKB + ((VirtualDisk)virtualDevice).capacityInKB);
                    object backing = virtualDevice.backing;
                    object backingText = NewLateBinding.LateGet(backing, null, "ToString", new object[0], null, null, null);
                    // Both operands are evaluated: a matching backing string aborts with
                    // ThinDiskContingencyError, carrying the backing's fileName, only while the
                    // machine is suspended.
                    if (Conversions.ToBoolean(Operators.AndObject(NewLateBinding.LateGet(backingText, null, "Contains", new object[] { "iszeroedthinbackingext" }, null, null, null), GetPowerState() == 2)))
                    {
                        throw new OperationException(BridgeError.ThinDiskContingencyError, Conversions.ToString(NewLateBinding.LateGet(backing, null, "fileName", new object[0], null, null, null)));
                    }
                }
            }
        }
        finally
        {
            if (enumerator1 is IDisposable)
            {
                (enumerator1 as IDisposable).Dispose();
            }
        }
        // With no filter the full pair array is returned, after the size has been accumulated over
        // every disk.
        if (vmFileList.Count == 0)
        {
            return strArrays;
        }
        List<string> strs1 = new List<string>();
        // The array must have even length, because each even index also reads the entry after it.
        int length = (int)strArrays.Length - 1;
        // Keeps a pair when its descriptor equals any selected file name. With [A.vmdk, A data,
        // B.vmdk, B data] and B.vmdk selected, only i = 2 matches, giving [B.vmdk, B data].
        for (int i = 0; i <= length; i = checked(i + 2))
        {
            int num = checked(strs.Count - 1);
            for (int j = 0; j <= num; j = checked(j + 1))
            {
                if (Operators.CompareString(strArrays[i], strs[j], false) == 0)
                {
                    strs1.Add(strArrays[i]);
                    strs1.Add(strArrays[i + 1]);
                }
            }
        }
        return strs1.ToArray();
    }
}

public sealed class ZipHelper
{
    public ZipHelper()
    {
    }

    public static void ExtractAll(string ZipFilesPath)
    {
        using (Ionic.Zip.ZipFile zipFile = new Ionic.Zip.ZipFile(ZipFilesPath))
        {
            foreach (Ionic.Zip.ZipEntry zipEntry in zipFile)
            {
                // Each entry is written under the folder that holds the archive.
                zipEntry.Extract(System.IO.Path.GetDirectoryName(ZipFilesPath));
            }
        }
    }

    public static void AddFileToZip(string ZipFilesPath, string FileName)
    {
        using (Ionic.Zip.ZipFile zipFile = Ionic.Zip.ZipFile.Read(ZipFilesPath))
        {
            // Adds FileName at the archive root, replacing any existing entry of that name; Save
            // then writes the archive back to ZipFilesPath, which must already exist.
            zipFile.UpdateFile(FileName, "");
            zipFile.Save();
        }
    }
}

public sealed class ServiceContext
{
    public SessionState Service;

    public VimClient Accessor;

    public ServiceContext()
    {
        this.Service = new SessionState();
        // Built after Service and given it, so the accessor works over the same session object
        // that holds the URL and credentials.
        this.Accessor = new VimClient(this.Service);
    }
}
