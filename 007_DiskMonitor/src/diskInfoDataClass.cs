/*
 * Holds the state behind one monitored server's disk view. This covers connection details, the OS
 * name, drive names and per-drive details, the parent-disk and association lists, and UI items
 * such as circle labels and path link labels with the current path and selected drive. Every
 * property hands out or replaces the underlying object itself, so changes callers make to the
 * lists and tables are shared with every other holder.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace Disk_Monitor
{
    public class diskInfoDataClass
    {
        private string serverWithDomain = "";
        private string serverName = "";
        private string userName = "";
        private string passWord = "";
        private string OSname = "";
        private List<string> driveNames = new List<string>();
        /// <summary>
        /// An untyped Hashtable, so its keys and values are whatever callers store; nothing here
        /// checks their types.
        /// </summary>
        private Hashtable driveDetails = new Hashtable();
        private int diskCount = 0;
        private string diskNoDetails = "";
        private List<string> parentDiskList = new List<string>();
        /// <summary>
        /// Filled and read only by callers through DISK_ASSOCIATIONLIST; this class never changes
        /// its contents.
        /// </summary>
        private Dictionary<string, List<string>> associationList = new Dictionary<string, List<string>>();
        private List<circleLabel> arrayOfCircleLabels = new List<circleLabel>();
        private string currentPath = "";
        private string selectedDrive = "";
        private List<LinkLabel> pathLabels = new List<LinkLabel>();
        /// <summary>
        /// Set and read by callers; nothing in this class uses it.
        /// </summary>
        private bool localhost = false;

        public string CURRENTPATH
        {
            get { return currentPath; }
            set { currentPath = value; }
        }

        public List<LinkLabel> FOLDERINFO_PATHLABELS
        {
            get { return pathLabels; }
            set { pathLabels = value; }
        }

        public string SELECTEDDRIVE
        {
            get { return selectedDrive; }
            set { selectedDrive = value; }
        }
        public Dictionary<string, List<string>> DISK_ASSOCIATIONLIST
        {
            get { return associationList; }
            set { associationList = value; }
        }

        public List<circleLabel> DISK_CIRCLELABELS
        {
            get { return arrayOfCircleLabels; }
            set { arrayOfCircleLabels = value; }
        }
        public List<string> DISK_PARENTDISK
        {
            get { return parentDiskList; }
            set { parentDiskList = value; }
        }
        public string DISK_DISKNODETAILS
        {
            get { return diskNoDetails; }
            set { diskNoDetails = value; }
        }

        public List<string> DISK_DRIVENAMES
        {
            get { return driveNames; }
            set { driveNames = value; }
        }
        public string DISK_OSNAME
        {
            get { return OSname; }
            set { OSname = value; }
        }
        public bool LOCALHOST
        {
            get { return localhost; }
            set { localhost = value; }
        }
        public int DISK_COUNT
        {
            get { return diskCount; }
            set { diskCount = value; }
        }

        public string DISK_SERVERWITHDOMAIN
        {
            get { return serverWithDomain; }
            set { serverWithDomain = value; }
        }

        public string DISK_SERVERNAME
        {
            get { return serverName; }
            set { serverName = value; }
        }
        public string DISK_USERNAME
        {
            get { return userName; }
            set { userName = value; }
        }

        public string DISK_PASSWORD
        {
            get { return passWord; }
            set { passWord = value; }
        }
        public Hashtable DISK_DRIVEDETAILS
        {
            get
            {
                return driveDetails;
            }
            set { driveDetails = value; }
        }

        /// <summary>
        /// Resets only the per-scan fields: OS name, drive details, disk count and drive names.
        /// Connection details, parent disks, associations, labels, path and selected drive keep
        /// their values. The two collections are cleared in place, so references held elsewhere see
        /// them empty.
        /// </summary>
        public void clearDiskData()
        {
            OSname = "";
            driveDetails.Clear();
            diskCount = 0;
            driveNames.Clear();
        }

    }
}
