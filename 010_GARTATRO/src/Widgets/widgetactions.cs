/*
 * Handles widget requests by reading the action parameter of HttpContext.Current. For
 * getreporttotal, it looks up the page's homepage reports, counts each report's rows and writes
 * the results as JSON. It works only inside a request.
 */
using System.Data;
using System.Web;
using GARTATRO.WS;
using GARTATRO.WS.Exclude;

namespace GARTATRO.Widgets
{
    public static class WidgetActions
    {
        public static void Load()
        {
            HttpContext context = HttpContext.Current;
           
            // A missing action, or any action other than getreporttotal, writes nothing.
            if (context.Request["action"] != null)
            {
                switch (context.Request["action"])
                {
                    case "getreporttotal":
                        GetReportTotal();
                        break;
                }
            }
        }

        private static void GetReportTotal()
        {
            HttpContext context = HttpContext.Current;
            string[] addedRow;

            string pageID = context.Request["page"];

            JsReturnObject rtn = new JsReturnObject();
            string sql = "SELECT  " +
                "HomepageQuery," +
                "tsysreports.Reporttitle," +
                "Priority, " +
                "Showcolor " +
                "FROM  " +
                "tsysreportpages " +
                "INNER JOIN tsysreports ON tsysreports.Reportquery = tsysreportpages.HomepageQuery " +
                "WHERE PageID = @page";

            // Reports are matched by query text, so a page entry with no matching tsysreports row
            // is left out.
            DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@page", pageID));

            foreach (DataRow dr in dt.Rows)
            {
                string query = dr["HomepageQuery"].ToString();
                string error;
                int total = DB.GetReportTotal(query, out error);

                // Each row holds the query, total, title, priority and color, in that order. With
                // no rows, rtn is still written, with no added rows.
                addedRow = new string[] { query, total.ToString(), dr["Reporttitle"].ToString(), dr["Priority"].ToString(), dr["Showcolor"].ToString() };
                rtn.AddedRows.Add(addedRow);
            }
            dt = null;
            context.Response.Write(rtn.GetJson());
        }
    }
}
