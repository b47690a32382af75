/*
 * Rewrites the expressions behind terms, selections and wrapped providers by passing them to
 * ExpressionEmitter with the resolver that the resolver provider currently supplies. The overrides
 * only unwrap their node and route it to RewriteProvider or RewriteExpression. When no resolver is
 * available, both return their input unchanged. Providers keep their cardinality across the
 * rewrite, because the emitted expression is joined back to it through CardinalityCalculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ExpressionRewriter2 : ExpressionRewriterBase
{
    private readonly ExecutionContext _context;
    private readonly ResolverProvider _resolverProvider;
    private readonly RewriteOptions _options;

    public ExpressionRewriter2(ExecutionContext context, ResolverProvider resolverProvider, RewriteOptions options)
    {
        _context = context;
        _resolverProvider = resolverProvider;
        _options = options;
    }

    internal override RewriteHandle RewriteSource(ITermDescriptor term)
    {
        if (term != null)
        {
            return (RewriteHandle)RewriteExpression(term.GetExpression());
        }
        return null;
    }

    internal override IDataProvider RewriteSelection(SelectionNode selection)
    {
        if (selection != null && selection.GetSource() != null)
        {
            return RewriteProvider(selection.GetSource());
        }
        return null;
    }

    internal override IDataProvider RewriteSelections(IEnumerable<SelectionNode> selections)
    {
        // Only the first selection is rewritten. An empty sequence gives null, which
        // RewriteSelection then returns as null.
        SelectionNode first = selections.FirstOrDefault();
        return RewriteSelection(first);
    }

    internal override IDataProvider RewriteWrapper(WrapperNode wrapper)
    {
        if (wrapper != null)
        {
            return RewriteProvider(wrapper.GetInner());
        }
        return null;
    }

    private IDataProvider RewriteProvider(IDataProvider provider)
    {
        Func<Expression2, string, Expression2> resolver = _resolverProvider.GetResolver();
        if (resolver == null)
        {
            return provider;
        }
        // The rewritten expression is paired with the original provider's cardinality, so the
        // result still reports it.
        return CardinalityCalculator.WithCardinality(RewriteExpression(provider.GetExpression()), provider.GetCardinality());
    }

    private Expression2 RewriteExpression(Expression2 expression)
    {
        Func<Expression2, string, Expression2> resolver = _resolverProvider.GetResolver();
        if (resolver == null)
        {
            return expression;
        }

        ConstantExpression2 constant = expression as ConstantExpression2;
        IDataProvider provider;
        Diagnostics2 diagnostics;
        // A constant that holds a provider is unwrapped and emitted itself. It is then wrapped
        // back as a WrappedExpression that carries that provider's cardinality.
        if (constant != null && TypeCheck.IsProvider(constant.GetValue()))
        {
            provider = constant.GetValue();
            Expression2 emitted = ExpressionEmitter.Emit(_context, null, Unwrapper.Unwrap(provider), resolver, _options, out diagnostics);
            return new WrappedExpression(CardinalityCalculator.WithCardinality(emitted, provider.GetCardinality()));
        }
        // Any other expression is first converted by CardinalityCalculator.FromExpression, and
        // that result is what gets emitted.
        return ExpressionEmitter.Emit(_context, null, CardinalityCalculator.FromExpression(expression), resolver, _options, out diagnostics);
    }
}
