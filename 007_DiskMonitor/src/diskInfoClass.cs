/*
 * Collects disk information from a local or remote Windows machine through WMI, and measures
 * folder and file sizes on the local machine. Connect builds the shared ManagementScope that
 * getDriveDetails and getRelatedDisk query, so it has to succeed before they run. getDriveDetails
 * fills the diskInfoDataClass held in diskDataObj with physical disks, logical drives, space and
 * throughput figures, and a map from each physical disk to its drives.
 * getListOfLocalFilesAndFolders works only when diskDataObj.LOCALHOST is set, which Connect does
 * for a local target; it walks one directory with the Win32 find API through getFolderSize and
 * listFiles and packs the ten largest files and folders into a FolderChartDataClass. Status and
 * error text reach callers through the updateStatusEvent and setErrorMessage events.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.IO;

namespace Disk_Monitor
{
    public class diskInfoClass
    {
        /// <summary>
        /// WMI connection created by Connect and read by every query in getDriveDetails and
        /// getRelatedDisk; it stays null until Connect has run.
        /// </summary>
        private ManagementScope scope;
        /// <summary>
        /// Shared by the operating-system and logical-disk queries in getDriveDetails, each of
        /// which replaces it with a new searcher.
        /// </summary>
        private ManagementObjectSearcher searcher;
        public delegate void updateStatus(string message);
        /// <summary>
        /// Raised by getListOfLocalFilesAndFolders with progress text; it is invoked without a null
        /// check, so a handler should be attached before that method runs.
        /// </summary>
        public event updateStatus updateStatusEvent;
        public delegate void setError(string serverWithDomain, string msg);
        /// <summary>
        /// Raised by Connect with the server-with-domain name and the exception message when the
        /// WMI connection fails.
        /// </summary>
        public event setError setErrorMessage;
        private bool folderRefreshAlive;
        #region API Definitions for finding each file size
        /// <summary>
        /// Native directory enumeration used by getFolderSize and listFiles; CharSet.Auto selects
        /// the Unicode entry points on NT-based Windows.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern Boolean FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern Boolean FindClose(IntPtr hFindFile);
        #endregion

        /// <summary>
        /// Supplies the target server name and credentials to Connect and receives everything
        /// getDriveDetails collects; replacing it through DISKDATAOBJ changes which machine the
        /// next Connect targets.
        /// </summary>
        diskInfoDataClass diskDataObj = new diskInfoDataClass();
        Dictionary<string, FolderChartDataClass> storedFolderData = new Dictionary<string, FolderChartDataClass>();
        commonMethods commObj = new commonMethods();
        public diskInfoClass()
        {

        }

        public Dictionary<string, FolderChartDataClass> STOREDFOLDERDATA
        {
            get { return storedFolderData; }
            set { storedFolderData = value; }
        }

        public bool FOLDERREFRESHALIVE
        {
            get { return folderRefreshAlive; }
            set { folderRefreshAlive = value; }
        }

        public diskInfoDataClass DISKDATAOBJ
        {
            get { return diskDataObj; }
            set { diskDataObj = value; }
        }

        #region Need following general methods
        /// <summary>
        /// Joins the two 32-bit halves of a Win32 file size; for example high 1 and low 5 give
        /// 4294967296 + 5 = 4294967301.
        /// </summary>
        private static long CombineHighLowInts(uint high, uint low) { return (((long)high) << 32) | (long)low; }

        #region connecting CIM and getting Driver details
        /// <summary>
        /// Returns false, and reports the reason through setErrorMessage, if building or connecting
        /// the scope throws.
        /// </summary>
        public bool Connect()
        {
            bool isConnected = true;
            try
            {
                //connecting to CIM
                scope = new ManagementScope(@"\\" + diskDataObj.DISK_SERVERNAME + @"\root\CIMV2");
                // The target counts as local when it is "localhost", this machine's name or this
                // machine's IP address, compared without regard to case.
                if (!string.Equals(diskDataObj.DISK_SERVERNAME, "localhost", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(diskDataObj.DISK_SERVERNAME, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(commObj.LocalIPAddress(), diskDataObj.DISK_SERVERNAME, StringComparison.OrdinalIgnoreCase))
                {
                    // Credentials are set only for remote targets, because WMI refuses explicit
                    // credentials on a local connection.
                    scope.Options.Username = diskDataObj.DISK_USERNAME;
                    scope.Options.Password = diskDataObj.DISK_PASSWORD;
                }
                else
                {
                    diskDataObj.LOCALHOST = true;
                }
                // Enables the privileges of the calling token on the connection before it is
                // opened.
                scope.Options.EnablePrivileges = true;
                scope.Connect();
            }
            catch (Exception ex)
            {
                setErrorMessage.Invoke(diskDataObj.DISK_SERVERWITHDOMAIN, ex.Message);
                isConnected = false;
            }
            return isConnected;
        }

        public void getDriveDetails()
        {
            // Any exception in the steps below is swallowed, so diskDataObj keeps whatever was
            // gathered before the failure.
            try
            {
                diskDataObj.clearDiskData();
                int intDriveCount = 0;

                ObjectQuery sq = new ObjectQuery("select * from Win32_Diskdrive"); //get the physical drive from server
                ManagementObjectSearcher msearcher = new ManagementObjectSearcher(scope, sq);
                foreach (ManagementObject mo in msearcher.Get())
                {
                    // Win32_DiskDrive DeviceId values have the form \\.\PHYSICALDRIVE0, and the
                    // loop below depends on that form.
                    diskDataObj.DISK_PARENTDISK.Add(mo["DeviceId"].ToString());
                }
                List<int> arrPartitionNumber = new List<int>();
                int arrCount = diskDataObj.DISK_PARENTDISK.Count;
                string diskNameWOLastIndex = "";
                foreach (string disk in diskDataObj.DISK_PARENTDISK)
                {
                    //split physical disk based on only PHYSICALDRIVE - first part only
                    string driveMain = "PHYSICALDRIVE";
                    // Splitting \\.\PHYSICALDRIVE3 on PHYSICALDRIVE gives "\\.\" and "3"; the
                    // number is kept and the prefix plus PHYSICALDRIVE is remembered.
                    string[] splitData = System.Text.RegularExpressions.Regex.Split(disk, driveMain);
                    arrPartitionNumber.Add(Convert.ToInt16(splitData[1]));
                    diskNameWOLastIndex = splitData[0] + driveMain;
                }

                // WMI returns disks in no fixed order, so the names are rebuilt in numeric order;
                // for example PHYSICALDRIVE10, PHYSICALDRIVE2 become PHYSICALDRIVE2,
                // PHYSICALDRIVE10 rather than being sorted as text.
                arrPartitionNumber.Sort();
                if (arrPartitionNumber.Count == arrCount)
                {
                    for (int intCtr = 0; intCtr < arrPartitionNumber.Count; intCtr++)
                    {
                        diskDataObj.DISK_PARENTDISK[intCtr] = diskNameWOLastIndex + arrPartitionNumber[intCtr];
                    }
                }

                //get the drive paths
                ObjectQuery wml1 = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                searcher = new ManagementObjectSearcher(scope, wml1);
                // If the query returns more than one row, the Caption of the last row is kept.
                foreach (ManagementObject mo in searcher.Get())
                {
                    diskDataObj.DISK_OSNAME = mo["Caption"].ToString();
                }

                ObjectQuery wmq = new ObjectQuery("SELECT * FROM Win32_LogicalDisk"); //get all disks
                searcher = new ManagementObjectSearcher(scope, wmq);
                foreach (ManagementObject moc in searcher.Get())
                {
                    // Layout per drive: 0 drive type, 1 running drive index, 2 total bytes, 3 used
                    // bytes, 4 free bytes, 5 and 6 average bytes per read and per write, 7 the
                    // owning physical disk id or "".
                    string[] driveDetails = new string[8];
                    string driveType = moc["DriveType"].ToString();

                    driveDetails[0] = driveType;
                    string spc = commObj.GetHDDInitialSpace(scope, moc["DeviceID"].ToString()).ToString();
                    string fspc = commObj.GetHDDFreeSpace(scope, moc["DeviceID"].ToString()).ToString();
                    // Used space is derived rather than queried; for example 500000 total and
                    // 200000 free give 300000 used.
                    string uspc = ((Convert.ToUInt64(spc) - Convert.ToUInt64(fspc))).ToString();
                    driveDetails[1] = intDriveCount.ToString(); // drive number
                    driveDetails[2] = spc; // total space
                    driveDetails[3] = uspc; // used space
                    driveDetails[4] = fspc; //free space
                    driveDetails[7] = getRelatedDisk(moc["DeviceID"].ToString());

                    // The performance class is filtered by the drive's DeviceID, such as C:; if it
                    // returns no row, slots 5 and 6 stay null.
                    ObjectQuery diskRead = new ObjectQuery("SELECT * FROM Win32_PerfFormattedData_PerfDisk_LogicalDisk Where Name=\"" +
                        moc["DeviceID"].ToString() + "\"");
                    ManagementObjectSearcher mosDiskRead = new ManagementObjectSearcher(scope, diskRead);
                    foreach (ManagementObject moDiskRead in mosDiskRead.Get())
                    {
                        driveDetails[5] = moDiskRead["AvgDiskBytesPerRead"].ToString();  //average bytes per read
                        driveDetails[6] = moDiskRead["AvgDiskBytesPerWrite"].ToString();  //average bytes per write
                    }
                    // DISK_DRIVENAMES keeps WMI order for iteration, while DISK_DRIVEDETAILS is
                    // keyed by the same DeviceID for lookup.
                    diskDataObj.DISK_DRIVENAMES.Add(moc["DeviceID"].ToString());
                    diskDataObj.DISK_DRIVEDETAILS.Add(moc["DeviceID"].ToString(), driveDetails);
                    intDriveCount = intDriveCount + 1;
                }
                diskDataObj.DISK_COUNT = intDriveCount;
                // Builds a new map from each sorted physical disk name to the logical drives whose
                // slot 7 matches it exactly.
                diskDataObj.DISK_ASSOCIATIONLIST = new Dictionary<string, List<string>>();
                foreach (string parentDisk in diskDataObj.DISK_PARENTDISK)
                {
                    List<string> lstDriveNames = new List<string>();
                    foreach (string driveName in diskDataObj.DISK_DRIVENAMES)
                    {
                        // Drives whose slot 7 is "" match no physical disk and appear in no list.
                        if (((string[])diskDataObj.DISK_DRIVEDETAILS[driveName])[7].Equals(parentDisk))
                            lstDriveNames.Add(driveName.ToString());
                    }
                    diskDataObj.DISK_ASSOCIATIONLIST.Add(parentDisk, lstDriveNames);
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Returns null if the directory is missing or an unexpected error escapes; otherwise
        /// returns the chart data, filled only for a local target.
        /// </summary>
        public FolderChartDataClass getListOfLocalFilesAndFolders(string path, bool updateStatus)
        {
            try
            {
                FolderChartDataClass fcObj = new FolderChartDataClass();
                if (updateStatus)
                {
                    updateStatusEvent("Retrieving Folder and File details for localhost...");
                }
                // Folder sizes come from the local file system, so a remote target gets the object
                // without these fields filled in here.
                if (diskDataObj.LOCALHOST)
                {
                    fcObj.FOLDERINFO_FILECOUNT = 0;
                    fcObj.FOLDERINFO_FOLDERCOUNT = 0;
                    fcObj.FOLDERINFO_FOLDERNAMES = new List<string>();
                    fcObj.FOLDERINFO_FOLDERSIZES = new List<double>();
                    // The file chart always has exactly ten slots; unused ones keep an empty name
                    // and zero size.
                    fcObj.FOLDERINFO_FILENAMES = new string[10];
                    fcObj.FOLDERINFO_FILESIZES = new double[10];
                    fcObj.PARENT_SIZE = 0;
                    for (int intChartData = 0; intChartData < 10; intChartData++)
                    {
                        fcObj.FOLDERINFO_FILENAMES[intChartData] = "";
                        fcObj.FOLDERINFO_FILESIZES[intChartData] = 0;
                    }
                    Dictionary<string, double> foldersWithSize = new Dictionary<string, double>();
                    
                    DirectoryInfo d = new DirectoryInfo(path);
                    try
                    {
                        // Only the immediate subdirectories become folder entries, each sized by a
                        // full recursive walk.
                        foreach (System.IO.DirectoryInfo fi in d.EnumerateDirectories())
                        {
                            try
                            {
                                // Starts the running total at 0; a folder whose walk fails partway
                                // still reports the bytes counted so far.
                                long folderSize = getFolderSize(fi.FullName, 0);
                                if (!foldersWithSize.ContainsKey(fi.FullName))
                                {
                                    foldersWithSize.Add(fi.FullName, folderSize);
                                    // PARENT_SIZE collects the subfolder totals here and the
                                    // direct file sizes inside listFiles.
                                    fcObj.PARENT_SIZE = fcObj.PARENT_SIZE + folderSize;
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }

                        Dictionary<string, double> lstFilesWithSize = new Dictionary<string, double>();
                        try
                        {
                            // listFiles is not recursive, so files in subfolders reach only the
                            // folder totals and never the top-ten file list.
                            lstFilesWithSize = listFiles(d.FullName, fcObj);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }

                        //Top 10 files
                        int intCtr = 0;
                        // Sorts by size, largest first, and copies at most ten entries into the
                        // fixed slots.
                        foreach (var kvp in from pair in lstFilesWithSize
                                            orderby pair.Value descending
                                            select pair)
                        {
                            if (intCtr < 10)
                            {
                                fcObj.FOLDERINFO_FILENAMES[intCtr] = kvp.Key;
                                fcObj.FOLDERINFO_FILESIZES[intCtr] = kvp.Value;
                                intCtr++;
                            }
                        }


                        // The postfix increment stores the value before incrementing, so the count
                        // equals the number of filled slots, at most 10.
                        fcObj.FOLDERINFO_FILECOUNT = intCtr++;

                        //Top 10 folders
                        int intCounter = 0;
                        foreach (var kvp in from pair in foldersWithSize
                                            orderby pair.Value descending
                                            select pair)
                        {
                            if (intCounter < 10)
                            {
                                fcObj.FOLDERINFO_FOLDERSIZES.Add(kvp.Value);
                                // Empty folders get depth 0 and any non-empty folder gets depth
                                // 10.
                                if (fcObj.FOLDERINFO_FOLDERSIZES[intCounter] == 0)
                                {
                                    fcObj.FOLDERINFO_DEPTHS[intCounter] = 0;
                                }
                                else
                                {
                                    fcObj.FOLDERINFO_DEPTHS[intCounter] = 10;
                                }
                                // Keeps only the last path segment for display; for example
                                // C:\data\logs becomes logs.
                                fcObj.FOLDERINFO_FOLDERNAMES.Add(kvp.Key.Substring(kvp.Key.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                                intCounter++;
                            }
                        }

                        fcObj.FOLDERINFO_FOLDERCOUNT = intCounter++;
                        // With no subfolders, ten zero sizes and depths are added, leaving the
                        // chart with a full set of entries.
                        if (fcObj.FOLDERINFO_FOLDERCOUNT == 0)
                        {
                            for (int dummy = 0; dummy < 10; dummy++)
                            {
                                fcObj.FOLDERINFO_FOLDERSIZES.Add(0);
                                fcObj.FOLDERINFO_DEPTHS[dummy] = 0;
                            }
                        }
                    }
                    catch (DirectoryNotFoundException)
                    {
                        updateStatusEvent("Directory not found.");
                        // A missing directory reports status and returns null, unlike other
                        // failures, which return the partly filled object.
                        return null;
                    }
                    catch (IOException )
                    {
                        // Pads with ten zero folder entries only when no folder count was recorded
                        // before the I/O error.
                        if (fcObj.FOLDERINFO_FOLDERCOUNT == 0)
                        {
                            for (int dummy = 0; dummy < 10; dummy++)
                            {
                                fcObj.FOLDERINFO_FOLDERSIZES.Add(0);
                                fcObj.FOLDERINFO_DEPTHS[dummy] = 0;
                            }
                        }
                    }
                    catch (Exception) { }
                }
                // Reached for non-local targets as well, returning the object with the field
                // values given by its constructor.
                return fcObj;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the given size plus the bytes of every file below dir, recursing into
        /// subdirectories and passing the running total down.
        /// </summary>
        private long getFolderSize(string dir, long size)
        {
            try
            {
                //get files in current folder.
                WIN32_FIND_DATA findData;
                // The entry returned by FindFirstFile itself is never examined, because the loop
                // starts with FindNextFile; ".." is skipped by name below.
                IntPtr findHandle = FindFirstFile(dir + @"\*.*", out findData);
                while (FindNextFile(findHandle, out findData))
                {
                    // Attribute bit 1024 marks a reparse point, which is skipped so junctions and
                    // symbolic links are not followed, and bit 16 marks a directory.
                    if ((findData.dwFileAttributes & 1024) == 0 && findData.cFileName != "..")
                    {
                        //if this is directory, recursive
                        if ((findData.dwFileAttributes & 16) == 16)
                        {

                            string folder = Path.Combine(dir, findData.cFileName);
                            // The returned value already includes the earlier total, so it
                            // replaces size rather than being added to it.
                            size = getFolderSize(folder, size);

                        }
                        else
                        {
                            string file = Path.Combine(dir, findData.cFileName);
                            long fileSize = CombineHighLowInts(findData.nFileSizeHigh, findData.nFileSizeLow);
                            size = (long)(size + fileSize);
                        }
                    }
                }
                // Releases the find handle; if an exception escapes the loop above, this call is
                // skipped.
                FindClose(findHandle);

            }
            catch (PathTooLongException) { }
            catch (Exception ex) { Console.WriteLine(ex.Message + " in getFolderSize"); }
            // On PathTooLongException or any other error the total counted so far is returned
            // instead of propagating.
            return size;
        }

        /// <summary>
        /// Returns the direct files of dir keyed by bare file name with their sizes, and adds each
        /// size to folderObj.PARENT_SIZE as a side effect.
        /// </summary>
        private Dictionary<string, double> listFiles(string dir, FolderChartDataClass folderObj)
        {
            Dictionary<string, double> lstFilesWithSize = new Dictionary<string, double>();
            try
            {
                //get files in current folder.
                WIN32_FIND_DATA findData;
                IntPtr findHandle = FindFirstFile(dir + @"\*.*", out findData);
                while (FindNextFile(findHandle, out findData))
                {
                    if ((findData.dwFileAttributes & 1024) == 0 && findData.cFileName != "..")
                    {
                        //skip directories
                        if ((findData.dwFileAttributes & 16) != 16)
                        {
                            #region New CODE
                            long fileSize = CombineHighLowInts(findData.nFileSizeHigh, findData.nFileSizeLow);

                            // Keys are names within one directory, which Windows keeps unique, so
                            // Add does not meet a duplicate here.
                            lstFilesWithSize.Add(findData.cFileName, fileSize);
                            folderObj.PARENT_SIZE = folderObj.PARENT_SIZE + fileSize;
                            #endregion
                        }
                    }
                }
                FindClose(findHandle);

            }
            catch (PathTooLongException) { }
            catch (Exception ex) { Console.WriteLine(ex.Message + " in listFiles"); }
            return lstFilesWithSize;
        }

        /// <summary>
        /// Shows msg in a modal customMessageBox using the DiskMonitor.colorCode colour and blocks
        /// until it is closed.
        /// </summary>
        public void CustomMessage(string msg)
        {
            customMessageBox myMessageBox = new customMessageBox();
            myMessageBox.setText(msg, DiskMonitor.colorCode);
            myMessageBox.AdjustButtonsPosition(0);
            myMessageBox.ShowDialog();
        }

        /// <summary>
        /// Walks the WMI associations from each physical disk to its partitions and from each
        /// partition to its logical disks, returning the DeviceId of the first disk whose logical
        /// disk Name equals driveLetter.
        /// </summary>
        private string getRelatedDisk(string driveLetter)
        {
            //to get the disk number of each drive
            ManagementClass dis =
              new ManagementClass(scope, new ManagementPath("Win32_Diskdrive"), null);
            ManagementObjectCollection disks = dis.GetInstances();
            foreach (ManagementObject diskDrive in disks)
            {
                foreach (ManagementObject part in
                  diskDrive.GetRelated("Win32_DiskPartition"))
                {
                    foreach (ManagementBaseObject log in
                      part.GetRelated("Win32_LogicalDisk"))
                    {
                        // The comparison is exact and case-sensitive; for example C: matches Name
                        // C: and returns a value such as \\.\PHYSICALDRIVE0.
                        if (log["Name"].ToString().Equals(driveLetter))
                        {
                            return diskDrive["DeviceId"].ToString();
                        }
                    }
                }
            }
            // Drives with no association to a listed disk get "", which getDriveDetails later
            // leaves out of every disk's drive list.
            return "";  //Default value after going through all the loops
        }

        #endregion
        #endregion
    }
}
