/*
 * Base for rule-driven elements that resolve their source node from a slash-separated path
 * expression. The property host and source node are built on first request through LazyCache with
 * shared static factories, then reused. CreateSource uses a source passed to the constructor if
 * there is one. Otherwise it splits the path text on '/' and, for one, two or three segments,
 * tries a fixed order of lookups on the rule, folders, item references and sources. When a lookup
 * misses, it falls back to an Unresolved node that carries the element's location. Names with a
 * parenthesised signature go through FindOverload, which filters candidates by parameter types and
 * merges several matches into a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal abstract class ElementBase : NodeBase, IDateTimeSource, IGeometryNode, IProcessable
{
    /// <summary>
    /// Passed to the base constructor and also returned by GetParent.
    /// </summary>
    protected readonly ParentScope Context;
    private readonly RuleDefinition m_Rule;
    private readonly string m_GeometryName;
    private readonly ISourceNode m_Source;
    private readonly SourcePath m_SourcePath;

    /// <summary>
    /// Static, so one delegate instance serves every element; GetOrCreate passes in the element to
    /// build for.
    /// </summary>
    private static readonly Func<ElementBase, IPropertyHost> s_PropertyHostFactory = element => element.BuildProvider();
    private static readonly Func<ElementBase, ISourceNode> s_SourceFactory = element => element.CreateSource();

    private readonly LazyCache<ElementBase, IPropertyHost> m_PropertyHost = new LazyCache<ElementBase, IPropertyHost>();
    private readonly LazyCache<ElementBase, ISourceNode> m_SourceNode = new LazyCache<ElementBase, ISourceNode>();

    protected abstract IPropertyHost BuildProvider();

    protected ElementBase(RuleDefinition rule, ISourceNode source, SourcePath sourcePath, ParentScope context, string geometryName)
        : base(context)
    {
        m_Rule = rule;
        Context = context;
        // A null geometry name falls back to the context's default name.
        m_GeometryName = geometryName ?? context.GetDefaultName();
        m_Source = source;
        m_SourcePath = sourcePath;
    }

    public RuleDefinition GetResolver()
    {
        return m_Rule;
    }

    public override ContextBase GetParent()
    {
        return Context;
    }

    public string GetGeometryName()
    {
        return m_GeometryName;
    }

    public override ValidatedSchema GetSchema()
    {
        return m_Rule.GetSchema();
    }

    public IPropertyHost GetPropertyHost()
    {
        return m_PropertyHost.GetOrCreate(this, s_PropertyHostFactory, null);
    }

    public ISourceNode GetSource()
    {
        return m_SourceNode.GetOrCreate(this, s_SourceFactory, null);
    }

    /// <summary>
    /// Errors come from the property host when it is a ResolvedNode, otherwise from the source when
    /// that is one; the source is only checked if the host is not. Both getters create their lazy
    /// values as a side effect.
    /// </summary>
    public IEnumerable<ValidationError> GetMembers()
    {
        if (GetPropertyHost() is ResolvedNode)
        {
            return NodeFactory.GetErrors(GetPropertyHost());
        }
        else if (GetSource() is ResolvedNode)
        {
            return NodeFactory.GetErrors(GetSource());
        }

        return Enumerable.Empty<ValidationError>();
    }

    /// <summary>
    /// Returns the source itself when it is a RewriteHandle, otherwise the handle of an
    /// ITermDescriptor source, and null for any other kind of source.
    /// </summary>
    public RewriteHandle ResolveType()
    {
        ISourceNode source = GetSource();
        RewriteHandle handle = source as RewriteHandle;

        if (handle == null)
        {
            ITermDescriptor term = source as ITermDescriptor;

            if (term != null)
            {
                handle = term.GetRewriteHandle();
            }
        }

        return handle;
    }

    private ISourceNode CreateSource()
    {
        // A source given to the constructor wins, and the path expression is then never read.
        if (m_Source != null)
        {
            return m_Source;
        }

        String text = m_SourcePath.GetExpression().GetText();
        // For example, "a/b" yields two tokens and "a//b" yields three with an empty middle token;
        // four or more segments reach the InvalidSource at the end.
        String[] tokens = text.Split('/');

        Int32 count = tokens.Count();

        // One segment is tried as path, item, overloaded source and then folder, and the first
        // non-null result is returned. FindOverload gives null unless the name holds a
        // parenthesised signature, so a plain name never resolves to a source.
        if (count == 1)
        {
            var name = tokens[0];

            IPathInfo path = m_Rule.FindPath(name);
            if (path != null)
                return path;

            IFileSystemItem item = m_Rule.FindItem(name);
            if (item != null)
                return item;

            IItemSource2 source = FindOverload<IItemSource2>(name, GetResolver().FindSources, CombineSources);
            if (source != null)
                return source;

            IFolderContents folder = m_Rule.FindFolder(name);
            if (folder != null)
                return folder;

            // When nothing matched, the result is a node that wraps a reference created for the
            // name, rather than an exception.
            return new UnresolvedSource(GetResolver().CreateReference(tokens[0]), GetLocation());
        }
        else if (count == 2)
        {
            IFolderContents folder = m_Rule.FindFolder(tokens[0]);
            if (folder != null)
            {
                IScopedEntry entry = folder.GetEntry(tokens[1]);
                if (entry != null)
                {
                    return entry;
                }

                SelectionNode selection = FindOverload<SelectionNode>(tokens[1], folder.GetEntriesNamed, CombineSelections);
                if (selection != null)
                {
                    return selection;
                }

                return new UnresolvedEntry(tokens[1], folder, GetLocation());
            }

            // A FindPath result counts here only if it is also an IItemRef; any other kind falls
            // through to the source lookup.
            IItemRef itemRef = m_Rule.FindPath(tokens[0]) as IItemRef;
            if (itemRef != null)
            {
                IDisplayable2 child = itemRef.GetChild(tokens[1]);
                if (child != null)
                {
                    return child;
                }

                return new UnresolvedMember(itemRef, tokens[1], GetLocation());
            }

            IItemSource2 owner = FindOverload<IItemSource2>(tokens[0], GetResolver().FindSources, CombineSources);
            if (owner != null)
            {
                WrapperNode wrapper = owner.FindWrapper(tokens[1]);
                if (wrapper != null)
                {
                    return wrapper;
                }

                return new UnresolvedChild(owner, tokens[1], GetLocation());
            }

            // No owner was found, so both levels are unresolved; the inner path wraps a reference
            // created for the first segment.
            return new UnresolvedMember(new UnresolvedPath(GetResolver().CreateReference(tokens[0]), GetLocation()), tokens[1], GetLocation());
        }
        else if (count == 3)
        {
            var tkn0 = tokens[0];
            var tkn1 = tokens[1];
            var tkn2 = tokens[2];

            // With three segments the folder is found through Unwrapper on the schema, not through
            // m_Rule.FindFolder as in the shorter cases.
            IFolderContents folder = Unwrapper.FindFolder(GetSchema(), tkn0);
            if (folder != null)
            {
                SelectionNode selection = FindOverload<SelectionNode>(tkn1, folder.GetEntriesNamed, CombineSelections);
                if (selection != null)
                {
                    WrapperNode wrapper = selection.FindWrapper(tkn2);
                    if (wrapper != null)
                    {
                        return wrapper;
                    }

                    return new UnresolvedChild(selection, tkn2, GetLocation());
                }
            }

            // A miss at the folder or selection step lands here; the first two segments are joined
            // with the decoded separator into one qualified name for the unknown-scope error.
            String qualifiedName = tkn0 + StringDecoder.GetString(-681983609) + tkn1;
            UnresolvedReference reference = new UnresolvedReference(qualifiedName, ErrorMessages.UnknownScope(qualifiedName), GetLocation());
            return new UnresolvedChild(reference, tkn2, GetLocation());
        }

        // Reached for paths of four or more segments; the node carries a single
        // ImpossibleAnnotationsTarget error instead of throwing.
        ValidationError[] collection = new ValidationError[1];
        collection[0] = new ValidationError(GetLocation(), ErrorCodes.ImpossibleAnnotationsTarget, ErrorMessages.InvalidPath(text));
        return new InvalidSource(collection);
    }

    /// <summary>
    /// The name has the form primary(args). The primary is looked up, and args is split on the
    /// decoded separator with empty pieces dropped. Zero matches give null, one is returned as is,
    /// and two or more go to combine. For example, "Find()" gives index 4 and lastIndex 5, primary
    /// "Find" and no tokens, so only parameterless candidates match.
    /// </summary>
    private T FindOverload<T>(String name, Func<String, IEnumerable<T>> lookup, Func<IEnumerable<T>, T> combine) where T : class, IKeyed
    {
        int index = name.IndexOf('(');
        // A '(' needs a later ')'; without one there is no signature and null is returned.
        int lastIndex = name.LastIndexOf(')');

        if (index < 0 || lastIndex < index)
        {
            return null;
        }

        String primary = name.Substring(0, index);
        String secondary = name.Substring(index + 1, lastIndex - (index + 1));

        String[] tokens = secondary.Split(new String[] { StringDecoder.GetString(-681983906) }, StringSplitOptions.RemoveEmptyEntries);
        IEnumerable<T> matches = FilterBySignature(lookup(primary).Cast<IKeyed>(), tokens).Cast<T>();

        if (matches.Count() == 0)
        {
            return null;
        }

        if (matches.Count() == 1)
        {
            return matches.First();
        }

        T combined = combine(matches);
        return combined;
    }

    /// <summary>
    /// Assumes at least two candidates, which FindOverload ensures by calling combine only when
    /// more than one matched. The first two seed the group and the rest are added in order.
    /// </summary>
    private SelectionNode CombineSelections(IEnumerable<SelectionNode> candidates)
    {
        IEnumerator<SelectionNode> enumerator = candidates.GetEnumerator();
        enumerator.MoveNext();
        SelectionNode first = enumerator.Current;
        enumerator.MoveNext();
        SelectionNode second = enumerator.Current;
        SelectionGroup group = new SelectionGroup(first, second);
        while (enumerator.MoveNext())
        {
            group.Add(enumerator.Current);
        }
        return group;
    }

    /// <summary>
    /// Same shape as CombineSelections: the first two sources seed the group and the rest are added
    /// in order; it relies on FindOverload passing at least two.
    /// </summary>
    private IItemSource2 CombineSources(IEnumerable<IItemSource2> candidates)
    {
        IEnumerator<IItemSource2> enumerator = candidates.GetEnumerator();
        enumerator.MoveNext();
        IItemSource2 first = enumerator.Current;
        enumerator.MoveNext();
        IItemSource2 second = enumerator.Current;
        SourceGroup group = new SourceGroup(first, second);
        while (enumerator.MoveNext())
        {
            group.Add(enumerator.Current);
        }
        return group;
    }

    /// <summary>
    /// A candidate survives only if its parameter count equals the token count and each parameter
    /// passes the check against the token at the same position. The first mismatch stops checking
    /// that candidate.
    /// </summary>
    private IEnumerable<IKeyed> FilterBySignature(IEnumerable<IKeyed> candidates, String[] signature)
    {
        List<IKeyed> result = new List<IKeyed>();

        foreach (IKeyed candidate in candidates)
        {
            if (candidate.GetParameters().Count() == signature.Count())
            {
                bool matches = true;
                IEnumerator<String> tokens = ((IEnumerable<String>)signature).GetEnumerator();

                foreach (WrapperNode parameter in candidate.GetParameters())
                {
                    tokens.MoveNext();
                    String token = tokens.Current;
                    // For a token "kind(Name)", parts[0] is the kind and parts[1] the inner name;
                    // a token without parentheses leaves the whole token in parts[0].
                    String[] parts = token.Split('(', ')');
                    String kind = parts[0];

                    // This kind requires a collection parameter whose item declaration is the same
                    // as the path named in the parentheses.
                    if (kind == StringDecoder.GetString(-681983585))
                    {
                        matches = TypeCheck.IsCollection(parameter.GetParameterType())
                                  && TypeComparer.AreSame(GetResolver().FindPath(parts[1]),
                                                          Unwrapper.GetCollectionItem(TypeCheck.AsCollection(parameter.GetParameterType())).GetDeclaration());
                    }
                    else if (kind == StringDecoder.GetString(-681983378))
                    {
                        matches = TypeCheck.IsReference(parameter.GetParameterType())
                                  && TypeComparer.AreSame(GetResolver().FindPath(parts[1]),
                                                          Unwrapper.GetReferenceTarget(TypeCheck.AsReference(parameter.GetParameterType())));
                    }
                    else
                    {
                        // Any other token is a plain type name, matched by its full text against a
                        // builtin type or a path of that name.
                        matches = TypeComparer.AreSame(BuiltinTypes.Default.FindByName(tokens.Current), parameter.GetParameterType().GetDeclaration())
                                  || TypeComparer.AreSame(GetResolver().FindPath(tokens.Current), parameter.GetParameterType().GetDeclaration());
                    }

                    if (!matches)
                    {
                        break;
                    }
                }

                if (matches)
                {
                    result.Add(candidate);
                }
            }
        }

        return result;
    }
}
