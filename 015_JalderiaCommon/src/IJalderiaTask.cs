using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Represents the unique identificator of a task,
    /// executing by the replication server.
    /// Task Id consists of the policy id, computer id
    /// and additionally - the component flag of the component,
    /// for which the task is executed
    /// </summary>
    [Serializable]
    public struct JalderiaTaskId
    {
        /// <summary>
        /// Id of the policy, which is being executed by the task
        /// </summary>
        public Guid policyId;

        /// <summary>
        /// Id of the computer, for which the task is being executed
        /// </summary>
        public Guid computerId;

        /// <summary>
        /// Identificator of the component, for which the task is being executed
        /// </summary>
        public JalderiaComponentFlag componentFlag;

        /// <summary>
        /// Creates new instance of the task identificator with the policy id, specified as parameter
        /// </summary>
        /// <param name="policyId">Id of the policy, which is executed by the created task</param>
        public JalderiaTaskId(Guid policyId)
            : this(policyId, Guid.Empty, JalderiaComponentFlag.Unknown)
        {
        }

        /// <summary>
        /// Creates new instance of the task identificator with the policy id,
        /// computer id and id of the component, for which the task is being executed
        /// </summary>
        /// <param name="policyId">Id of the policy, which is executed by the created task</param>
        /// <param name="computerId">Id of the computer, which is involved by the policy, being executed by the created task</param>
        /// <param name="componentId">Id of the component, which is involed by the policy, being executed by the created task</param>
        public JalderiaTaskId(Guid policyId, Guid computerId, JalderiaComponentFlag componentId)
        {
            // All three fields take part in equality and hashing. Two tasks for the same policy
            // and computer but different components are therefore different ids.
            this.policyId = policyId;
            this.computerId = computerId;
            this.componentFlag = componentId;
        }

        /// <summary>
        /// Compares the JALDERIA task identificator with an object, specified
        /// </summary>
        /// <param name="obj">The object, to compare</param>
        /// <returns>
        /// <b>true</b> if object is the instance of the JALDERIA task id and it contains the same
        /// policy id, computer id and component flag as the current task id
        /// 
        /// <b>false</b> otherwise
        /// </returns>
        public override bool Equals(object obj)
        {
            // A boxed JalderiaTaskId unboxes into the nullable. Null or any other type gives null, and
            // so false.
            JalderiaTaskId? taskId = obj as JalderiaTaskId?;
            if (taskId == null) return false;

            return (this.policyId == taskId.Value.policyId) &&
                (this.computerId == taskId.Value.computerId) &&
                (this.componentFlag == taskId.Value.componentFlag);
        }

        /// <summary>
        /// Gets the hash function of the current task id
        /// </summary>
        /// <returns>Hash function value (integer value, which should be the same for the two JALDERIA task ids, 
        /// if they are equal in means of JALDERIA. the values differ, then the task ids are not equal</returns>
        public override int GetHashCode()
        {
            // This uses the same three fields as Equals, so equal ids always hash alike. XOR
            // ignores order, so ids with policy and computer ids swapped also hash alike; only
            // Equals tells them apart.
            return policyId.GetHashCode() ^ computerId.GetHashCode() ^ componentFlag.GetHashCode();
        }

        /// <summary>
        /// Compares two JALDERIA task ids to be equal (the policy id, computer id and component flag should be the same for the task ids to be equal)
        /// </summary>
        /// <param name="taskIdLeft">Left JALDERIA task id parameter</param>
        /// <param name="taskIdRight">Right JALDERIA task id parameter</param>
        /// <returns>
        /// <b>true</b> if the task ids have the same policy id, computer id and component flag,
        /// else otherwise
        /// </returns>
        public static bool operator ==(JalderiaTaskId taskIdLeft, JalderiaTaskId taskIdRight)
        {
            // This goes through Equals, so == and != always agree with Equals and with
            // GetHashCode.
            return taskIdLeft.Equals(taskIdRight);
        }

        /// <summary>
        /// Compares two JALDERIA task ids to be not equal (i.e. policy id, computer id or component flag of the task ids differ)
        /// </summary>
        /// <param name="taskIdLeft">Left JALDERIA task id instance</param>
        /// <param name="taskIdRight">Right JALDERIA task id instance</param>
        /// <returns>
        /// <b>true</b> if left task id instance differs from the right one in means of policy id, computer id or component flag,
        /// else otherwise
        /// </returns>
        public static bool operator !=(JalderiaTaskId taskIdLeft, JalderiaTaskId taskIdRight)
        {
            // Defined as the negation of ==, so the two operators can never both be true.
            return !(taskIdLeft == taskIdRight);
        }

        /// <summary>
        /// Returns the empty task identificator
        /// </summary>
        /// <remarks>
        /// The identificator has policy id and computer id set to Guid.Empty
        /// and component flag set to Unknown
        /// </remarks>
        public static JalderiaTaskId Empty
        {
            // A new value is built on every read. It equals any id holding two empty Guids and
            // Unknown.
            get { return new JalderiaTaskId(Guid.Empty); }
        }
    }

    /// <summary>
    /// Represents the item of the JALDERIA task state history
    /// </summary>
    [Serializable]
    public struct JalderiaTaskStateHistoryItemInfo
    {
        /// <summary>
        /// The state, which was passed by the task at the time, specified
        /// </summary>
        public JalderiaTaskState state;

        /// <summary>
        /// The time of changing the state
        /// </summary>
        public DateTime time;

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        override public string ToString()
        {
            // "g" is the culture's short date plus short time, so seconds are dropped. Two changes
            // within the same minute show the same stamp.
            return string.Format("[{0:g}] {1}", time, state);
        }

    }
    /// <summary>
    /// Represents the task progress counter
    /// </summary>
    [Serializable]
    public struct JalderiaTaskProgressCounterInfo
    {
        /// <summary>
        /// Stores the name of the counter
        /// </summary>
        public string name;

        /// <summary>
        /// Additional information about the progress counter
        /// </summary>
        public string description;

        /// <summary>
        /// Type of the progress counter (can be one of the predefined types or specified by the application)
        /// </summary>
        public JalderiaTaskProgressCounterType type;

        /// <summary>
        /// Value, the task step begins with and completes at when the value is achieved by the "value" field
        /// </summary>
        public long maxValue;

        /// <summary>
        /// The current value of the parameter, provided in this progress counter
        /// </summary>
        public long value;

        /// <summary>
        /// The time of the progress counter fixation
        /// </summary>
        public DateTime time;

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            // A null description prints as empty. A counter at 3 of 10 shows "name - description:
            // 3/10 (type)".
            return string.Format("{0} - {1}: {2}/{3} ({4})", name, description ?? "", value, maxValue, type);
        }
    }

    /// <summary>
    /// Represents the currently executing task info
    /// </summary>
    [Serializable]
    public struct JalderiaTaskInfo : IFormattable
    {
        /// <summary>
        /// Id of the task, executing the policy on the replica, defined by the parameter
        /// </summary>
        public JalderiaTaskId id;

        /// <summary>
        /// The current state of the task
        /// </summary>
        public JalderiaTaskState state;

        /// <summary>
        /// An array of the task progress counters
        /// </summary>
        public JalderiaTaskProgressCounterInfo[] progressCounters;

        /// <summary>
        /// History of the task states fixed by this task
        /// </summary>
        public JalderiaTaskStateHistoryItemInfo[] stateHistory;

        /// <summary>
        /// The policy, executed by this task
        /// </summary>
        public JalderiaPolicyInfo policy;

        /// <summary>
        /// An array of rules of the policy, executed by this task
        /// </summary>
        public JalderiaPolicyRuleInfo[] policyRules;

        /// <summary>
        /// An array of child tasks, executed by this task
        /// </summary>
        public JalderiaTaskInfo[] childTasks;

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            // The order here is policy, component, computer, which differs from the field order of
            // JalderiaTaskId.
            return string.Format("policy id = {0}; component = {1}; computer = {2}; state = {3}",
                id.policyId, id.componentFlag, id.computerId, state);
        }

        /// <summary>
        /// Converts the object value to a string
        /// </summary>
        /// <param name="format">output format</param>
        /// <param name="formatProvider">format provider for the output format</param>
        /// <returns>a string representation of the value</returns>
        public string ToString(String format, IFormatProvider formatProvider)
        {
            // The format argument is not used. A null provider falls back to ToString(), which
            // formats with the current culture.
            if (formatProvider == null) return this.ToString();
            return string.Format(formatProvider, "policy id = {0}; component = {1}; computer = {2}; state = {3}",
                id.policyId, id.componentFlag, id.computerId, state);
        }
    }
}
