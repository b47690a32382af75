namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Order values give the element order DataContractSerializer expects. An element that
    /// arrives out of order is not read, and its property keeps its default. CurrentUpgradeDomain
    /// is kept as a string, and "0" means no upgrade has begun.
    /// </summary>
    [DataContract(Name = "UpgradeStatus", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class UpgradeStatus
    {
        /// <summary>
        /// Gets or sets specifies the upgrade currently in progress on the deployment. 
        /// Values are:
        /// <see cref="UpgradeType.Auto"/> and
        /// <see cref="UpgradeType.Manual"/>
        /// </summary>
        /// <value>
        /// Specifies the upgrade currently in progress on the deployment.
        /// </value>
        [DataMember(Name = "UpgradeType", Order = 0)]
        public UpgradeType Type { get; set; }

        /// <summary>
        /// Gets or sets specifies how far the upgrade has progressed. 
        /// Values are:
        /// <see cref="UpgradeDomainState.Before"/>
        /// <see cref="UpgradeDomainState.During"/>
        /// </summary>
        /// <value>
        /// Specifies how far the upgrade has progressed.
        /// </value>
        [DataMember(Name = "CurrentUpgradeDomainState", Order = 1)]
        public UpgradeDomainState CurrentUpgradeDomainState { get; set; }

        /// <summary>
        /// Gets or sets specifies the upgrade domain that is the current target of the upgrade.
        /// If an upgrade has not begun, the value of this element is 0.
        /// </summary>
        /// <value>
        /// Specifies the upgrade domain that is the current target of the upgrade.
        /// </value>
        [DataMember(Name = "CurrentUpgradeDomain", Order = 2)]
        public string CurrentUpgradeDomain { get; set; }
    }
}
