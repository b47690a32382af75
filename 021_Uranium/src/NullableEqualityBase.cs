/// <summary>
/// Gives derived objects value equality: Equals defers to IsEquivalentTo, which reads a nullable
/// comparison result and treats a missing one as equal.
/// </summary>
internal abstract class NullableEqualityBase : ParameterizedBase {
    protected NullableEqualityBase(IActionSet actionSet, ProviderHost host) : base(actionSet, host) {
    }

    public bool IsEquivalentTo(NullableEqualityBase other) {
        System.Nullable<bool> result = vct(other);
        // With no comparison value, the objects count as equivalent rather than unequal.
        if (!result.HasValue) {
            return true;
        }
        return result.GetValueOrDefault();
    }

    public override bool Equals(object other) {
        // An object of any other type reaches IsEquivalentTo as null.
        return IsEquivalentTo(other as NullableEqualityBase);
    }

    public override int GetHashCode() {
        IActionSet actionSet = __n83123e3945e1112bca31f212();
        int[] values = new int[1];
        return ChangeArgs.vcs<int>(actionSet, values);
    }
}
