/// <summary>
/// A filter that stores a prefix string unchecked and passes the flag and context to its base.
/// </summary>
internal class PrefixedFilter : FilterBase
{
    private readonly string prefix;

    public PrefixedFilter(string prefix, bool flag, Context context) : base(flag, context)
    {
        this.prefix = prefix;
    }

    public string GetPrefix()
    {
        return prefix;
    }
}
