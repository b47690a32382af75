/// <summary>
/// Holds one parser state, which is null until SetState is called.
/// </summary>
internal sealed class StateHolder
{
    private IParserState state;

    internal StateHolder()
    {
    }
    

    public IParserState GetState()
    {
        return state;
    }
    
    internal void SetState(IParserState value)
    {
        state = value;
    }
}
