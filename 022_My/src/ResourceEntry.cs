/// <summary>
/// Pairs a managed object reference with an integer slot number.
/// </summary>
internal struct ResourceEntry
{
    public ManagedObjectRef Resource;
    public int Slot;
}
