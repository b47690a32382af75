/*
 * Reads a native shell result for a Process into flags, an id and two file-system paths. Only the
 * constructor writes these fields: it calls the native routine, marshals the returned handle
 * block, and resolves each handle to its file-system display path. The buffer the routine returns
 * is released in a finally block. The public getters only expose the stored values.
 */
using System;

internal sealed class ProcessInfo {
    private uint _flags;
    private int _id;
    private string _dataPath;
    private string _destPath;

    internal ProcessInfo(Process data) {
        IntPtr newPtr;
        IntPtr ptr = ShellHResults.aezb(data.aezt(), (int)(IntPtr)data.aezu(), out newPtr, out _flags);
        try {
            System.Diagnostics.Trace.TraceInformation(StringDecoder.GetString(-682055629), (ProcessFlags)_flags);
            ShellHResults.ComHandles d = Marshaling.ery<ShellHResults.ComHandles>(newPtr);

            Guid guid = new Guid(StringDecoder.GetString(-682060763));
            // The first handle is read as a shell item only when it is nonzero and bit 0x8000 of
            // the flags is clear; otherwise its raw value becomes the id, so _id and _dataPath are
            // never both set.
            if (d.aezj != IntPtr.Zero && (_flags & 0x00008000) == 0) {
                ShellHandle ppUnknown;
                if (HResultHelper.evm(ShellHResults.aeyq(d.aezj, ref guid, out ppUnknown))) {
                    string pbufObjectContext;
                    ppUnknown.GetDisplayName(ShellHResults.DisplayNameType.FileSysPath, out pbufObjectContext);
                    SetDataPath(pbufObjectContext);

                    System.Diagnostics.Trace.TraceInformation(StringDecoder.GetString(-682055680), GetFirstDisplayName());
                }
            } else {
                // IntPtr.ToInt32 throws OverflowException in a 64-bit process if the handle value
                // is outside the int range.
                SetId(d.aezj.ToInt32());
            }
            ShellHandle ppUnknown2;
            if (d.aezk != IntPtr.Zero && HResultHelper.evm(ShellHResults.aeyq(d.aezk, ref guid, out ppUnknown2))) {
                string pbufObjectContext;
                ppUnknown2.GetDisplayName(ShellHResults.DisplayNameType.FileSysPath, out pbufObjectContext);
                SetDestPath(pbufObjectContext);

                System.Diagnostics.Trace.TraceInformation(StringDecoder.GetString(-682055657), GetSecondDisplayName());
            }

        } finally {
            // The release runs even if marshaling or path lookup throws; a zero pointer means
            // there is nothing to free.
            if (ptr != IntPtr.Zero) {
                ShellHResults.aezc(ptr);
            }
        }
    }

    public bool IsHighFlagSet() {
        bool result = (_flags & 0x80000000u) != 0;
        return result;
    }

    public int GetProcessId() {
        return _id;
    }
    private void SetId(int id) {
        _id = id;
    }

    public string GetFirstDisplayName() {
        return _dataPath;
    }
    private void SetDataPath(string path) {
        _dataPath = path;
    }

    public string GetSecondDisplayName() {
        return _destPath;
    }
    private void SetDestPath(string path) {
        _destPath = path;
    }

    public ProcessFlags GetFlagsValue() {
        return (ProcessFlags)_flags;
    }
}
