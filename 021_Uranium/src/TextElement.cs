/*
 * Hides TextElement from COM; its constructors pass text and style on to the base class.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public sealed class TextElement : TextElementBase
{
    public TextElement()
    {
    }

    public TextElement(string text) : base(text)
    {
    }

    public TextElement(string text, string style) : base(text, style)
    {
    }

    internal override void WriteContent(TextSink sink)
    {
        sink.AddText(GetText(), GetStyle());
        // Called only after the sink has received the text and style.
        OnContentWritten();
    }
}
