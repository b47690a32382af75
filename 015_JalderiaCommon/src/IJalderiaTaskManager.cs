using System;

namespace Jalderia.Common
{
    // Defines interface of task manager.
    public interface IJalderiaTaskManager
    {
        // Activates task.
        void SubmitTask(JalderiaTaskId id, object parameter, DateTime taskTiming);

        // Gets task info.
        bool GetTask(ref JalderiaTaskInfo taskInfo);

        // Enumerates tasks.
        JalderiaTaskInfo[] EnumTasks();
     
        // Cancels task.
        void CancelTask(JalderiaTaskId id);
        
        // Pauses task.
        void PauseTask(JalderiaTaskId id);

        // Continues paused task.
        void ContinueTask(JalderiaTaskId id);

        // Waits for task state.
        bool WaitForTaskState(JalderiaTaskId id, JalderiaTaskState taskStateToWaitFor, int timeout);
    
        // Enumerates subtasks.
        JalderiaTaskInfo[] EnumTasks(JalderiaTaskId parentId);
    }
}
