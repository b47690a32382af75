using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Remoting-friendly counterpart of IJalderiaRW: buffers travel as byte arrays, so reads return a
    /// new array through out rather than filling a caller buffer.
    /// </summary>
    public interface IJalderiaRemoteRW
    {
        int Read(UInt64 offset, out byte[] buf, int size);

        /// <summary>
        /// Writes size bytes taken from buf starting at index.
        /// </summary>
        int Write(UInt64 offset, byte[] buf, int index, int size);

        int IoCtl(int code, byte[] inBuf, int inIndex, int inSize, out byte[] outBuf, int outSize, out int size);

        int IoCtlX(int code, byte[] inBuf, int inIndex, int inSize, out byte[] outBuf, int outSize, out int size);
    }
}
