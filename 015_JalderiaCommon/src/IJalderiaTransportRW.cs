/*
 * Native-pointer reads, writes and control calls in which an explicit index offsets into each
 * buffer, unlike IJalderiaRW, which takes no index.
 */
using System;

namespace Jalderia.Common
{
    public interface IJalderiaTransportRW
    {
        int Read(UInt64 offset, IntPtr buf, int index, int size);

        int Write(UInt64 offset, IntPtr buf, int index, int size);

        int IoCtl(int code, IntPtr inBuf, int inIndex, int inSize, IntPtr outBuf, int outIndex, int outSize, out int size);

        int IoCtlX(int code, IntPtr inBuf, int inIndex, int inSize, IntPtr outBuf, int outIndex, int outSize, out int err);
    }
}
