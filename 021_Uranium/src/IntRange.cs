/// <summary>
/// Holds an optional lower and upper int bound alongside the base provider's context and enabled
/// flag. The shorter constructor leaves both bounds null, and values are stored as given.
/// </summary>
internal class IntRange : ValueProviderBase, IProcessable, IDataProvider, IOptionalValue, IOptionalRange {
    private readonly int? minValue;
    private readonly int? maxValue;
    public IntRange(ProviderContext context, bool enabled) : this(context, enabled, null, null) {
    }
    public IntRange(ProviderContext context, bool enabled, int? minValue, int? maxValue) : base(context, enabled) {
        this.minValue = minValue;
        this.maxValue = maxValue;
    }
    public int? GetMinValue() {
        return minValue;
    }
    public int? GetMaxValue() {
        return maxValue;
    }
}
