namespace Jalderia.Common
{
    /// <summary>
    /// Kind of object a storage address names on a virtualization host.
    /// </summary>
    public enum JalderiaEsxStorageAddressType
    {
        // Unknown.
        Unknown = 0,

        // Virtual machine folder
        VmFolder,

        // Datastore
        Datastore,

        // Resource pool
        ResourcePool
    }
}
