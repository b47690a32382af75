/*
 * Keeps an in-memory table of snapshot tasks keyed by task id, shared through one lazily created
 * instance returned by GetInstance. Callers register a task with AddTaskStatus, move it forward
 * with the progress and status update methods, and poll it with GetTaskStatus. GetTaskStatus drops
 * a task from the table once it is read in the Done, Abort or Error state. AreLunsBusy checks a
 * comma-separated LUN list against every task not in one of those states. Each method that touches
 * the table locks the instance itself, so these calls do not interleave.
 */
using System;
using System.Collections.Generic;
using log4net;


namespace ZENRATEC.SnapAgent.Util
{
    public class TaskManager
    {
        #region member variable

        private static readonly ILog _log = LogManager.GetLogger(typeof(TaskManager));

        /// <summary>
        /// Stored in TaskStatus.State as its int value, so Done is 0 and the others count up from 1
        /// in declaration order. Done, Abort and Error are treated as finished by GetTaskStatus and
        /// AreLunsBusy.
        /// </summary>
        public enum TaskState
        {
            Done = 0,
            Idel,
            Running,
            Abort,
            Error,
            Unknow
        }

        /// <summary>
        /// Stored in TaskStatus.SnapAction as its int value, with takeSnapshot being 0.
        /// </summary>
        public enum SnapAction
        {
            takeSnapshot = 0,
            revertSnapshot,
            unknown
        }

        /// <summary>
        /// One task's record. The constructor stores both enums as ints, so readers compare State
        /// and SnapAction against casts of the enum values.
        /// </summary>
        public class TaskStatus
        {
            public string TaskId { get; set; }
            public int State { get; set; }
            private int _progress;
            public int Progress
            {
                get
                {
                    return _progress;
                }
                set
                {
                    // Caps the value at 100 but leaves negatives as given; for example, 90 plus an
                    // increase of 25 is stored as 100.
                    _progress = value > 100 ? 100 : value;
                }
            }
            public int SnapAction { get; set; }
            /// <summary>
            /// Comma-separated LUN ids that AreLunsBusy splits and compares.
            /// </summary>
            public string TaskLunNaa { get; set; }
            public int ResultCode { get; set; }
            public String ResultMessage { get; set; }
            public TaskStatus(string taskId, string taskLunNaa, TaskManager.TaskState state, int progress, TaskManager.SnapAction snapAction, int resultCode, string resultMessage)
            {
                this.TaskId = taskId;
                this.State = (int)state;
                this.Progress = progress;
                this.SnapAction = (int)snapAction;
                this.ResultCode = resultCode;
                this.ResultMessage = resultMessage;
                this.TaskLunNaa = taskLunNaa;
            }
        }

        /// <summary>
        /// Maps task id to record; a later AddTaskStatus with the same id replaces the earlier
        /// entry.
        /// </summary>
        protected Dictionary<string, TaskStatus> _taskStatusMap = new Dictionary<string, TaskStatus>();
        #endregion

        #region public method
        #region for singleton usage
        protected static TaskManager _this = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static TaskManager GetInstance()
        {

            if (_this == null)
            {
                _this = new TaskManager();
            }

            return _this;

        }
        #endregion

        #region private
        private TaskManager() { }
        #endregion

        #region common method
        public TaskStatus AddTaskStatus(string taskId, string taskLunNaa, TaskManager.TaskState state, int progress, TaskManager.SnapAction snapAction, int resultCode, string resultMessage)
        {
            return AddTaskStatus(new TaskStatus(taskId, taskLunNaa, state, progress, snapAction, resultCode, resultMessage));
        }

        /// <summary>
        /// Inserts or replaces by TaskId and returns the object passed in, so the caller holds a
        /// live reference to the stored record.
        /// </summary>
        public TaskStatus AddTaskStatus(TaskStatus taskStatus)
        {
            lock (this)
            {
                this._taskStatusMap[taskStatus.TaskId] = taskStatus;
                return taskStatus;
            }
        }

