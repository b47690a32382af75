using System.Collections.Generic;

namespace Jalderia.Agent.Common
{
    /// <summary>
    /// One node of an agent's backup item tree (for ESX: server, virtual machine, snapshot, disk).
    /// </summary>
    public interface IJalderiaBackupItem
    {
        IEnumerable<IJalderiaBackupItem> Items { get; }

        IJalderiaBackupItem Parent { get; }

        string Name { get; }

        string Text { get; }

        object Tag { get; }

        int ItemCount { get; }
    }
}
