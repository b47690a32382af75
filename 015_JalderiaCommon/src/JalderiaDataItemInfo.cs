using System;
using System.Collections;

namespace Jalderia.Common
{
    // Structure contains backup data item info.
    [Serializable]
    public struct JalderiaDataItemInfo
    {
        // Data item Id.
        public Guid id;

        // Id of corresponding backup policy item.
        public Guid parentId;

        // Id of data session item belongs to.
        public Guid sessionId;

        // Data item type
        public JalderiaDataItemType type;

        // Data item name.
        public string name;

        // Data item path
        public string[] path;

        // Data item creation time.
        public DateTime creationTime;

        // Data item completion time.
        public DateTime completionTime;

        // Is data item completed.
        public bool completed;

        // Jalderia custom properties
        public Hashtable properties;
    }
}
