/// <summary>
/// Stores two strings, unchecked and possibly null, while the settings and context go to the base
/// term.
/// </summary>
internal sealed class NamedReference : TermBase
{
    private readonly string secondValue;
    private readonly string firstValue;

    public NamedReference(string firstValue, string secondValue, TermSettings settings, Context context) : base(settings, context)
    {
        this.secondValue = secondValue;
        this.firstValue = firstValue;
    }

    public string GetSecondValue()
    {
        return secondValue;
    }


    public string GetFirstValue()
    {
        return firstValue;
    }
}
