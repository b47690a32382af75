/*
 * Serializable set of three inventory paths: datacenter, resource pool and virtual machine folder.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaEsxStorageProperies
    {
        public string datacenterPath;
        public string resourcePoolPath;
        public string vmFolderPath;
    }
}
