/*
 * Lists security group commands; Delete, fixed at zero, is the only one.
 */
namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    public enum SecurityGroupCommands
    {
        Delete = 0
    } 
}
