using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Native-buffer form of IJalderiaRemotingIo; outParam is passed by ref so the caller may supply an
    /// initial value.
    /// </summary>
    public interface IJalderiaTransportIo
    {
        /// <summary>
        /// outSize is the capacity of outBuf in bytes.
        /// </summary>
        int DoInOut(JalderiaTransportOpCode opCode, UInt64 inParam, IntPtr inBuf, int inSize, IntPtr outBuf, int outSize, ref int outParam);
    }
}
