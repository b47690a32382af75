using System;

namespace Jalderia.Common
{
    /// <summary>
    /// IJalderiaDataStream objects represent data stream instance.
    /// </summary>
    public interface IJalderiaDataStream : IDisposable
    {
        /// <summary>
        /// Return parent volume manager which access to underlying stream.
        /// </summary>
        IJalderiaDataVolumeManager GetVolumeManager();

        /// <summary>
        /// Returns type of underlying stream.
        /// </summary>
        JalderiaDataStreamType Type { get; }

        /// <summary>
        /// Address of underlying data stream. Depends on Type property.
        /// </summary>
        String Address { get; }

        /// <summary>
        /// Indicates that underlying stream can only provide read access.
        /// </summary>
        Boolean ReadOnly { get; }

        /// <summary>
        /// Indicates that file(s) deletion should be performed on Dispose().
        /// </summary>
        Boolean DeleteOnClose { get; set; }

        /// <summary>
        /// Occurs when stream is going to be closed.
        /// </summary>
        event JalderiaDataStreamCloseHandler Closed;
    }
}
