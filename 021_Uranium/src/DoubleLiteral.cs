/// <summary>
/// Immutable node holding a double constant that reports itself as a floating constant and as the
/// floating source kind; the single-argument constructor passes a null type reference to the base.
/// </summary>
internal sealed class DoubleLiteral : ValueNode, IErrorSource, IProcessable, IMetadataProvider, ICacheable, IResultSource, IDiagnosticSink {
    
    private readonly double value;
    
    public DoubleLiteral(double value) : this(null, value) {
    }
    
    public DoubleLiteral(TypeReference type, double value) : base(type) {
        this.value = value;
    }
    
    public double Value() {
        return value;
    }
    
    public ValueKind2 ConstantKind() {
        return ValueKind2.FloatingConstant;
    }
    
    public override SourceInfo Kind() {
        return SourceInfo.Floating;
    }
}
