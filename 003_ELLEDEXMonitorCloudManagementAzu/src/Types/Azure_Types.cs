namespace ELLEDEX.Monitor.CloudManagement.Azure.Types {
	/// <summary>
	/// Represents a deployment slot in the Azure cloud.
	/// </summary>
	public enum DeploymentSlot {
		/// <summary>
		/// Represents a staging deployment slot.
		/// </summary>
		Staging,
		/// <summary>
		/// Represents a production deployment slot.
		/// </summary>
		Production
	}
	
	/// <summary>
	/// Status of the subscription.
	/// </summary>
	public enum SubscriptionStatus
	{
		/// <summary>
		/// Subscription is in active state.
		/// </summary>
		Active,
		/// <summary>
		/// Subscription is in a disabled state.
		/// </summary>
		Disabled
	}
	
	/// <summary>
	/// Commands that control a virtual machine.
	/// </summary>
	public enum VirtualMachineInstanceCommand {
		/// <summary>
		/// Start command for a given virtual machine.
		/// </summary>
		START,
		/// <summary>
		/// Restart command for a given virtual machine.
		/// </summary>
		RESTART,
		/// <summary>
		/// Shut down command for a given virtual machine.
		/// </summary>
		SHUTDOWN,
		/// <summary>
		/// Delete command for a given virtual machine.
		/// </summary>
		DELETE
	}

	/// <summary>
	/// Represents the size of a virtual machine.
	/// </summary>
	public enum VirtualMachineInstanceSize {
		/// <summary>
		/// Represents a vm size of extra small.
		/// </summary>
		ExtraSmall,
		/// <summary>
		/// Represents a vm size of small.
		/// </summary>
		Small,
		/// <summary>
		/// Represents a vm size of medium.
		/// </summary>
		Medium,
		/// <summary>
		/// Represents a vm size of large.
		/// </summary>
		Large,
		/// <summary>
		/// Represents a vm size of extra large.
		/// </summary>
		ExtraLarge
			
	}
 
	/// <summary>
	/// Represents the state of a virtual machine.
	/// </summary>
	public enum VirtualMachineInstanceStatus {
		/// <summary>
		/// Represents the role with an unknown role state.
		/// </summary>
		RoleStateUnknown,
		/// <summary>
		/// Represents the virtual machine being created.
		/// </summary>
		CreatingVM,
		/// <summary>
		/// Represents the virtual machine starting.
		/// </summary>
		StartingVM,
		/// <summary>
		/// Represents that the role is being created.
		/// </summary>
		CreatingRole,
		/// <summary>
		/// Represents the role starting.
		/// </summary>
		StartingRole,
		/// <summary>
		/// Represents the role state being that the role is ready.
		/// </summary>
		ReadyRole,
		/// <summary>
		/// Represents the setup state where the role is busy.
		/// </summary>
		BusyRole,
		/// <summary>
		/// Represents the setup state where the role is stopping.
		/// </summary>
		StoppingRole,
		/// <summary>
		/// Represents the setup state where the VM is stopping.
		/// </summary>
		StoppingVM,
		/// <summary>
		/// Represents the setup state where the VM was deleted.
		/// </summary>
		DeletingVM,
		/// <summary>
		/// Represents the setup state where the VM was stopped.
		/// </summary>
		StoppedVM,
		/// <summary>
		/// Represents the setup state where the role is being restarted.
		/// </summary>
		RestartingRole,
		/// <summary>
		/// Represents the setup state where the Role is cycling state ie; OFF to ON.
		/// </summary>
		CyclingRole,
		/// <summary>
		/// Represents the setup state where the Role did not start up.
		/// </summary>
		FailedStartingVM,
		/// <summary>
		/// Represents the setup state where the Role is not responding.
		/// </summary>
		UnresponsiveRole,
		/// <summary>
		/// Represents the setup state where the Role is provisioning or patching state.
		/// </summary>
		Provisioning
			
	}
}
