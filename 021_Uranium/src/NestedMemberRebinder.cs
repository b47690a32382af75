/*
 * Rewrites an expression tree so that a given parameter, and property chains rooted at it, are
 * replaced by the aftp() expressions of QueryEntity objects, and collects the entities it used.
 * Rebind builds a rewriter, runs it over the expression through __n1445c414db25b285422fce99, and
 * then appends the collected entities to the caller's list. When the constant relation is an
 * EntityMapping whose zum() is true, VisitMember matches properties against the mapping's zun()
 * data. Otherwise VisitParameter swaps the bare parameter for the constant relation.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

internal sealed class NestedMemberRebinder : ExpressionRewriter
{
    private readonly QueryEntity constantRelation;

    private readonly EntityMapping constantMapping;

    /// <summary>
    /// A hash set, so an entity registered several times is reported once.
    /// </summary>
    private readonly HashSet<QueryEntity> usedRelations = new HashSet<QueryEntity>(EqualityComparer<QueryEntity>.Default);

    private readonly ParameterExpression replacedParameter;

    private NestedMemberRebinder(QueryEntity constantRelation, ParameterExpression toBeReplaced)
    {
        this.constantRelation = constantRelation;
        constantMapping = constantRelation as EntityMapping;
        replacedParameter = toBeReplaced;
    }

    internal static Expression Rebind(Expression expression, QueryEntity constantRelation, ParameterExpression prameterExpression, List<QueryEntity> constantRelations)
    {
        var constantRelationAdapter = new NestedMemberRebinder(constantRelation, prameterExpression);
        var result = constantRelationAdapter.__n1445c414db25b285422fce99(expression);

        // Copied only after the rewrite, because the set fills while nodes are visited.
        constantRelations.AddRange(constantRelationAdapter.usedRelations);

        return result;
    }

    internal override Expression VisitMember(MemberExpression node)
    {
        // VisitParameter handles the opposite case, so only one of the two visitors ever
        // substitutes.
        if (constantMapping == null || !constantMapping.zum())
        {
            return base.VisitMember(node);
        }

        ParameterExpression parameter = null;
        // The chain is walked from the outermost member inward, so the property nearest the
        // parameter ends on top; for p.A.B.C the pushes are C, B, A and A is examined first.
        var propertyInfoStack = new Stack<PropertyInfo>();
        var parentMember = node;

        // The walk stops at a field, a static member or a non-member source, and parameter is set
        // only when the chain ends directly at a parameter.
        while (parentMember != null && parentMember.Member.MemberType == MemberTypes.Property && parentMember.Expression != null)
        {
            propertyInfoStack.Push((PropertyInfo)parentMember.Member);
            if (parentMember.Expression.NodeType == ExpressionType.Parameter)
            {
                parameter = (ParameterExpression)parentMember.Expression;
            }

            parentMember = parentMember.Expression as MemberExpression;
        }

        if (replacedParameter != parameter || propertyInfoStack.Count == 0)
        {
            return node;
        }

        QueryEntity currentRelation = constantRelation;
        EntityMapping currentBpsAltRelation = constantMapping;
        bool anyMemberConvertedToEntity = false;
        while (propertyInfoStack.Count > 0)
        {
            if (currentBpsAltRelation == null || !currentBpsAltRelation.zum())
            {
                break;
            }

            PropertyInfo propertyInfo = propertyInfoStack.Peek();
            // A property named like zun().zvb is consumed without moving to another mapping.
            if (propertyInfo.Name.Equals(currentBpsAltRelation.zun().zvb, StringComparison.Ordinal))
            {
                currentRelation = currentBpsAltRelation;
                propertyInfoStack.Pop();
                anyMemberConvertedToEntity = true;
                continue;
            }

            Expression propertyValue;
            // A property missing from zvc stops the walk, and it and any later ones are reapplied
            // at the end.
            if (!currentBpsAltRelation.zun().zvc.TryGetValue(propertyInfo.Name, out propertyValue))
            {
                break;
            }

            anyMemberConvertedToEntity = true;
            propertyInfoStack.Pop();
            var propertyRelation = propertyValue as NavigationLink;
            if (propertyRelation == null)
            {
                // Any other value becomes the final relation, and the check at the top of the loop
                // then stops the walk.
                currentBpsAltRelation = propertyValue as EntityMapping;
                if (currentBpsAltRelation != null && currentBpsAltRelation.zum())
                {
                    // convertem automaticamente na iteração seguinte.
                    continue;
                }

                currentRelation = (QueryEntity)propertyValue;
            }
            else
            {
                // The mapping reached through the link becomes the current one; if agbe() yields
                // no EntityMapping, the next iteration stops.
                currentBpsAltRelation = propertyRelation.agbe() as EntityMapping;
                currentRelation = currentBpsAltRelation;
            }
        }

        if (!anyMemberConvertedToEntity)
        {
            return node;
        }

        // For p.A.B with A mapped in zvc to a plain entity E, the walk stops at B, and the result
        // is E.aftp().B.
        Expression result = RegisterRelation(currentRelation);
        while (propertyInfoStack.Count > 0)
        {
            result = Expression.Property(result, propertyInfoStack.Pop());
        }

        return result;
    }

    internal override Expression VisitParameter(ParameterExpression node)
    {
        if (constantMapping == null || !constantMapping.zum())
        {
            if (node == replacedParameter)
            {
                return RegisterRelation(constantRelation);
            }
        }

        return base.VisitParameter(node);
    }

    private Expression RegisterRelation(QueryEntity relation)
    {
        // The entity is recorded before its expression is returned, so Rebind reports it.
        usedRelations.Add(relation);
        return relation.aftp();
    }
}
