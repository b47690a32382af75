using System;

namespace Jalderia.Common
{
    // Structure provides info about storage that should be used by
    // application backup policy for saving backup data.
    [Serializable]
    public struct JalderiaBackupStorageRule
    {
        // Storage ID.
        public Guid storageId;
    }
}
