// Stands in for the Windows API Code Pack's TaskbarManager: the Windows 7 taskbar button's
// progress display. This desktop has no such taskbar, so the calls show nothing.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Normal
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager instance = new TaskbarManager();

        public static TaskbarManager Instance
        {
            get { return instance; }
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
        }
    }
}
