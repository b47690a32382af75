/*
 * Callback that receives current and total step counts during virtual machine work.
 */
namespace Jalderia.Common
{
    public interface IJalderiaEsxVirtualMachineProgressHandler
    {
        void OnProgress(int current, int total);
    }
}
