/*
 * A term holding child terms; it always reports Expand mode and dispatches to the visitor's
 * overload for this type.
 */
using System.Collections.Generic;

internal sealed class ExpandableGroup : ITerm
{
    private readonly System.Collections.Generic.IEnumerable<ITerm> children;

    public ExpandableGroup(System.Collections.Generic.IEnumerable<ITerm> children)
    {
        // A null sequence becomes the empty term list, so GetChildren never returns null.
        this.children = new ReadOnlyTermList<ITerm>(children ?? ITerm.EmptyTerms);
    }


    public override ExpansionMode GetMode()
    {
        return ExpansionMode.Expand;
    }


    public System.Collections.Generic.IEnumerable<ITerm> GetChildren()
    {
        return children;
    }


    public override IExpression Accept(ITermVisitor visitor)
    {
        return visitor.Visit(this);
    }
}
