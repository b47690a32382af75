/*
 * Prepares the values a report-editing page shows, handing them back through its ref and out
 * parameters. It checks access first and redirects users who lack the report-editing role or a
 * qualifying license. Without a "det" request value it sets only the back link to the list of all
 * reports. With one, it takes the title from the report lookup or the URL, reads the last-save
 * time and author from tsysreports, builds a back link that keeps the "@" parameters, and may
 * clear showTitle.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Data;
using System.Web.UI;

namespace GARTATRO.WS { 
public static class EditReport{


    public static void Load(object sender, EventArgs e, ref string reporttitle, ref string lastsaved, ref string lastsavedby, out string prevlink, ref bool showTitle, ref string SQL)
    {
        Page thispage = (Page) HttpContext.Current.Handler;
        HttpContext js = HttpContext.Current;
        User.Current().CheckRoleRedirect(WebRole.EditReports);
        // Redirects when the key is not valid and the edition is not Trial, or whenever the
        // edition is Info, so a Trial edition passes even without a valid key.
        if ((User.Current().License.Status != LicenseStatus.ValidKey && User.Current().License.Edition != LicenseType.Trial) || User.Current().License.Edition == LicenseType.Info)
        {

            js.Response.Redirect(General.PathPrefix() + "freeware.aspx");
        }
        if (js.Request["det"] == null)
        {
            // prevlink is an out parameter, so both branches must assign it.
            prevlink = "report.aspx?det=all";
        }
        else
        {
            //Check if known report-id sent like: rep_stat_HardwareList. If so get the title
            if (General.IsReport(js.Request["det"]))
            {

                // For a known report id the title comes from the lookup, and the query text it
                // returns is not used here.
                DB.GetReportSQL(js.Request["det"], out reporttitle);
            }
            else
            {
                //If not let's use the title sent through the URL
                reporttitle = js.Request["title"];
            }




            string sSql = "select * from tsysreports where reportquery=@reportquery";
            DataTable dt = DB.ExecuteDataset(sSql,DB.NewDBParameter("@reportquery", js.Request["det"]));

            try
            {
                // With no matching row, Rows[0] throws, and so does the cast of a null
                // LastChanged; either way "Unknown" is shown.
                DateTime ff = (DateTime)dt.Rows[0]["LastChanged"];
                lastsaved = ff.ToString(User.Current().DateFormat + "-hh:mm");
            }
            catch (Exception)
            {
                lastsaved = "Unknown";
            }
            try
            {
                // With no row, the caller's value is kept, and an empty one then becomes "Unknown"
                // below.
                lastsavedby = dt.Rows[0]["ChangedBy"].ToString();
            }
            catch (Exception)
            {
            }

            if (lastsavedby == "")
            {
                lastsavedby = "Unknown";
            }

            prevlink = General.PathPrefix()+"report.aspx?det=" + js.Request["det"];
            foreach (string key in js.Request.QueryString.Keys)
            {
                // Only keys that start with "@" or its encoded form "%40" are carried over, with
                // their values re-encoded; for "?det=x&@id=5" the link ends in "&@id=5".
                if (Strings.Left(key, 1) == "@" || Strings.Left(key, 3) == "%40")
                {
                    prevlink = prevlink + "&" + key + "=" + HttpUtility.UrlEncode(js.Request.QueryString[key]);
                }
            }


            string detkey= js.Request["det"];
            try
            {
                // Characters six to eight of det decide this. For "rep_stat_HardwareList" they are
                // "tat", so the title is hidden. Ids shorter than eight characters throw here,
                // which leaves showTitle as the caller set it.
                if (detkey.Substring(5, 3).ToLower() != "rep")
                {
                    showTitle = false;
                }
            }
            catch (Exception)
            {
            }




        }
    }
}
}
