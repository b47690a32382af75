/*
 * Serves the add-tab page. On every load it checks website access and, when a tabid is in the
 * query string, shows that tab's stored name in the text box. On postback it inserts a new tab for
 * the current user's page and writes the new ID straight to the response, or 0 when nothing was
 * inserted.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlServerCe;
using System.Drawing.Drawing2D;
using System.Data.Common;
using System.Globalization;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using GARTATRO;

namespace GARTATRO.WS
{
    public static class AddTabs
    {

        public static void Load(object sender, EventArgs e, TextBox txtTabs, CheckBox isGlobalParam)
        {
            Page Page;
            Page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context;
            context = (System.Web.HttpContext)System.Web.HttpContext.Current;

            User.Current().CheckWebsiteAccess();
            if (context.Request.QueryString["tabid"] != null)
            {
                int tabid = Convert.ToInt32(context.Request.QueryString["tabid"]);
                DataTable dsTab = DB.ExecuteDataset("select * from tsysWebTabs where TabID=@p1", DB.NewDBParameter("@p1", tabid));

                if (dsTab.Rows.Count > 0)
                {
                    txtTabs.Text = dsTab.Rows[0]["TabName"].ToString();
                }
                dsTab = null;
            }

            if ((Page.IsPostBack))
            {
                string t = (string)context.Request["txtTabs"];
                string chksm = (string)context.Request["chksm"];
                int globaltabs = Convert.ToInt32(isGlobalParam.Checked);
                int lastid = 0;
                // A tab is added only for a non-empty name whose checksum passes
                // General.ValidChecksum; otherwise lastid stays 0.
                if (t.Length > 0 && General.ValidChecksum(chksm, t))
                {
                    int lastorder = 0;

                    if ((isGlobalParam.Checked))
                    {
                        // Global tabs get sort order -1 instead of a place after the page's
                        // existing tabs.
                        lastorder = -1;

                    }
                    else
                    {

                        object maxorder = DB.ExecuteScalar("SELECT max(Sortorder) FROM tsyswebTabs WHERE PageID=@p1", DB.NewDBParameter("@p1", User.Current().PageID));
                        // A page with no tabs returns NULL, so the first tab gets order 0. With a
                        // current maximum of 3, the new tab gets 4.
                        if (maxorder != null && maxorder != DBNull.Value)
                        {
                            lastorder = (int.Parse(maxorder.ToString())) + 1;
                        }

                    }

                    DB.ExecuteInsert("INSERT INTO tsyswebTabs (TabName,PageID, TemplateID, Sortorder, GlobalTabs) " + "VALUES (@TabName,@PageID,6,@p3, @globaltabs)", out lastid, DB.NewDBParameter("@TabName", t), DB.NewDBParameter("@PageID", User.Current().PageID), DB.NewDBParameter("@p3", lastorder), DB.NewDBParameter("@globaltabs", globaltabs));

                }
                context.Response.Write(lastid.ToString(CultureInfo.InvariantCulture));


            }

        }
    }
}
