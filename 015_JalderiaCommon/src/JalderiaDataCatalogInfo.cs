using System;
using System.Collections;

namespace Jalderia.Common
{
    // Provides data catalog information
    [Serializable]
    public struct JalderiaDataCatalogInfo
    {
        // Data catalog Id
        public Guid id;

        // Data catalog name
        public string name;

        // Data catalog creation time
        public DateTime creationTime;

        // Data catalog modification time
        public DateTime modificationTime;

        // Jalderia custom properties
        public Hashtable properties;
    }
}
