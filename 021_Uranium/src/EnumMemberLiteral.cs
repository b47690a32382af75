/// <summary>
/// Expression node that stores an enum member's name, fixed at construction, and always reports its
/// kind as EnumMemberReference.
/// </summary>
internal sealed class EnumMemberLiteral : EnumMemberBase
{
    private readonly string memberName;

    public EnumMemberLiteral(string memberName, Context context)
        : base(context)
    {
        this.memberName = memberName;
    }

    public override ValueKind2 GetExpressionKind()
    {
        return ValueKind2.EnumMemberReference;
    }

    public string GetMemberName()
    {
        return memberName;
    }
}
