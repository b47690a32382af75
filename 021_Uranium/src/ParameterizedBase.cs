/// <summary>
/// Abstract ChangeArgs subclass whose protected constructor just passes the action set and host to
/// the base.
/// </summary>
internal abstract class ParameterizedBase : ChangeArgs {
  protected ParameterizedBase(IActionSet actionSet, ProviderHost host) : base(actionSet, host) {
  }
}
