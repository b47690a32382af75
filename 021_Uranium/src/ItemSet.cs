/// <summary>
/// Keeps its own list copy of the items passed in at construction and hands that list back from
/// GetItems, passing the context to the base.
/// </summary>
internal sealed class ItemSet
	: ContextBase
{
	private readonly System.Collections.Generic.List<Item> causedBreakpoints;

	public ItemSet(
		System.Collections.Generic.IEnumerable<Item> causedBreakpoints,
		Context jumpController)
		: base(jumpController)
	{
		this.causedBreakpoints = new System.Collections.Generic.List<Item>(causedBreakpoints);
	}

	public System.Collections.Generic.IEnumerable<Item> GetItems()
	{
		return causedBreakpoints;
	}
}
