using System.Globalization;

/// <summary>
/// The merged assembly keeps its strings in an encoded table that is not part of this source.
/// Nothing is decoded here: each lookup gives back the id as text.
/// </summary>
internal static class StringDecoder
{
    public static string GetString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
