/*
 * Records an event for a component with severity, type, extra data, attachment files and trailing
 * parameters. One overload names the target and policy by string, the other by Guid, and each
 * returns a long.
 */
using System;
using System.Collections;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface provides access to logger functionality.
    /// </summary>
    public interface IJalderiaEventLogger
    {
        long LogEvent(JalderiaComponentFlag componentFlag, string targetName, string policyName, JalderiaEventSeverity severity, JalderiaEventType type, Hashtable data, string[] attachmentFiles, JalderiaEventId eventId, params Object[] parameters);
        long LogEvent(JalderiaComponentFlag componentFlag, Guid targetId, Guid policyId, JalderiaEventSeverity severity, JalderiaEventType type, Hashtable data, string[] attachmentFiles, JalderiaEventId eventId, params Object[] parameters);
    }
}
