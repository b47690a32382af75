/// <summary>
/// A node joining two terms with an operator.
/// </summary>
internal sealed class BinaryNode : OperatorNode
{
    public BinaryNode(ITerm left, string operatorName, ITerm right)
        : base(left, operatorName, right)
    {
    }

    /// <summary>
    /// Always All for binary nodes.
    /// </summary>
    public override ExpansionMode Kind
    {
        get { return ExpansionMode.All; }
    }

    public override IExpression Accept(ITermVisitor visitor)
    {
        // Dispatches to the binary-specific visitor method.
        return visitor.VisitBinary(this);
    }
}
