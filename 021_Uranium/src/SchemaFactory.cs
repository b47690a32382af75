/// <summary>
/// Builds table and view definitions whose column, related-column, index and label lists all start
/// as shared empty instances, and adds items to those lists. Each Add method checks by reference
/// whether the target list is still the shared empty instance and, if so, gives the definition its
/// own new list before adding. Because of this, one definition's additions never appear in
/// another's. Adding directly to a list taken from a fresh definition would put the item in the
/// shared instance and so in every definition still holding it.
/// </summary>
internal static class SchemaFactory
{
    /// <summary>
    /// One instance marks both the columns and related-columns lists as empty for every table and
    /// view, so it must stay empty.
    /// </summary>
    private static readonly ItemList<Column> EmptyColumns = new ItemList<Column>();
    private static readonly ItemList<Index> EmptyIndexes = new ItemList<Index>();
    private static readonly ItemList<Label> EmptyLabels = new ItemList<Label>();

    /// <summary>
    /// No list is allocated until something is first added.
    /// </summary>
    internal static TableDefinition CreateTableDefinition()
    {
        TableDefinition table = new TableDefinition();
        table.SetColumns(EmptyColumns);
        table.SetIndexes(EmptyIndexes);
        table.SetRelatedColumns(EmptyColumns);
        table.SetLabels(EmptyLabels);
        return table;
    }

    internal static ViewDefinition CreateViewDefinition()
    {
        ViewDefinition view = new ViewDefinition();
        view.SetColumns(EmptyColumns);
        view.SetIndexes(EmptyIndexes);
        view.SetRelatedColumns(EmptyColumns);
        view.SetLabels(EmptyLabels);
        return view;
    }

    internal static void AddTableColumn(TableDefinition s, Column e)
    {
        // Checks identity, not count, so a list already replaced here is reused even when empty.
        if (object.ReferenceEquals(s.GetColumns(), EmptyColumns))
        {
            s.SetColumns(new ItemList<Column>());
        }
        {
            // By this point the definition holds its own list, so the shared instance is left
            // untouched.
            ListHelper.EnsureNotNull(s.GetColumns(), StringDecoder.GetString(-681989988)).Add(e);
        }
    }

    internal static void AddTableRelatedColumn(TableDefinition s, Column e)
    {
        // Related columns share the EmptyColumns marker with columns, but each property is
        // replaced on its own, so adding a related column leaves the columns list still shared.
        if (object.ReferenceEquals(s.GetRelatedColumns(), EmptyColumns))
        {
            s.SetRelatedColumns(new ItemList<Column>());
        }
        {
            ListHelper.EnsureNotNull(s.GetRelatedColumns(), StringDecoder.GetString(-681989778)).Add(e);
        }
    }

    internal static void AddTableLabel(TableDefinition s, Label e)
    {
        if (object.ReferenceEquals(s.GetLabels(), EmptyLabels))
        {
            s.SetLabels(new ItemList<Label>());
        }
        {
            ListHelper.EnsureNotNull(s.GetLabels(), StringDecoder.GetString(-681989773)).Add(e);
        }
    }

    /// <summary>
    /// Views follow the same replace-then-add steps as tables.
    /// </summary>
    internal static void AddViewLabel(ViewDefinition s, Label e)
    {
        if (object.ReferenceEquals(s.GetLabels(), EmptyLabels))
        {
            s.SetLabels(new ItemList<Label>());
        }
        {
            ListHelper.EnsureNotNull(s.GetLabels(), StringDecoder.GetString(-681989773)).Add(e);
        }
    }

    internal static void AddTableIndex(TableDefinition s, Index e)
    {
        if (object.ReferenceEquals(s.GetIndexes(), EmptyIndexes))
        {
            s.SetIndexes(new ItemList<Index>());
        }
        {
            ListHelper.EnsureNotNull(s.GetIndexes(), StringDecoder.GetString(-681989809)).Add(e);
        }
    }

    internal static void AddViewIndex(ViewDefinition s, Index e)
    {
        if (object.ReferenceEquals(s.GetIndexes(), EmptyIndexes))
        {
            s.SetIndexes(new ItemList<Index>());
        }
        {
            ListHelper.EnsureNotNull(s.GetIndexes(), StringDecoder.GetString(-681989809)).Add(e);
        }
    }

    internal static void AddViewColumn(ViewDefinition s, Column e)
    {
        if (object.ReferenceEquals(s.GetColumns(), EmptyColumns))
        {
            s.SetColumns(new ItemList<Column>());
        }
        {
            ListHelper.EnsureNotNull(s.GetColumns(), StringDecoder.GetString(-681989988)).Add(e);
        }
    }

    /// <summary>
    /// For example, the first call on a view from CreateViewDefinition gives it its own
    /// related-columns list, while its columns list still refers to EmptyColumns.
    /// </summary>
    internal static void AddViewRelatedColumn(ViewDefinition s, Column e)
    {
        if (object.ReferenceEquals(s.GetRelatedColumns(), EmptyColumns))
        {
            s.SetRelatedColumns(new ItemList<Column>());
        }
        {
            ListHelper.EnsureNotNull(s.GetRelatedColumns(), StringDecoder.GetString(-681989778)).Add(e);
        }
    }
}
