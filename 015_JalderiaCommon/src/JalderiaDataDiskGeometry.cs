/*
 * Serializable disk geometry: a 64-bit cylinder count plus 32-bit head and sector counts.
 */
using System;

namespace Jalderia.Common
{
    // Structure contains disk geometry
    [Serializable]
    public struct JalderiaDataDiskGeometry
    {
        public UInt64   cylinders;
        public UInt32   heads;
        public UInt32   sectors;
    }
}
