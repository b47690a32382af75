/*
 * Empties a StringBuilder and releases its buffer by shrinking its capacity.
 */
using System.Text;

internal static class StringBuilderExtensions {
    internal static void Clear(this StringBuilder builder) {
        builder.Length = 0;
        // This runs after Length is zeroed because Capacity cannot be set below Length.
        builder.Capacity = 0;
    }
}
