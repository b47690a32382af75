/// <summary>
/// Annotation that carries two Label values, a primary and a secondary type, each read and set on
/// its own with no checks or defaults.
/// </summary>
internal sealed class ODataTypeAnnotation : Microsoft.Data.OData.ODataAnnotatable
{
    private Label primaryType;
    private Label secondaryType;

    public Label GetPrimaryType()
    {
        return primaryType;
    }

    public void SetPrimaryType(Label value)
    {
        primaryType = value;
    }

    public Label GetSecondaryType()
    {
        return secondaryType;
    }

    public void SetSecondaryType(Label value)
    {
        secondaryType = value;
    }
}
