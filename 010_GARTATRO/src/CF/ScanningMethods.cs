/*
 * Loads the data behind the scanning pages from the database and, for the queue view, writes it
 * back to the browser as JSON. Each Load chooses a scan server from the request's "server" value,
 * falling back to the first row of tsysASServers. It then either fills the caller's ref variables
 * or writes the result straight to the response. ScanningMethods.Load fetches one server's scan
 * settings, filters, schedules and exclusions, but only on the first page load. ScanningQueue.Load
 * and ScanningQueueActions.Load both read tsysCurrentScans and split the scans into processing and
 * queued counts. ClearQueue sets a per-server flag in tsysASServers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

namespace GARTATRO.CF
{
    /// <summary>
    ///:  this does all of the retrievals from the database for the scanning page.
    /// </summary>
    public static class ScanningMethods
    {
        // Load local info (scan servers - server details- domains - OU's -Site filter - workgroup filter - IP ranges - IP's to exclude - eventlog sched- AD sched)
        public static void Load(ref string scanserver, ref DataTable serverDetails, ref DataTable domains,
            ref DataTable oUfilter, ref DataTable sitefilter, ref DataTable workgroups, ref DataTable ipscanranges,
            ref DataTable ipExclude, ref DataTable eventlogschedule, ref DataTable scheduledscan,
            ref DataTable Donotscan, ref DataTable ExcludeDomain, ref DataTable userschedule,ref DataTable servers,
            ref DataTable IPRangeCredentials, ref DataTable AssetGroupScan, ref DataTable AssetTypeScan, ref DataTable reportScan,ref DataTable ExcludeType)
        {
            // The current handler is cast to a Page only to read IsPostBack below, so this throws
            // if the request is not served by a Page.
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // The server list is loaded on every request, postback or not, so the selector stays
            // filled.
            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            scanserver = context.Request["Server"];
            if (scanserver == null)
            {
                // Needs at least one row in tsysASServers; with an empty table, Rows[0] throws.
                scanserver = servers.Rows[0]["Servername"].ToString();
            }

            // On a postback, every ref table except servers keeps whatever value the caller passed
            // in. The rest of the settings are only fetched on the first load.
            if (!page.IsPostBack)
            {

                serverDetails = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                domains = DB.ExecuteDataset("SELECT * FROM tsysASDomains WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                oUfilter = DB.ExecuteDataset("SELECT * FROM tsysASOU WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                sitefilter = DB.ExecuteDataset("SELECT * FROM tsysASSites WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                workgroups = DB.ExecuteDataset("SELECT * FROM tsysASWorkgroups WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                // IP ranges come back sorted by their start address.
                ipscanranges = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE Servername=@p1 order by Ipstart", DB.NewDBParameter("@p1", scanserver));

                ipExclude = DB.ExecuteDataset("SELECT * FROM tsysIPExclude WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                eventlogschedule = DB.ExecuteDataset("SELECT * FROM tsyslogschedule WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                scheduledscan = DB.ExecuteDataset("SELECT * FROM tsysAdsischedule WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                userschedule = DB.ExecuteDataset("SELECT * FROM tsysUserSchedule WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                // Credentials are joined to ranges through tsysIPScanRanges so only ranges owned
                // by this server are included. Rows are sorted by range and then Priority, so each
                // range's credentials appear in priority order.
                IPRangeCredentials = DB.ExecuteDataset(@"SELECT DISTINCT tsysIPRangeCredentials.IPrangeID, tsysIPRangeCredentials.CredID, tsysIPRangeCredentials.Priority, tsysCredentials.Credname, 
                                                        tsysCredentials.Username, tsysCredentials.Credtype FROM tsysIPRangeCredentials INNER JOIN 
                                                        tsysCredentials ON tsysIPRangeCredentials.CredID = tsysCredentials.CredID INNER JOIN
                                                        tsysIPScanRanges ON tsysIPScanRanges.IPrangeID = tsysIPRangeCredentials.IPrangeID WHERE tsysIPScanRanges.Servername = @p1
                                                        ORDER BY tsysIPRangeCredentials.IPrangeID, tsysIPRangeCredentials.Priority", DB.NewDBParameter("@p1", scanserver));

                // tsysAssetGroupScan holds three kinds of rows, told apart by Type: '1' asset
                // groups here, '2' asset types and '3' reports below. The inner joins drop any row
                // whose group, type or report no longer exists.
                AssetGroupScan = DB.ExecuteDataset(@"SELECT tsysAssetGroupScan.*, tblAssetGroups.AssetGroup, tblAssetGroups.Dynamic FROM tsysAssetGroupScan, tblAssetGroups 
                                                        WHERE tsysAssetGroupScan.Type='1' AND tsysAssetGroupScan.Servername=@p1 
                                                        AND tsysAssetGroupScan.AssetGroupID=tblAssetGroups.AssetGroupID", DB.NewDBParameter("@p1", scanserver));

                AssetTypeScan = DB.ExecuteDataset(@"SELECT tsysAssetGroupScan.*, tsysAssetTypes.AssetTypename, AssetTypeIcon16 AS Icon FROM tsysAssetGroupScan, tsysAssetTypes 
                                                        WHERE tsysAssetGroupScan.Type='2' AND tsysAssetGroupScan.Servername=@p1 
                                                        AND tsysAssetGroupScan.AssetType=tsysAssetTypes.AssetType", DB.NewDBParameter("@p1", scanserver));

                // Reports are matched on the report's query text rather than an ID.
                reportScan = DB.ExecuteDataset(@"SELECT tsysAssetGroupScan.*, tsysReports.ReportTitle FROM tsysAssetGroupScan, tsysReports 
                                                        WHERE tsysAssetGroupScan.Type='3' AND tsysAssetGroupScan.Servername=@p1 
                                                        AND tsysAssetGroupScan.Report = tsysReports.ReportQuery", DB.NewDBParameter("@p1", scanserver));

                // Returns only the type name, icon and type key of each excluded asset type,
                // sorted by name.
                ExcludeType = DB.ExecuteDataset("select b.AssetTypename, b.AssetTypeIcon16, b.AssetType from tsysAssetTypeExclude a, tsysAssetTypes b where a.AssetType = b.AssetType AND ServerName=@p1 order by AssetTypename", DB.NewDBParameter("@p1", scanserver));
                
                ExcludeDomain = DB.ExecuteDataset("SELECT * FROM tsysDomainExclude WHERE ServerName=@p1 ORDER BY DomainName", DB.NewDBParameter("@p1", scanserver));

                Donotscan = DB.ExecuteDataset("SELECT * FROM TsysDonotscan WHERE ServerName=@p1 ORDER BY AssetName", DB.NewDBParameter("@p1", scanserver));
                            
            }
      
        
        }


    }


    /// <summary>
    /// Fills the caller's variables for the queue page's banner and the two scan lists of the
    /// selected server.
    /// </summary>
    public static class ScanningQueue
    {

        public static void Load(ref DataTable Ipscanp, ref int Ipscanproc, ref string Scanserver,
                ref DataRow Serverinfo, ref DataTable Servers, ref DataTable Windowsscanning, ref int Windowsscanproc, ref string license)
        {
            // SQL to get the Settings from the database. Banner at the top.

            Servers = DB.ExecuteDataset("SELECT Servicestarted,Servicelastpolled,[Servername], activescanning, workgroupscanning, Version, Computerscanned FROM [tsysASServers]  ORDER BY Servername");
            // The request's "server" value wins. Otherwise the first server in name order is used,
            // which again needs a non-empty table.
            Scanserver = HttpContext.Current.Request["server"] ?? Servers.Rows[0]["Servername"].ToString(); // If the request is null, then pick the first value in the query

            foreach (DataRow row in Servers.Rows) // iterate over the rows to pick the correct server
            {
                // The match ignores case. If no row matches, Serverinfo keeps the value the caller
                // passed in.
                if (row["Servername"].ToString().ToLowerInvariant() == Scanserver.ToLowerInvariant())
                {
                    Serverinfo = row;
                    break;
                }
            }

            // Appending an empty string turns the edition into text, so a null edition becomes "".
            license = User.Current().License.Edition + "";

            // Scan types 3 and up form the IP list and types 2 and below the Windows list. Both
            // are sorted by type, then highest priority first, then oldest ScanID.
            Ipscanp = DB.ExecuteDataset("SELECT * FROM [tsysCurrentScans] WHERE scantype>=3 AND Scanserver=@server ORDER BY ScanType desc, Priority desc, ScanID asc", DB.NewDBParameter("@server", Scanserver));
            Windowsscanning = DB.ExecuteDataset("SELECT * FROM [tsysCurrentScans] WHERE scantype<=2 AND Scanserver=@server ORDER BY ScanType desc, Priority desc, ScanID asc", DB.NewDBParameter("@server", Scanserver));

            // Only type 4 counts as processing in the IP list and type 2 in the Windows list. The
            // other rows in each list are waiting. For example, 7 IP rows with 2 of type 4 means 2
            // processing and 5 queued.
            Ipscanproc = Ipscanp.Select("scantype = 4").Count(); // number of active IP range scans
            Windowsscanproc = Windowsscanning.Select("scantype = 2").Count();  // number of active workgroup and windows scans
        }


    }
    public static class ScanningQueueActions
    {
        /// <summary>
        /// Uses the event-handler signature but reads everything from HttpContext.Current. The
        /// queue snapshot is written directly into the response body as JSON.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
        
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            DataRow serverdetails = null;
            

           
            // Without a "server" value the first row is taken in whatever order the database
            // returns, since this query has no ORDER BY. With a value, a matching row must exist
            // or Rows[0] throws.
            if (context.Request["server"] == null)
            {
                serverdetails = DB.ExecuteDataset(
                     @"SELECT Servicestarted,Servicelastpolled,[Servername], activescanning, workgroupscanning, Version, Computerscanned FROM [tsysASServers]"
                 ).Rows[0];
            }
            else
            {
                serverdetails = DB.ExecuteDataset(
                    @"SELECT Servicestarted,Servicelastpolled,[Servername], activescanning, workgroupscanning, Version, Computerscanned FROM [tsysASServers] WHERE Servername=@p1"
               , DB.NewDBParameter("@p1", context.Request["server"])).Rows[0];

            }

            // The server name stored in the row is used for the scan queries, not the raw request
            // value.
            string serverName = serverdetails["Servername"].ToString();




            DataTable Ipscanp = DB.ExecuteDataset(
                "SELECT * FROM [tsysCurrentScans] WHERE scantype>=3 AND Scanserver=@server ORDER BY ScanType desc, Priority desc, ScanID asc",
                DB.NewDBParameter("@server", serverName)
            );
            DataTable Windowsscanning = DB.ExecuteDataset(
                "SELECT * FROM [tsysCurrentScans] WHERE scantype<=2 AND Scanserver=@server ORDER BY ScanType desc, Priority desc, ScanID asc",
                DB.NewDBParameter("@server", serverName)
            );
            int Ipscanproc = Ipscanp.Select("scantype = 4").Count(); // number of active IP range scans
            int Windowsscanproc = Windowsscanning.Select("scantype = 2").Count();  // number of active workgroup and windows scans

            

            Dictionary<string, List<string[]>> primedictionary = new Dictionary<string, List<string[]>>();

            // serverstat is 0 when the service is reported down and 1 otherwise.
            int varservicestatus = General.ServiceDown(serverName) ? 0 : 1;
                    
            // Every value in the dictionary is a list of string arrays, so single values are
            // wrapped as one list holding one one-element array.
            primedictionary.Add("totalscanned", new List<string[]> { new string[] { serverdetails["Computerscanned"].ToString() }});
            // The casts need real datetime values. A database null in Servicestarted or
            // Servicelastpolled would throw here.
            primedictionary.Add("servicestarted", new List<string[]> { new string[] { ((DateTime)serverdetails["Servicestarted"]).ToString(User.Current().DateFormatTime) } });
            primedictionary.Add("servicestopped", new List<string[]> { new string[] { ((DateTime)serverdetails["Servicelastpolled"]).ToString(User.Current().DateFormatTime) } });
            primedictionary.Add("serverstat", new List<string[]> { new string[] { varservicestatus.ToString() } });
            primedictionary.Add("ipscanproccount", new List<string[]> { new string[] { Ipscanproc.ToString() } });
            // The queued count is the total rows minus the processing rows, using the same type
            // split as ScanningQueue.Load.
            primedictionary.Add("Ipscanquecount", new List<string[]> { new string[] { (Ipscanp.Rows.Count - Ipscanproc).ToString() } });
            primedictionary.Add("ActiveWorkgscanproccount", new List<string[]> { new string[] { Windowsscanproc.ToString() } });
            primedictionary.Add("ActiveWorkgscanquecount", new List<string[]> { new string[] { (Windowsscanning.Rows.Count - Windowsscanproc).ToString() } });
            // The two lists are capped by QueueRows, but the counts above are taken from the full
            // tables.
            primedictionary.Add("Ipscanp", QueueRows(Ipscanp));
            primedictionary.Add("Windowsscanning", QueueRows(Windowsscanning));

            page.Response.Write(JSONHelper.ToJSON(primedictionary));
        }

        /// <summary>
        /// Turns up to the first 50 rows into five-string arrays in the order ScanID, target,
        /// Scanserver, Priority, ScanType. All five columns must exist in the table.
        /// </summary>
        private static List<string[]> QueueRows(DataTable mytable)
        {
            List<string[]> returnvalue = new List<string[]>();
            // limit our dataset  to no more than the top 50 results, so the UI never hangs
            int maxResults = 50;
            // The loop bound is the smaller of 50 and the row count. 120 rows yield 50 arrays, 12
            // rows yield 12, and an empty table yields an empty list.
            if(mytable.Rows.Count < maxResults)
            {
                maxResults = mytable.Rows.Count;
            }
            for (int i = 0; i < maxResults; i++)
            {
                string[] row = new string[5];
                row[0] = mytable.Rows[i]["ScanID"].ToString();
                row[1] = mytable.Rows[i]["target"].ToString();
                row[2] = mytable.Rows[i]["Scanserver"].ToString();
                row[3] = mytable.Rows[i]["Priority"].ToString();
                row[4] = mytable.Rows[i]["ScanType"].ToString();
                returnvalue.Add(row);
            }
            return returnvalue;
        }
        
        public static void ClearQueue(string serverName, int type, string scanTarget)
        {                 
                try
                {
                    // Sets the ClearQueue flag on the server's row. Emptying the queue itself is
                    // left to whatever reads this flag.
                    DB.ExecuteNonQuery(@"UPDATE tsysASServers SET ClearQueue=1 WHERE Servername=@p1", DB.NewDBParameter("@p1", serverName));
                    // Writes the current time into AsServers of the Config=1 row of tsysupdate.
                    // Any exception from either update is discarded, so the method returns
                    // normally whether or not the rows changed.
                    DB.ExecuteNonQuery("UPDATE tsysupdate SET AsServers=GetDate() WHERE Config=1");
                }
                catch { }                
        }
    }


    }