        /// <summary>
        /// Adds to the stored value through the capping setter and returns the record, or null if
        /// the id is not present.
        /// </summary>
        public TaskStatus IncreaseTaskStatusProgress(string taskId, int progress)
        {
            lock (this)
            {
                if (_taskStatusMap.ContainsKey(taskId))
                {
                    TaskStatus taskStatus = _taskStatusMap[taskId];
                    taskStatus.Progress += progress;
                    return taskStatus;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets progress outright rather than adding to it. Any exception, such as one from a null
        /// id, is caught and reported as null, the same as an unknown id.
        /// </summary>
        public TaskStatus UpdateTaskStatusProgress(string taskId, int progress)
        {
            lock (this)
            {
                try
                {
                    if (_taskStatusMap.ContainsKey(taskId))
                    {
                        TaskStatus taskStatus = _taskStatusMap[taskId];
                        taskStatus.Progress = progress;
                        return taskStatus;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a new record from the arguments, so every field of the stored task is replaced,
        /// not only the state.
        /// </summary>
        public TaskStatus UpdateTaskStatus(string taskId, string taskLunNaa, TaskManager.TaskState state, int progress, TaskManager.SnapAction snapAction, int resultCode, string resultMessage)
        {
            return UpdateTaskStatus(new TaskStatus(taskId, taskLunNaa, state, progress, snapAction, resultCode, resultMessage));
        }

        public TaskStatus UpdateTaskStatus(TaskStatus taskStatus)
        {
            lock (this)
            {
                // The Error state is logged before the lookup, so a failure is logged even when
                // the id is no longer in the table.
                if (taskStatus.State == (int)TaskState.Error)
                {
                    _log.Error(string.Format("Task failed! taskId {0}, taskLunNaa {1}, state {2}, progress {3}, snapAction {4}, resultCode {5}, resultMessage {6}",
                        taskStatus.TaskId, taskStatus.TaskLunNaa, taskStatus.State, taskStatus.Progress, taskStatus.SnapAction, taskStatus.ResultCode, taskStatus.ResultMessage));
                }

                // Only replaces an existing entry; an unknown id returns null and nothing is
                // inserted.
                if (_taskStatusMap.ContainsKey(taskStatus.TaskId))
                {
                    _taskStatusMap[taskStatus.TaskId] = taskStatus;
                    return taskStatus;
                }
                else
                {
                    return null;
                }
            }
        }

        public TaskStatus GetTaskStatus(string taskId)
        {
            lock (this)
            {
                if (_taskStatusMap.ContainsKey(taskId))
                {
                    TaskStatus taskStatus = _taskStatusMap[taskId];

                    // Finished tasks are removed as they are returned, so a poller sees the final
                    // status once and a second call for the same id returns null.
                    switch (taskStatus.State)
                    {
                        case (int)TaskState.Done:
                        case (int)TaskState.Abort:
                        case (int)TaskState.Error:
                            _taskStatusMap.Remove(taskId);
                            break;
                        default:
                            break;
                    }
                    return taskStatus;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any requested LUN equals a LUN of an unfinished task; for
        /// example, a request for "a,b" against a Running task with "c,b" gives true. Matching is
        /// exact and case-sensitive, so spaces around commas count as part of the id. Both the
        /// argument and each stored TaskLunNaa must be non-null, because Split is called on them.
        /// </summary>
        public Boolean AreLunsBusy(string taskLunNaa)
        {
            lock (this)
            {
                string[] requestTaskNaaArr = taskLunNaa.Split(new char[] { ',' });
                foreach (KeyValuePair<string, TaskStatus> task in _taskStatusMap)
                {
                    TaskStatus taskStatus = task.Value;
                    string[] existTaskNaaArr = taskStatus.TaskLunNaa.Split(new char[] { ',' });

                    switch (taskStatus.State)
                    {
                        case (int)TaskState.Done:
                        case (int)TaskState.Abort:
                        case (int)TaskState.Error:
                            break;
                        default:
                            {
                                foreach (string requestlun in requestTaskNaaArr)
                                {
                                    foreach (string existlun in existTaskNaaArr)
                                    {
                                        if (existlun == requestlun)
                                        {
                                            _log.Info(string.Format("LUN {0} is busy in Task {1}.", existlun, taskStatus.TaskId));
                                            return true;
                                        }

                                    }
                                }
                                break;
                            }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Does nothing when the id is absent.
        /// </summary>
        public void RemoveTaskStatus(string taskId)
        {
            lock (this)
            {
                if (_taskStatusMap.ContainsKey(taskId))
                {
                    _taskStatusMap.Remove(taskId);
                }
            }
        }
        #endregion
        #endregion
    }

}
