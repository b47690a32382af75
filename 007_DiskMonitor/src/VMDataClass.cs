/*
 * Holds the figures for one virtual machine, or for the host itself when VMWareClass builds its
 * ServerData entry. These are performance numbers, power flags, the guest OS caption, and the
 * disk-file name, datastore and summed size taken from the vSphere file layout. getVMData and
 * setVMData move the five numeric counters and the power flag as one six-element float array, so
 * both must keep the same slot order.
 */
using System;

namespace Disk_Monitor
{
    public class VMDataClass
    {
        /// <summary>
        /// Sum in bytes of the layout file sizes VMWareClass adds for this machine; it is 0 when
        /// the machine reports no disks.
        /// </summary>
        private long diskFileSize;
        private string diskFileName = "";
        private string diskFileLocation = "";
        private String vmn = "";
        private Vim25Api.ManagedObjectReference vm;

        private float cpu;
        /// <summary>
        /// The read and write rates are strings that start as "NA" and are not carried in the float
        /// array.
        /// </summary>
        private string diskRd = "NA";
        private string diskWr = "NA";
        private float disk;
        private float mem;
        private float netRx;
        private float netTx;
        private String gos = "";
        private float uptime;
        private bool powerOn;
        private bool powerSuspended;


        public String GuestOSName
        {
            get { return gos; }
            set { gos = value; }
        }
        public float CPU
        {
            get { return cpu; }
            set { cpu = value; }
        }
        public String DiskRead
        {
            get { return diskRd; }
            set { diskRd = value; }
        }
        public String DiskWrite
        {
            get { return diskWr; }
            set { diskWr = value; }
        }
        public float DISK
        {
            get { return disk; }
            set { disk = value; }
        }
        public float MEM
        {
            get { return mem; }
            set { mem = value; }
        }
        public float NetRx
        {
            get { return netRx; }
            set { netRx = value; }
        }
        public float NetTx
        {
            get { return netTx; }
            set { netTx = value; }
        }
        public float Uptime
        {
            get { return uptime; }
            set { uptime = value; }
        }
        public bool PowerOn
        {
            get { return powerOn; }
            set { powerOn = value; }
        }

        public bool PowerSuspended
        {
            get { return powerSuspended; }
            set { powerSuspended = value; }
        }

        /// <summary>
        /// Slots are 0 cpu, 1 disk, 2 mem, 3 netRx, 4 netTx, 5 power as 1 or 0. Slot 5 reflects
        /// only PowerOn, so PowerSuspended, Uptime and the string fields do not travel through this
        /// array.
        /// </summary>
        public float[] getVMData()
        {
            float[] vmData = new float[6];

            vmData[0] = cpu;
            vmData[1] = disk;
            vmData[2] = mem;
            vmData[3] = netRx;
            vmData[4] = netTx;
            vmData[5] = 0;

            if (powerOn)
                vmData[5] = 1;
            else
                vmData[5] = 0;

            return vmData;
        }

        /// <summary>
        /// Takes the same slot order as getVMData. Any nonzero po, such as 1 or 0.5, sets powerOn,
        /// and only exactly 0 clears it; PowerSuspended is left unchanged.
        /// </summary>
        public void setVMData(float c, float d, float m, float nr, float nt, float po)
        {
            cpu = c;
            disk = d;
            mem = m;
            netRx = nr;
            netTx = nt;

            if (po == 0)
                powerOn = false;
            else
                powerOn = true;
        }

        /// <summary>
        /// The vSphere managed object reference of the machine, taken from the RetrieveProperties
        /// result.
        /// </summary>
        public Vim25Api.ManagedObjectReference VMWARE_VIRTUALMACHINE
        {
            get { return vm; }
            set { vm = value; }
        }
        public String VMWARE_VMNAME
        {
            get { return vmn; }
            set { vmn = value; }
        }

        public String VMWARE_DISKFILENAME
        {
            get { return diskFileName; }
            set { diskFileName = value; }
        }

        public String VMWARE_DISKFILELOCATION
        {
            get { return diskFileLocation; }
            set { diskFileLocation = value; }
        }

        public long VMWARE_DISKFILESIZE
        {
            get { return diskFileSize; }
            set { diskFileSize = value; }
        }
    }
}
