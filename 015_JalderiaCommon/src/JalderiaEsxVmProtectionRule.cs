/*
 * Serializable rule holding an item path, a cbt flag and a storage Guid.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxVmProtectionRule
    {
        public string[] itemPath; 
        public bool cbt;
        public Guid storageId;
    }
}
