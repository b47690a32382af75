/*
 * Disposable contract for reads, writes and control-code calls addressed by a 64-bit offset, each
 * offered with managed byte arrays and with native pointers.
 */
using System;

namespace Jalderia.Common
{
    public interface IJalderiaRW : IDisposable
    {
        int Read(UInt64 offset, byte[] buf, int size);

        int Read(UInt64 offset, IntPtr buf, int size);

        int Write(UInt64 offset, byte[] buf, int size);

        int Write(UInt64 offset, IntPtr buf, int size);

        /// <summary>
        /// IoCtl hands back a size through its out parameter, while IoCtlX hands back err instead.
        /// </summary>
        int IoCtl(int code, byte[] inBuf, int inSize, byte[] outBuf, int outSize, out int size);

        int IoCtl(int code, IntPtr inBuf, int inSize, IntPtr outBuf, int outSize, out int size);
         
        int IoCtlX(int code, byte[] inBuf, int inSize, byte[] outBuf, int outSize, out int err);

        int IoCtlX(int code, IntPtr inBuf, int inSize, IntPtr outBuf, int outSize, out int err);
    }
}
