/// <summary>
/// Passes a constant expression and a flag straight to its base node.
/// </summary>
internal sealed class FlaggedView : BaseNode, IComponentContract, IProcessable, IDataProvider {
    public FlaggedView(ConstantExpression2 expression, bool flag)
        : base(expression, flag) {
    }
}
