/*
 * Maps a VM downtime window, with its start, end and update status, to and from XML elements in
 * this Order.
 */
using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "PersistentVMDowntimeInfo")]
    internal class PersistentVMDowntimeInfo
    {
        /// <summary>
        /// Both times stay DateTime.MinValue when their elements are missing.
        /// </summary>
        private DateTime startTime;
        private DateTime endTime;
        private VMUpdateStatus updateStatus;

        [DataMember(Order = 0, Name = "StartTime")]
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        [DataMember(Order = 1, Name = "EndTime")]
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// Written and read as the Status element, even though the property is called UpdateStatus.
        /// </summary>
        [DataMember(Order = 2, Name = "Status")]
        public VMUpdateStatus UpdateStatus
        {
            get { return updateStatus; }
            set { updateStatus = value; }
        }
    }
}
