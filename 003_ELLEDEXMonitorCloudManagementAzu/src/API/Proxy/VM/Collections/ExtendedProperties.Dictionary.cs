namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Provides additional configuration variables for the deployment.
    /// Key(Name) and Value are defined and set through user interface.
    /// </summary>
    [CollectionDataContract(Name = "ExtendedProperties", ItemName = "ExtendedProperty", KeyName = "Name", ValueName = "Value", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class ExtendedProperties : Dictionary<string, string>
    {
        /// <summary>
        /// Each ExtendedProperty element becomes one dictionary entry, with its Name child as the
        /// key and its Value child as the value.
        /// </summary>
        public ExtendedProperties()
        {
        }
    }
}
