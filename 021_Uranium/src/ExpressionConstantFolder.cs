/*
 * Evaluates locally each largest subtree that passes a predicate and replaces it with a constant,
 * using two passes over the same tree. CandidateCollector works bottom-up and collects each node
 * whose own check and every descendant's check pass. ConstantReplacer then works top-down and
 * evaluates the first collected node it meets, so candidates nested inside it are not evaluated
 * separately. Fold uses a default predicate that rejects parameters, lambdas and ExtensionNodeType
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

/// <summary>
/// Replaces subtrees of an expression that can be evaluated locally with constants.
/// </summary>
internal static class ExpressionConstantFolder
{
    private const ExpressionType ExtensionNodeType = (ExpressionType)10000;

    internal static Expression FoldWhere(Expression expression, Func<Expression, bool> canBeEvaluated)
    {
        CandidateCollector collector = new CandidateCollector(canBeEvaluated);
        HashSet<Expression> candidates = collector.CollectCandidates(expression);
        return new ConstantReplacer(candidates).Replace(expression);
    }

    internal static Expression Fold(Expression expression)
    {
        return FoldWhere(expression, CanBeEvaluated);
    }

    /// <summary>
    /// Rejecting a parameter also blocks every ancestor, because the collector passes a failure
    /// upward. For x + (1 + 2), only 1, 2 and 1 + 2 are collected.
    /// </summary>
    private static bool CanBeEvaluated(Expression expression)
    {
        return expression.NodeType != ExpressionType.Parameter
            && expression.NodeType != ExpressionType.Lambda
            && expression.NodeType != ExtensionNodeType;
    }

    /// <summary>
    /// Finds the largest subtrees whose nodes can all be evaluated.
    /// </summary>
    internal sealed class CandidateCollector : ExpressionRewriter
    {
        private Func<Expression, bool> canBeEvaluated;

        private HashSet<Expression> candidates;

        private bool cannotBeEvaluated;

        internal CandidateCollector(Func<Expression, bool> canBeEvaluated)
        {
            this.canBeEvaluated = canBeEvaluated;
        }

        internal HashSet<Expression> CollectCandidates(Expression expression)
        {
            // The default comparer for Expression compares references, so equal-looking subtrees
            // at different places are separate entries.
            this.candidates = new HashSet<Expression>(EqualityComparer<Expression>.Default);
            this.Visit(expression);
            return this.candidates;
        }

        internal override Expression Visit(Expression expression)
        {
            if (expression != null)
            {
                // The parent's flag is saved and cleared, so each node is judged only by its own
                // subtree. After the children are visited, the flag is true if any of them failed.
                // Or-ing the saved value back keeps an earlier sibling's failure for the parent.
                bool saved = this.cannotBeEvaluated;
                this.cannotBeEvaluated = false;
                base.Visit(expression);
                if (!this.cannotBeEvaluated)
                {
                    if (this.canBeEvaluated(expression))
                    {
                        this.candidates.Add(expression);
                    }
                    else
                    {
                        this.cannotBeEvaluated = true;
                    }
                }

                this.cannotBeEvaluated |= saved;
            }

            return expression;
        }
    }

    /// <summary>
    /// Evaluates the collected subtrees and puts constants in their place.
    /// </summary>
    internal sealed class ConstantReplacer : ExpressionRewriter
    {
        private HashSet<Expression> candidates;

        internal ConstantReplacer(HashSet<Expression> candidates)
        {
            this.candidates = candidates;
        }

        internal Expression Replace(Expression expression)
        {
            return this.Visit(expression);
        }

        internal override Expression Visit(Expression expression)
        {
            if (expression == null)
            {
                return null;
            }

            // A candidate is replaced whole, and its children are not visited.
            if (this.candidates.Contains(expression))
            {
                return Evaluate(expression);
            }

            return base.Visit(expression);
        }

        private static Expression Evaluate(Expression expression)
        {
            if (expression.NodeType == ExpressionType.Constant)
            {
                return expression;
            }

            // The node is wrapped in a parameterless lambda, compiled and invoked, and an
            // exception from the evaluated code arrives wrapped in TargetInvocationException. For
            // an array whose declared element type matches the value's, the constant takes the
            // value's runtime type.
            LambdaExpression lambda = Expression.Lambda(expression, new ParameterExpression[0]);
            Delegate compiled = lambda.Compile();
            object value = compiled.DynamicInvoke(null);
            Type type = expression.Type;
            if (value != null && type.IsArray && type.GetElementType() == value.GetType().GetElementType())
            {
                type = value.GetType();
            }

            return Expression.Constant(value, type);
        }
    }
}
