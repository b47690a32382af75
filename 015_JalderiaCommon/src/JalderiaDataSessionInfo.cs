using System;
using System.Collections;

namespace Jalderia.Common
{
    // Structure contains info about backup session
    [Serializable]
    public struct JalderiaDataSessionInfo
    {
        // Data session Id.
        public Guid id;

        // Id of backup policy session was created by.   
        public Guid policyId;

        // Name of backup policy session was created by.
        public string policyName;

        // Id of backup policy component session was created by.
        public JalderiaComponentFlag component;

        // Task timing of data session.
        public DateTime taskTiming;

        // Backup type
        public JalderiaBackupType backupType;

        // Is data session completed.
        public bool completed;

        // Jalderia custom properties
        public Hashtable properties;

        // Data session creation time.
        public DateTime creationTime;

        // Data session completion time.
        public DateTime completionTime;
    }
}
