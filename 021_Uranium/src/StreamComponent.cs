/// <summary>
/// Adds no members; its constructor only passes context and options to ForwardingBase.
/// </summary>
internal sealed class StreamComponent : ForwardingBase, IStreamable, IProcessable, IDataProvider, ICloneableContent
{
    public StreamComponent(ComponentContext context, ComponentOptions options) : base(context, options)
    {
    }
}
