/*
 * Holds the endpoint handlers for a tabbed widget dashboard. Each public method reads query or
 * form values from the given HttpContext, changes tsysWebTabs or tsysWebTabControls and writes a
 * short text or JSON reply. Most methods limit their changes by the PageID of the WebUser in
 * Session["Webuser"], and some also allow global tabs. Those methods throw if no user is in the
 * session.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.IO;


namespace GARTATRO.WS
{
    public static class WidgetHandler
    {


        /// <summary>
        /// Only the user's own tab is deleted, because global tabs do not match this PageID. It
        /// then writes the first remaining tab by Sortorder, or "0" when that row's first column
        /// equals 0. Nothing is written when no tabs remain.
        /// </summary>
        public static void DeleteTabs(HttpContext context)
        {
            
            string strTabID = context.Request.QueryString["tabID"];
            string strUserID = ((WebUser)context.Session["Webuser"]).PageID.ToString(System.Globalization.CultureInfo.InvariantCulture);
           
               
                DB.ExecuteNonQuery("delete from tsyswebtabs where tabid=@tabid AND PageID=@pageid", DB.NewDBParameter("@tabid", strTabID), DB.NewDBParameter("@pageid", strUserID));
                DataTable tabsDataTable = DB.ExecuteDataset("SELECT * FROM tsysWebTabs where PageID=@pageid OR GlobalTabs = 1 ORDER BY Sortorder", DB.NewDBParameter("@pageid", strUserID));
                if (tabsDataTable.Rows.Count > 0) 
                {
                    if (tabsDataTable.Rows[0][0].Equals(0))
                    {
                        context.Response.Write("0");
                    }
                    else
                        context.Response.Write(tabsDataTable.Rows[0]["TabID"].ToString());
                }
        }





        /// <summary>
        /// A new tab starts with TemplateID 6. The reply is the id returned by ExecuteInsert.
        /// </summary>
        public static void AddTabs(HttpContext context)
        {
            string strUserID = ((WebUser)context.Session["Webuser"]).PageID.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string strTabName = context.Request.QueryString["tabName"];
            int newTabId = 0;

            DB.ExecuteInsert("INSERT INTO tsyswebTabs (TabName,PageID, TemplateID) VALUES (@tabName,@pageid,6)",
                out newTabId,
                DB.NewDBParameter("@tabName", strTabName),
                DB.NewDBParameter("@pageid", strUserID));
            context.Response.Write(newTabId.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The ID value is a TabControlID. The delete runs only when that control sits on one of
        /// the user's tabs or on a global tab.
        /// </summary>
        public static void DeleteWidgets(HttpContext context)
        {
            string strTabID = context.Request.QueryString["ID"];
            string strUserID = ((WebUser)context.Session["Webuser"]).PageID.ToString(System.Globalization.CultureInfo.InvariantCulture);
            DB.ExecuteNonQuery("delete from tsysWebTabControls where TabControlID=@tabid AND TabID IN (SELECT TabID FROM tsysWebTabs WHERE PageID=@pageid OR GlobalTabs = 1)", DB.NewDBParameter("@tabid", strTabID), DB.NewDBParameter("@pageid", strUserID));

        }

        /// <summary>
        /// The pageID query value is used as the TabID. A missing templateID makes Equals throw
        /// before any update.
        /// </summary>
        public static void SaveTemplate(HttpContext context)
        {
            StringBuilder thisString = new StringBuilder();
            StringBuilder stringOne = new StringBuilder();
            StringBuilder stringTwo = new StringBuilder();

            string strPageID = context.Request.QueryString["pageID"];
            string strTemplateID = context.Request.QueryString["templateID"];

            if(strTemplateID.Equals("1")) 
            {
                // For template 1, widgets in column 3 are first pushed down one row, then moved
                // into column 2. This order matters because the second update leaves no rows with
                // ColumnID 3 for the first to find.
                stringOne.Append("UPDATE tsysWebTabControls SET RowID=t.RowID+ 1 FROM  tsysWebTabControls t WHERE  TabID=@tabid AND ColumnID=3");
                DB.ExecuteNonQuery(stringOne.ToString(), DB.NewDBParameter("@tabid", strPageID));
                stringTwo.Append("UPDATE tsysWebTabControls SET ColumnID=2 WHERE TabID=@tabid AND ColumnID=3");
                DB.ExecuteNonQuery(stringTwo.ToString(), DB.NewDBParameter("@tabid", strPageID));
            }

            thisString.Append("update tsysWebTabs set templateID=@templateid where tabid=@tabid");
            DB.ExecuteNonQuery(thisString.ToString(),
                DB.NewDBParameter("@templateid", strTemplateID),
                DB.NewDBParameter("@tabid", strPageID));
                    }

        /// <summary>
        /// Moves one widget to the posted row and column, but only on the user's tabs or global
        /// tabs.
        /// </summary>
        public static void Sort(HttpContext context)
        {
            StringBuilder thisString = new StringBuilder();
            string strConID = context.Request.QueryString["ID"];
            string strRowID = context.Request.QueryString["row"];
            string strColID = context.Request.QueryString["column"];
            string strUserID = ((WebUser)context.Session["Webuser"]).PageID.ToString(System.Globalization.CultureInfo.InvariantCulture);

            thisString.Append("update tsysWebTabControls set RowID=@row , ColumnID=@col where TabControlID=@conid AND TabID IN (SELECT TabID FROM tsysWebTabs WHERE PageID=@pageid OR GlobalTabs = 1)");
            DB.ExecuteNonQuery(thisString.ToString(),
                DB.NewDBParameter("@row", strRowID),
                DB.NewDBParameter("@col", strColID),
                DB.NewDBParameter("@conid", strConID),
                DB.NewDBParameter("@pageid", strUserID));
        }


        public static void GetWidgets(HttpContext context)
        {

            string strControlID = context.Request.QueryString["ID"];
            string strTabID = context.Request.QueryString["tabID"];
            string strColumn = context.Request.QueryString["column"];


            // The widget definition is looked up by ControlID, and it is added only if its file
            // exists in the application.
            DataTable dt = DB.ExecuteDataset("select * from tsysWebControls where ControlID=@controlID", DB.NewDBParameter("@controlID", strControlID));
            if (dt.Rows.Count > 0)
            {
                //To check whether the file is already exist or not.If not then return error message otherwise ok.............................
                string filePath = General.PathPrefix() + Strings.StripLeftSlash(dt.Rows[0]["Path"].ToString());
                if (File.Exists(context.Server.MapPath(filePath)))
                {
                    int newTabControlId = 0;

                    // A new widget always goes into row 1 of the requested column.
                    DB.ExecuteInsert("insert into tsyswebTabControls(TabID,ControlID,ColumnID,RowID) values(@TabID,@ControlID,@ColumnID,1)",
                        out newTabControlId,
                        DB.NewDBParameter("@TabID", strTabID),
                        DB.NewDBParameter("@ControlID", strControlID),
                        DB.NewDBParameter("@ColumnID", strColumn));

                    // The reply has the form id|name|iconPath|canEdit|path, with CanEdit
                    // lowercased, for example '7|Name|/x/icon.png|true|/x/w.ascx'.
                    context.Response.Write(newTabControlId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + dt.Rows[0]["ControlName"] + "|" + General.PathPrefix() + Strings.StripLeftSlash(dt.Rows[0]["Icon"].ToString()) + "|" + dt.Rows[0]["CanEdit"].ToString().ToLower() + "|" + General.PathPrefix() + Strings.StripLeftSlash(dt.Rows[0]["Path"].ToString()));
                }
                else
                  context.Response.Write("error");
            }

            else {
                // The two failure replies differ: 'error' means the file is missing, and this one
                // means the ControlID is unknown.
                context.Response.Write("0 | No Widget found");
            }
        }


        /// <summary>
        /// Places tabid directly after previd. The previous tab must be on the user's page.
        /// </summary>
        public static void ChangeTabOrder(HttpContext context)
        {
            Exclude.JsReturnObject j = new Exclude.JsReturnObject();
            
            try
            {

                int prevTabSortOrder;

                int prevID = int.Parse(context.Request["previd"]);
                int tabId = int.Parse(context.Request["tabid"]);

                prevTabSortOrder = int.Parse(DB.ExecuteScalar("SELECT Sortorder FROM tsysWebTabs WHERE TabID=@p1 AND PageID=@p2", 
                DB.NewDBParameter("@p1", prevID),
                DB.NewDBParameter("@p2", ((WebUser)context.Session["Webuser"]).PageID)).ToString());

                // Every tab at or after the target slot moves up one to make room. With previd at
                // 3, tabs at 4 and 5 become 5 and 6, and the moved tab takes 4.
                DB.ExecuteNonQuery("UPDATE tsysWebTabs SET Sortorder = Sortorder + 1 WHERE Sortorder >= @p1",
                DB.NewDBParameter("@p1", prevTabSortOrder + 1));

                DB.ExecuteNonQuery("UPDATE tsysWebTabs SET Sortorder = @p1 WHERE TabID=@p2", 
                DB.NewDBParameter("@p1", prevTabSortOrder + 1),
                DB.NewDBParameter("@p2", tabId));

                j.AddedRows.Add(new string[] { "ok" });


            }
            catch (Exception ex)
            {
                // Any exception, including a previd or tabid that is not a number, is reported
                // inside the JSON rather than through a status code.
                j.Error = true;
                j.Emsg = ex.Message;

            }

            context.Response.Write(j.GetJson());






        }







    }
}
