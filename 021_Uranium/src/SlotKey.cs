/// <summary>
/// Pairs a ConstantKind with a mutable index; equality, hashing and ToString use only the index, so
/// keys with different items but equal indexes match.
/// </summary>
internal sealed class SlotKey
{
	private readonly ConstantKind item;

	private int index;

	public SlotKey(int index, ConstantKind item)
	{
		this.index = index;
		this.item = item;
	}

	public ConstantKind GetItem()
	{
		return this.item;
	}

	public int GetIndex()
	{
		return this.index;
	}

	/// <summary>
	/// Changing the index changes GetHashCode, so a key already inside a hash-based collection is
	/// no longer found there.
	/// </summary>
	public void SetIndex(int index)
	{
		this.index = index;
	}

	public override bool Equals(object other)
	{
		return other is SlotKey && this.EqualsIndex((SlotKey)other);
	}

	public bool EqualsIndex(SlotKey other)
	{
		return other.index == this.index;
	}

	public static bool operator ==(SlotKey left, SlotKey right)
	{
		return left.EqualsIndex(right);
	}

	public static bool operator !=(SlotKey left, SlotKey right)
	{
		return !(left == right);
	}

	public override int GetHashCode()
	{
		return this.index.GetHashCode();
	}

	public override string ToString()
	{
		return this.index.ToString();
	}
}
