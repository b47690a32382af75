using System;
using System.Collections;

namespace Disk_Monitor
{
    /// <summary>
    /// Holds one Hyper-V server's connection details, its disk totals and, in HYPERV_HASHTABLE,
    /// the details of each virtual machine by name.
    /// </summary>
    public class hyperVDataClass
    {
        private string serverName = "";
        private string domain = "";
        private string userName = "";
        private string password = "";
        private UInt64 totalSize;
        private UInt64 usedSize;
        private UInt64 freeSize;
        private UInt64 guestSize;
        private string osName = "";
        private string version = "";
        private Hashtable vmTable = new Hashtable();
        private int noOfVM;

        public string HYPERV_SERVERNAME { get { return serverName; } set { serverName = value; } }
        public string HYPERV_DOMAIN { get { return domain; } set { domain = value; } }
        public string HYPERV_USERNAME { get { return userName; } set { userName = value; } }
        public string HYPERV_PASSWORD { get { return password; } set { password = value; } }
        public UInt64 HYPERV_TOTALSIZE { get { return totalSize; } set { totalSize = value; } }
        public UInt64 HYPERV_USEDSIZE { get { return usedSize; } set { usedSize = value; } }
        public UInt64 HYPERV_FREESIZE { get { return freeSize; } set { freeSize = value; } }
        public UInt64 HYPERV_GUESTSIZE { get { return guestSize; } set { guestSize = value; } }
        public string HYPERV_OSNAME { get { return osName; } set { osName = value; } }
        public string HYPERV_VERSION { get { return version; } set { version = value; } }
        public Hashtable HYPERV_HASHTABLE { get { return vmTable; } set { vmTable = value; } }
        public int NO_OF_VM { get { return noOfVM; } set { noOfVM = value; } }
    }
}
