using System;

namespace Jalderia.Common
{
    /// <summary>
    /// JalderiaDataDisk object represents physical device.
    /// </summary>
    public interface IJalderiaDataDisk : IDisposable
    {
        /// <summary>
        /// Retrieve disk properties.
        /// </summary>
        void GetInfo(out JalderiaDataDiskInfo info);
    }
}
