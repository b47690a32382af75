using System;

namespace Jalderia.Common
{
    // Computer role.
    [Serializable]
    [Flags]
    public enum JalderiaComputerRole
    {
        // Computer is not member of infrastructure, 
        // but can perform backup of its disks.
        Nothing = 0,

        // Administration Server runs on computer,
        // it is possible to manage infrastructure members on this computer.
        AdminServer = 0x00000001,

        // Agent runs on computer,
        // it is possible to backup and restore of its disks on this computer.
        Agent = 0x00000002,

        // Backup Server runs on computer,
        // it is possible to manage pbr image files on this computer.
        BackupServer = 0x00000004,

        // Installation Server runs on computer,
        // it is possible to remote install of new agents on this computer.
        InstallationServer = 0x00000008,

        // ESX Agent runs on computer,
        // it is possible to backup and restore of its disks on this computer.
        EsxAgent = 0x00000010,

        /// <summary>
        /// Each role is a single bit, so one computer may hold several roles at once.
        /// </summary>
        PatApp = 0x00000020,

        HdmVolumeApp = 0x00000040,

        EsxStorageMedium = 0x00000080,

        VimVolumeApp = 0x00000100,

        EsxBridge = 0x00000200        
    }
}
