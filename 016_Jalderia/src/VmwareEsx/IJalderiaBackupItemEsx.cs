/*
 * Extends the backup item contract with typed child enumeration and a summary string for ESX
 * items.
 */
using System.Collections.Generic;
using System.Collections;
using Jalderia.Agent.Common;

namespace Jalderia.VmwareEsx
{
    public interface IJalderiaBackupItemEsx : IJalderiaBackupItem
    {
        IEnumerator<IJalderiaBackupItem> GetEnumerator();

        string GetSummaryInfo();
    }

}
