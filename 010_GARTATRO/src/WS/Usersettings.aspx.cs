/*
 * Runs the user settings page. On a postback, the posted dateformat choice 1, 2 or 3 becomes a
 * .NET format string, which is stored in tsysWebUsers for the user's PageID; the user object is
 * then put back in the session. On other requests, the action value either relays a dashboard
 * tab's widgets for a chosen template or sets a cookie that turns the browser check off.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace GARTATRO.WS
{
    public static class Usersettings
    {


        public static void Load(object sender, EventArgs e, out string dateformat, out string webusername)
        {

           
            System.Web.UI.Page thepage = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            WebUser user = User.Current();


            // Quoted separators are unquoted for display, so "dd'/'MM'/'yyyy" becomes dd/MM/yyyy.
            // A postback replaces this value with the chosen format.
            dateformat = user.DateFormat.Replace("'/'", "/").Replace("'-'", "-");
            webusername = user.Displayname;

            if (thepage.IsPostBack)
            {
                  switch (context.Request["dateformat"])
                  {
                      case ("1"):
                          dateformat = "dd/MM/yyyy";
                          break;
                      case ("2"):
                          dateformat = "MM/dd/yyyy";
                          break;
                      case ("3"):
                          dateformat = "yyyy-MM-dd";
                          break;
                      default:
                           // An unknown or missing choice throws before anything is stored.
                           throw new Exception("dateformat not found");
                           
                  }
                      
                  // The cached format on the user object is cleared rather than set to the new
                  // value. The new value goes only to the table.
                  user.DateFormat="";
                  DB.ExecuteNonQuery("UPDATE tsysWebUsers SET DateFormat=@format WHERE PageID=@pid", 
                      DB.NewDBParameter("@format", dateformat),
                      DB.NewDBParameter("@pid", user.PageID)
                      );
                 context.Session["Webuser"]=user;
            }
            else
            {
                switch(context.Request["action"])
                {
                    case("savetemplate"):
                        
                        int tabID = Convert.ToInt32(context.Request.QueryString["tabID"]);
                        // The tab has to belong to the user's page or be global; otherwise the
                        // request throws and nothing changes.
                        if (DB.ExecuteDataset("SELECT TabID FROM tsysWebTabs WHERE TabID=@tid AND (PageID=@pid OR GlobalTabs = 1)",
                            DB.NewDBParameter("@tid", tabID),
                            DB.NewDBParameter("@pid", user.PageID)).Rows.Count == 0)
                            throw new Exception("tab not found");
                        SaveTemplate(tabID,
                        Convert.ToInt32(context.Request.QueryString["template"]));
                        break;
                    case("disablebrowsercheck"):

                        DisableBrowserCheck();
                        break;
                }

            }

            
        }


        private static void DisableBrowserCheck()
        {
            // Setting browsercheck to 0 with a ten-year expiry keeps the check off for this
            // browser.
            HttpContext.Current.Response.Cookies["browsercheck"].Value = "0";
            HttpContext.Current.Response.Cookies["browsercheck"].Expires = DateTime.Now.AddYears(10);
        }



        /// <summary>
        /// Templates 1 to 8 map to 1, 2, 3 or 4 rows per column, and any other id throws. Controls
        /// are then renumbered in RowID, ColumnID order. With template 2 and five controls, the
        /// writes (ColumnID, RowID) are (1,1), (2,1), (1,2), (2,2), (1,3).
        /// </summary>
        private static void SaveTemplate(int tabID, int template)
        {
            string strTabID = tabID.ToString();
            string strTemplateID = template.ToString();

            int columnCount = 1;
            int rowInColumn=0;
            int rowPerColumn=1;



            DataTable currentTabControls = DB.ExecuteDataset("SELECT * FROM tsysWebTabControls WHERE TabID=@tid ORDER BY RowID,ColumnID", 
                DB.NewDBParameter("@tid", tabID));

            switch (template)
            {
                case 1:
                    rowPerColumn = 1;
                    break;
                case 2:
                case 3:
                case 4:

                    rowPerColumn = 2;
                    break;
                case 5:
                case 6:
                case 7:
                    rowPerColumn = 3;
                    break;
                case 8:
                    rowPerColumn = 4;
                    break;
                default : throw new Exception("This template id doesn't exists");
            }

            foreach (DataRow currentRow in currentTabControls.Rows)
            {


                // The post-increment tests the old count. The first control, starting from 0,
                // never wraps.
                if (rowInColumn++ >= rowPerColumn)
                {
                    rowInColumn = 1;
                    columnCount++;
                }

                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID=@col, RowID=@row WHERE TabControlID=@tabcontid", 
                DB.NewDBParameter("@tabcontid", (int)currentRow["TabControlID"]),
                DB.NewDBParameter("@col", rowInColumn),
                DB.NewDBParameter("@row", columnCount)
                );

            }
            // The template id is stored only after every control has been renumbered.
            DB.ExecuteNonQuery("update tsysWebTabs set templateID=@templateid where tabid=@tabid", 
            DB.NewDBParameter("@templateid", strTemplateID),
            DB.NewDBParameter("@tabid", strTabID)
            );



        }
    }
}
