namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System;
	using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents a deployment in the Azure cloud.
	/// </summary>
	[DataContract(Name="Deployment", Namespace="http://schemas.microsoft.com/windowsazure")]
	[KnownType(typeof(PersistentVMRole))]
	internal class Deployment {
		/// <summary>
		/// Members bind to elements by Name in the service namespace. DataContractSerializer reads
		/// them only in ascending Order, so an element that arrives out of sequence is skipped and
		/// its field keeps its default.
		/// </summary>
		private string name;
		/// <summary>
		/// Slot and status are parsed from the element text by member name. A value the enum lacks
		/// makes the whole response fail to deserialize.
		/// </summary>
		private DeploymentSlot slot;
		private string privateID;
		private DeploymentStatus status;
		private string label;
		private string url;
		private string configuration;
		private UpgradeStatus upgradeStatus;
		/// <summary>
		/// Both lists stay null when their element is absent, so check them before iterating.
		/// </summary>
		private RoleInstanceList instanceList;
		/// <summary>
		/// An absent count reads as 0.
		/// </summary>
		private int upgradeDomainCount;
		/// <summary>
		/// Role entries typed as PersistentVMRole are built as that subclass, because the class
		/// declares it as a known type.
		/// </summary>
		private RoleList roleList;
		private string sdkVersion;
		/// <summary>
		/// Order values only need to rise, so the gap before 13 changes nothing on the wire. A new
		/// member must take an Order that matches where its element appears in the service's XML.
		/// </summary>
		private bool locked;
		private bool rollbackAllowed;
		/// <summary>
		/// These are not nullable, so an absent time reads as DateTime.MinValue rather than null.
		/// </summary>
		private System.DateTime createdTime;
		private System.DateTime lastModifiedTime;
		private ExtendedProperties extendedProperties;
		/// <summary>
		/// Unlike CreatedTime, this object's own times are nullable.
		/// </summary>
		private PersistentVMDowntimeInfo persistentVMDowntimeInfo;
		private VirtualIPs virtualIPs;
		
		/// <summary>
		/// The deployment name.
		/// </summary>
		[DataMember(Name="Name", Order=0)]
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
		
		/// <summary>
		/// The deployment slot, either production or staging.
		/// </summary>
		[DataMember(Name="DeploymentSlot", Order=1)]
		public DeploymentSlot Slot
		{
			get { return this.slot; }
			set { this.slot = value; }
		}
		
		/// <summary>
		/// The deployment ID, formatted like "/subscription_ID/services/ServiceObjectType/hosted_service_name/deployments/deployment/deployment_ID".
		/// </summary>
		[DataMember(Name="PrivateID", Order=2)]
		public string PrivateID
		{
			get { return this.privateID; }
			set { this.privateID = value; }
		}
		
		/// <summary>
		/// The deployment's status. One of: Running, Suspended, RunningTransitioning, SuspendedTransitioning, Starting, Suspending, Deploying, Deleting.
		/// </summary>
		[DataMember(Name="Status", Order=3)]
		public DeploymentStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		
		/// <summary>
		/// The deployment label.
		/// </summary>
		[DataMember(Name="Label", Order=4)]
		public string Label
		{
			get { return this.label; }
			set { this.label = value; }
		}
		
		/// <summary>
		/// For internal use. Do not use.
		/// </summary>
		[DataMember(Name="Url", Order=5)]
		public string Url
		{
			get { return this.url; }
			set { this.url = value; }
		}
		
		/// <summary>
		/// The current service configuration for the deployment.
		/// </summary>
		[DataMember(Name="Configuration", Order=6)]
		public string Configuration
		{
			get { return this.configuration; }
			set { this.configuration = value; }
		}
		
		/// <summary>
		/// Status of the upgrade, if one is in progress.
		/// </summary>
		[DataMember(Name="UpgradeStatus", Order=7)]
		public UpgradeStatus UpgradeStatus
		{
			get { return this.upgradeStatus; }
			set { this.upgradeStatus = value; }
		}
		
		/// <summary>
		/// (Read-only) Represents a list of role instances.
		/// </summary>
		[DataMember(Name="RoleInstanceList", Order=8)]
		public RoleInstanceList InstanceList
		{
			get { return this.instanceList; }
			set { this.instanceList = value; }
		}
		
		/// <summary>
		/// If the count is updated, it fails with an http status code 400 (Bad Request) and a Service Management API error code 3032.
		/// </summary>
		[DataMember(Name="UpgradeDomainCount", Order=9)]
		public int UpgradeDomainCount
		{
			get { return this.upgradeDomainCount; }
			set { this.upgradeDomainCount = value; }
		}
		
		/// <summary>
		/// (Read-only) Represents a list of roles.
		/// </summary>
		[DataMember(Name="RoleList", Order=10)]
		public RoleList RoleList
		{
			get { return this.roleList; }
			set { this.roleList = value; }
		}
		
		/// <summary>
		/// (Read-only) The version of Windows Azure SDK.
		/// </summary>
		[DataMember(Name="SdkVersion", Order=11)]
		public string SdkVersion
		{
			get { return this.sdkVersion; }
			set { this.sdkVersion = value; }
		}
		
		/// <summary>
		/// (Read-only) whether deployment is locked. When deployment is locked, there are no pending update actions.
		/// </summary>
		[DataMember(Name="Locked", Order=13)]
		public bool Locked
		{
			get { return this.locked; }
			set { this.locked = value; }
		}
		
		/// <summary>
		/// (Read-only) Gets a value indicating whether an update can be rolled back to a prior version deployment. True if the rollback operation can be performed.
		/// </summary>
		[DataMember(Name="RollbackAllowed", Order=14)]
		public bool RollbackAllowed
		{
			get { return this.rollbackAllowed; }
			set { this.rollbackAllowed = value; }
		}
		
		/// <summary>
		/// Gets the value of the DateTime object representing the date and time when the deployment was created.
		/// </summary>
		[DataMember(Name="CreatedTime", Order=15)]
		public System.DateTime CreatedTime
		{
			get { return this.createdTime; }
			set { this.createdTime = value; }
		}
		
		/// <summary>
		/// This element was added in the API version 2011-10-01. Gets the value of the DateTime object representing the date and time when the deployment was last modified.
		/// </summary>
		[DataMember(Name="LastModifiedTime", Order=16)]
		public System.DateTime LastModifiedTime
		{
			get { return this.lastModifiedTime; }
			set { this.lastModifiedTime = value; }
		}
		
		/// <summary>
		/// Gets a list of extended properties assigned to the deployment.
		/// </summary>
		[DataMember(Name="ExtendedProperties", Order=17)]
		public ExtendedProperties ExtendedProperties
		{
			get { return this.extendedProperties; }
			set { this.extendedProperties = value; }
		}
		
		/// <summary>
		/// Gets the start and end time for when a PersistentVMRole maintenance action started and ended.
		/// </summary>
		[DataMember(Name="PersistentVMDowntimeInfo", Order=18)]
		public PersistentVMDowntimeInfo PersistentVMDowntimeInfo
		{
			get { return this.persistentVMDowntimeInfo; }
			set { this.persistentVMDowntimeInfo = value; }
		}
		
		/// <summary>
		/// Gets a list of virtual IP addresses.
		/// </summary>
		[DataMember(Name="VirtualIPs", Order=19)]
		public VirtualIPs VirtualIPs
		{
			get { return this.virtualIPs; }
			set { this.virtualIPs = value; }
		}
	}
}
