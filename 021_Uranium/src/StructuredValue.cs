/*
 * Wraps a name/value property sequence, taken from headers or from a complex value, as a
 * structured node. The type reference is resolved once at construction, and FieldValueFactory
 * turns properties into FieldValue objects on demand.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class StructuredValue : ValueNode, IErrorSource, IProcessable, IStructuredValue {
    
    private readonly IEnumerable<NameValuePair> properties;
    
    private readonly TypeDefinition resolvedType;
    
    internal StructuredValue(PartHeaders headers) : base(ExpressionEmitter.GetTypeReference(headers)) {
        properties = headers.GetProperties();
        resolvedType = GetTypeReference() == null ? null : TypeCheck.Resolve(GetTypeReference());
    }
    
    internal StructuredValue(ComplexValue value) : base(ExpressionEmitter.GetTypeReference(value)) {
        properties = value.GetProperties();
        resolvedType = GetTypeReference() == null ? null : TypeCheck.Resolve(GetTypeReference());
    }
    
    /// <summary>
    /// A null property sequence yields no items; every enumeration calls FieldValueFactory again
    /// for each property.
    /// </summary>
    public IEnumerable<FieldValue> Items() {
        if (properties == null) {
            yield break;
        }
        foreach (NameValuePair entry in properties) {
            yield return FieldValueFactory.Create(entry, resolvedType);
        }
    }
    
    public override SourceInfo Kind() {
        return SourceInfo.Structured;
    }
    
    public FieldValue GetField(string name) {
        // Returns the first property whose name matches exactly (ordinal and case-sensitive), or
        // null when there is no match or no properties at all.
        NameValuePair entry = properties == null ? null : properties.Where(pair => pair.Name == name).FirstOrDefault();
        if (entry == null) {
            return null;
        }
        return FieldValueFactory.Create(entry, resolvedType);
    }
}
