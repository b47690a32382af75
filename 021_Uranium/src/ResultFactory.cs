/*
 * Builds result definitions named either VALUE or a given name. It chooses a NavigationDescriptor
 * when the type is navigable and a ScalarDescriptor otherwise, then turns definitions into
 * segments and groups. Items from a source are copied into a new collection, so later changes to
 * the source do not reach the group.
 */
using System.Linq;

internal static class ResultFactory
{
    internal static Definition CreateFromExpression(IExpression node)
    {
        ArgumentValidator.NotNull(node, "node");
        var type = TypeResolver.Resolve(node);
        // An unresolvable expression still yields a scalar, with both type and member null.
        if (type == null)
        {
            return new ScalarDescriptor("VALUE", null, null);
        }
        if (TypeCheck.IsNavigable(type))
        {
            // Each as-cast gives null when the node is not of that kind, and the descriptor then
            // receives that null.
            var association = node as IAssociation;
            var typeInfo = type as ITypeInfo;
            return new NavigationDescriptor("VALUE", typeInfo, association);
        }
        var member = node as IMemberInfo;
        return new ScalarDescriptor("VALUE", type, member);
    }

    internal static Definition CreateFromTarget(IDataProvider target, ITermDescriptor descriptor)
    {
        if (TypeCheck.IsNavigable(target))
        {
            return new NavigationDescriptor("VALUE", target as ITypeInfo, descriptor);
        }
        return new ScalarDescriptor("VALUE", target, null);
    }

    internal static ISegment CreateSegment(Definition definition)
    {
        // Size 1 is taken to mean a scalar. Any other size is cast to NavigationDescriptor, which
        // throws InvalidCastException if the definition is something else.
        if (definition.GetSize() == 1)
        {
            return new ScalarSegment(definition.Name, (ScalarDescriptor) definition);
        }
        var navigation = (NavigationDescriptor) definition;
        return new NavigationSegment(navigation.Name, navigation);
    }

    internal static Definition CreateNamed(string name, IMemberInfo member)
    {
        var type = member.GetMemberType();
        if (TypeCheck.IsNavigable(type))
        {
            var association = member as IAssociation;
            return new NavigationDescriptor(name, type as ITypeInfo, association);
        }
        return new ScalarDescriptor(name, type, null);
    }

    internal static IGroup CreateGroup(IItemSource source, IMemberInfo member, ISegment segment, ExpansionMode mode)
    {
        // Only Any produces a conjunction; every other mode, Expand included, yields a
        // disjunction.
        if (mode == ExpansionMode.Any)
        {
            var conjunction = new ConjunctionGroup(new System.Collections.ObjectModel.Collection<Definition>(source.GetItems().ToList()));
            conjunction.SetSegment(segment);
            conjunction.SetMember(member);
            return conjunction;
        }
        else
        {
            var disjunction = new DisjunctionGroup(new System.Collections.ObjectModel.Collection<Definition>(source.GetItems().ToList()));
            disjunction.SetSegment(segment);
            disjunction.SetMember(member);
            return disjunction;
        }
    }
}
