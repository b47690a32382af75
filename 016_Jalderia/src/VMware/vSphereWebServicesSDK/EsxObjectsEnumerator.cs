using System.Collections.Generic;

namespace Jalderia.VMware.vSphereWebServicesSDK
{
    /// <summary>
    /// Callback for reporting a task's state, error text and a progress value of unspecified type.
    /// </summary>
    public delegate void JalderiaEsxUpdateTaskProgress(string state, string error, object progress);

    /// <summary>
    /// Selects which set of managed objects an inventory listing covers.
    /// </summary>
    public enum PrmvSphereInventoryView
    {
        AllObjects, // All managed objects
        ComputeResources, // Managed objects with computing resources (for example, clusters, hosts, or datacenters).
        VirtualMachines, // VirtualMachine
        Datastores, // Datastore
        VMTreeView // VirtualMachine tree view
    }

    /// <summary>
    /// Plain data holder for one inventory object; properties is keyed by property name.
    /// </summary>
    public class JalderiaInventoryObjectInfo
    {
        public string name;
        public string text;
        public IDictionary<string, object> properties;
        public int itemCount;
    }
}
