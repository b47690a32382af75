/*
 * Gives model types equality defined by their ordered element sequences, with hashing built from
 * identity plus those same elements.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
internal abstract class SequenceEquatable : ModelBase
{
    public abstract ReadOnlyCollection<SequenceElement> Items();
    protected SequenceEquatable(IActionSet actionSet, ProviderHost host) : base(actionSet, host)
    {
    }
    public bool SequenceEquals(SequenceEquatable other)
    {
        Nullable<bool> result = CompareReferences(other);
        if (!result.HasValue)
        {
            // Reached only when the reference check is undecided; SequenceEqual compares element
            // by element in order, so the same elements in another order are unequal.
            return this.Items().SequenceEqual<SequenceElement>(other.Items());
        }
        return result.GetValueOrDefault();
    }
    public override bool Equals(object other)
    {
        return this.SequenceEquals(other as SequenceEquatable);
    }
    public override int GetHashCode()
    {
        return ChangeArgs.CombineHash<SequenceElement>(this.GetIdentity(), this.Items());
    }
}
