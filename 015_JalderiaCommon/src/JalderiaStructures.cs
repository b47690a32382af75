/*
 * Declares serializable rule structs and enums that only carry values, plus a delegate type for
 * handing a transport channel to a receiver; none of these types hold logic.
 */
using System;

namespace Jalderia.Common {
    [Serializable]
    public struct JalderiaVolumeProtectionRule {
        public string[] itemPath;
        public bool fileSios;
        public Guid storageId;
    }

    [Serializable]
    public struct JalderiaVssWriterExclusionRule {
        public string[] writers;
    }

    [Serializable]
    public enum JalderiaWeekDayNumberInMonth {
        First = 1,
        Second = 2,
        Third = 3,        
        Fourth = 4,
        /// <summary>
        /// Last is numbered 5, after Fourth, so ordinal comparisons place the last occurrence after
        /// the fourth.
        /// </summary>
        Last = 5
    }

    [Serializable]
    [Flags]
    public enum RESOURCE_DISPLAYTYPE : uint {
        /// <summary>
        /// Generic is zero, so an unassigned field of this type reads as Generic.
        /// </summary>
        RESOURCEDISPLAYTYPE_GENERIC = 0x00000000,
        RESOURCEDISPLAYTYPE_DOMAIN = 0x00000001,
        RESOURCEDISPLAYTYPE_SERVER = 0x00000002,
        RESOURCEDISPLAYTYPE_SHARE = 0x00000003,
        RESOURCEDISPLAYTYPE_FILE = 0x00000004,
        RESOURCEDISPLAYTYPE_GROUP = 0x00000005,
        RESOURCEDISPLAYTYPE_NETWORK = 0x00000006,
        RESOURCEDISPLAYTYPE_ROOT = 0x00000007,
        RESOURCEDISPLAYTYPE_SHAREADMIN = 0x00000008,
        RESOURCEDISPLAYTYPE_DIRECTORY = 0x00000009,
        RESOURCEDISPLAYTYPE_TREE = 0x0000000a,
        RESOURCEDISPLAYTYPE_NDSCONTAINER = 0x0000000b
    }

    public delegate void ReceiveChannel(IJalderiaTransportChannel channel);
}
