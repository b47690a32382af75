/// <summary>
/// Exposes a rule's value source through several provider interfaces by passing each flag, count
/// and text getter straight to the inherited source, cast to IValueSource2; it holds no state
/// beyond what the base constructor receives.
/// </summary>
internal sealed class CoeForwarder : CacheEntryBase, IValueProvider, IProcessable, IDataProvider, IOptionalValue {
    public CoeForwarder(RuleDefinition definition, IValueSource2 valueSource) : base(definition, valueSource) {
    }

    public bool? GetNullableFlag() {
        return ((IValueSource2)source).GetNullableFlag();
    }

    public bool GetFlag() {
        return ((IValueSource2)source).GetFlag();
    }

    public int? GetNullableCount() {
        return ((IValueSource2)source).GetNullableCount();
    }

    public bool? GetSecondaryNullableFlag() {
        return ((IValueSource2)source).GetSecondaryNullableFlag();
    }

    public string GetText() {
        return ((IValueSource2)source).GetText();
    }
}
