/*
 * Declares plain data holders for virtual machine disk change extents, disk and config file
 * details, navigation and state. It also declares an internal helper that turns each task's 0–100
 * progress into one overall 0–100 value and passes it to a callback. NextTask must be called
 * between tasks so that later reports land in the next task's slice.
 */
using System;
using System.Runtime.CompilerServices;
using Jalderia.VMware.vSphereWebServicesSDK;

// Ignore Spelling: Jalderia

namespace Jalderia.VMware.vSphereWebServicesSDK
{
    public class JalderiaDiskChangeExtent
    {
        public long length;
        public long start;
    }

    public class JalderiaDiskChangeInfo
    {
        public JalderiaDiskChangeExtent[] changedArea;
        public long length;
        public long startOffset;
    }

    public class VirtualMachineDiskFileInfo
    {
        public string baseDiskFileName;
        public string backingHostFileName;
        public long backingHostFileCapacityInKB;
        public string diskUuid;
        public string diskLabel;
        public string changeId;
        public int deviceKey;
    }

    public class VirtualMachineConfigFileInfo
    {
        public string configFileName;
        public long configFileSizeInBytes;
    }

    public class VirtualMachineNavigationInfo
    {
        public string inventoryPath;
        public string uuid;
    }

    public class VirtualMachineStateInfo
    {
        public string vmName;
        public string guestOsId;
        public string powerState;
        public int faultToleranceRole;
    }

    internal class TotalProgressUpdater
    {
	    private int tasksCount; // total tasks count
	    private int currentTask; // current task
	    private int oneTaskRange; // number of points for single task to progress bar
	    private int remainder; // used to set 100%
	    private JalderiaEsxUpdateTaskProgress UpdateTotalProgress;

        public TotalProgressUpdater(JalderiaEsxUpdateTaskProgress UpdateTotalProgress, int tasksCount)
	    {
		    this.tasksCount = tasksCount;
		    this.UpdateTotalProgress = UpdateTotalProgress;
		    // Each task gets an equal integer share of 100 points. For example, 3 tasks give 33
		    // points each, with a remainder of 1.
		    oneTaskRange = 100 / this.tasksCount;
		    remainder = 100 % this.tasksCount;
		    Console.WriteLine("count {0} range {1} remainder {2}",tasksCount,oneTaskRange,remainder);
	    }

        public void UpdateProgress(string state, string error, Object progress)
        {
            // Reports with no callback or with null progress are dropped, so the callback is not
            // invoked.
            if (UpdateTotalProgress != null && progress != null)
            {

                // Progress must be a boxed int, because unboxing any other type throws.
                int progressValue = (int)progress;

                // The task's percentage is scaled into its slice and offset by the slices already
                // completed. For example, task index 1 of 3 at 50% gives 16 + 33 = 49.
                int delta = oneTaskRange * progressValue / 100;
                int value = oneTaskRange * currentTask + delta;

                Console.WriteLine("current {0} value {1} delta {2} total {3}",currentTask, progressValue, delta, value);

                // The slices add up to 100 minus the remainder, so a finished last task (99 for 3
                // tasks) is raised to exactly 100.
                if (value == 100-remainder) value = 100;// hack

                UpdateTotalProgress(state, error, value);
            }
        }

        public void NextTask()
	    {
		    currentTask++;
	    }
    }
}
