using System;
using System.Collections.Generic;

namespace Disk_Monitor
{
    /// <summary>
    /// Holds one VMware server's connection details, its disk totals and the hosts, virtual
    /// machines and datastores VMWareClass reads from it.
    /// </summary>
    public class VMWareHostClass
    {
        private string serverName = "";
        private string serverNameWithDomain = "";
        private string userName = "";
        private string password = "";
        private int port = 443;
        private UInt64 totalSize;
        private UInt64 usedSize;
        private UInt64 freeSize;
        private UInt64 guestSize;
        private string osName = "";
        private VMDataClass serverData;
        private List<VMDataClass> vms = new List<VMDataClass>();
        private List<dataStoreClass> dataStores = new List<dataStoreClass>();
        private Vim25Api.ManagedObjectReference hostSystem;
        private string dnsName = "";
        private string vmServerName = "";
        private string vmServerVersion = "";

        public string VMWARE_SERVERNAME { get { return serverName; } set { serverName = value; } }
        public string VMWARE_SERVERNAMEWITHDOMAIN { get { return serverNameWithDomain; } set { serverNameWithDomain = value; } }
        public string VMWARE_USERNAME { get { return userName; } set { userName = value; } }
        public string VMWARE_PASSWORD { get { return password; } set { password = value; } }
        public int VMWARE_PORT { get { return port; } set { port = value; } }
        public UInt64 VMWARE_TOTALSIZE { get { return totalSize; } set { totalSize = value; } }
        public UInt64 VMWARE_USEDSIZE { get { return usedSize; } set { usedSize = value; } }
        public UInt64 VMWARE_FREESIZE { get { return freeSize; } set { freeSize = value; } }
        public UInt64 VMWARE_GUESTSIZE { get { return guestSize; } set { guestSize = value; } }
        public string VMWARE_OSNAME { get { return osName; } set { osName = value; } }
        public VMDataClass ServerData { get { return serverData; } set { serverData = value; } }
        public List<VMDataClass> vmList { get { return vms; } set { vms = value; } }
        public List<dataStoreClass> dsList { get { return dataStores; } set { dataStores = value; } }
        public Vim25Api.ManagedObjectReference HostSystem { get { return hostSystem; } set { hostSystem = value; } }
        public string DnsName { get { return dnsName; } set { dnsName = value; } }
        public string VMServerName { get { return vmServerName; } set { vmServerName = value; } }
        public string VMServerVersion { get { return vmServerVersion; } set { vmServerVersion = value; } }
    }
}
