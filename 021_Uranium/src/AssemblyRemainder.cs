// Types of the merged assembly's other parts that are not in this source, written from the uses
// in these files: only the members those files call.

internal interface IDataProvider
{
}

internal abstract class BindableBase
{
}

internal abstract class ValueMarker
{
}

internal sealed class AnnotationValue
{
}

internal enum ConstantKind
{
}

internal interface IParserState
{
}

internal enum GeometryKind
{
}

internal class Context
{
}

internal abstract class ContextBase
{
    protected ContextBase(Context context)
    {
    }
}

internal sealed class Item
{
}

internal sealed class TermSettings
{
}

internal abstract class TermBase
{
    protected TermBase(TermSettings settings, Context context)
    {
    }
}

internal abstract class FilterBase
{
    protected FilterBase(bool flag, Context context)
    {
    }
}

internal abstract class OperationBase
{
}

internal interface ICompletionSignal
{
}

internal static class Requires
{
    public static void NotNull(object value, string parameterName)
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(parameterName);
        }
    }
}

/// <summary>The label texts; no resource table is part of this source, so each gives its own name.</summary>
internal static class LabelStrings
{
    public static string FirstLabel()
    {
        return nameof(FirstLabel);
    }

    public static string SecondLabel()
    {
        return nameof(SecondLabel);
    }

    public static string ThirdLabel()
    {
        return nameof(ThirdLabel);
    }
}

internal static class ErrorText
{
    public static string QueueEmpty()
    {
        return "The queue is empty.";
    }

    public static string KeyNotFound(double key)
    {
        return "No item has the key " + key.ToString(System.Globalization.CultureInfo.InvariantCulture) + ".";
    }
}

internal struct NativeRect
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;

    public int GetLeft()
    {
        return Left;
    }

    public int GetTop()
    {
        return Top;
    }
}

internal struct ClientRect
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}

internal static class NativeMethods
{
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool GetWindowRect(System.IntPtr window, ref NativeRect rect);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool GetClientRect(System.IntPtr window, ref ClientRect rect);
}

internal static class WebExceptionMapper
{
    /// <summary>The storage error for a failed request: "not found" for a 404 answer.</summary>
    public static System.Exception TranslateWebException(System.Net.WebException ex)
    {
        return new StorageException(ex);
    }
}

internal static class ResponseReader
{
    public static string ReadResponseBody(System.Net.HttpWebResponse response)
    {
        using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
        {
            return reader.ReadToEnd();
        }
    }
}

/// <summary>
/// Rebuilds an expression tree node by node; a subclass overrides Visit to replace or inspect
/// nodes and calls the base to go on into the children.
/// </summary>
internal abstract class ExpressionRewriter
{
    private readonly Walker walker;

    protected ExpressionRewriter()
    {
        walker = new Walker(this);
    }

    internal virtual System.Linq.Expressions.Expression Visit(System.Linq.Expressions.Expression expression)
    {
        return walker.VisitChildren(expression);
    }

    /// <summary>The framework's visitor, sending each child back through the rewriter's Visit.</summary>
    private sealed class Walker : System.Linq.Expressions.ExpressionVisitor
    {
        private readonly ExpressionRewriter owner;
        private System.Linq.Expressions.Expression current;

        internal Walker(ExpressionRewriter owner)
        {
            this.owner = owner;
        }

        internal System.Linq.Expressions.Expression VisitChildren(System.Linq.Expressions.Expression expression)
        {
            System.Linq.Expressions.Expression saved = current;
            current = expression;
            try
            {
                return base.Visit(expression);
            }
            finally
            {
                current = saved;
            }
        }

        public override System.Linq.Expressions.Expression Visit(System.Linq.Expressions.Expression node)
        {
            return node == current ? base.Visit(node) : owner.Visit(node);
        }
    }
}

internal enum ValueKind2
{
    EnumMemberReference,
}

internal abstract class EnumMemberBase
{
    protected EnumMemberBase(Context context)
    {
    }

    public abstract ValueKind2 GetExpressionKind();
}

/// <summary>A piece of text with an optional style name, written into a TextSink.</summary>
public abstract class TextElementBase
{
    private readonly string text;
    private readonly string style;

    protected TextElementBase()
    {
    }

    protected TextElementBase(string text)
    {
        this.text = text;
    }

    protected TextElementBase(string text, string style) : this(text)
    {
        this.style = style;
    }

    public string GetText()
    {
        return text;
    }

    public string GetStyle()
    {
        return style;
    }

    internal abstract void WriteContent(TextSink sink);

    /// <summary>Called by an element once its content is in the sink.</summary>
    protected virtual void OnContentWritten()
    {
    }
}

/// <summary>Collects styled text, each piece as "style:text" when a style is given.</summary>
internal sealed class TextSink
{
    private readonly System.Text.StringBuilder content = new System.Text.StringBuilder();

    public void AddText(string text, string style)
    {
        content.Append(style == null ? text : style + ":" + text);
    }
}

/// <summary>A media type with its description.</summary>
public sealed class MediaTypeInfo
{
    private readonly string description;
    private readonly string mediaType;

    public MediaTypeInfo(string description, string mediaType)
    {
        this.description = description;
        this.mediaType = mediaType;
    }
}

/// <summary>The library's resource texts; no resource table is part of this source, so each gives its own name.</summary>
internal static class ResourceStrings
{
    public static string FullMetadataDescription()
    {
        return nameof(FullMetadataDescription);
    }

    public static string NoMetadataDescription()
    {
        return nameof(NoMetadataDescription);
    }

    public static string MinimalMetadataDescription()
    {
        return nameof(MinimalMetadataDescription);
    }
}

internal sealed class Label
{
}

internal sealed class ItemList<T> : System.Collections.Generic.List<T>
{
}

internal sealed class Column
{
}

internal sealed class Index
{
}

/// <summary>The columns, indexes, related columns and labels of a table or view.</summary>
internal class TableDefinition
{
    private ItemList<Column> columns;
    private ItemList<Index> indexes;
    private ItemList<Column> relatedColumns;
    private ItemList<Label> labels;

    public ItemList<Column> GetColumns()
    {
        return columns;
    }

    public void SetColumns(ItemList<Column> value)
    {
        columns = value;
    }

    public ItemList<Index> GetIndexes()
    {
        return indexes;
    }

    public void SetIndexes(ItemList<Index> value)
    {
        indexes = value;
    }

    public ItemList<Column> GetRelatedColumns()
    {
        return relatedColumns;
    }

    public void SetRelatedColumns(ItemList<Column> value)
    {
        relatedColumns = value;
    }

    public ItemList<Label> GetLabels()
    {
        return labels;
    }

    public void SetLabels(ItemList<Label> value)
    {
        labels = value;
    }
}

internal sealed class ViewDefinition : TableDefinition
{
}

internal static class ListHelper
{
    /// <summary>The list itself; a null list throws with the given name.</summary>
    public static ItemList<T> EnsureNotNull<T>(ItemList<T> list, string name)
    {
        if (list == null)
        {
            throw new System.ArgumentNullException(name);
        }
        return list;
    }
}
