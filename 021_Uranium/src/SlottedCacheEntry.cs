/// <summary>
/// Cache entry for a rule and a slot table; it gets its length by asking the table.
/// </summary>
internal sealed class SlottedCacheEntry : CacheEntryBase, ILengthRange, IProcessable, IDataProvider, IOptionalValue
{
    public SlottedCacheEntry(RuleDefinition rule, SlotTable table) : base(rule, table)
    {
    }

    public int? GetLength()
    {
        // The cast throws if Source is not a SlotTable.
        return ((SlotTable)Source).GetLength();
    }
}
