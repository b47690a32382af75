/// <summary>
/// Abstract contract for a viewport host. It defines an enabled query, an optional current page, a
/// reset, source binding by GeometryKind, content and clip bounds with optional width and height,
/// and refresh and invalidate calls.
/// </summary>
internal abstract class ViewportHost {
    public abstract bool IsEnabled();
    internal abstract void SetCurrentPage(int? page);
    internal abstract void Reset();
    internal abstract void BindSource(GeometryKind kind);
    internal abstract void SetContentBounds(double x, double y, double? width, double? height);
    internal abstract void SetClipBounds(double x, double y, double? width, double? height);
    internal abstract void Refresh();
    internal abstract void Invalidate();
    protected ViewportHost() {
    }
}
