/*
 * Fills the caller's three tables with all page rows, report pages left-joined to reports on
 * matching query text, and one row of refresh and asset-dashboard settings.
 */
using System.Data;

namespace GARTATRO.CF
{
    public static class Dashboard
    {
        public static void Load(ref DataTable Advancedsettings, ref DataTable Pages, ref DataTable Reportpages)
        {
            Pages = DB.ExecuteDataset("SELECT * FROM tsyspages");
            Reportpages = DB.ExecuteDataset("SELECT * FROM tsysreportpages LEFT OUTER JOIN tsysreports ON tsysreportpages.HomepageQuery = tsysreports.Reportquery");
            Advancedsettings = DB.ExecuteDataset("SELECT top 1 Reportrefresh,assetdashboard FROM tsysconfig");
        }
    }
}
