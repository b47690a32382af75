using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

/// <summary>
/// An operation that combines several filters over a spatial column.
/// </summary>
internal sealed class CompositeFilter : SpatialOperationExpression
{
    /// <summary>
    /// The filters combined by this operation.
    /// </summary>
    private SequenceEquatable[] argument;

    /// <summary>
    /// Constructs a new instance of <see cref="CompositeFilter"/>.
    /// </summary>
    /// <param name="actionSet">The action set of this operation.</param>
    /// <param name="host">The provider host of this operation.</param>
    /// <param name="argument">The filters for this operation.</param>
    internal CompositeFilter(
        IActionSet actionSet,
        ProviderHost host,
        params SequenceEquatable[] argument) : base(actionSet, host)
    {
        this.argument = argument;
    }

    /// <summary>
    /// Constructs a new instance of <see cref="CompositeFilter"/> with the default action set.
    /// </summary>
    /// <param name="host">The provider host of this operation.</param>
    /// <param name="argument">The filters for this operation.</param>
    internal CompositeFilter(ProviderHost host, params SequenceEquatable[] argument)
        : this(IActionSet.Default, host, argument)
    {
    }

    /// <summary>
    /// Does this operation combine no filters?
    /// </summary>
    public override bool IsEmpty
    {
        // True when the filter array has no elements.
        get { return this.argument.Length == 0; }
    }

    /// <summary>
    /// The arguments to this operation.
    /// </summary>
    public override ReadOnlyCollection<DbExpression> Arguments
    {
        // Arguments and Filters both wrap the same array, so they always list the same filters in
        // the same order.
        get { return CollectionUtil.ToReadOnly<DbExpression>(this.argument); }
    }

    /// <summary>
    /// The filters combined by this operation.
    /// </summary>
    public override ReadOnlyCollection<SequenceEquatable> Filters
    {
        get { return CollectionUtil.ToReadOnly<SequenceEquatable>(this.argument); }
    }

    /// <summary>
    /// Presents the visitor with the correct visitor pattern method.
    /// </summary>
    /// <param name="visitor">Visitor interface.</param>
    public override void Accept(DbExpressionVisitor visitor)
    {
        // The base visit comes first. Then every filter is visited between one Begin/End pair, in
        // array order. The Begin and End calls must stay paired.
        base.Accept(visitor);
        visitor.BeginSpatialAggregate(GeometryKind.MultiPolygon);
        for (int i = 0; i < this.argument.Length; i++)
        {
            this.argument[i].Accept(visitor);
        }
        visitor.EndSpatialAggregate();
    }
}
