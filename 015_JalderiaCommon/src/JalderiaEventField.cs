using System;

namespace Jalderia.Common
{
    /// <summary>Event fields.</summary>
    [Serializable]
    public enum JalderiaEventField
    {
        /// <summary>Unique ID of event in event manager's database.</summary>
        EventOid = 0,

        /// <summary>Event identifier (@see JalderiaEventId).</summary>
        EventId,

        /// <summary>Event type (@see JalderiaEventType).</summary>
        Type,

        /// <summary>Event severity (@see JalderiaEventSeverity).</summary>
        Severity,

        /// <summary>Event creation time.</summary>
        CreationTime,

        /// <summary>Name of event source object (typically a name of policy).</summary>
        SourceName,

        /// <summary>Name of event target (typically a name of policy).</summary>
        TargetName,

        /// <summary>Name of policy activated.</summary>
        PolicyName,

        /// <summary>Bit field of @see JalderiaComponentFlag defining components required to perform policy actions.</summary>
        ComponentFlag,

        /// <summary>Id of thread activated the policy.</summary>
        ThreadId,

        /// <summary>True if event has attached binary data.</summary>
        HasAttachment,

        /// <summary>String message having event specific data.</summary>
        Message,

        /// <summary>Attached binary data (for events having HasAttachment == 'true').</summary>
        Data
    }
}
