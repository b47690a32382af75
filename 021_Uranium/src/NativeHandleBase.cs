/// <summary>
/// Base for owned native handles, which start at zero and count as invalid while zero.
/// </summary>
internal abstract class NativeHandleBase : System.Runtime.InteropServices.SafeHandle
{
    protected NativeHandleBase()
      : base(System.IntPtr.Zero, true)
    {
    }

    public override bool IsInvalid
    {
        get { return this.handle == System.IntPtr.Zero; }
    }
}
