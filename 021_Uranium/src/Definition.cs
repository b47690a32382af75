/// <summary>
/// Abstract base exposing a name, a size and an IDataProvider description.
/// </summary>
internal abstract class Definition {
    
    public abstract string Name {
        get;
    }
    
    public abstract IDataProvider Describe();
    
    public abstract int GetSize();
    
    protected Definition() {
    }
}
