/*
 * Defines a marker attribute with no data, which a method may carry at most once.
 */
using System;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
internal sealed class MethodMarkerAttribute : Attribute {
    public MethodMarkerAttribute() {
    }
}
