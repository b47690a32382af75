#pragma warning disable 1591
using System;
using System.IO;

namespace Jalderia.Common {
    [Serializable]
    public struct JalderiaPartitionAlignmentInfo {
        // Partition unique path by it's placement on system
        public String[] diskPath;

        // Partition hard disk number
        public UInt32 diskNumber;

        // Partition number
        public UInt32 partitionNumber;

        // Partition displayanble name
        public String displayName;

        // Size of this partition in bytes
        public UInt64 size;

        // Size of free space in this partition in bytes
        public UInt64 freeSize;

        // Flags showing possible alignment modification and logical criticality
        public JalderiaAlignmentFlag flags;

        public override String ToString() {
            // A null diskPath prints as an empty string; otherwise its segments are joined with
            // Path.Combine, so a later rooted segment discards the earlier ones.
            return String.Format("diskPath = {0}, diskNumber = {1}, partitionNumber = {2}, displayName = {3}, size = {4}, freeSize = {5}, flags = {6}",
                                 diskPath == null ? "" : Path.Combine(diskPath), diskNumber, partitionNumber, displayName ?? "", size, freeSize, flags);
        }
    }
}
