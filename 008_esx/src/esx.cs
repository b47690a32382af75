/*
 * Lists, snapshots and downloads the files of virtual machines on one host through the Vim25
 * web-service API, as a console command whose result is written to standard output and whose
 * failure becomes a Win32-style exit code. Main rewrites the short command line into AppUtil
 * options, builds the shared connection object `ecb`, and sends control to a single operation.
 * Listing merges each VM's file layout with a recursive datastore search. File download goes one
 * of two ways: a native `vix` library reading from the temporary snapshot, or an HTTP GET on the
 * datastore folder URL. Either way a worker thread copies the data while the main thread watches
 * progress through the static `fsPos` and can stop it through `aborted`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using AppUtil;
using Vim25Api;
using System.Runtime.InteropServices;
using System.Threading;
using esx.Properties;

/// <summary>
/// Used by getFile for HTTP downloads; the override hands back the base WebResponse as is, so
/// gzip/deflate is only requested through the Accept-Encoding header that getFile adds.
/// </summary>
class CompressWebClient : WebClient
{

    protected override WebResponse GetWebResponse(WebRequest request)
    {
        WebResponse response = base.GetWebResponse(request);
        return response;
    }
}

namespace esx
{
	class esx
	{
        /// <summary>
        /// Filled by ConnectAndGetServices and read by nearly every method below, so any operation
        /// must connect before it calls the API.
        /// </summary>
        private static VimService _service;
        private static ServiceContent _sic;
        private static ManagedObjectReference viewMgrRef, propColl;
        private static string Operation;
        /// <summary>
        /// fsSrc is the HTTP response stream and fsDst the buffered standard output; both are set
        /// in getFile before the copy thread starts.
        /// </summary>
        private static Stream fsSrc;
        private static Stream fsDst;
        private static FileStream fsVixLogFile;
        private static IntPtr orgStdOut;
        /// <summary>
        /// Set by the monitoring loop in getFile and read by both copy loops, which stop at their
        /// next iteration once it is true.
        /// </summary>
        private static bool aborted = false;
        /// <summary>
        /// Bytes read so far by the running copy thread; the main thread samples it once a second
        /// to detect a stall.
        /// </summary>
        private static long fsPos;
        private static long vixFileHandle;
        /// <summary>
        /// Colon-separated certificate hash captured by OnGetServerCertificate during a TLS
        /// handshake and later passed to vixOpenFile.
        /// </summary>
        private static String thumb = "";
        private static string host;
        private static string user;
        private static string pass;
        /// <summary>
        /// Set per file in getFile; httpCopyStream uses these to decide whether a chunk is
        /// rewritten as text.
        /// </summary>
        private static bool isVMXfile = false;
        private static bool isVMDKfile = false;
        /// <summary>
        /// Created once in Main; its connection, options and utility objects are used throughout.
        /// </summary>
        private static ExtendedAppUtil ecb = null;

        /// <summary>
        /// Prefix for datastore files that matched no file in any VM layout, so a reader of the
        /// list can tell them apart.
        /// </summary>
        public const string S_NO_VM_FILES = "_NOVMFILES";
        /// <summary>
        /// The one snapshot name shared by createSnapshot, getFile and removeSnapshot; they find
        /// the snapshot by this name alone.
        /// </summary>
        public const string S_FBS_TEMP_SNAP_NAME = "FBS TEMPORARY SNAPSHOT";
        public const string S_VIX_LOG_FILE = "FbsEsxVix2.log";
        /// <summary>
        /// Appended to the snapshot description when the VM was running, so removeSnapshot can
        /// later tell whether to power it back on.
        /// </summary>
        public const string S_POWERED_ON = "[PowerState=poweredOn]";

        /// <summary>
        /// As used in getFile, a returned handle of 0 means the open failed; fileSize receives the
        /// file length on success.
        /// </summary>
        [DllImport("vix", EntryPoint = "openFile")]
        private static extern long vixOpenFile(string host, string user, string password, string thumbprint, string vmmoref, string snapmoref, string path, ref long fileSize);
        /// <summary>
        /// As used in vixCopyStream, a return value of 0 means success and NumberOfBytesRead
        /// receives the count placed in readBuffer.
        /// </summary>
        [DllImport("vix", EntryPoint = "readFile")]
        private static extern long vixReadFile(long diskHandle, long offset, long lBuffer, ref int NumberOfBytesRead, byte[] readBuffer);
        [DllImport("vix", EntryPoint = "closeFile")]
        private static extern void vixCloseFile(long diskHandle);
        /// <summary>
        /// Used by redirectStdOut to swap the process's standard output handle for a log file and
        /// back.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int SetStdHandle(int device, IntPtr handle);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GetStdHandle(int nStdHandle);

        /// <summary>
        /// The single option spec handed to ExtendedAppUtil.initialize in Main.
        /// </summary>
        public static OptionSpec[] constructOptions()
        {
            OptionSpec[] option_list;
            option_list = new OptionSpec[]{
                new OptionSpec("hostname","String",1,"Name of the host",null)
            };
            return option_list;
        }

        /// <summary>
        /// Converts an HTTP error status into the process exit code in Main's WebException handler;
        /// any status not listed gives 1.
        /// </summary>
        public static int HTTPResponseToWin32ErrorCode(HttpStatusCode status)
        {
            switch (status)
            {
                case HttpStatusCode.NotFound: return 2;
                case HttpStatusCode.Forbidden: return 65;
                case HttpStatusCode.InternalServerError: return 32;
                case HttpStatusCode.Unauthorized: return 1326;
                default: return 1;
            }
        }
        /// <summary>
        /// Fetches the named properties of one managed object in a single RetrieveProperties call;
        /// the result array lines up with `properties`, and a property the server does not return
        /// stays null.
        /// </summary>
        public static Object[] getProperties(ManagedObjectReference moRef, String[] properties)
        {
            int nProp=properties.Length;
            // creat PropertySpec
            PropertySpec pSpec = new PropertySpec();
            pSpec.type = moRef.type;
            pSpec.pathSet = properties;
            // create ObjectSpec
            ObjectSpec objSpec = new ObjectSpec();
            objSpec.obj = moRef;
            // create PropertyFilterSpec
            PropertyFilterSpec pfSpec = new PropertyFilterSpec();
            pfSpec.propSet = new PropertySpec[] { pSpec };
            pfSpec.objectSet = new ObjectSpec[] { objSpec };
            // retrieve properites
            ObjectContent[] ocs= new ObjectContent[20];
            ocs = _service.RetrieveProperties(_sic.propertyCollector,new PropertyFilterSpec[] { pfSpec });
            // Indexed like `properties`, so callers can take element 0 for the first requested
            // name, element 1 for the second, and so on.
            Object[] retVal = new Object[nProp];
            if (ocs != null)
            {
                for (int i = 0; i < ocs.Length; i++)
                {
                    ObjectContent oc = ocs[i];
                    // Get the Virtual Machine Property //
                    DynamicProperty[] pca = oc.propSet;

                    if (pca != null)
                    {
                        for (int j = 0; j < pca.Length; j++)
                        {
                            DynamicProperty dp = pca[j];
                            // Matches each returned property back to its requested position by
                            // name, since the server's order is not relied on here.
                            for (int k = 0; k < retVal.Length; k++)
                            {
                                if (properties[k].Equals(dp.name))
                                {
                                    retVal[k] = dp.val;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Searches every datastore in dataStoreNames recursively and fills size and modification
        /// time into the matching entries of fileList; files that match no entry are appended with
        /// the S_NO_VM_FILES prefix.
        /// </summary>
        public static void browseStore(List<String> dataStoreNames, List<fileItem> fileList)
        {
            String name;
            String fileName, folderPath;
            int i;
            HostDatastoreBrowserSearchSpec searchSpec = new HostDatastoreBrowserSearchSpec();
            // FolderFileQuery is included alongside the plain query; folder entries it yields are
            // skipped below so only files are recorded.
            searchSpec.query = new FileQuery[2] { new FileQuery(), new FolderFileQuery() };
            searchSpec.details = new FileQueryFlags { fileSize = true, fileOwner = false, fileOwnerSpecified = true, fileType = true, modification = true };
            searchSpec.matchPattern = new String[1] { "*" };
            ManagedObjectReference datastore = new ManagedObjectReference { type = "Datastore" };
            fileItem finder;
            string[] props=new string[2] { "browser", "name" };
            foreach (String child in dataStoreNames)
            {
                datastore.Value = child;
                // oary[0] is the datastore's browser object and oary[1] its display name, in the
                // order of `props`.
                object[] oary=getProperties(datastore, props);            
                ManagedObjectReference dsBrowser = (ManagedObjectReference)oary[0];
                name = (String)oary[1];
                // search recusivly in folders
                ManagedObjectReference taskMoRef = _service.SearchDatastoreSubFolders_Task(dsBrowser, "[" + name + "]", searchSpec);
                // WaitForValues returns once info.state reaches success or error; info.result is
                // null unless the search produced results.
                Object[] status = new Object[2] { TaskInfoState.success, TaskInfoState.error };
                // Wait for the task to finish
                Object[] result = ecb.getServiceUtilV25().WaitForValues(taskMoRef,
                  new String[] { "info.state", "info.result" },
                  new String[] { "state" }, new Object[][]{status});
                if (result[1] != null)
                {
                    foreach (HostDatastoreBrowserSearchResults results in (HostDatastoreBrowserSearchResults[])result[1])
                    {
                        // Turns the datastore path into a backslash path: "[ds1]" gives "\ds1\",
                        // and "[ds1] vm/sub" skips "] " to give "\ds1\vm\sub\".
                        i = results.folderPath.IndexOf("]");
                        if (i == results.folderPath.Length - 1)
                        {
                            folderPath = "\\" + name + "\\";
                        }
                        else
                        {
                            folderPath = "\\" + name + "\\" + results.folderPath.Substring(i + 2) + "\\";
                        }
                        folderPath = folderPath.Replace('/', '\\');
                        folderPath = folderPath.Replace("\\\\", "\\");
                        foreach (Vim25Api.FileInfo fInfo in results.file)
                        {
                            if (!(fInfo is FolderFileInfo))
                            {
                                fileName = folderPath + fInfo.path;
                                // Entries from list are named "vm\ds\path", so "\ds1\vm\vm.vmx"
                                // matches "web\ds1\vm\vm.vmx"; the leading backslash stops "ds1"
                                // from matching the tail of a longer datastore name.
                                finder = fileList.Find((x => x.Name.EndsWith(fileName)));
                                if (finder != null)
                                {
                                    finder.ModTime = fInfo.modification.ToFileTime();
                                    finder.Size = fInfo.fileSize;
                                }
                                else
                                {
                                    // A file that belongs to no VM layout is still listed, with
                                    // its name prefixed and its size and time from the search.
                                    fileList.Add(new fileItem { Name = S_NO_VM_FILES + fileName, Size = fInfo.fileSize, ModTime = fInfo.modification.ToFileTime() });
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Prints fileList as text (time, size, name, then a total) for DIR, or as a
        /// length-prefixed binary record stream for LIST.
        /// </summary>
        public static void printList(List<fileItem> fileList,bool textOnly)
        {
            if (textOnly)
            {
                Int64 count = 0;
                Int64 files = 0;
                foreach (fileItem finder in fileList)
                {
                    Console.WriteLine(DateTime.FromFileTime(finder.ModTime)+"\t"+finder.Size+"\t"+finder.Name);    
                    files++;
                    count += finder.Size;
                }
                Console.WriteLine();
                Console.WriteLine(count + " byte(s) in " + files + " file(s)");
            }
            else
            {
                // Layout: an 8-byte length placeholder, then per file an Int32 name length, the
                // name's characters, an Int64 file time and an Int64 size.
                MemoryStream ms = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(ms);
                writer.Write(0L);
                foreach (fileItem finder in fileList)
                {
                    writer.Write(finder.Name.Length);
                    writer.Write(finder.Name.ToCharArray(), 0, finder.Name.Length);
                    writer.Write(finder.ModTime);
                    writer.Write(finder.Size);
                }
                // Fills the placeholder with the payload size; for one file named "a\b" that is
                // 4+3+8+8 = 23, so the header holds 23.
                writer.Seek(0, SeekOrigin.Begin);
                writer.Write(ms.Length - 8);
                var stdout = Console.OpenStandardOutput();
                stdout.Write(ms.GetBuffer(), 0, (int)(ms.Length));
            }
        }

        /// <summary>
        /// TLS validation callback that keeps the server certificate's hash in `thumb`, reformatted
        /// into the colon form vixOpenFile expects.
        /// </summary>
        static bool OnGetServerCertificate(object sender,X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            thumb=certificate.GetCertHashString();
            // The loop puts a colon after every two hex digits: "AABBCC" becomes "AA:BBCC" at
            // index 2, then "AA:BB:CC" at index 5, and stops because 5 is not below 8-3.
            int index = -1;
            // convert format for VixDiskLibConnectParams.serverThumbprint 
            // AA:BB:CC... from AABBCC...
            while (index < (thumb.Length - 3))
            {
                index += 3;
                thumb = thumb.Insert(index, ":");
            }
            return true;
        }
        /// <summary>
        /// Adds TLS 1.0 to 1.2 to the allowed protocols and registers the certificate callback; any
        /// exception while doing so is ignored.
        /// </summary>
        private static void configSSL()
        {     
            try
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; 
                ServicePointManager.ServerCertificateValidationCallback += OnGetServerCertificate;                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes any previous service proxy before reconnecting, then caches the service and its
        /// ServiceContent in the static fields.
        /// </summary>
        public static void ConnectAndGetServices()
        {
            if (ecb._connection._service != null)
            {
                ecb._connection._service.Dispose();
                ecb._connection._service = null;
            }
            configSSL();
            ecb.connect();
            _service = ecb.getServiceConnectionV25().Service;
            _sic = ecb.getServiceConnectionV25().ServiceContent;
            _service.UserAgent = "VMware VI Client/4.0.0"; // force to use VDDK
        }
        /// <summary>
        /// Builds the list of every VM's files, then lets browseStore add sizes, times and orphaned
        /// datastore files before disconnecting.
        /// </summary>
        public static List<fileItem> list()
        {
            ConnectAndGetServices();
            viewMgrRef = _sic.viewManager;
            propColl = _sic.propertyCollector;
             String[] types = new String[1] {"VirtualMachine"};
             // A recursive container view of every VirtualMachine under the root folder, so one
             // RetrieveProperties call covers all VMs.
             ManagedObjectReference viewLstRef = _service.CreateContainerView(viewMgrRef, _sic.rootFolder, types, true);
             ObjectSpec objSpec = new ObjectSpec();
             objSpec.obj = viewLstRef;
             // skip keeps the view object itself out of the results; only the VMs reached through
             // its "view" property are returned.
             objSpec.skip = true;
             TraversalSpec listSpec = new TraversalSpec();
             listSpec.name = "traverseEntities";
             listSpec.path = "view";
             listSpec.skip = false;
             listSpec.type = "ContainerView";
             // Add this object to the objectSpec
             objSpec.selectSet = new SelectionSpec[] {listSpec};
             // Create a filter spec
             PropertySpec pSpec = new PropertySpec();
            pSpec.type = "VirtualMachine";
            pSpec.pathSet = new String[] { "datastore", "name", "layoutEx" };
            PropertyFilterSpec pfSpec = new PropertyFilterSpec();
             pfSpec.objectSet = new ObjectSpec[] {objSpec};
             pfSpec.propSet = new PropertySpec[] {pSpec};
             // Create a list filter
             PropertyFilterSpec[] listpfs = new PropertyFilterSpec[1] { pfSpec };
             ObjectContent[] ocary = _service.RetrieveProperties(propColl, listpfs);
             string dsName;
             string filePath = "";
             String vmName;
             VirtualMachineFileLayoutEx layoutEx;
             List<String> dataStoreNames = new List<String>();
             List<fileItem> fileList = new List<fileItem>();
             string[] exist = { "swap", "uwswap" };
             foreach (ObjectContent oc in ocary)
             {
                 // The indexes below take propSet in the order datastore, layoutEx, name; objects
                 // with fewer than three properties are passed over.
                 if (oc.propSet.Length >= 3)
                 {
                     vmName = (String)oc.propSet[2].val;
                     layoutEx = (VirtualMachineFileLayoutEx)oc.propSet[1].val;
                     foreach (ManagedObjectReference dsRef in (ManagedObjectReference[])oc.propSet[0].val)
                     {
                         if (!dataStoreNames.Contains(dsRef.Value))
                         {
                             dataStoreNames.Add(dsRef.Value);
                         }
                     }
                     foreach (VirtualMachineFileLayoutExFileInfo finder in layoutEx.file)
                     {
                         // Swap files of types "swap" and "uwswap" are left out of the list.
                         if (Array.IndexOf(exist, finder.type) < 0)
                         {
                             // For "[ds1] vm/vm.vmx", IndexOf("[") is 0 and LastIndexOf("]") is 4,
                             // so Substring(1, 3) gives "ds1" and the path starts two characters
                             // after "]".
                             dsName = finder.name.Substring(finder.name.IndexOf("[") + 1, finder.name.LastIndexOf("]") - 1);
                             filePath = finder.name.Substring(finder.name.LastIndexOf("]") + 2);
                             filePath = filePath.Replace('/', '\\');
                             filePath = vmName + "\\" + dsName + "\\" + filePath;
                             // ModTime stays 0 until browseStore finds the file and fills in its
                             // real time and size.
                             fileList.Add(new fileItem { Name = filePath, Size = finder.size,ModTime=0 });
                         }
                     }

                 }
             }
             browseStore(dataStoreNames, fileList);
             ecb.disConnect();
             return fileList;
           
        }
        /// <summary>
        /// Worker thread body for the vix branch of getFile: reads 4 MiB blocks at fsPos and writes
        /// them to standard output.
        /// </summary>
        static void vixCopyStream()
        {
            int bytesRead = 0;
            long flags = 0;
            fsPos = 0;
            byte[] buffer = new byte[4 * 1024 * 1024];
            // Stops on abort, on a nonzero vix status, or when the process priority has been set
            // to Idle, which this code treats as a cancel request.
            while (!aborted && (flags = vixReadFile(vixFileHandle, fsPos, buffer.Length, ref bytesRead, buffer)) == 0 && Process.GetCurrentProcess().PriorityClass != ProcessPriorityClass.Idle)
            {
                fsDst.Write(buffer, 0, bytesRead);
                fsPos = fsPos + bytesRead;
                // A block shorter than the buffer is taken as end of file.
                if (bytesRead < buffer.Length)
                {
                    break;
                }
            }
            // The handle is closed before an error is raised, so a failed read does not leave it
            // open.
            vixCloseFile(vixFileHandle);
            if (flags != 0)
            {
                throw new Win32Exception(30, "VixError:" + flags.ToString());
            }
        }

        /// <summary>
        /// Finds the first "parentCID" line and overwrites the eight characters after '=' and any
        /// spaces with "ffffffff"; text without that key is returned as is.
        /// </summary>
        static string replaceParentCID(string str)
        {
            if (str==null) { return str; }

            int index = str.IndexOf("parentCID");
            if (index >= 0)
            {
                bool eqFound = false;
                // Scanning stops at the end of the line, so a line without '=' leaves the string
                // unchanged.
                while ((index < str.Length) && (str[index] != '\n'))
                {
                    if ((!eqFound) && (str[index] == '='))
                    {
                        eqFound = true;
                    }
                    else if ((eqFound) && (str[index] != ' '))
                    {
                        str = str.Remove(index, "3bc59b3e".Length).Insert(index, "ffffffff");
                        break;
                    }
                    index++;
                }
            }
            return str;
        }
        /// <summary>
        /// Rewrites a disk descriptor chunk as text and returns how many bytes to write; the edits
        /// only keep or shorten the text, and the gap is padded with newlines.
        /// </summary>
        static int updateVMDKFormat(ref byte[] buffer,int count)
        {
            string str = Encoding.UTF8.GetString(buffer, 0, count);
            // Changing the first letter keeps the length while making the key unrecognisable, so
            // the parent file hint no longer applies.
            str = str.Replace("parentFileNameHint", "#arentFileNameHint");
            str = replaceParentCID(str);
            str = str.Replace("seSparse", "vmfs");
            str = str.Replace("SESPARSE", "VMFS");
            str = str.Replace("vmfsSparse", "vmfs");
            str = str.Replace("VMFSSPARSE", "VMFS");
            // Replacing "seSparse" (8 chars) with "vmfs" (4) shortens the text by 4, so 4 newlines
            // are added and the write length matches the bytes read.
            if (str.Length < count)
            {
                str += new string('\n', count - str.Length);
            }

            Buffer.BlockCopy(Encoding.UTF8.GetBytes(str), 0, buffer, 0, str.Length);
            return str.Length;
        }
        /// <summary>
        /// Rewrites a .vmx chunk so each disk name saved by createSnapshot in oldVMDisks is
        /// replaced by the name at the same position in newVMDisks.
        /// </summary>
        static int updateVirtualDisksInVMX(ref byte[] buffer, int count)
        {
            String[] oldVirtualDisks = Settings.Default.oldVMDisks.Split(',');
            String[] newVirtualDisks = Settings.Default.newVMDisks.Split(',');
            string str = Encoding.UTF8.GetString(buffer, 0, count);
            // The two lists must be the same length; otherwise the buffer is left untouched and
            // the length of the decoded text is returned.
            if (oldVirtualDisks.Length > 0 && oldVirtualDisks.Length == newVirtualDisks.Length)
            {
                for (int i = 0; i < oldVirtualDisks.Length; i++)
                {
                    // Only a name directly followed by a quote is replaced, which limits matches
                    // to quoted values.
                    str = str.Replace(oldVirtualDisks[i] + "\"", newVirtualDisks[i] + "\"");
                }
                if (str.Length < count)
                {
                    str += new string('\n', count - str.Length);
                }
                Buffer.BlockCopy(Encoding.UTF8.GetBytes(str), 0, buffer, 0, str.Length);
            }
            return str.Length;

        }
        /// <summary>
        /// Worker thread body for the HTTP branch of getFile: copies fsSrc to standard output,
        /// rewriting .vmx chunks and small .vmdk chunks as text.
        /// </summary>
        static void httpCopyStream()
        {
            int bytesRead = 0;
            int bytesToWrite = 0;
            fsPos = 0;
            byte[] buffer = new byte[4 * 1024 * 1024];
            while (!aborted && ((bytesRead = fsSrc.Read(buffer, 0, buffer.Length)) != 0 && Process.GetCurrentProcess().PriorityClass != ProcessPriorityClass.Idle))
            {
                if (isVMXfile)
                {
                    bytesToWrite=updateVirtualDisksInVMX(ref buffer, bytesRead);
                }
                else if (isVMDKfile && (bytesRead <= 8192))
                {
                    // Only a read of at most 8192 bytes counts as a text descriptor; larger reads
                    // of a .vmdk are passed through unchanged.
                    bytesToWrite = updateVMDKFormat(ref buffer, bytesRead);
                }
                else
                {
                    bytesToWrite = bytesRead;
                }
                fsDst.Write(buffer, 0, bytesToWrite);
                // Progress counts bytes read from the source, not bytes written, so it can be
                // compared with the Content-Length in getFile.
                fsPos = fsPos + bytesRead;
            }
            fsSrc.Close();
        }
        /// <summary>
        /// While the vix library runs, standard output is pointed at a log file in the temp folder,
        /// recreated on each call, so its messages do not mix with the file data.
        /// </summary>
        public static void redirectStdOut(bool bRedirect)
        {
            if (bRedirect)
            {

                // -11 is the Win32 STD_OUTPUT_HANDLE constant.
                orgStdOut = GetStdHandle(-11);
                fsVixLogFile = new FileStream(Path.GetTempPath() + S_VIX_LOG_FILE, FileMode.Create);
                if (SetStdHandle(-11, fsVixLogFile.Handle) == 0)
                {
                    throw new Win32Exception(21, "StdOut redirection failed.");
                }
            }
            else
            {
                // Restores the saved handle only if a log file was opened.
                if (fsVixLogFile != null)
                {
                    fsVixLogFile.Close();
                    SetStdHandle(-11, orgStdOut);
                }
            }
        }
        /// <param name="fileName">VM-Name(!) + "\" + Datastore name + "\" + path and name of file - all relative to "/" of the VM.</param>
        public static void getFile(String fileName)
        {
            // Writes an 8-byte file size header and then the file's bytes to standard output,
            // using a copy thread watched by this thread until it ends, stalls or is cancelled.
            long fileSize = 0;
            Thread tCopy;
            // "web\ds1\web\web-flat.vmdk" splits into vmName "web", dsName "ds1" and path
            // "web/web-flat.vmdk".
            int index = fileName.IndexOf('\\');
            String vmName = fileName.Substring(0, index);
            fileName = fileName.Substring(index + 1);
            index = fileName.IndexOf('\\');
            String dsName = fileName.Substring(0, index);
            String path = fileName.Substring(index + 1);
            path = path.Replace('\\', '/');
            // Extent files (flat, delta, sesparse) can only be read through the vix library from
            // the snapshot.
            bool isSesFile = path.EndsWith("-flat.vmdk") || path.EndsWith("-delta.vmdk") || path.EndsWith("-sesparse.vmdk");
            // Other .vmdk files are text descriptors; they are marked for rewriting only when the
            // host has the vstorage license feature.
            isVMDKfile = !isSesFile && path.EndsWith(".vmdk") && isVStorageAvailable();
            isVMXfile = path.EndsWith(".vmx");

            if (isSesFile && isVStorageAvailable())
            {
                ManagedObjectReference vmmor = ecb.getServiceUtilV25().GetDecendentMoRef(null, "VirtualMachine", vmName);
                if (vmmor == null)
                {
                    throw new Win32Exception(3, vmName);
                }
                // If no temporary snapshot exists, an empty snapshot reference is passed to
                // vixOpenFile.
                VirtualMachineSnapshotTree snapRef = getSnapshotReference(vmmor, S_FBS_TEMP_SNAP_NAME);
                String snapshotmoref = "";
                if (snapRef != null)
                {
                    snapshotmoref = snapRef.snapshot.Value;
                }
                // The extent name is turned into its descriptor name, e.g. "web/web-flat.vmdk"
                // into "web/web.vmdk", which is the form opened here.
                path = path.Replace("-flat.vmdk", ".vmdk");
                path = path.Replace("-delta.vmdk", ".vmdk");
                path = path.Replace("-sesparse.vmdk", ".vmdk");
                fileName = "[" + dsName + "] " + path;
                // The output stream is opened before the redirect so it keeps the real standard
                // output handle, while the library's own output goes to the log.
                fsDst = Console.OpenStandardOutput(4 * 1024 * 1024);
                redirectStdOut(true);
                vixFileHandle = vixOpenFile(host, user, pass, thumb, "moref="+vmmor.Value, snapshotmoref, fileName, ref fileSize);
                if (vixFileHandle == 0)
                {
                    throw new Win32Exception(3, host + vmName);
                }
                // The size header comes first in both branches, in the machine's byte order.
                fsDst.Write(BitConverter.GetBytes(fileSize), 0, 8);
                tCopy = new Thread(vixCopyStream);

            }
            else
            {
                // Without vstorage, or for any non-extent file, the file is fetched over HTTP from
                // the datastore folder URL.
                configSSL();
                string httpURL = ecb.getServiceUrl();
                httpURL = httpURL.Substring(0, httpURL.LastIndexOf("sdk") - 1);
                httpURL = httpURL + "/folder/" + path + "?dcPath=ha-datacenter&dsName=" + dsName;
                CompressWebClient wc = new CompressWebClient();
                NetworkCredential nc = new NetworkCredential();
                nc.UserName = ecb.get_option("username");
                nc.Password = ecb.get_option("password");
                wc.Credentials = nc;
                wc.Headers.Add("Accept-Encoding", "gzip,deflate");
                fsSrc = wc.OpenRead(httpURL);
                // If the header is missing or not a number, fileSize stays 0.
                Int64.TryParse(wc.ResponseHeaders["Content-Length"], out fileSize);
                fsDst = Console.OpenStandardOutput(4 * 1024 * 1024);

                fsDst.Write(BitConverter.GetBytes(fileSize), 0, 8);
                tCopy = new Thread(httpCopyStream);
            }
            // Polls once a second; after more than 120 seconds with no progress, or when the
            // priority is Idle, the copy is stopped.
            tCopy.Start();
            Int64 count = 0;
            int stall=0;
            while (tCopy.IsAlive)
            {
                Thread.Sleep(1000);
                if (fsPos==count)
                {
                    stall++;
                }
                else
                {
                    stall = 0;
                }
                count = fsPos;
                if (Process.GetCurrentProcess().PriorityClass == ProcessPriorityClass.Idle || stall > 120)
                {
                    // Only a copy that has not yet reached fileSize counts as aborted; with
                    // fileSize 0 it never does.
                    aborted = (fsPos<fileSize);
                    if (tCopy.Join(3000))
                    {
                        break;
                    }
                    // If the thread has not ended within 3 seconds of the flag being set, it is
                    // aborted.
                    tCopy.Abort();
                    break;
                }
            }
            // Output is flushed and standard output restored before the abort error is raised.
            fsDst.Flush();
            redirectStdOut(false);
            if (aborted)
            {
                throw new Win32Exception(995, "getFile");
            }
        }

        /// <summary>
        /// Connects if needed, then returns true as soon as any license lists a "feature" whose key
        /// is "vstorage".
        /// </summary>
        public static bool isVStorageAvailable()
        {
            if (_sic == null)
            {
                ConnectAndGetServices();
            }
            var lm = (LicenseManagerLicenseInfo[])ecb.getServiceUtilV25().GetDynamicProperty(_sic.licenseManager, "licenses");
            foreach (var k in lm) 
            {
                foreach (KeyAnyValue kv in k.properties)
                {
                    if (kv.key == "feature" && kv.value is KeyValue)
                    {
                        if (((KeyValue)kv.value).key == "vstorage")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether a running VM can stay running while its snapshot is read; when it
        /// returns false, createSnapshot suspends the VM.
        /// </summary>
        public static bool canSnapshotAndRead()
        {
            // Only the first character of the version is read: "6.7.0" gives 6 and returns true,
            // while "7.0.3" falls through to the license check.
            if (int.Parse(_sic.about.version.Substring(0, 1)) < 7)
            {
                // older ESX/ESXi versions allow both snapshot and ses for swap files
                return true; 
            }
            if ( isVStorageAvailable())
            {
                return true;
            }
            return false;            
        }

        /// <summary>
        /// Returns the file names, without folder, of the devices whose runtime type is
        /// VirtualDisk, in device order.
        /// </summary>
        public static string[] getDisks(VirtualDevice[] Devices)
        {
            string[] retObjSet = new String[0];
            for (int i = 0; i < Devices.Length; i++)
            {
               if (Devices[i].GetType().Name.Equals("VirtualDisk"))
                {
                    // A disk whose backing is not file-based fails the cast and is skipped.
                    try
                    {
                        string vDisk = ((VirtualDeviceFileBackingInfo)(Devices[i].backing)).fileName;
                        // "[ds1] web/web.vmdk" becomes "web.vmdk".
                        int indx = vDisk.LastIndexOf('/');
                        if (indx > 0)
                        {
                            vDisk = vDisk.Substring(indx + 1);
                        }
                        Array.Resize(ref retObjSet, retObjSet.Length + 1);
                        retObjSet[retObjSet.Length - 1] = vDisk;
                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }
            return retObjSet;
        }

        /// <summary>
        /// Takes the temporary snapshot, records old and new disk names for later .vmx rewriting,
        /// and suspends a running VM if it cannot be read while on.
        /// </summary>
        public static void createSnapshot(string vmName)
        {
            ConnectAndGetServices();
            
            ManagedObjectReference vmmor = ecb.getServiceUtilV25().GetDecendentMoRef(null, "VirtualMachine", vmName);
            if (vmmor == null)
            {
                throw new Win32Exception(3, vmName);
            }
            VirtualMachineRuntimeInfo info = (VirtualMachineRuntimeInfo)ecb.getServiceUtilV25().GetDynamicProperty(vmmor, "runtime");
            String description="Please do not delete this snapshot. It is being used by Beltazo Backup System. ";
            // The marker in the description is what removeSnapshot later checks to decide whether
            // to power the VM back on.
            if (info.powerState == VirtualMachinePowerState.poweredOn)
            {
                description = description + S_POWERED_ON;
            }
            // Memory is not included and the guest is quiesced, going by the order of the API's
            // memory and quiesce arguments.
            ManagedObjectReference task = _service.CreateSnapshot_Task(vmmor, S_FBS_TEMP_SNAP_NAME, description,false, true);
            Object[] status = new Object[2] { TaskInfoState.success, TaskInfoState.error };
            // Wait for the task to finish
            Object[] result = ecb.getServiceUtilV25().WaitForValues(task,
              new String[] { "info.state", "info.result" },
              new String[] { "state" }, new Object[][]{status});
            // info.result holds the new snapshot's reference; it is null when the task ended in
            // error.
            if (result[1] == null)
            {
                throw new Win32Exception(1, "createSnapshot " + vmName);
            }

            //  save VM vmdk file names for later use
            String[] vDisks = getDisks((VirtualDevice[])getProperties(vmmor, new String[] { "config.hardware.device" })[0]);
            // The VM's current device list gives the names that updateVirtualDisksInVMX looks for.
            Settings.Default.oldVMDisks = String.Join(",", vDisks);
            
            // The snapshot's own device list gives the names they are replaced with.
            vDisks = getDisks((VirtualDevice[])getProperties((ManagedObjectReference)result[1], new String[] { "config.hardware.device" })[0]);
            Settings.Default.newVMDisks = String.Join(",", vDisks);
            // Saving the settings lets a later GETF run, in a separate process, read both lists.
            Settings.Default.Save();

            // Suspension happens after the snapshot, so the snapshot description already records
            // that the VM was on.
            if (info.powerState == VirtualMachinePowerState.poweredOn && !canSnapshotAndRead())
            {
                task = _service.SuspendVM_Task(vmmor);
                if (!ecb.getServiceUtilV25().WaitForTask(task).Equals("SUCCESS"))
                {
                    throw new Win32Exception(1, "createSnapshot & suspend " + vmName);
                };
            }
        }
        /// <summary>
        /// Depth-first search of the snapshot tree that returns the first node whose name equals
        /// findName, or null if none does.
        /// </summary>
        static VirtualMachineSnapshotTree traverseSnapshotInTree(
           VirtualMachineSnapshotTree[] snapTree, String findName)
        {
           VirtualMachineSnapshotTree snap = null;
           if (snapTree == null)
              return snap;
           for (int i = 0; i < snapTree.Length && (snap == null); i++)
           {
              VirtualMachineSnapshotTree node = snapTree[i];
              if ((findName != null) && (node.name.Equals(findName)))
              {
                 snap = node;
              }
              else
              {
                 snap = traverseSnapshotInTree(
                    node.childSnapshotList, findName);
              }
           }
           return snap;
        }
        /// <summary>
        /// Reads the VM's "snapshot" property; returns null when the VM has no snapshots or no
        /// property comes back.
        /// </summary>
        static VirtualMachineSnapshotInfo getSnapshotInfo(ManagedObjectReference vmmor)
        {
           ObjectContent[] ocs = ecb.getServiceUtilV25().GetObjectProperties(
              null, vmmor, new String[] { "snapshot" });
           VirtualMachineSnapshotInfo guestSnapshotInfo = null;
           if (ocs != null && ocs.Length != 0)
           {
              DynamicProperty[] pcs = ocs[0].propSet;
              if (pcs!=null && pcs.Length != 0)
              {
                 guestSnapshotInfo = (VirtualMachineSnapshotInfo)pcs[0].val;
              }
           }
           return guestSnapshotInfo;
        }

        /// <summary>
        /// Returns the tree node of the named snapshot on the VM, or null if the VM has no snapshot
        /// of that name.
        /// </summary>
        static VirtualMachineSnapshotTree getSnapshotReference(ManagedObjectReference vmmor,
            String snapName)
        {
            VirtualMachineSnapshotInfo snapinfo = getSnapshotInfo(vmmor);
            VirtualMachineSnapshotTree snap = null;
            if (snapinfo!=null)
            {
                snap = traverseSnapshotInTree(snapinfo.rootSnapshotList, snapName);
            }
            return snap;
        }

        /// <summary>
        /// Removes every snapshot with the temporary name, then powers the VM back on if it was
        /// running when the snapshot was taken and is now suspended.
        /// </summary>
        public static void removeSnapshot(string vmName)
        {
            ConnectAndGetServices();

            ManagedObjectReference vmmor = ecb.getServiceUtilV25().GetDecendentMoRef(null,"VirtualMachine", vmName);
            VirtualMachineSnapshotTree snap = null;
            VirtualMachinePowerState powerBeforeRemove = VirtualMachinePowerState.poweredOff;
            // Repeats until none is left, so duplicate temporary snapshots are all removed; the
            // power state comes from the last one removed.
            while ((snap = getSnapshotReference(vmmor, S_FBS_TEMP_SNAP_NAME)) != null)
            {
                if (snap.description.Contains(S_POWERED_ON))
                {
                    powerBeforeRemove = VirtualMachinePowerState.poweredOn;
                }
                else
                {
                    powerBeforeRemove = VirtualMachinePowerState.poweredOff;
                }

                // Child snapshots are kept (removeChildren is false).
                ManagedObjectReference task = _service.RemoveSnapshot_Task(snap.snapshot, false, false, false);
                if (!ecb.getServiceUtilV25().WaitForTask(task).Equals("SUCCESS"))
                {
                    throw new System.ComponentModel.Win32Exception(1, "removeSnapshot " + vmName);
                }

            }
            // Power-on happens only if the VM is suspended now; a VM that was on but is now off is
            // left off.
            VirtualMachineRuntimeInfo info = (VirtualMachineRuntimeInfo)ecb.getServiceUtilV25().GetDynamicProperty(vmmor, "runtime");
            if (info.powerState == VirtualMachinePowerState.suspended && powerBeforeRemove == VirtualMachinePowerState.poweredOn)
            {
                ManagedObjectReference task =  _service.PowerOnVM_Task(vmmor, null);
                if (!ecb.getServiceUtilV25().WaitForTask(task).Equals("SUCCESS"))
                {
                    throw new Win32Exception(1, "removeSnapshot & powerOn " + vmName);
                };
            }
        }

        public static void printMan()
        {
            var assmbly = Assembly.GetExecutingAssembly();
            AssemblyDescriptionAttribute desc = assmbly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false).OfType<AssemblyDescriptionAttribute>().SingleOrDefault();
            AssemblyCopyrightAttribute copr = assmbly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false).OfType<AssemblyCopyrightAttribute>().SingleOrDefault();
            AssemblyProductAttribute prod = assmbly.GetCustomAttributes(typeof(AssemblyProductAttribute), false).OfType<AssemblyProductAttribute>().SingleOrDefault();
            Console.WriteLine(desc.Description + " [Version " + assmbly.GetName().Version + "]");
            Console.WriteLine(copr.Copyright);
            Console.WriteLine("This is an internal command used by " + prod.Product + ".");
            Console.WriteLine("");
            Console.WriteLine("Type DIR command to list the available files on the ESX server:");
            Console.WriteLine("esx DIR https://ESX_HOST_NAME_OR_IP/ password /USER:username");
            Console.WriteLine("");
        }
        /// <summary>
        /// Expects "OP url password /USER:name [operand]" and returns 0 on success or an error code
        /// as the exit code.
        /// </summary>
        static int Main(string[] args)
        {
            esx esx = new esx();
            int returnVal = 0;
            try
            {
                // Four or five arguments are required; otherwise code 160 triggers the usage text
                // in the handler below.
                if ((args.Length < 4) || (args.Length > 5))
                {
                    throw new Win32Exception(160, String.Join(" ", args));
                }
                Operation = args[0].ToUpper();
                List<String> lArg = new List<String>(args);

                lArg.RemoveAt(0);
                lArg[0] = lArg[0].TrimEnd('/');
                host = lArg[0].Remove(0, lArg[0].IndexOf("://") + 3);
                pass = lArg[1];

                lArg[0] = lArg[0] + "/sdk";
                lArg.Insert(0, "--url");
                lArg.Insert(2, "--password");
                lArg[4] = lArg[4].Remove(0, "/USER:".Length);
                user = lArg[4];
                lArg.Insert(4, "--username");
                args = lArg.ToArray();

                // After rewriting, six arguments (no operand) or seven (with one) remain.
                if ((args.Length < 6) || (args.Length > 7))
                {
                    throw new Win32Exception(160, String.Join(" ", args));
                }
                ecb = ExtendedAppUtil.initialize("esx", constructOptions(), args);
                ecb.log.silent = false;            
                // LIST and DIR print the file list in binary or text form; CSNAP, RSNAP and GETF
                // take the VM or file name from args[6].
                switch (Operation)
                {
                    case "LIST":
                        printList(list(), false);
                        break;
                    case "DIR":
                        ecb.log.silent = false;
                        printList(list(), true);
                        break;
                    case "CSNAP":
                        createSnapshot(args[6]);
                        break;
                    case "RSNAP":
                        removeSnapshot(args[6]);
                        break;
                    case "GETF":
                        getFile(args[6]);
                        break;
                    case "GETL":
                        // GETL is refused with the usage code 160.
                        throw new System.ComponentModel.Win32Exception(160, "The client version is too old.");
                    default:
                        throw new Win32Exception(160, Operation);
                }
            }
            catch (Win32Exception e)
            {
                // The exception's native code becomes the exit code; 160 also prints the usage
                // text.
                returnVal = e.NativeErrorCode; 
                if (returnVal == 160)
                {
                    printMan();
                }
                Console.Error.WriteLine(e.Message);
            }
            catch (WebException w)
            {
                // Connection failures give 1232, failed sends 1326, HTTP errors the mapped status
                // code, and any other web error 1.
                returnVal = 1;
                var message = w.Message;
                switch (w.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        returnVal = 1232;
                        break;
                    case WebExceptionStatus.SendFailure:
                        returnVal = 1326;
                        message = "SSL Handshake failure (kb 2049143). " + message;
                        break;

                    case WebExceptionStatus.ProtocolError:
                        HttpWebResponse r = w.Response as HttpWebResponse;
                        if (r != null)
                        {
                            returnVal = HTTPResponseToWin32ErrorCode(r.StatusCode);
                            message += " " + w.Response.ResponseUri;
                        }
                        break;
                }
                Console.Error.WriteLine(message);
            }
            catch (SoapException s)
            {
                // Any SOAP fault from the web service gives exit code 58.
                returnVal = 58;
                Console.Error.WriteLine(s.Message);
            }
            catch (Exception e)
            {
                returnVal = 1;
                Console.Error.WriteLine(e.Message);
            }
            return returnVal;
        }
	}
}
