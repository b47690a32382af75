/// <summary>
/// Cache entry over a rule definition and source that reports a nullable count read through tsa.
/// </summary>
internal sealed class CountedView : CacheEntryBase, IDisplayable3, IProcessable, IDataProvider, IOptionalValue {
    public CountedView(RuleDefinition definition, Source source)
        : base(definition, source) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public global::System.Nullable<int> ReadNullableCount() {
        // Casting through object defers the type check to run time.
        return ((Source)(object)tsa).sts();
    }
}
