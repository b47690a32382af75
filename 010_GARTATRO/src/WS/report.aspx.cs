/*
 * Serves a report page in two requests. Report_Load fills the caller's ref variables from the
 * query string: the raw URL, title, report name, a string of the "@" parameters, a read-only flag,
 * and tables of history tables and scan servers. JSON_Load runs the named report or takes it from
 * the cache, renames old column names, applies per-column filters posted in the form, sorts,
 * pages, and renders each cell as HTML. It then writes one JSON object to the response. Both read
 * the ambient HttpContext instead of their sender and event arguments, and BuildParameterString
 * turns the "@" keys into a query-string fragment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Linq;
using System.Web;
using GARTATRO.WS.Exclude;

namespace GARTATRO.WS
{
    public static partial class Reportaspx
    {
        /// <summary>
        /// Load the initial parameters regarding the report generation.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Argument of the event.</param>
        /// <param name="url">URL sent.</param>
        /// <param name="title">Title of the report.</param>
        /// <param name="reportname">Name of the report to be executed.</param>
        /// <param name="dbparams">Any parameters present in the job.</param>
        /// <param name="isreadonly">React to a report not being modifiable. Will fetch the report anyway.</param>
        /// <param name="dschanges">Dataset of changes.</param>
        /// <param name="scanServers">Dataset of scanning servers.</param>
        public static void Report_Load(object sender, System.EventArgs e, ref string url, ref string title, ref string reportname, ref string dbparams, ref bool isreadonly, ref DataTable dschanges, ref DataTable scanServers)
        {
            HttpContext curr = HttpContext.Current;
            // url gets the raw, still-encoded query string exactly as sent.
            url = curr.Request.ServerVariables["QUERY_STRING"];

            // Starts as editable; only the "changes" and "all" cases or a name that
            // General.IsReport rejects set it back to true.
            isreadonly = false;

            // grab the url, params, set up default variable values
            title = curr.Request["title"];
            // Request values are already decoded, so this is a second decode; a literal "+" left
            // in the value turns into a space.
            reportname = curr.Server.UrlDecode(curr.Request["det"]);

            // Carries only the "@" keys, as "&@key=value" pairs, e.g. ?det=x&@soft=abc gives
            // "&@soft=abc".
            dbparams = BuildParameterString(curr.Request);

            // Only two names are remapped here; every other report name passes through unchanged.
            switch (reportname)
            {
                case "changes":
                    // The page value (default "Software") goes into the title, and the regex
                    // strips characters outside its class. For example, page "Hard<ware>" gives
                    // "Recent Hardware Changes".
                    title = Regex.Replace("Recent " + (curr.Request["page"] ?? "Software") + " Changes", "[^a-zA-Z0-9-_ ]", "");
                    // Unlike the title, the report name uses the page value unstripped, e.g. page
                    // "Hardware" gives "web50histHardware".
                    reportname = "web50hist" + (curr.Request["page"] ?? "Software");
                    isreadonly = true;
                    // dschanges is assigned only in this branch; for other reports the caller's
                    // value is left as passed in.
                    dschanges = DB.ExecuteDataset("SELECT * FROM tsyshisttables ORDER BY Display");

                    break;
                case "all":
                    isreadonly = true;
                    // reportname stays "all", so the lookup below still runs for it.
                    title = "All reports";
                    break;
            }

            DataTable dt;

            // fetch db title
            if (!string.IsNullOrEmpty(reportname))
            {
                // This check runs after the switch, so a name that General.IsReport rejects is
                // read-only whatever the cases above set.
                if (!General.IsReport(reportname))
                {
                    // Not a custom report, so it cannot be modified.
                    isreadonly = true;
                }

                // A stored title overrides both the query-string title and the titles set in the
                // switch, but only when at least one row comes back.
                dt = DB.ExecuteObject("web50GetReportTitle", DB.NewDBParameter("@p1", reportname));
                if (dt.Rows.Count > 0)
                {
                    title = dt.Rows[0]["reporttitle"].ToString();
                }
            }

            // Loaded on every call, even when no report name was given.
            scanServers = DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY ServerName");
        }

        /// <summary>
        /// Returns a JSON formatted string regarding the report.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Argument of the event.</param>
        public static void JSON_Load(object sender, System.EventArgs e)
        {
            // The handler is cast to Page only to reach the response. Output is written at the end
            // whether or not processing failed.
            Page page = (Page)HttpContext.Current.Handler;
            // jo holds headers, rendered rows and error state. Emsg carries the filtered row count
            // on success and the exception message on failure.
            JsReturnObject jo = new JsReturnObject();

            // Every exception from parsing, querying or rendering lands in the catch at the bottom
            // and is returned as a JSON error, not an HTTP error.
            try
            {       
                HttpContext curr = HttpContext.Current;
                var orderByColumn = "";
                string det = curr.Server.UrlDecode(curr.Request.QueryString["det"]);
                // top is rows per page and page is 1-based (see the loop start below). A missing
                // or non-numeric value makes int.Parse throw, which is reported through jo.Error.
                int top = int.Parse(curr.Request.QueryString["top"]);
                int page_no = int.Parse(curr.Request.QueryString["page"]);
                string report_title = "";
                List<object> parms = new List<object>();

                // The cache key starts with the report name and has each "@" parameter value
                // appended. Requests for the same report with different parameter values therefore
                // get separate cache entries.
                string reportnameCache = det;

                // Prepares the parameters from the query string to use with the parameterized queries.
                foreach (string name in curr.Request.QueryString.Keys)
                {
                    try
                    {
                        // Removes every "amp;" so keys from URLs that escape & as "&amp;" (as the
                        // links built below do) still arrive as "@name".
                        string realname = name.Replace("amp;", "");
                        // Substring throws on an empty or null key; the empty catch just skips
                        // such keys.
                        if (realname.Substring(0, 1) == "@")
                        {
                            // The parameter name keeps its "@" and takes the query-string value as
                            // given.
                            parms.Add(DB.NewDBParameter(realname, curr.Request.QueryString[name]));
                            // Values are appended in key order with no separator between them.
                            reportnameCache += curr.Request.QueryString[name];
                        }
                    }
                    catch { } // this catch prevents errors when counting hyperlink_name and .Substring
                }

                // The in-process cache hands back the stored DataTable itself. The column renames
                // below therefore also change the cached table, which is why each rename first
                // checks that the old name still exists.
                DataTable dt = HttpContext.Current.Cache[reportnameCache] as DataTable;

                // Caching logic, look at cached report, otherwise execute the report and cache it
                if (dt == null || curr.Request.QueryString["cache"] == "0")
                {
                    // Catch exceptions to allow the DataTable to be replaced with a string containing the error message.
                    if (det == "dynamicGroup" && curr.Request.QueryString["@assetgroupid"] != null)
                    {
                        // This branch needs the group id parameter. Without it, "dynamicGroup"
                        // falls through to the IsReport/ExecuteObject branches like any other
                        // name.
                        dt = DynamicGroup.Querybuilder(curr.Request.QueryString["@assetgroupid"]);
                    }
                    else if (det == "all")
                    {
                        // A fixed query listing all stored reports; the "@" parameters are ignored
                        // here.
                        dt = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total, created,CreatedBy, LastChanged, ChangedBy FROM tsysreports order by reporttitle asc");
                    }
                    else if (General.IsReport(det))
                    {
                        // report_title is an out value here; the check at 140 treats any non-empty
                        // text as a database error message.
                        dt = DB.ExecuteReport(det, out report_title, parms.ToArray());
                    }
                    else
                    {
                        dt = DB.ExecuteObject(det, out report_title, parms.ToArray());
                    }
                    // Absolute five-minute expiry with no sliding renewal. The table is stored
                    // before the error check below, so a run that reports an error still replaces
                    // the entry.
                    HttpContext.Current.Cache.Insert(reportnameCache, dt, null, DateTime.Now.AddMinutes(05), System.Web.Caching.Cache.NoSlidingExpiration);
                }

                // One of the database operations had an exception.
                if (report_title != "")
                {   
                    // The message reaches the client through the outer catch. On a cache hit
                    // report_title stays "", so this only fires on a fresh run.
                    throw new Exception(report_title);
                }

                // Moving the icon column to ordinal 0 makes it the first header and the first cell
                // of every row.
                if (dt.DefaultView.Table.Columns["icon"] != null)
                    dt.Columns["icon"].SetOrdinal(0);

                if (dt.DefaultView.Table.Columns["computername"] != null)
                {
                    // legacy compatibility, not used anymore.
                    try
                    {
                        // Setting ColumnName to a name already in the table throws
                        // DuplicateNameException, which the empty catch swallows and leaves the
                        // old name in place.
                        dt.DefaultView.Table.Columns["computername"].ColumnName = "AssetID";
                    }
                    catch { }
                }

                if (dt.DefaultView.Table.Columns["computerunique"] != null)
                {
                    // legacy compatibility, will only trigger once
                    try
                    {
                        // If the table already has an Assetname column, this rename throws and the
                        // column keeps its old name.
                        dt.DefaultView.Table.Columns["computerunique"].ColumnName = "Assetname";
                    }
                    catch { }
                }

                if (dt.DefaultView.Table.Columns["assetunique"] != null)
                {
                    // legacy compatibility, will only trigger once
                    try
                    {
                        // When computerunique was already renamed to Assetname, this second rename
                        // throws and assetunique stays, which the render switch still handles
                        // under "assetunique".
                        dt.DefaultView.Table.Columns["assetunique"].ColumnName = "Assetname";
                    }
                    catch { }
                }

                // Records the row count before any form filter, so the stored total ignores
                // filtering.
                DB.UpdateReportTotal(det, dt.Rows.Count);

                //
                // Filtering
                //
                List<string> conditions = new List<string>();
                foreach (DataColumn col in dt.Columns)
                {
                    // ticketid is never shown, sorted or filtered, and the row loop skips it the
                    // same way so cells stay aligned with headers.
                    if (col.ColumnName.ToLower() == "ticketid") continue;
                    // hyperlink_name_ columns only supply link text for their matching hyperlink_
                    // column and get no header of their own.
                    if (dt.Columns[col.ColumnName].ColumnName.ToLower().IndexOf("hyperlink_name_") == 0) continue;

                    // "hyperlink_" is 10 characters, so a column "hyperlink_Website" gets the
                    // header "Website". The prefix test is case-insensitive.
                    jo.Columns.Add(dt.Columns[col.ColumnName].ColumnName.ToLower().IndexOf("hyperlink_") == 0 ? dt.Columns[col.ColumnName].ColumnName.Substring(10) : dt.Columns[col.ColumnName].ColumnName);

                    // Look at which column was used to Sort.
                    if (curr.Request.QueryString["orderby"] == col.ColumnName)
                    {
                        orderByColumn = col.ColumnName;
                    }
                    else if (curr.Server.UrlDecode(curr.Request.QueryString["orderby"]) == col.ColumnName)
                    {
                        orderByColumn = col.ColumnName;
                    }
                    else if ("hyperlink_" + curr.Request.QueryString["orderby"] == col.ColumnName)
                    {
                        orderByColumn = col.ColumnName;
                    }
                    else if ("hyperlink_" + curr.Server.UrlDecode(curr.Request.QueryString["orderby"]) == col.ColumnName)
                    {
                        orderByColumn = col.ColumnName;
                    }

                    // Add the filters that are being supplied on the query.
                    string filters = curr.Request.Form[col.ColumnName];
                    if (filters != null)
                    {
                        // Doubling single quotes keeps the value inside the quoted LIKE literal of
                        // the Select expression.
                        filters = filters.Replace("'", "''");
                        // Switching on a bool: DateTime columns get date-aware parsing below, and
                        // all other types get the plain substring match at 326.
                        switch (col.DataType == typeof(DateTime))
                        {
                            case true:
                                // Typed dates split on "/" unless the user's format is yyyy-MM-dd,
                                // in which case they split on "-".
                                String[] ts = filters.Split('/');
                                if (User.Current().DateFormat.Replace("'", "") == "yyyy-MM-dd")
                                {
                                    ts = filters.Split('-');
                                }
                                // Drops one leading zero from the first part, so "03" compares as
                                // "3".
                                if (ts[0].StartsWith("0"))
                                {
                                    ts[0] = ts[0].Remove(0, 1);
                                }

                                // Set only in the dd/MM/yyyy branch when two parts were typed, to
                                // add a second day/month alternative.
                                bool addYear = false;
                                // A single part with no separator skips the format switch and
                                // becomes a substring match at 323.
                                if (ts.Length > 1)
                                {
                                    if (ts[1].StartsWith("0"))
                                    {
                                        ts[1] = ts[1].Remove(0, 1);
                                    }

                                    switch (User.Current().DateFormat.Replace("'", ""))
                                    {
                                        case "dd/MM/yyyy":
                                            // Full date example: "05/03/2021" gives ts
                                            // ["5","3","2021"], so filters is "3/5/2021" and the
                                            // condition is LIKE '3/5/2021%'.
                                            if (ts.Length == 3)
                                            {
                                                filters = ts[1] + "/" + ts[0] + "/" + ts[2];
                                            }
                                            else
                                            {
                                                // "05/03" gives filters "3/5" and addYear. The
                                                // condition becomes LIKE '3/5%' OR (LIKE '5/%' AND
                                                // LIKE '%/3%').
                                                if (ts[1].Length > 0)
                                                {
                                                    filters = ts[1] + "/" + ts[0];
                                                    addYear = true;
                                                }
                                                else
                                                {
                                                    filters = ts[0];
                                                    break;
                                                }
                                            }
                                            conditions.Add("(Convert([" + col.ColumnName + "], System.String) LIKE '" + filters + "%'" + (!addYear ? "" : 
                                                " OR (Convert([" + col.ColumnName + "], System.String) LIKE '" + ts[0] + "/%' AND Convert([" + col.ColumnName + "], System.String) LIKE '%/" + ts[1] + "%')") + ")");
                                            continue;
                                        case "yyyy-MM-dd":
                                            if (ts.Length == 3)
                                            {
                                                if (ts[2].StartsWith("0")) ts[2] = ts[2].Remove(0, 1);
                                                if (ts[1].StartsWith("0")) ts[1] = ts[1].Remove(0, 1);

                                                // Both branches below build month/day/year from
                                                // ts[1], ts[2], ts[0]. For example, "2021-03-15"
                                                // gives LIKE '3/15/2021%'.
                                                if (ts[2].Length > 0)
                                                {
                                                    if (ts[2].Length == 2) //if the typed in year was 2 digit, rearrange the search to get us a match
                                                    {
                                                        filters = ts[1] + "/" + ts[2] + "/" + ts[0];
                                                        conditions.Add("Convert([" + col.ColumnName + "], System.String) LIKE '" + filters + "%'");
                                                    }
                                                    else
                                                    {
                                                        conditions.Add("Convert([" + col.ColumnName + "], System.String) LIKE '" + ts[1] + "/" + ts[2] + "/" + ts[0] + "%'");
                                                    }
                                                }
                                                else //blank year, swap the direction
                                                {
                                                    // "2021-03-" has an empty day part and gives LIKE
                                                    // '%3/%' AND LIKE '%/2021%'.
                                                    conditions.Add("Convert([" + col.ColumnName + "], System.String) LIKE '%" + ts[1] + "/%' AND Convert([" + col.ColumnName + "], System.String) LIKE '%/" + ts[0] + "%'");
                                                }

                                            }
                                            else
                                            {

                                                // Two parts, e.g. "2021-03", give (LIKE '3%' AND
                                                // LIKE '%/2021%') OR LIKE '2021/3%'.
                                                if (ts.Length == 2)
                                                {
                                                    if (ts[1].StartsWith("0")) ts[1] = ts[1].Remove(0, 1);
                                                    if (ts[1].Length == 0)
                                                    {
                                                        // "2021-" has an empty month part. The break sends
                                                        // filters "2021" to the substring match at 323.
                                                        filters = ts[0];
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        conditions.Add("((Convert([" + col.ColumnName + "], System.String) LIKE '" + ts[1] + "%' AND Convert([" + col.ColumnName + "], System.String) LIKE '%/" + ts[0] + "%') OR (Convert([" + col.ColumnName + "], System.String) LIKE '" + ts[0] + "/" + ts[1] + "%'))");
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    // Reached with four or more parts. Only the first
                                                    // part is kept, as a prefix match on the next line.
                                                    filters = ts[0];
                                                }
                                                conditions.Add("Convert([" + col.ColumnName + "], System.String) LIKE '" + filters + "%'");
                                            }
                                            continue;
                                        default:
                                            if (ts.Length == 2)
                                            {
                                                if (ts[1].StartsWith("0")) ts[1] = ts[1].Remove(0, 1);
                                                filters = ts[0] + "/" + ts[1];
                                            }
                                            else
                                            {
                                                filters = ts[0] + "/" + ts[1] + "/" + ts[2];
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    // A single typed number such as "2021" matches anywhere: LIKE
                                    // '%2021%'.
                                    filters = ts[0];
                                }
                                conditions.Add("Convert([" + col.ColumnName + "], System.String) LIKE '%" + filters + "%'");
                                break;
                            default:
                                // Non-date columns use a contains match, e.g. "abc" becomes LIKE
                                // '%abc%'. Convert lets numeric columns be searched as text.
                                conditions.Add("Convert([" + col.ColumnName + "], System.String) LIKE '%" + filters + "%'");
                                break;
                        } 
                    }
                }
                
                // Joins all the conditions with AND (all the conditions need to be true).
                var filter = string.Join(" AND ", conditions.ToArray());

                // Row contents
                List<string> row = new List<string>();

                // Checks if sorting is required by either IP address or Hostname to avoid ASC/DESC issues.
                var isIpAddressColumn = (orderByColumn.ToUpper() == "IP" || orderByColumn.ToLower() == "ip address" || orderByColumn.ToLower() == "ipaddress"
                                        || orderByColumn.ToLower() == "ipstart" || orderByColumn.ToLower() == "ipend" || orderByColumn.ToLower() == "ipv4"
                                        || orderByColumn.ToLower() == "subnetmask" || orderByColumn.ToLower() == "broadcast" || orderByColumn.ToLower() == "defaultipgateway"
                                        || orderByColumn.ToLower() == "dhcpserver" || orderByColumn.ToLower() == "ifipaddress" || orderByColumn.ToLower() == "ifmask"
                                        || orderByColumn.ToLower() == "subnet");

                // Asset names are ordered by the value GetAssetID returns, compared with
                // NumberLikeComparer.
                var isAssetNameColumn = orderByColumn.ToLower() == "assetname";

                // Select the filtered rows in the requested order.
                DataRow[] rows;
                // Only the exact values "desc" and "asc" sort. Anything else returns filtered rows
                // in table order even when orderby matched a column.
                if (curr.Request.QueryString["order"] == "desc")
                {
                    if (isIpAddressColumn)
                    {
                        rows = dt.Select(filter).OrderByDescending(r => IPConversion(r, orderByColumn), new NumberLikeComparer<object>()).ToArray();
                    }
                    else if (isAssetNameColumn)
                    {
                        rows = dt.Select(filter).OrderByDescending(r => GetAssetID(r, "assetname"), new NumberLikeComparer<string>()).ToArray();
                    }
                    else
                    {
                        // Other columns sort through the sort argument of DataTable.Select.
                        rows = dt.Select(filter, orderByColumn + " desc");
                    }
                }
                else if (curr.Request.QueryString["order"] == "asc")
                {
                    if (isIpAddressColumn)
                    {
                        // Ascending IP order is the descending order reversed, so rows with equal
                        // keys come out in reverse table order, unlike the OrderBy at 372.
                        rows = dt.Select(filter).OrderByDescending(r => IPConversion(r, orderByColumn), new NumberLikeComparer<object>()).Reverse().ToArray();
                    }
                    else if (isAssetNameColumn)
                    {
                        rows = dt.Select(filter).OrderBy(r => GetAssetID(r, "assetname"), new NumberLikeComparer<string>()).ToArray();
                    }
                    else
                    {        
                        rows = dt.Select(filter, orderByColumn + " asc");
                    }
                }
                else
                {
                    rows = dt.Select(filter);
                }

                // rcount is the count after filtering, unlike the total recorded by
                // UpdateReportTotal.
                int rcount = rows.Length;

                // Counting Charlie... the number of rows.
                jo.Emsg = rcount.ToString();
                    
                // Calculate the very last row depending on the rows per page restriction.
                int i = page_no * top;
                if (i > rcount)
                {
                    i = rcount;
                }

                // Add the processed row contents to the JSON object AddedRows.
                for (int c = (page_no * top) - top; c <= i - 1; c++)
                {
                    // One list is reused for every row; ToArray at the end copies it into jo.
                    row.Clear();
                    foreach (DataColumn col in dt.Columns)
                    {
                        if (col.ColumnName.ToLower() == "ticketid") continue;
                        if (dt.Columns[col.ColumnName].ColumnName.ToLower().IndexOf("hyperlink_name_") == 0) continue;
                        string rowContent = "";
                        try
                        {
                            // Parsing logic
                            if (dt.Columns[col.ColumnName].ColumnName.ToLower().IndexOf("hyperlink_") == 0)
                            {
                                string hyperlinkName = "undefined";
                                try
                                {
                                    // The link text comes from the matching hyperlink_name_
                                    // column. If that column is missing, the text stays
                                    // "undefined".
                                    hyperlinkName = rows[c]["hyperlink_name_" + dt.Columns[col.ColumnName].ColumnName.Substring(10)].ToString();
                                }
                                catch { }

                                // A value starting with "/" is rebased onto General.PathPrefix(),
                                // e.g. "/report.aspx?x" becomes PathPrefix() + "report.aspx?x". An
                                // empty value makes Substring throw, and the catch at 582 shows it
                                // as plain text.
                                rowContent = "<a target=\"_blanc\" href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(rows[c][col.ColumnName].ToString().Substring(0,1) == "/" ? General.PathPrefix() + rows[c][col.ColumnName].ToString().Substring(1) : rows[c][col.ColumnName].ToString()) + "\">" + curr.Server.HtmlEncode(hyperlinkName) + "</a>";
                            } 
                            else
                            {
                                switch (col.ColumnName.ToLower())
                                {
                                    case "deviceassetid":
                                        // The id is rendered empty; it is only used for the
                                        // deviceassetname link.
                                        rowContent = "";
                                        break;
                                    case "picture":
                                        // The picture value goes out as stored, without HTML
                                        // encoding.
                                        rowContent = rows[c][col.ColumnName].ToString();
                                        break;

                                    case "icon":
                                    case "icon2":
                                        // An empty icon value leaves the cell as "".
                                        if (rows[c][col.ColumnName].ToString() != "")
                                        {
                                            rowContent = "<img width='10' height='10' valign='top' style='margin-top:2px;margin-bottom:2px' src='images/" + rows[c][col.ColumnName] + "' />";
                                        }
                                        break;

                                    // Linking to asset.aspx, also requesting the Assetname equivalent.
                                    case "deviceassetname":
                                        // Needs a deviceassetid column in the same table; without
                                        // one the catch shows the plain encoded name.
                                        rowContent = "<a href='asset.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(rows[c]["deviceassetid"].ToString()) + "' class='popup' rel='" + System.Web.HttpUtility.UrlEncode(rows[c]["deviceassetid"].ToString()) + "'>" + curr.Server.HtmlEncode(General.GetAssetID(rows[c][col.ColumnName].ToString())) + "</a>";
                                        break;
                                        
                                    // Linking to asset.aspx, also requesting the Assetname equivalent.
                                    case "assetname":
                                    case "assetunique":
                                        // When General.GetAssetID returns "1", the text falls back
                                        // to the assetname column, or to this column's own value
                                        // if there is no assetname column.
                                        var assetNameFromIdCheck = General.GetAssetID(rows[c][col.ColumnName].ToString());
                                        if (assetNameFromIdCheck == "1")
                                        {
                                            assetNameFromIdCheck = dt.Columns.Contains("assetname") ? rows[c]["assetname"].ToString() : rows[c][col.ColumnName].ToString();
                                        }
                                        // The link reads the AssetID column. If the report has
                                        // none, the catch at 582 shows the plain encoded value
                                        // instead.
                                        rowContent = "<a href='asset.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(rows[c]["AssetID"].ToString()) + "' class='popup' rel='" + System.Web.HttpUtility.UrlEncode(rows[c]["AssetID"].ToString()) + "'>" + curr.Server.HtmlEncode(assetNameFromIdCheck) + "</a>";
                                        break;

                                    case "not scanned":
                                        rowContent = "<span class='lred'>Not scanned</span>";
                                        break;

                                    // Domain
                                    case "domain":
                                        // Each value is UrlEncoded for the query string and
                                        // HtmlEncoded for the visible text; the "@" keys in these
                                        // links are read back by the parameter loop above.
                                        rowContent = "<a href='report.aspx?det=Web50getdomain&title=Computers%20in%20domain%20" + System.Web.HttpUtility.UrlEncode(rows[c][col.ColumnName].ToString()) + "&@domain=" + System.Web.HttpUtility.UrlEncode(rows[c][col.ColumnName].ToString()) + "'> " + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                        // Windows Software
                                    case "software":
                                        rowContent = "<a href='report.aspx?det=Web50FindSoftwareFull&amp;@soft=" + System.Web.HttpUtility.UrlEncode(rows[c]["software"].ToString()) + "&amp;title=Software report for " + System.Web.HttpUtility.UrlEncode(rows[c]["software"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;


                                    // Linux software
                                    case "linux software":
                                        rowContent = "<a href='report.aspx?det=Web50FindSoftwareFullLinux&amp;@soft=" + System.Web.HttpUtility.UrlEncode(rows[c]["linux software"].ToString()) + "&amp;title=Software report for " + System.Web.HttpUtility.UrlEncode(rows[c]["linux software"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // Mac OSX software
                                    case "mac software":
                                        rowContent = "<a href='report.aspx?det=Web50FindSoftwareFullMac&amp;@soft=" + System.Web.HttpUtility.UrlEncode(rows[c]["mac software"].ToString()) + "&amp;title=Software report for " + System.Web.HttpUtility.UrlEncode(rows[c]["mac software"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // OS version
                                    case "version":
                                        // The target report and software column depend on which
                                        // software column the table has. With "Linux Software"
                                        // present, det becomes Web50FindSoftwareFullLinuxVersion
                                        // and @soft comes from that column.
                                        rowContent = "<a href='report.aspx?det=Web50FindSoftwareFull" + ((dt.Columns.Contains("Linux Software")) ? "Linux" : ((dt.Columns.Contains("Mac Software")) ? "Mac" : "")) + "Version&amp;@soft=" + System.Web.HttpUtility.UrlEncode(rows[c][dt.Columns.Contains("Linux Software") ? "Linux Software" : (dt.Columns.Contains("Mac Software") ? "Mac Software" : "Software")].ToString()) + "&amp;@v=" + System.Web.HttpUtility.UrlEncode(rows[c]["version"].ToString()) + "&amp;title=Software report for " + System.Web.HttpUtility.UrlEncode(rows[c][dt.Columns.Contains("Linux Software") ? "Linux Software" : (dt.Columns.Contains("Mac Software") ? "Mac Software" : "Software")].ToString()) + " " + System.Web.HttpUtility.UrlEncode(rows[c]["version"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // Microsoft Windows username
                                    case "username":
                                        // Plain encoded text; only displayname links to a user
                                        // page.
                                        rowContent = curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString());
                                        break;

                                    // Microsoft Windows userdomain related to username
                                    case "userdomain":
                                        rowContent = "<a href='report.aspx?det=web50findusersbydomain&amp;@domain=" + System.Web.HttpUtility.UrlEncode(rows[c]["userdomain"].ToString()) + "&amp;title=Users in domain " + System.Web.HttpUtility.UrlEncode(rows[c]["userdomain"].ToString()) + "'> " + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // displayname (fullname) that belongs to a Microsoft Windows username/userdomain pair.
                                    case "displayname":
                                        // The user link needs both userdomain and username
                                        // columns; otherwise the display name is shown as plain
                                        // text.
                                        if (dt.Columns.Contains("userdomain") && dt.Columns.Contains("username"))
                                        {
                                            rowContent = "<a class='popup' style='color: #0084B4;' rel='u||" + System.Web.HttpUtility.UrlEncode(rows[c]["userdomain"].ToString()) + "||" + System.Web.HttpUtility.UrlEncode(rows[c]["username"].ToString()) + "' href='user.aspx?username=" + System.Web.HttpUtility.UrlEncode(rows[c]["username"].ToString()) + "&amp;userdomain=" + System.Web.HttpUtility.UrlEncode(rows[c]["userdomain"].ToString()) + "'> " + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        }
                                        else
                                        {
                                            rowContent = curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString());
                                        }
                                        break;

                                    // Microsoft Windows Software controller company
                                    case "publisher":
                                        rowContent = "<a href='report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=" + System.Web.HttpUtility.UrlEncode(rows[c]["publisher"].ToString()) + "&amp;title=Software by publisher " + System.Web.HttpUtility.UrlEncode(rows[c]["publisher"].ToString()) + "'> " + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;
                                
                                    // Microsoft Windows event message
                                    case "message":
                                        // The value is encoded before the <br> tags are inserted,
                                        // so those are the only markup. Blank-line pairs are
                                        // replaced before single newlines, so a paragraph break
                                        // yields one <br>.
                                        rowContent = Strings.Replace(Strings.Replace(curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()), "\r\n\r\n", "<br>"), "\n", "<br>");
                                        break;

                                    // Microsoft Windows event source
                                    case "source":
                                       rowContent = System.Web.HttpUtility.HtmlEncode(Strings.Replace(rows[c][col.ColumnName].ToString(), "Microsoft-Windows-", ""));
                                       break;

                                    // Microsoft Windows Organizational Unit (OU)
                                    case "ou":
                                        rowContent = System.Web.HttpUtility.HtmlEncode(Strings.Replace(rows[c][col.ColumnName].ToString(), ",", ", "));
                                        break;

                                    // Hardware vendor manufacturer
                                    case "vendor":
                                        // The link uses the Manufacturer column rather than the
                                        // vendor value shown, so a vendor column requires a
                                        // Manufacturer column as well.
                                        rowContent = "<a href='report.aspx?det=Web50findallbyvendor&amp;@vendor=" + System.Web.HttpUtility.UrlEncode(rows[c]["Manufacturer"].ToString()) + "&amp;title=Computer vendor " + System.Web.HttpUtility.UrlEncode(rows[c]["Manufacturer"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;
                                
                                    // Asset IP location [city]
                                    case "iplocation":
                                        rowContent = "<a href='report.aspx?det=web50get1iplocation&amp;@iplocation=" + System.Web.HttpUtility.UrlEncode(rows[c]["iplocation"].ToString()) + "&amp;title=IP Location " + System.Web.HttpUtility.UrlEncode(rows[c]["iplocation"].ToString()) + "'> " + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // Asset model
                                    case "model":
                                        rowContent = "<a href='report.aspx?det=web50findbymodel&amp;@model=" + System.Web.HttpUtility.UrlEncode(rows[c]["model"].ToString()) + "&amp;title=Computer model " + System.Web.HttpUtility.UrlEncode(rows[c]["model"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // Asset vendor manufacturer
                                    case "manufacturer":
                                        rowContent = "<a href='report.aspx?det=Web50findallbyvendor&amp;@vendor=" + System.Web.HttpUtility.UrlEncode(rows[c]["Manufacturer"].ToString()) + "&amp;title=Computer vendor " + System.Web.HttpUtility.UrlEncode(rows[c]["Manufacturer"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    // If there is a query attached to the report. consider it a hyperlink.
                                    case "reporttitle":
                                        // This needs a reportquery column, as in the "all"
                                        // listing; a report title without a query is shown as
                                        // plain text.
                                        if (rows[c]["reportquery"].ToString() != "")
                                        {
                                            rowContent = "<a class='replink' href='report.aspx?det=" + System.Web.HttpUtility.UrlEncode(rows[c]["reportquery"].ToString()) + "&amp;title=" + curr.Server.HtmlEncode(System.Web.HttpUtility.UrlEncode(rows[c]["Reporttitle"].ToString())) + "' id='name" + System.Web.HttpUtility.HtmlAttributeEncode(rows[c]["reportquery"].ToString()) + "' >" + curr.Server.HtmlEncode(rows[c]["Reporttitle"].ToString()) + "</a>";

                                        }
                                        else
                                        {
                                            rowContent = curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString());
                                        }
                                        break;

                                    // Report totals in the report overview, -1 marks a failed report.
                                    case "total":
                                        // -1 is shown as "error" only in the "all" overview;
                                        // compared against the raw det value.
                                        if (curr.Request.QueryString["det"] == "all" && rows[c]["total"].ToString() == "-1")
                                        {
                                            rowContent = "error";
                                        }
                                        else
                                        {
                                            rowContent = rows[c]["total"].ToString();
                                        }
                                        break;

                                    // Deployment package
                                    case "package":
                                        // Needs a PackageID column; without one the catch shows
                                        // the plain encoded name.
                                        rowContent = "<a class='darkBlueText' href='deployment/default.aspx?packageID=" + System.Web.HttpUtility.UrlEncode(rows[c]["PackageID"].ToString()) + "'>" + curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString()) + "</a>";
                                        break;

                                    default:
                                        rowContent = curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString());
                                        break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // The fallback for any failure while rendering a cell, such as a
                            // missing companion column: the raw value, HTML-encoded.
                            rowContent = curr.Server.HtmlEncode(rows[c][col.ColumnName].ToString());
                        }

                        // any content that is of type DateTime should be parsed to using the DateFormatTime setting.
                        if (col.DataType == typeof(DateTime) && rows[c][col.ColumnName] != System.DBNull.Value)
                        {
                            // Uses the per-user date-and-time format, which can differ from the
                            // date format used for filtering.
                            rowContent = ((DateTime)rows[c][col.ColumnName]).ToString(User.Current().DateFormatTime);
                        }

                        // add it to the row contents
                        row.Add(rowContent);
                    }
                    // add this row to the JSON return object
                    jo.AddedRows.Add(row.ToArray());
                }
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in AddedRows, and Emsg now carries the
                // message instead of the count.
                jo.Error = true;
                jo.Emsg = ex.Message;
            }
            // serialize to JSON and give us the output
            page.Response.Write(jo.GetJson());
        }

        private static string BuildParameterString(HttpRequest request)
        {
            // Returns "" when there are no "@" keys; pairs keep query-string order.
            string strReturn = "";
            foreach (string k in request.QueryString.Keys)
            {
                try
                {
                    // An empty or null key throws in Substring and is skipped by the empty catch.
                    // Only the value is UrlEncoded; the key is used as it stands.
                    if (k.Substring(0, 1) == "@")
                        strReturn = strReturn + "&" + k + "=" + HttpUtility.UrlEncode(request.QueryString[k]);
                }
                catch
                {
                }
            }
            return strReturn;
        }
    }
}
