/// <summary>
/// Abstract base; each subclass supplies Resolve returning a ManagedValue.
/// </summary>
abstract class ProbeBase
{
    public abstract ManagedValue Resolve();

    protected ProbeBase() : base()
    {
    }

}
