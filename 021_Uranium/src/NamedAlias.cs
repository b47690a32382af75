/// <summary>
/// Wraps an inner segment under a name. Both are checked on construction, and the name also rejects
/// empty text. It supplies no data provider.
/// </summary>
internal sealed class NamedAlias : ISegment
{
    private readonly ISegment inner;
    private readonly string name;

    public NamedAlias(ISegment inner, string name)
    {
        ArgumentValidator.NotNull(inner, "parent");
        ArgumentValidator.NotNullOrEmpty(name, "Keyword");
        this.name = name;
        this.inner = inner;
    }

    public ISegment GetInner()
    {
        return inner;
    }


    public string Name
    {
        get { return name; }
    }


    public override IDataProvider GetProvider()
    {
        return null;
    }

    internal override TermKind GetTermKind()
    {
        return TermKind.NamedAlias;
    }
}
