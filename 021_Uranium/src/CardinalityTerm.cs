/*
 * Represents a term that yields at most one value, and rejects with an ArgumentException any term
 * whose computed cardinality is neither One nor ZeroOrOne. Both constructors cache the term's
 * element type as the value type, which GetProvider and GetValueType both return. Both also
 * resolve the nested descriptor as the parent's child for this term, or null when the parent has
 * none.
 */
using System;

internal sealed class CardinalityTerm : IParentTerm
{
    private readonly ITermDescriptor nestedTerm;
    private readonly IParentTerm owner;
    private readonly TermDefinition term;
    private readonly ITypeInfo valueType;

    public CardinalityTerm(TermDefinition term, IParentTerm owner)
    {
        ArgumentValidator.NotNull(term, "element");
        ArgumentValidator.NotNull(owner, "parent");
        var cardinality = CardinalityCalculator.Calculate(term);
        if (cardinality != Cardinality.One && cardinality != Cardinality.ZeroOrOne)
        {
            throw new ArgumentException(Messages.InvalidCardinality());
        }
        this.owner = owner;
        this.term = term;
        valueType = (ITypeInfo) GetTerm().GetElementType();
        // Calls the owner's GetNestedTerm twice; a null result leaves nestedTerm null.
        nestedTerm = owner.GetNestedTerm() != null ? owner.GetNestedTerm().GetChild(term) : null;
    }

    /// <summary>
    /// This form leaves the owner null, so GetOwner returns null; parentDescriptor may itself be
    /// null.
    /// </summary>
    public CardinalityTerm(TermDefinition term, ITermDescriptor parentDescriptor)
    {
        ArgumentValidator.NotNull(term, "element");
        var cardinality = CardinalityCalculator.Calculate(term);
        if (cardinality != Cardinality.One && cardinality != Cardinality.ZeroOrOne)
        {
            throw new ArgumentException(Messages.InvalidCardinality());
        }
        this.term = term;
        valueType = (ITypeInfo) GetTerm().GetElementType();
        nestedTerm = parentDescriptor != null ? parentDescriptor.GetChild(term) : null;
    }

    public IParentTerm GetOwner()
    {
        return owner;
    }

    public TermDefinition GetTerm()
    {
        return term;
    }

    public Cardinality GetCardinality()
    {
        // Recomputed on each call rather than stored.
        return CardinalityCalculator.Calculate(GetTerm());
    }


    public override IDataProvider GetProvider()
    {
        return valueType;
    }


    public override ITypeInfo GetValueType()
    {
        return valueType;
    }


    public override ITermDescriptor GetNestedTerm()
    {
        return nestedTerm;
    }

    internal override TermKind GetTermKind()
    {
        return TermKind.CardinalityTerm;
    }
}
