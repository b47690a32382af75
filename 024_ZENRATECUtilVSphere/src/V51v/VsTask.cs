/*
 * Loads a task's info property into _taskInfo. VsHostDatastoreBrowser reads TaskInfo.result from
 * such a wrapper after waiting for the task to finish.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsTask : ZENRATEC.Util.VSphere.VsTask {
        public VsTask(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }

        public override bool GetTaskInfo() {
            _taskInfo = (Vim25Api.TaskInfo)_vsUtil.GetDynamicProperty(_vimMor, "info");
            return true;
        }
    }
}
