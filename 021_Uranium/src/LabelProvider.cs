/// <summary>
/// Returns three label strings, each fetched from the matching LabelStrings method on every call.
/// </summary>
internal static class LabelProvider {
    public static string GetFirstLabel() {
        return LabelStrings.FirstLabel();
    }
    public static string GetSecondLabel() {
        return LabelStrings.SecondLabel();
    }
    public static string GetThirdLabel() {
        return LabelStrings.ThirdLabel();
    }
}
