/*
 * Either removes a report or returns its total as JSON. With remove set, it deletes the matching
 * tsysreports row, then drops the view of that name on SQL Server or deletes the tsysDBObjects row
 * otherwise, and writes nothing. Without remove, it writes a MyJsonStatus whose Status is
 * GetReportTotal's result, or -1 when report is absent or the lookup throws, and then ends the
 * response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO.WS.Exclude;

namespace GARTATRO.WS 
{
    public static class TotalReport
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            if (context.Request["remove"] != null)
            {//Remove the report  

                // Request values arrive already URL-decoded, and UrlDecode decodes them once more,
                // so '%2541' in the URL reaches the query as 'A'.
                DB.ExecuteNonQuery("DELETE FROM tsysreports WHERE Reportquery=@p1", DB.NewDBParameter("@p1", context.Server.UrlDecode(context.Request["remove"])));

                // The name is bracket-quoted with each ] doubled so SQL Server reads it as one
                // identifier; for example, a]b becomes [a]]b]. IsSqlServer must already be present
                // in application state for the cast to succeed.
                if ((bool)HttpContext.Current.Application["IsSqlServer"]){DB.ExecuteNonQuery("DROP VIEW [" + context.Server.UrlDecode(context.Request["remove"]).Replace("]", "]]") + "]");}
                else { DB.ExecuteNonQuery("DELETE from tsysDBObjects where DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", context.Server.UrlDecode(context.Request["remove"]))); }


            }
            else
            { 
context.Response.Clear();
context.Response.ContentType = "application/json";
// Status starts at -1 and keeps that value unless GetReportTotal returns normally.
MyJsonStatus resp = new MyJsonStatus { Status = -1 }; string Query="";
            if (context.Request["report"] != null)
            {//Get the report           
             
                try
                {
                    resp.Status = DB.GetReportTotal(context.Server.UrlDecode(context.Request["report"]),out Query);
                }
                catch
                {
                }
            }

            context.Response.Write(JSONHelper.ToJSON(resp));
            // Response.End stops further processing once the JSON has been written.
            context.Response.End();

            }
        }

    
    }
}
