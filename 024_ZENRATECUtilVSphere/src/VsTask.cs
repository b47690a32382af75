/*
 * Base for task wrappers: the task's info is fetched once, on first read, by the subclass's
 * GetTaskInfo, and kept in _taskInfo.
 */
using Vim25Api;


namespace ZENRATEC.Util.VSphere
{
    public abstract class VsTask : VsObject
    {
        protected TaskInfo _taskInfo;

        public TaskInfo TaskInfo
        {
            get
            {
                // GetTaskInfo's return value is ignored. If it leaves _taskInfo null, this returns
                // null and the next read tries the fetch again.
                if (_taskInfo == null) { GetTaskInfo(); }
                return _taskInfo;
            }
        }

        public abstract bool GetTaskInfo();
        protected VsTask(VsUtil vsUtil, ManagedObjectReference vimMor):base(vsUtil, vimMor)
        {
            
        }
    }
}
