using System.Globalization;

/// <summary>
/// The program keeps its strings in an encoded table that is not part of this source. Nothing is
/// decoded here: each lookup gives back the id as text.
/// </summary>
internal static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
