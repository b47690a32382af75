/*
 * Names instance actions with fixed numbers 0 to 6, independent of declaration order.
 */
namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    public enum InstanceCommand
    {
        Run       = 0,
        Terminate = 1,
        Unmonitor = 2,
        Reboot    = 3,
        Monitor   = 4,
        Stop      = 5,
        Start     = 6
    } 
}
