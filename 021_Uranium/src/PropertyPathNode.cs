/*
 * Node of a property path tree: each node keeps its raw, display and type names, a link to its
 * parent, its child nodes and an optional annotation.
 */
using System.Collections.Generic;

internal sealed class PropertyPathNode
{
    private readonly string rawName;
    private readonly string bareName;
    private readonly string displayName;
    private readonly string typeName;
    private readonly List<PropertyPathNode> children;
    private readonly PropertyPathNode parent;
    private AnnotationValue annotation;

    internal PropertyPathNode()
    {
        children = new List<PropertyPathNode>();
    }

    /// <summary>
    /// Passing a parent does not add this node to that parent's children, so callers link both
    /// sides themselves.
    /// </summary>
    internal PropertyPathNode(string rawName, string displayName, string typeName, PropertyPathNode parent)
        : this()
    {
        this.rawName = rawName;
        this.displayName = displayName;
        this.typeName = typeName;
        this.parent = parent;

        // Only names starting with '@' get a bare name, so "@x" gives "x". A name without '@', or
        // a null or empty name, leaves it null and makes IsBareNamed false.
        if (!string.IsNullOrEmpty(rawName) && rawName[0] == '@')
        {
            bareName = rawName.Substring(1);
        }
    }

    internal string GetRawName()
    {
        return rawName;
    }

    internal string GetBareName()
    {
        return bareName;
    }

    internal string GetDisplayName()
    {
        return displayName;
    }

    internal string GetTypeName()
    {
        return typeName;
    }

    internal AnnotationValue GetAnnotation()
    {
        return annotation;
    }

    internal void SetAnnotation(AnnotationValue value)
    {
        annotation = value;
    }

    internal bool HasAnnotation()
    {
        return GetAnnotation() != null;
    }

    internal bool IsBareNamed()
    {
        return bareName != null;
    }

    internal PropertyPathNode GetParent()
    {
        return parent;
    }

    /// <summary>
    /// Returns the live list, so additions made by callers change this node.
    /// </summary>
    internal List<PropertyPathNode> GetChildNodes()
    {
        return children;
    }
}
