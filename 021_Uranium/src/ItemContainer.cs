/*
 * Holds a label and an item sequence; both setters store the value as given, including null,
 * without validation.
 */
using System.Collections.Generic;

internal sealed class ItemContainer : BindableBase
{
    private string label;
    private System.Collections.IEnumerable items;

    public ItemContainer()
    {
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public System.Collections.IEnumerable Items
    {
        get { return items; }
        set { items = value; }
    }
}
