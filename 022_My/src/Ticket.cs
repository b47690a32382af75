/// <summary>
/// Pairs an int value with an Owner and compares tickets by value alone. Equals, HasSameValue, ==
/// and GetHashCode all ignore the owner, so tickets with value 5 are equal even when their owners
/// differ. The == operator treats two nulls as equal, and a null against a ticket as unequal.
/// SetValue changes the value that equality and hashing use.
/// </summary>
internal sealed class Ticket
{
    private readonly Owner owner;

    private int value;

    public Ticket(int value, Owner owner)
    {
        this.owner = owner;
        this.value = value;
    }

    public Owner GetOwner()
    {
        return this.owner;
    }

    public int GetValue()
    {
        return this.value;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    public override bool Equals(object obj)
    {
        return obj is Ticket && this.HasSameValue((Ticket)obj);
    }

    public bool HasSameValue(Ticket other)
    {
        return other.value == this.value;
    }

    public static bool operator ==(Ticket left, Ticket right)
    {
        if (ReferenceEquals(left, null))
        {
            return ReferenceEquals(right, null);
        }

        return !ReferenceEquals(right, null) && left.HasSameValue(right);
    }

    public static bool operator !=(Ticket left, Ticket right)
    {
        return !(left == right);
    }

    public override int GetHashCode()
    {
        return this.value.GetHashCode();
    }

    public override string ToString()
    {
        return this.value.ToString();
    }
}
