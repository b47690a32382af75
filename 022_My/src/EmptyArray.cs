/// <summary>
/// Holds one shared zero-length array for each element type T.
/// </summary>
internal static class EmptyArray<T>
{
    static EmptyArray()
    {
        Empty = new T[0];
    }

    public static readonly T[] Empty;
}
