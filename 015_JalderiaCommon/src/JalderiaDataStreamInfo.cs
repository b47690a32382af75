using System;
using System.Collections;
using System.ComponentModel;

namespace Jalderia.Common
{
    // Contains backup data stream info.
    [Serializable]
    public struct JalderiaDataStreamInfo
    {
        // Data stream Id.
        public Guid id;

        // Id of parent data stream.
        public Guid parentId;

        // Id of corresponding data item.
        public Guid itemId;

        // Name of data stream.
        public string name;

        // Type of data stream.
        public JalderiaDataStreamType type;

        // Data stream creation time.
        public DateTime creationTime;

        // Data stream completion time.
        public DateTime completionTime;

        // Is data stream completed.
        public bool completed;

        // Creation time of data stream container (file or media).
        public DateTime containerCreationTime;

        // Container existence flag.
        public bool hasContainer;

        // Jalderia custom properties
        public Hashtable properties;
    }
}
