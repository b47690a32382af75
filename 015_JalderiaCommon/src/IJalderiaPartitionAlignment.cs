using System.Collections.Generic;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface provides access to logical disk partition alignment data for Windows Server.
    /// </summary>
    public interface IJalderiaPartitionAlignment
    {
        /// <summary>
        /// Return list of partition alignment info which specifies the beginning of logical disk partition.
        /// </summary>
        IList<JalderiaPartitionAlignmentInfo> GetPartitionAlignment(string[] path);
    }
}
