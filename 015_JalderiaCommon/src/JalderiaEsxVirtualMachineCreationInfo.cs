/*
 * Serializable settings for creating a virtual machine: name, memory in megabytes, processor
 * count, network cards, SCSI controller, disk type, guest OS, and the datacenter, resource pool,
 * VM folder and datastore paths.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxVirtualMachineCreationInfo
    {
        public String machineName;
        public int memoryMB;
        public int processorCount;
        public JalderiaEsxNetworkCard[] networkCards;
        public JalderiaEsxScsiControllerType scsiController;
        public JalderiaEsxVirtualDiskType diskType;
        public JalderiaEsxGuestOs guestOs;
        public String datacenterPath;
        public String resourcePoolPath;
        public String vmFolderPath;
        public String datastoreFolderPath;

    };
}
