using System;

namespace Jalderia.Common
{
    /// <summary>
    /// IJalderiaDataFile objects represent file instance.
    /// </summary>
    public interface IJalderiaDataFile : IDisposable
    {
        /// <summary>
        /// Get file size.
        /// </summary>
        /// <param name="size">Size of file.</param>
        void GetFileSize(out UInt64 size);

        /// <summary>
        /// Get file timestamps.
        /// </summary>
        /// <param name="time">Timestamps of file creation, modification and last access.</param>
        void GetFileTimes(out JalderiaFileTimes time);

        /// <summary>
        /// Set size of file.
        /// </summary>
        /// <param name="size">Size in bytes.</param>
        void SetSize(UInt64 size);
    }
}
