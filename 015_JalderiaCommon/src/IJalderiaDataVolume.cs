using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    /// <summary>
    /// IJalderiaDataVolume represents object of data volume.
    /// </summary>
    public interface IJalderiaDataVolume
    {
        /// <summary>
        /// Open existing file.
        /// </summary>
        /// <param name="path">Path of the file being opened.</param>
        /// <returns>IJalderiaDataFile object.</returns>
        IJalderiaDataFile OpenFile(String path);

        /// <summary>
        /// Create file.
        /// </summary>
        /// <param name="path">Path of the file being created.</param>
        /// <returns>IJalderiaDataFile object.</returns>
        IJalderiaDataFile CreateFile(String path);

        /// <summary>
        /// Create directory.
        /// </summary>
        /// <param name="path">Path of the directory being created.</param>
        void CreateDir(String path);

        /// <summary>
        /// Delete file or directory with contents (recursively).
        /// </summary>
        /// <param name="path">Path of the deleting object.</param>
        void Delete(String path);

        /// <summary>
        /// Get enumerator to iterate files and dirs of current directory.
        /// </summary>
        /// <param name="path">Path of the directory.</param>
        /// <returns>IEnumerator to iterate.</returns>
        IEnumerator<JalderiaFileInfo> GetFileEnumerator(String path);

        /// <summary>
        /// Get volume info.
        /// </summary>
        void GetVolumeInfo(out JalderiaFileSystemInfo info);
    }
}
