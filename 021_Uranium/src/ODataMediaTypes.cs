/*
 * Provides three shared MediaTypeInfo values, each pairing a resource description with a decoded
 * string. Every accessor builds its instance on the first call and then returns that same object
 * on every later call.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public static class ODataMediaTypes
{
    private static MediaTypeInfo fullMetadata;
    private static MediaTypeInfo noMetadata;
    private static MediaTypeInfo minimalMetadata;

    public static MediaTypeInfo FullMetadata()
    {
        if (fullMetadata == null)
        {
            fullMetadata = new MediaTypeInfo(ResourceStrings.FullMetadataDescription(), StringDecoder.GetString(-682060435));
        }

        return fullMetadata;
    }

    public static MediaTypeInfo NoMetadata()
    {
        if (noMetadata == null)
        {
            noMetadata = new MediaTypeInfo(ResourceStrings.NoMetadataDescription(), StringDecoder.GetString(-682060423));
        }

        return noMetadata;
    }

    public static MediaTypeInfo MinimalMetadata()
    {
        if (minimalMetadata == null)
        {
            minimalMetadata = new MediaTypeInfo(ResourceStrings.MinimalMetadataDescription(), StringDecoder.GetString(-682060464));
        }

        return minimalMetadata;
    }
}
