/*
 * Answers AJAX calls from a software-approval grid. It picks a handler from the "action" request
 * value and writes that handler's reply straight to the current page. One handler returns a
 * filtered, sorted and paged list of tblSoftwareUni rows in the legacy jQuery DataTables
 * server-side JSON shape; before that, it can set the Approved flag on every row that matches the
 * current filter. Another handler sets Approved for one row and returns that row's new icon, and a
 * third overwrites one row's publisher and name. GetType and GetApproved turn stored codes into
 * the HTML icons placed in grid cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;

namespace GARTATRO.CF
{
    public static class AuthorActions
    {
        /// <summary>
        /// Dispatches on the "action" request value. A missing or unknown action writes nothing.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            switch (context.Request["action"])
            {
                case "getsoftware":
                    #region Software search
                    ServerSideGetSoftware();
                    #endregion 
                    break;

                case "savesoftware":
                    #region Edit Software
                    ServerSidesaveSoftware();
                    #endregion
                    break;
                case "toggleapproved":
                    #region Toggle approved
                    ServerSidesetapproved();
                    #endregion
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Sets Approved for the row named by "rowid" and writes the JSON-encoded icon link for the
        /// new state. "deny" gives 2, "neutral" gives 0, and any other val, including a missing
        /// one, gives 1. Together with the rel values from GetApproved this forms a cycle: a New
        /// row (0) carries 'accept' and becomes 1, an Approved row carries 'deny' and becomes 2,
        /// and a Not approved row carries 'neutral' and goes back to 0.
        /// </summary>
        private static void ServerSidesetapproved()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // int.Parse throws when "rowid" is missing or not a number, so nothing is updated in
            // that case.
            int SoftID = int.Parse(context.Request["rowid"]);
            int ApprovedID = 1;
            if (context.Request["val"] == "deny")
                ApprovedID = 2;
            if (context.Request["val"] == "neutral")
                ApprovedID = 0;
            // ApprovedID can only be 0, 1 or 2 here, which is why it is joined into the SQL text
            // while the row id goes in as a parameter.
            DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET Approved=" + ApprovedID + " WHERE SoftID=@p1",DB.NewDBParameter("@p1",SoftID));
            p.Response.Write(JSONHelper.ToJSON(GetApproved(ApprovedID.ToString())));
        }

        /// <summary>
        /// Each column falls back to the generic "value" field when its own field is absent. So a
        /// request with only rowid=5 and value=Foo sets both the publisher and the name of row 5 to
        /// Foo. The reply is the HTML-encoded "value", so the edited cell can show it.
        /// </summary>
        private static void ServerSidesaveSoftware()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int SoftID = int.Parse(context.Request["rowid"]);
            string SoftwarePublisher = context.Request["SoftwarePublisher"] ?? context.Request["value"];
            string softwareName = context.Request["softwareName"] ?? context.Request["value"];
            DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET SoftwarePublisher=@p2,softwareName=@p3 WHERE SoftID=@p1", DB.NewDBParameter("@p1",SoftID), DB.NewDBParameter("@p2",SoftwarePublisher), DB.NewDBParameter("@p3", softwareName));
            p.Response.Write(context.Server.HtmlEncode(context.Request["value"]));
        }

        /// <summary>
        /// Reads paging, search and sort parameters and may bulk-update Approved over the filtered
        /// set. It then selects the matching rows joined to tblSoftware with a per-row count and
        /// writes the JSON envelope, echoing sEcho back so the client can match each reply to its
        /// request.
        /// </summary>
        private static void ServerSideGetSoftware()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            StringBuilder query = new StringBuilder();

            string whereCondition = "";
            // These three parses throw if the client leaves out the paging parameters.
            int sEcho = int.Parse(context.Request.Params["sEcho"]);
            int rows = int.Parse(context.Request.Params["iDisplayLength"]);
            int start = int.Parse(context.Request.Params["iDisplayStart"]);
            // Each term is wrapped in % wildcards; a missing term gives "%%", which matches any
            // non-null value. For example, sSearch=office gives "%office%", which @p1 tests
            // against both name and publisher. sSearch_1 and sSearch_2 filter name and publisher
            // on their own.
            string search = "%" + context.Request.Params["sSearch"] + "%";
            string search1 = "%" + context.Request["sSearch_1"] + "%";
            string search2 = "%" + context.Request["sSearch_2"] + "%";

            string orderBy = "softwareName";
            // Maps the client's column index to a fixed column name, so only these names ever
            // reach the ORDER BY text. The indexes match the "0" to "4" keys written for each row
            // below.
            switch (context.Request["iSortCol_0"])
            {
                case "0":
                    orderBy = "OSType";
                    break;
                case "1":
                    orderBy = "softwareName";
                    break;
                case "2":
                    orderBy = "SoftwarePublisher";
                    break;
                case "4":
                    orderBy = "Approved";
                    break;
                case "3":
                    orderBy = "total";
                    break;
                default:
                    orderBy = "softwareName";
                    break;
            }

            // Only "desc" sorts descending; any other value, or none, sorts ascending.
            string orderDir = context.Request["sSortDir_0"];


            string ostypedropdown = "";
            string approveddropdown = "";
            // Filters on approval state from the fourth column's search box; any other value adds
            // no condition, and ostypedropdown stays empty.
            switch (context.Request["sSearch_4"])
            {

                case "approved":
                    approveddropdown = " (Approved=1) AND";
                    break;
                case "denied":
                    approveddropdown = " (Approved=2) AND ";
                    break;
                case "neutral":
                    approveddropdown = " (Approved=0) AND ";
                    break;
                default:
                    break;
            }
            query.Clear();
            whereCondition += ostypedropdown;            
            // For "denied" the condition reads (Approved=2) AND ((softwareName LIKE @p1) OR
            // (SoftwarePublisher LIKE @p1)) AND softwareName LIKE @p11 AND SoftwarePublisher LIKE
            // @p12.
            whereCondition += approveddropdown+" ((softwareName LIKE @p1) OR (SoftwarePublisher LIKE @p1))";
            whereCondition += "AND softwareName LIKE @p11 AND  SoftwarePublisher LIKE @p12  ";
            
            int value = 0;
            if (context.Request["save"] == "approve")
                value = 1;
            else if (context.Request["save"] == "deny")
                value = 2;
            else if (context.Request["save"] == "unrate")
                value = 0;

            // When "save" names an action, every row matching the current filter gets the new
            // value, not just the visible page. This runs before the select, so the returned rows
            // already show the change.
            if (context.Request["save"] == "approve" || context.Request["save"] == "deny" || context.Request["save"] == "unrate")
            {
                var updatequery = "UPDATE tblSoftwareUni SET Approved=@p20 WHERE " + whereCondition;
                DB.ExecuteNonQuery(updatequery, DB.NewDBParameter("@p1", search), DB.NewDBParameter("@p11", search1), DB.NewDBParameter("@p12", search2), DB.NewDBParameter("@p20", value));
            }

            // The inner join keeps only entries that have at least one tblSoftware row, and total
            // counts those rows. The GROUP BY lists every selected column so the count is per
            // entry.
            whereCondition = "SELECT     tblSoftwareUni.SoftID, tblSoftwareUni.softwareName, tblSoftwareUni.SoftwarePublisher, tblSoftwareUni.Approved, tblSoftwareUni.OSType, tblSoftwareUni.Added, COUNT(tblSoftware.softID) AS total FROM         tblSoftwareUni INNER JOIN tblSoftware ON tblSoftwareUni.SoftID = tblSoftware.softID WHERE "+ whereCondition;
            whereCondition += "Group by tblSoftwareUni.SoftID, tblSoftwareUni.softwareName, tblSoftwareUni.SoftwarePublisher, tblSoftwareUni.Approved, tblSoftwareUni.OSType, tblSoftwareUni.Added "; 

            whereCondition += orderDir == "desc" ? " ORDER BY "+orderBy+" DESC" : " ORDER BY "+orderBy+" ASC";
            DataTable res;
            // A rows value of -1 asks for all rows, so the overload taking start and rows is
            // skipped.
            if (rows == -1)
                res = DB.ExecuteDataset(whereCondition, DB.NewDBParameter("@p1", search), DB.NewDBParameter("@p11", search1), DB.NewDBParameter("@p12", search2));
            else
                res = DB.ExecuteDataset(whereCondition,start, rows, DB.NewDBParameter("@p1", search), DB.NewDBParameter("@p11", search1), DB.NewDBParameter("@p12", search2));

            //Run the query to count
            DataTable c = DB.ExecuteDataset(whereCondition, DB.NewDBParameter("@p1", search), DB.NewDBParameter("@p11", search1), DB.NewDBParameter("@p12", search2));
            // The same grouped query runs without paging; its row count serves as both
            // iTotalRecords and iTotalDisplayRecords.
            int intDisplayResult = c.Rows.Count;
                


            query.Clear();
            string resultstring = string.Empty;
            int intRecordsAfterFilter = intDisplayResult;
            int intTotalRecords = intDisplayResult;
            // Each row becomes an object keyed by column index, plus DT_RowId carrying SoftID.
            // Text columns are HTML-encoded and then JSON-encoded, while the icon columns hold
            // HTML from GetType and GetApproved.
            for (int i = 0; i < res.Rows.Count; i++)
            {
                query.Append('{');
                query.Append("\"DT_RowId\":\"" + res.Rows[i]["SoftID"] + "\",");
                query.Append("\"0\":\"" + GetType(res.Rows[i]["OSType"].ToString()) + "\",");
                query.Append(string.Format("\"1\":{0},", JSONHelper.ToJSON(context.Server.HtmlEncode(res.Rows[i]["softwareName"].ToString()))));
                query.Append(string.Format("\"2\":{0},", JSONHelper.ToJSON(context.Server.HtmlEncode(res.Rows[i]["SoftwarePublisher"].ToString()))));
                query.Append("\"3\":\"" + res.Rows[i]["total"].ToString() + "\",");
                query.Append("\"4\":\"" + GetApproved(res.Rows[i]["Approved"].ToString()) + "\"");
                query.Append("},");
            }
            resultstring = query.ToString();
            // Drops the comma after the last object; with no rows the string is empty and aaData
            // becomes [].
            if (resultstring.Length > 1)
            {
                resultstring = resultstring.Remove(resultstring.Length - 1);
            }
            query.Clear();
            query.Append('{');
            query.Append("\"sEcho\": ");
            query.Append(sEcho);
            query.Append(',');
            query.Append("\"iTotalRecords\": ");
            query.Append(intTotalRecords);
            query.Append(',');
            query.Append("\"iTotalDisplayRecords\": ");
            query.Append(intRecordsAfterFilter);
            query.Append(',');
            query.Append("\"aaData\": [");
            query.Append(resultstring);
            query.Append("]}");
            resultstring = query.ToString();
            p.Response.Clear();
            p.Response.Write(resultstring);
        }
        
        /// <summary>
        /// Maps an OSType code to an icon: 1 Windows, 2 SNMP, 3 SSH, 4 VMware. Any other value,
        /// including an empty one, gives a red error label.
        /// </summary>
        public static string GetType(string type)
        {
            switch (type)
            {
                case "1":
                    return "<img src='"+General.PathPrefix()+"images/Windows16.png' title='Windows'/>";
                case "2":
                    return "<img src='" + General.PathPrefix() + "images/SNMP16.png' title='SNMP'/>";
                case "3":
                    return "<img src='" + General.PathPrefix() + "images/SSH16.png' title='SSH'/>";
                case "4":
                    return "<img src='" + General.PathPrefix() + "images/VMware16.png' title='VMware'/>";
                default:
                    break;
            }
            return "<span style='color: rgb(255, 0, 0);'>error</span>";
        }

        /// <summary>
        /// Maps an Approved code to a clickable icon: 0 New, 1 Approved, 2 Not approved, and
        /// anything else a red error label. Each rel value is the val that ServerSidesetapproved
        /// turns into the next state in the cycle.
        /// </summary>
        public static string GetApproved(string type)
        {
            switch (type)
            {
                case "0":
                    return "<a href='AuthorActions.aspx?action=toggleapproved' rel='accept' class='approvedaction'><img src='" + General.PathPrefix() + "images/neutral.png' title='New'/></a>";
                case "2":
                    return "<a href='AuthorActions.aspx?action=toggleapproved' rel='neutral' class='approvedaction'><img src='" + General.PathPrefix() + "images/nok.png' title='Not approved'/></a>";
                case "1":
                    return "<a href='AuthorActions.aspx?action=toggleapproved' rel='deny' class='approvedaction'><img src='" + General.PathPrefix() + "images/ok.png' title='Approved'/></a>";
                default:
                    break;

            }
            return "<a href='AuthorActions.aspx?action=toggleapproved' class='approvedaction'><span style='color: rgb(255, 0, 0);'>error</span>";
        }
        

    }
   
}
