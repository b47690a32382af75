/*
 * Holds an instance and security-group count summary plus error state, with values set only inside
 * this assembly.
 */
namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    public class Overview
    {
        internal Overview()
        {

        }

        public override string ToString()
        {
            // Casting each nullable count to object makes unset counts null, so they print as
            // "-empty-".
            return string.Format("[Overview]: IsError={0}, ErrorDescription={1}, VirtualMachines={2}, SecurityGroups={3};", IsError ? "Yes" : "No", ErrorDescription ?? "-empty-", (object)VirtualMachineInstances ?? "-empty-", (object)SecurityGroups ?? "-empty-");
        }

        public bool IsError { get; internal set; }

        public string ErrorDescription { get; internal set; }

        public int? VirtualMachineInstances { get; internal set; }

        public int? SecurityGroups { get; internal set; }

        public Region Region { get; internal set; }
    }
}
