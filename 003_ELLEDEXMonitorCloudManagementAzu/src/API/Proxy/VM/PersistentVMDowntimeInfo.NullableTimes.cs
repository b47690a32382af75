using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {

	/// <summary>
	/// This element was added in the API version 2012-08-01.
	/// Gets the start and end time for when a PersistentVMRole maintenance action started and ended.
	/// </summary>
	[DataContract(Name="PersistentVMDowntimeInfo", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class PersistentVMDowntimeInfo {
		private string id;
		/// <summary>
		/// The times are nullable, so an absent or nil element reads as null rather than
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? startTime;
		private DateTime? endTime;
		/// <summary>
		/// Status is a plain string, so values the code does not know still deserialize.
		/// </summary>
		private string status;

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The ID.</value>
		[DataMember(Name="Id", Order=0)]
		public string Id { 
			get { return id; }
			set { id = value;  }
		}
		/// <summary>
		/// This element was introduced in the API version 2012-07-01.
		/// Gets or sets the start time of the maintenance window that can be used to confirm that this element and the
		/// PersistentVMMaintenanceRedeployInfo element are relevant.
		/// </summary>
		/// <value>The start time.</value>
		[DataMember(Name="StartTime", IsRequired=true, Order=1)]
		public DateTime? StartTime { 
			get { return startTime; }
			set { startTime = value;  }
		}
		/// <summary>
		/// This element was introduced in the API version 2012-07-01.
		/// Gets or sets the end time of the maintenance window, this time is the planned or approximate end time of the maintenance action.
		/// If the maintenance action is extended for any reason, this time is updated. To confirm that this element and the
		/// PersistentVMMaintenanceRedeployInfo element are relevant, check the StartTime element against the end time of the
		/// window.
		/// </summary>
		/// <value>The end time.</value>
		[DataMember(Name="EndTime", IsRequired=false, Order=2)]
		public DateTime? EndTime { 
			get { return endTime; }
			set { endTime = value;  }
		}
		/// <summary>
		/// This element was introduced in API version 2012-07-01.
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		[DataMember(Name="Status", Order=3)]
		public string Status { 
			get { return status; }
			set { status = value;  }
		}
 
	}
}
