using System;

namespace Jalderia.Common
{

    /// <summary>
    /// Represents the event arguments, related to the replication process
    /// </summary>
    [Serializable]
    public class JalderiaReplicationEventArgs : EventArgs
    {
        /// <summary>
        /// Registered JALDERIA computer info
        /// </summary>
        public JalderiaComputerInfo computerInfo;

        /// <summary>
        /// Information about the event occured
        /// </summary>
        public JalderiaReplicationEventType eventType;


    }
}
