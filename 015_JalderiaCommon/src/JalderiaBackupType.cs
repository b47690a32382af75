using System;

namespace Jalderia.Common
{
    // Specifies backup type.
    [Serializable]
    public enum JalderiaBackupType
    {
        // Unknown backup type.
        Unknown = 0,

        // Full backup
        Full,

        // Copy backup
        Copy,

        // Differential backup.
        Differential,

        // Incremental backup.
        Incremental
    }
}
