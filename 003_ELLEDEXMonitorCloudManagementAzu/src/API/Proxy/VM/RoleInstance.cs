namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    using System.Runtime.Serialization;
    using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;

    /// <summary>
    /// One instance of a role as reported in a deployment. Wire names differ from property names:
    /// InstanceName fills Name, InstanceStatus fills Status, InstanceSize fills Size and IpAddress
    /// fills IPAddress. Renaming a property is therefore harmless, but changing a DataMember name
    /// stops that element from being read. The serializer reads elements in Order 0 to 12, and an
    /// element that comes out of order is skipped and keeps its default. PowerState, HostName and
    /// RemoteAccessCertificateThumbprint come last and stay null when the response omits them.
    /// UpgradeDomain also stays null for deployments without upgrade domains. StateDetails has
    /// several forms, from "ReadyRole" to "ReadyRole|EnvironmentSettingsCompleted" or a
    /// State::SubState location, so code reading it must not expect one fixed layout. UpgradeDomain
    /// and FaultDomain are kept as strings, not numbers.
    /// </summary>
    [DataContract(Name = "RoleInstance", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class RoleInstance
    {
        /// <summary>
        /// Gets or sets the name of the role to which the instance belongs.
        /// </summary>
        /// <value>
        /// The name of the role to which the instance belongs.
        /// </value>
        [DataMember(Name = "RoleName", Order = 0)]
        public string RoleName { get; set; }

        /// <summary>
        /// Gets or sets the name of the specific instance of the role.
        /// </summary>
        /// <value>
        /// The name of the instance of the role.
        /// </value>
        [DataMember(Name = "InstanceName", Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the status of the instance. This value is a combination of the information provided by the Fabric Agent (FA), 
        /// and the status of the virtual machine being managed by the VM agent. The status returned by the FA may be more up-to-date 
        /// than that of the VM agent. The value returned by the FA is used to update this value periodically.
        /// </summary>
        /// <value>
        /// The status of the instance of the role.
        /// </value>
        [DataMember(Name = "InstanceStatus", Order = 2)]
        public InstanceStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the upgrade domain of the instance. This is a unique identifier associated with a set of instances being concurrently updated.
        /// The element is only present for hosted services with deployments using upgrade domains.
        /// </summary>
        /// <value>
        /// The upgrade domain of the instance.
        /// </value>
        [DataMember(Name = "InstanceUpgradeDomain", Order = 3)]
        public string UpgradeDomain { get; set; }

        /// <summary>
        /// Gets or sets the fault domain of the instance. This is a unique identifier associated with a set of instances that execute
        /// on the same hardware, and are subject to outage as a result of hardware failure or a scheduled update.
        /// This value is useful to determine high availability capabilities of the service.
        /// </summary>
        /// <value>
        /// The fault domain of the instance.
        /// </value>
        [DataMember(Name = "InstanceFaultDomain", Order = 4)]
        public string FaultDomain { get; set; }

        /// <summary>
        /// Gets or sets the size of the instance.
        /// </summary>
        /// <value>
        /// The size of the instance.
        /// </value>
        [DataMember(Name = "InstanceSize", Order = 5)]
        public InstanceSize Size { get; set; }

        /// <summary>
        /// Gets or sets contains information about the state of the instance. This value is not constant and may be in one of
        /// the following forms:
        /// State|SubState: Sub-state machine state. Example: ReadyRole|EnvironmentSettingsCompleted
        /// State: Primary state machine state. Example: ReadyRole
        /// Partial State: Location of the role in the state machine(State::SubState). Example:SaveLocalFile::MediaDownloadCompleted###########DriverInstallation::10
        /// Neither Change Progress nor ETA on State Change are changed for Locations in the middle of the state machine.
        /// </summary>
        /// <value>
        /// The details about the state of the instance.
        /// </value>
        [DataMember(Name = "InstanceStateDetails", Order = 6)]
        public string StateDetails { get; set; }

        /// <summary>
        /// Gets or sets the IP address of the instance.
        /// </summary>
        /// <value>
        /// The IP address of the instance.
        /// </value>
        [DataMember(Name = "IpAddress", Order = 7)]
        public string IPAddress { get; set; }

        /// <summary>
        /// Gets or sets the endpoints of the instance.
        /// </summary>
        /// <value>
        /// The endpoints of the instance.
        /// </value>
        [DataMember(Name = "InstanceEndpoints", Order = 8)]
        public InstanceEndpoints InstanceEndpoints { get; set; }

        /// <summary>
        /// Gets or sets the error code of the instance.
        /// </summary>
        /// <value>
        /// The error code of the instance.
        /// </value>
        [DataMember(Name = "InstanceErrorCode", Order = 9)]
        public string ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets state of the power.
        /// </summary>
        /// <value>
        /// The state of the power.
        /// </value>
        /// <remarks>New VM-AGENT Add-On (1.0.21).</remarks>
        [DataMember(Name = "PowerState", Order = 10)]
        public string PowerState { get; set; }

        /// <summary>
        /// Gets or sets the host name.
        /// </summary>
        /// <value>
        /// The host name.
        /// </value>
        /// <remarks>New VM-AGENT Add-On (1.0.21).</remarks>
        [DataMember(Name = "HostName", Order = 11)]
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets a remote server certificate thumbprint.
        /// This is valid only for virtual machines that are configured through the virtual machine agent.
        /// </summary>
        /// <value>
        /// The remote access certificate thumbprint.
        /// </value>
        /// <remarks>New VM-AGENT Add-On (1.0.21).</remarks>
        [DataMember(Name = "RemoteAccessCertificateThumbprint", Order = 12)]
        public string RemoteAccessCertificateThumbprint { get; set; }
    }
}
