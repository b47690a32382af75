/// <summary>
/// Abstract base that only forwards its action set and host to Element2's constructor.
/// </summary>
abstract class ComponentBase : Element2
{
    internal ComponentBase(IActionSet actionSet, ProviderHost host)
        : base(actionSet, host)
    {
    }
}
