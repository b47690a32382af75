using System;
using System.Collections.Generic;
using System.IO;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface provides access to event management functionality.
    /// </summary>
    public interface IJalderiaEventManager
    {
        /// <summary>
        /// Fields, filters and orders all use JalderiaEventField as the key type.
        /// </summary>
        IList<JalderiaEventInfo> EnumEvents(JalderiaEventField[] fields, JalderiaSearchFilter<JalderiaEventField>[] filters, JalderiaSearchOrder<JalderiaEventField>[] orders);
        Boolean GetEvent(ref JalderiaEventInfo eventInfo);
        Stream GetEventAttachmentStream(long eventOid);
        void GetEventAttachmentFiles(long eventOid, string destinationFolder);
        event JalderiaEventHandler Logged;
        /// <summary>
        /// Event identifiers are longs, the same type LogEvent returns.
        /// </summary>
        long LastEventOid { get; }
    }
}
