/*
 * Immutable name and value pair: both strings are set once in the constructor and returned
 * unchanged by GetName and GetValue.
 */
using System;
using System.Security;
using System.Windows.Forms;

internal sealed class KeyValueItem : ValueMarker
{
    private readonly String primary;
    private readonly String secondary;

    public KeyValueItem(String name, String value)
    {
        primary = name;
        secondary = value;
    }

    public String GetName()
    {
        return primary;
    }

    public String GetValue()
    {
        return secondary;
    }
}
