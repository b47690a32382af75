/*
 * Queues scans by inserting rows into tsysscanqueue and reports the outcome as JSON through a
 * JsReturnObject. Load takes one of two paths. With scantarget and type set, it queues that single
 * target on the named scan server. With det set, it loads a report, a stored DB object or a
 * dynamic group into a DataTable, narrows it with per-column filters from the query string, and
 * queues each distinct assetid once on that asset's own scan server. Errors inside the two try
 * blocks are reported through Error and Emsg instead of being thrown. AllIndexesOf is a string
 * extension returning the position of each case-insensitive match.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Generic;
using GARTATRO.WS.Exclude;
using System.Linq;

namespace GARTATRO.WS
{
    public static class Rescan
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            // The caller needs at least one of the two roles, and either one is enough; anyone
            // else is redirected to the no-access page.
            if (!User.Current().IsInRole(WebRole.WakeOnLan) && !User.Current().IsInRole(WebRole.Rescan))
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1");
            }

            JsReturnObject rvalue = new JsReturnObject();

            // Both scantarget and type must be non-empty to take the single-target path; otherwise
            // det decides. The non-short-circuit & only evaluates two null-or-empty tests, so it
            // has no side effects.
            if (!String.IsNullOrEmpty(context.Request["scantarget"]) & !String.IsNullOrEmpty(context.Request["type"]))
            {   // Rescan single asset  

                try
                {
                    // A down scan server only sets Emsg; the insert below still runs, so the row
                    // is queued and the message is returned alongside it.
                    if (General.ServiceDown(context.Request["scanserver"])) { rvalue.Emsg = "Scanserver is unavailable..."; }
                
                    string sql = "INSERT INTO tsysscanqueue (servername, type,scantarget) VALUES(@servername, @thetype,@scantarget)";
                  int id;
                  // ExecuteInsert hands back the new row id through the out parameter, and the id
                  // is echoed with target, type and server so the client can show the queued
                  // entry.
                  DB.ExecuteInsert(sql, out id, DB.NewDBParameter("@servername", context.Request["scanserver"]), DB.NewDBParameter("@thetype", context.Request["type"]), DB.NewDBParameter("@scantarget", context.Request["scantarget"]));
                  rvalue.AddedRows.Add(new String[4] { id.ToString(), context.Request["scantarget"], context.Request["type"], context.Request["scanserver"] });
                }
                catch (Exception ex)
                {
                    rvalue.Emsg = ex.Message;
                    // A violation of the FK_tsysscanqueue_tsysASServers key is turned into a
                    // readable "doesn't exists" message naming the server; any other failure keeps
                    // the raw exception text.
                    if (ex.Message.IndexOf("FK_tsysscanqueue_tsysASServers", System.StringComparison.OrdinalIgnoreCase) != -1)
                    { rvalue.Emsg = "Scanserver '" + context.Request["scanserver"] + "' doesn't exists."; }
                    rvalue.Error = true;
                }
            }
            else if (!String.IsNullOrEmpty(context.Request["det"]))
            {                                     

                // The scan type code defaults to 1, is 2 when full=1 and is 5 when wol=1. Because
                // wol is checked last it wins, so full=1&wol=1 gives 5.
                int scantype = 1;
                if (context.Request["full"] == "1") { scantype = 2; }
                if (context.Request["wol"] != null && context.Request["wol"] == "1") { scantype = 5; }

                DataTable dt;
                // Except for dynamicGroup, det names either a report or a tsysDBobjects entry
                // whose SQL text is fetched and run.
                if (context.Request["det"] != "dynamicGroup")
                {                    
                    String retv = "";
                    if (General.IsReport(context.Request["det"]))
                    {
                        string reportQuery;
                        // For reports, the SQL to run is GetReportSQL's return value.
                        retv = DB.GetReportSQL(context.Request["det"], out reportQuery);

                    }
                    else
                    {
                        // If no row matches det, Rows[0] throws, and because this is outside the
                        // try below, the exception leaves Load before any JSON is written.
                        retv = DB.ExecuteDataset("SELECT Query FROM tsysDBobjects WHERE DBobjName=@p1", DB.NewDBParameter("@p1", context.Request["det"])).Rows[0]["Query"].ToString();
                    } 
                    // Every query-string key starting with @ becomes a DB parameter whose value is
                    // read from Request.Params. For example, ?@assetgroupid=7 binds @assetgroupid
                    // to 7 in the stored query.
                    List<IDbDataParameter> pam = HttpContext.Current.Request.QueryString.Cast<string>().Where(b => Strings.Left(b, 1) == "@").Select(b => DB.NewDBParameter(b, HttpContext.Current.Request.Params[b])).ToList();
                    dt = DB.ExecuteDataset(retv, pam.ToArray());
                }
                else
                {
                    // Dynamic groups build their table from the @assetgroupid request value
                    // instead of from stored SQL text.
                    dt = DynamicGroup.Querybuilder(context.Request["@assetgroupid"]);
                }
                
                
                try
                {
                    // ComputerUnique is renamed to Assetunique so both column names share the
                    // conversion below; a failed rename, for example when Assetunique already
                    // exists, is ignored.
                    if (dt.DefaultView.Table.Columns["ComputerUnique"] != null)
                    {
                        try { dt.DefaultView.Table.Columns["ComputerUnique"].ColumnName = "Assetunique"; }
                        catch { }
                    }

                    if (dt.Columns.Contains("Assetunique"))
                    {
                        // Each Assetunique value is replaced by General.GetAssetID's result, and
                        // the column is then renamed Assetname, so no Assetunique column remains
                        // after this block.
                        foreach (DataRow drv in dt.Rows) { drv["Assetunique"] = General.GetAssetID(drv["Assetunique"].ToString()); }
                        dt.Columns["Assetunique"].ColumnName = "Assetname";
                    }

                    string searchString;
                    List<string> likes = new List<string>();
                    // A query-string key equal to a lower-cased column name supplies that column's
                    // filter. All filters are ANDed into one DataTable.Select expression that
                    // matches the column's string form with LIKE.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        searchString = HttpContext.Current.Request.QueryString[dc.ColumnName.ToLower()];
                        if (searchString != null)
                        {
                            // DateTime filters are rearranged from the user's date format into
                            // month/day/year order, and leading zeros are stripped from day and
                            // month, so that '05' becomes '5'.
                            if (dc.DataType == Type.GetType("System.DateTime"))
                            {
                                String[] parts = searchString.Split('/');
                                // With the yyyy-MM-dd format the input is split on '-' instead of
                                // '/'.
                                if (User.Current().DateFormat == "yyyy'-'MM'-'dd") { parts = searchString.Split('-'); }
                                if (parts[0].StartsWith("0")) { parts[0] = parts[0].Remove(0, 1); }
                                if (parts.Length > 1)
                                {
                                    if (parts[1].StartsWith("0")) { parts[1] = parts[1].Remove(0, 1); }
                                    switch (User.Current().DateFormat)
                                    {
                                        case "dd'/'MM'/'yyyy":
                                            {
                                                // For dd/MM/yyyy, '05/03/2020' splits into 5, 3 and
                                                // 2020 and becomes the prefix pattern '3/5/2020%'.
                                                if (parts.Length == 3) //year was specified
                                                { searchString = parts[1] + "/" + parts[0] + "/" + parts[2]; }
                                                else
                                                {
                                                    // '05/03' becomes the prefix pattern '3/5%'. A
                                                    // trailing slash, as in '05/', leaves the month
                                                    // empty and gives '/5', which breaks out of the
                                                    // switch to the contains pattern '%/5%' at the end.
                                                    if (!String.IsNullOrEmpty(parts[1])) { searchString = parts[1] + "/" + parts[0]; }
                                                    else { searchString = "/" + parts[0]; break; }
                                                }
                                                likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '" + searchString + "%'");
                                            }
                                            // continue skips the generic contains filter at the
                                            // end, because this case has already added its own
                                            // pattern.
                                            continue;
                                        case "yyyy'-'MM'-'dd":
                                            {
                                                // Full yyyy-MM-dd dates are handled by day length
                                                // after zero stripping. '2020-03-15' gives the
                                                // prefix '3/15/2020%'. '2020-03-05' has a
                                                // one-character day, so it only matches month prefix
                                                // '3/' and year '/2020'. '2020-03-' with an empty
                                                // day gives '%3/%' plus '%/2020%'.
                                                if (parts.Length == 3)
                                                {
                                                    if (parts[2].StartsWith("0")) { parts[2] = parts[2].Remove(0, 1); }
                                                    if (parts[1].StartsWith("0")) { parts[1] = parts[1].Remove(0, 1); }
                                                    if (parts[2].Length > 0)
                                                    {

                                                        if (parts[2].Length == 2)
                                                        {
                                                            searchString = parts[1] + "/" + parts[2] + "/" + parts[0];
                                                        }
                                                        else
                                                        {
                                                            likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '" + parts[1] + "/%' AND Convert([" + dc.ColumnName + "], System.String) LIKE '%/" + parts[0] + "%'");
                                                            continue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '%" + parts[1] + "/%' AND Convert([" + dc.ColumnName + "], System.String) LIKE '%/" + parts[0] + "%'");
                                                        continue;
                                                    }
                                                }
                                                else if (parts.Length == 2)
                                                {
                                                    // Year and month, such as '2020-03', give '3%' plus
                                                    // '%/2020%'. Year with a dash only, as in '2020-',
                                                    // breaks to the generic contains match '%2020%'.
                                                    if (parts[1].StartsWith("0")) { parts[1] = parts[1].Remove(0, 1); }
                                                    if (parts[1].Length == 0)
                                                    {
                                                        searchString = parts[0];
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '" + parts[1] + "%' AND Convert([" + dc.ColumnName + "], System.String) LIKE '%/" + parts[0] + "%'");
                                                        continue;
                                                    }
                                                }
                                                else { searchString = parts[0]; }
                                                // A bare year such as '2020' ends up here as the
                                                // prefix pattern '2020%'.
                                                likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '" + searchString + "%'");
                                            }
                                            continue;
                                        default:
                                            {
                                                // For other formats, day/month input such as '5/03'
                                                // becomes '5/3' and the contains match. With three
                                                // or more parts, only the first three are rejoined.
                                                if (parts.Length == 2)
                                                {
                                                    if (parts[1].StartsWith("0")) { parts[1] = parts[1].Remove(0, 1); }
                                                    searchString = parts[0] + "/" + parts[1];
                                                }
                                                else { searchString = parts[0] + "/" + parts[1] + "/" + parts[2]; }

                                            }
                                            break;
                                    }
                                }
                                else { searchString = parts[0]; }

                                // Single-part date input, and the default-format case, use a
                                // contains match on the zero-stripped text.
                                likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '%" + searchString + "%'");
                            }
                            else likes.Add("Convert([" + dc.ColumnName + "], System.String) LIKE '%" + searchString + "%'");
                        }
                    }

                    // With no filters the expression is empty, and Select then returns every row.
                    string likesStr = String.Join(" AND ", likes.ToArray());

                    var rows = dt.Select(likesStr);
                    // If no row matches, CopyToDataTable throws on the empty set, and the catch
                    // below reports that as an error.
                    dt = rows.CopyToDataTable();

                    // computername becomes assetid only when no assetid column exists, because the
                    // queueing loop reads drv["assetid"]. A table with neither column throws there
                    // and is reported through the catch.
                    if (dt.DefaultView.Table.Columns["computername"] != null && dt.DefaultView.Table.Columns["assetid"] == null)
                    {
                        dt.DefaultView.Table.Columns["computername"].ColumnName = "assetid";
                    }
                    // assetList removes duplicates by the assetid string, so each asset is queued
                    // at most once even when several rows name it. count counts distinct assets,
                    // including those skipped for lack of a scan server.
                    List<string> assetList = new List<string>();
                    int count = 0;
                    foreach (DataRow drv in dt.Rows)
                    { //Only add it to the list if not already included
                        if (!assetList.Contains(drv["assetid"].ToString()))
                        { //Add it to the scanqueue
                            // The scan server comes from the asset's own Scanserver column, not
                            // from the request, and assets with an empty value get no queue row.
                            string scannode = DB.ExecuteScalar("SELECT Scanserver FROM tblAssets WHERE AssetID=@id", DB.NewDBParameter("@id", drv["assetid"])).ToString();
                            if (!String.IsNullOrEmpty(scannode))
                            {
                                string sql = "INSERT INTO tsysscanqueue (Scantarget, Type, Servername) VALUES (@assetid,@thetype,@scanserver)";
                                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@assetid", drv["assetid"]), DB.NewDBParameter("@thetype", scantype), DB.NewDBParameter("@scanserver", scannode));
                            }
                            //Add to the list       
                            assetList.Add(drv["assetid"].ToString()); count += 1;
                        }
                    }
                    // The reply carries the distinct-asset count, not the number of rows inserted.
                    rvalue.AddedRows.Add(new string[2] { count.ToString(), "Asset(s) Added" });
                }
                catch (Exception ex)
                {
                    rvalue.Error = true;
                    rvalue.Emsg = ex.Message;
                }
            }
            // Writes the collected rows or error message as the JSON response.
            context.Response.Write(rvalue.GetJson());
        }


        /// <summary>
        /// Matching ignores case under the invariant culture. After each hit the search resumes
        /// value.Length further on, so matches never overlap: 'aaaa'.AllIndexesOf("aa") gives 0 and
        /// 2. An empty value is rejected because the index would never advance.
        /// </summary>
        public static List<int> AllIndexesOf(this string str, string value)
        {
            if (String.IsNullOrEmpty(value))
                throw new ArgumentException("the string to find may not be empty", "value");
            List<int> indexes = new List<int>();
            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index, StringComparison.InvariantCultureIgnoreCase);
                if (index == -1)
                    return indexes;
                indexes.Add(index);
            }
        }
    }
}
