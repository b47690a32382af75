/*
 * Storage add-on that returns report rows, one Hashtable per row, for a requested report type.
 */
using System.Collections.Generic;
using System.Collections;

namespace Jalderia.Common
{
    /// <summary>Reports storage addon interface.</summary>
    public interface IJalderiaReportStorageAddon : IJalderiaStorageAddon
    {
        List<Hashtable> GetReportData(JalderiaReportType reportType);
    }
}
