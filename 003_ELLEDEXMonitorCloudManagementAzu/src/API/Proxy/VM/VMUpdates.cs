using System.Runtime.Serialization;

// ReSharper disable InconsistentNaming

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	[DataContract(Name="OSVersionDetails", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class OSVersionDetails {
		/// <summary>
		/// Versions stay strings, so any version text deserializes without a matching enum.
		/// </summary>
		private string newOSVersion;
		private string previousOSVersion;
		/// <summary>
		/// Gets or sets the new OS version.
		/// </summary>
		/// <value>The new OS version.</value>
		[DataMember(Name="NewOSVersion", Order=0)]
		public string NewOSVersion {
			get { return this.newOSVersion; }
			set { this.newOSVersion = value; }
		}
		/// <summary>
		/// Gets or sets the previous OS version.
		/// </summary>
		/// <value>The previous OS version.</value>
		[DataMember(Name="PreviousOSVersion", Order=1)]
		public string PreviousOSVersion {
			get { return this.previousOSVersion; }
			set { this.previousOSVersion = value; }
		}
	}
	
	[DataContract(Name="VMImageUpdateDetails", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class VMImageUpdateDetails {
		/// <summary>
		/// Image names are free text. New must precede Previous in the XML or Previous is skipped.
		/// </summary>
		private string newVMImageName;
		private string previousVMImageName;
		/// <summary>
		/// Gets or sets the new VM image name.
		/// </summary>
		/// <value>The new VM image name.</value>
		[DataMember(Name="NewVMImageName", Order=0)]
		public string NewVMImageName {
			get { return this.newVMImageName; }
			set { this.newVMImageName = value; }
		}
		/// <summary>
		/// Gets or sets the name of the previous VM image.
		/// </summary>
		/// <value>The name of the previous VM image.</value>
		[DataMember(Name="PreviousVMImageName", Order=1)]
		public string PreviousVMImageName {
			get { return this.previousVMImageName; }
			set { this.previousVMImageName = value; }
		}
	}

	[DataContract(Name="VMImageUpdateDetails", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class VMRoleSizeUpdateDetails {
		/// <summary>
		/// Role sizes are strings rather than RoleSize, so sizes outside its five members
		/// deserialize without error.
		/// </summary>
		private string newRoleSize;
		private string previousRoleSize;

		/// <summary>
		/// Gets or sets the size of the new role.
		/// </summary>
		/// <value>The size of the new role.</value>
		[DataMember(Name="NewRoleSize", Order=0)]
		public string NewRoleSize {
			get { return this.newRoleSize; }
			set { this.newRoleSize = value; }
		}
		/// <summary>
		/// Gets or sets the size of the previous role.
		/// </summary>
		/// <value>The size of the previous role.</value>
		[DataMember(Name="PreviousRoleSize", Order=1)]
		public string PreviousRoleSize {
			get { return this.previousRoleSize; }
			set { this.previousRoleSize = value; }
		}
	}

}
