/*
 * Handles dashboard configuration requests, choosing the work by the request's action parameter.
 * Load fills the caller's table for the two listing actions, then sends other actions to one
 * helper, based on whether the page is posting back. The helpers read their input from
 * HttpContext.Current and update the tsyspages, tsysreportpages and tsysConfig tables. Most
 * helpers write a JSON or text reply straight to the page response.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlServerCe;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    public static class Dashboardactions
    {
        /// <summary>
        /// Results is replaced only for addreport and showdashboarddetails; for any other action
        /// the caller's table stays as passed in.
        /// </summary>
        public static void Load(ref DataTable results)
        {
            Page DataContext = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // This switch matches action case-sensitively, while the two below lower-case it
            // first, so "AddReport" gets no report list but still runs AddReports on postback.
            switch (context.Request["action"])
            {
                case "addreport": 
                    results = DB.ExecuteDataset ("SELECT * FROM tsysreports ORDER BY Reporttitle");
                    break;
                case "showdashboarddetails":
                    // Page reports are joined to report definitions by query text rather than by a
                    // key, and the left join keeps page rows that have no matching report.
                    results = DB.ExecuteDataset(@"SELECT * FROM tsysreportpages LEFT OUTER JOIN tsysreports ON tsysreportpages.HomepageQuery = tsysreports.Reportquery WHERE PageID=@id", DB.NewDBParameter("@id", int.Parse(context.Request["id"])));
                    break;
            }            
            // Non-postback requests do the single-field edits and deletes; postbacks handle the
            // add forms. A request with no action parameter makes ToLower throw in either branch.
            if (!DataContext.IsPostBack)
            {
                switch (context.Request["action"].ToLower())
                {
                    case "removereport":
                        RemoveReport();
                        break;
                    case "saveprior":
                        SaveSortOrder();
                        break;                    
                    case "showcolor":
                        UpdateShowColor();
                        break;
                    case "dashboardtable":
                        UpdatePage();
                        break;
                    case "deltsyspages":
                        DeletePage();
                        break;
                    case "advancedreportoptions":
                        UpdateReportRefresh();
                        break;
                    case "advancedreportoptions2":
                        UpdateAssetDashboard();
                        break;                                              
                }
            }else{
                switch (context.Request["action"].ToLower())
                {
                    case "addreport":
                        AddReports();
                        break;
                    case "addpage":
                        AddPage();
                        break;                    
                }
            }
        }
                                                                                                                                          
                                                                                                      
        private static void UpdateAssetDashboard()                    
        {
            Page DataContext = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            int refresh = int.Parse(context.Request["assetdash"]);

            // Only the configuration row keyed 'LSW' is changed; a non-numeric assetdash makes
            // int.Parse throw before any update runs.
            DB.ExecuteNonQuery("UPDATE tsysConfig SET assetdashboard=@refresh WHERE Config='LSW'", DB.NewDBParameter("@refresh", refresh));
            // After the setting is saved, the tsysupdate row with Config=1 gets the current server
            // time as its TsysConfig change time.
            DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
        }
        private static void UpdateReportRefresh()
        {
            Page DataContext = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            int refresh =int.Parse(context.Request["refreshreports"]);

            // Same pattern as UpdateAssetDashboard, but it sets the Reportrefresh column.
            DB.ExecuteNonQuery("UPDATE tsysConfig SET Reportrefresh=@refresh WHERE Config='LSW'", DB.NewDBParameter("@refresh", refresh));
            DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
        }
        private static void DeletePage()
        {                        
            HttpContext context = HttpContext.Current;            
            int Pageid = int.Parse(context.Request["PageID"]);
            // Pages with ID 7 or below are never deleted; requesting one throws instead.
            if (Pageid > 7)
            {
                DB.ExecuteNonQuery("DELETE tsyspages WHERE PageID=@id", DB.NewDBParameter("@id", Pageid));
                // The page's report placements are removed along with the page row.
                DB.ExecuteNonQuery("DELETE tsysreportpages WHERE PageID=@id", DB.NewDBParameter("@id", Pageid));

                // Any tab control 1 state that points at the deleted page is reset to select page
                // 1. For Pageid 12 the LIKE pattern is '%<SelectPage>12</SelectPage>%'.
                DB.ExecuteNonQuery(@"UPDATE tsysWebTabControls SET [State] = '<state><SelectPage>1</SelectPage></state>'
                                        WHERE [State] Like ('%<SelectPage>' + CAST(@id as nvarchar(50)) + '</SelectPage>%') AND ControlID = 1", DB.NewDBParameter("@id", Pageid));
            }
            else
                throw new Exception("You are not allowed to delete this page!");
        }

        private static void AddPage()
        {
            Page DataContext = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            GARTATRO.WS.Exclude.JsReturnObject result = new GARTATRO.WS.Exclude.JsReturnObject();

            string pagename = context.Request["pagename"];
            string pageimage = context.Request["pageimage"];
            // An empty name writes no response at all, not even an empty JSON object.
            if (pagename != "")
            {
                try
                {
                    // If the checksum over name plus image fails, nothing is inserted and the
                    // reply is a result with no rows and no error.
                    if(General.ValidChecksum(context.Request["chksm"], pagename + pageimage))
                    {
                        // The new ID is one more than the current maximum: with pages 1 to 12
                        // present, the new page gets 13.
                        int pageid = (int)DB.ExecuteScalar("select MAX(PageID) from tsyspages");
                        pageid++;
                        DB.ExecuteNonQuery("INSERT INTO tsyspages(Pagename,image,PageID) VALUES(@name,@img,@id)", DB.NewDBParameter("@name", pagename), DB.NewDBParameter("@img", pageimage), DB.NewDBParameter("@id", pageid));

                        // Each of the five cells is a column of the new row in the reply: the
                        // image tag with the HTML-encoded file name, the ID, the raw name, the raw
                        // image name and a details link.
                        string[] w = new string[5];
                        w[0] = "<img src='" + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(pageimage) + "'/>";
                        w[1] = pageid.ToString();
                        w[2] = pagename;
                        w[3] = pageimage;
                        // For pageid 13 the link targets
                        // Dashboardactions.aspx?action=showdashboarddetails&id=13, the action Load
                        // handles with its details query.
                        w[4] = "<a href='" + General.PathPrefix() + "Configuration/Dashboard/Dashboardactions.aspx?action=showdashboarddetails&id=" + pageid + "' class='showdetailsP showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show details</a>"; 

                        result.AddedRows.Add(w);
                    }
                }
                catch (Exception ex)
                {
                    result.Error = true;
                    result.Emsg = ex.Message;
                    // On failure the reply carries originalvalue as its only row, in place of the
                    // new page data.
                    result.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                }
                DataContext.Response.Write(result.GetJson());
            }
        }
        private static void UpdatePage()
        {
            Page DataContext = (Page) HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            GARTATRO.WS.Exclude.JsReturnObject result = new GARTATRO.WS.Exclude.JsReturnObject();
            try
            {
                int pageid = int.Parse(context.Request["PageID"]);
                // When the request gives only one of image and Pagename, the missing one takes the
                // value parameter, so both columns are always written in one statement.
                string pageimg = context.Request["image"] ?? context.Request["value"];
                string pagename = context.Request["Pagename"] ?? context.Request["value"];
                DB.ExecuteNonQuery("UPDATE tsyspages SET Pagename=@name,image=@img WHERE PageID=@id", DB.NewDBParameter("@id", pageid), DB.NewDBParameter("@name", pagename), DB.NewDBParameter("@img", pageimg));
                // On success the reply echoes value; on failure it echoes originalvalue.
                result.AddedRows.Add(new string[] { context.Request["value"] });
            }
            catch (Exception ex)
            {
                result.Error = true;
                result.Emsg = ex.Message;
                result.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }
            DataContext.Response.Write(result.GetJson());
        }
        
        private static void UpdateShowColor()
        {
            Page DataContext = (Page) HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            int id = int.Parse(context.Request["id"]);
            // bool.Parse accepts only "true" or "false" in any letter case; other input throws,
            // and no reply is written because no try block is present.
            bool value = bool.Parse(context.Request["value"]);

            DB.ExecuteNonQuery(@"UPDATE tsysreportpages SET Showcolor=@color WHERE HomepageID=@id", DB.NewDBParameter("@id", id),
                                                       DB.NewDBParameter("@color", value));                        
        }

        private static void SaveSortOrder()
        {
            Page DataContext = (Page) HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            string tableName= context.Request["id"];
            int counter=1;
            // The id has the form of a prefix and number, then an underscore and a page number.
            // The first four characters are dropped before parsing, so a value like "abcd3_5"
            // gives prid 3 and pageid 5.
            int prid = int.Parse((tableName.Split('_')[0]).Remove(0, 4));
            int pageid = int.Parse((tableName.Split('_')[1]));
            // Each form field's first value is a homepageID, and the fields are numbered in form
            // order starting at 1. With fields 40 and then 41, row 40 gets sortorder 1 and row 41
            // gets 2.
            foreach(String key  in context.Request.Form.AllKeys)
            {
                // A non-numeric value throws at this point, and rows handled before it keep their
                // new sortorder.
                int layoutid = int.Parse(context.Request.Form.GetValues(key)[0]);
                // The reply is plain text, one "order:id<br />" line for each row.
                DataContext.Response.Write(counter+":"+layoutid+"<br />");
                DB.ExecuteNonQuery("UPDATE tsysreportpages SET sortorder=@p2 WHERE homepageID=@p1", 
                    DB.NewDBParameter("@p1", layoutid),
                    DB.NewDBParameter("@p2", counter++));
            }
        }

        private static void RemoveReport()
        {
            GARTATRO.WS.Exclude.JsReturnObject result = new GARTATRO.WS.Exclude.JsReturnObject();
            Page DataContext = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            try
            {
                string value = context.Request["id"];
                // Only the part before the first underscore is used, so "15_3" removes homepageID
                // 15.
                int id = int.Parse((value.Split('_'))[0]);
                DB.ExecuteDataset("DELETE tsysreportpages WHERE homepageID=@p1", DB.NewDBParameter("@p1", id));
            }
            catch (Exception ex)
            {
                result.Error = true;
                result.Emsg = ex.Message;
            }
            // The JSON reply is written whether or not the delete succeeded, and Error is set only
            // when it failed.
            DataContext.Response.Write(result.GetJson());
        }

        private static void AddReports()
        {
            Page DataContext = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            string to = context.Request["to"];
            // "to" is parsed as in SaveSortOrder: four leading characters are dropped before the
            // underscore, and the text after it is the page ID.
            int priority = int.Parse((to.Split('_')[0]).Remove(0, 4));
            int pageid = int.Parse((to.Split('_')[1]));

            System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // "selected" is expected to be a JSON array of report query strings. The string cast
            // in the loop throws on any element that is not a string.
            System.Array selectedReports = (System.Array)oSerializer.DeserializeObject(context.Request["selected"]);


            List<string[]> result = new List<string[]>();
            foreach (string selected in selectedReports)
            {
                int id;
                // New placements start with sortorder 1000 and Showcolor 1; SaveSortOrder later
                // replaces the sort order.
                DB.ExecuteInsert(@"INSERT INTO tsysreportpages(HomepageQuery,Priority,PageID,Sortorder,Showcolor) VALUES(@p1,@p2,@p3,1000, 1)",
                    out id,
                    DB.NewDBParameter("@p1", selected),
                    DB.NewDBParameter("@p2", priority),
                    DB.NewDBParameter("@p3", pageid));

                // The title is read after the insert, so a query with no report row makes Rows[0]
                // throw even though the placement is already saved.
                string query = DB.ExecuteDataset("SELECT Reporttitle FROM tsysreports WHERE ReportQuery=@p1", DB.NewDBParameter("@p1", selected)).Rows[0]["Reporttitle"].ToString();

                result.Add(new string[] { id.ToString(), query });
            }
            // The reply is a JSON list of [new id, report title] pairs, one for each selected
            // report, in input order.
            DataContext.Response.Write(JSONHelper.ToJSON(result));
            
        }

    }
}
