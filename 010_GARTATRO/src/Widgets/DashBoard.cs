/*
 * Lets a dashboard widget choose a report page and loads the reports placed on that page. Load
 * saves the selected page into the handler's State when IsSaveState() is true, and otherwise loads
 * stored state. Either way, BindPages fills the page list from web50getpages and queries the
 * reports linked to the selected page. With no state, the selected page defaults to "1". Results
 * go back through the ref parameters.
 */
using System;

using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// dashboard
    /// </summary>
    public static class DashBoard
    {
        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        /// <param name="WidgetForm">WidgetForm</param>
        /// <param name="SelectPage">SelectPage</param>
        /// <param name="dspages">dspages</param>
        /// <param name="dsreports">dsreports</param>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DropDownList SelectPage, ref DataTable dspages, ref DataTable dsreports)
        {
            HttpContext context = HttpContext.Current;
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = bc.FormAction;

            if (bc.IsSaveState())
            {
                bc.State = new XElement("state", "");
                // The dropdown's posted selection is stored as the page to show.
                bc.State.Add(new XElement("SelectPage", SelectPage.SelectedValue));
                bc.SaveState();

                BindPages(ref SelectPage, ref dspages, ref dsreports);
            }
            else
            {
                bc.LoadState();

                BindPages(ref SelectPage, ref dspages, ref dsreports);
            }
        }

        private static void BindPages(ref DropDownList pageList, ref DataTable pages, ref DataTable reports)
        {
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            if (bc.State == null)
            {
                bc.State = new XElement("state", "");
                bc.State.Add(new XElement("SelectPage", "1"));
            }

            pages = DB.ExecuteObject("web50getpages");
            pageList.DataSource = pages;
            // The selection is assigned before DataBind, and the list applies it once its items
            // exist. The same stored value is also passed as @page below.
            pageList.SelectedValue = bc.State.Element("SelectPage").Value;
            pageList.DataBind();
            // Links page entries to reports by matching the stored query text, filters on the page
            // through the @page parameter, and orders by Priority, then Sortorder.
            reports = DB.ExecuteDataset("SELECT  tsysreportpages.*, tsysreports.Reporttitle AS homepagetitle "
                + " , tsysreports.Total FROM  tsysreports  INNER JOIN   tsysreportpages ON tsysreports.Reportquery = tsysreportpages.HomepageQuery " 
                + " WHERE  (tsysreportpages.PageID = @page)  "
                + " ORDER BY tsysreportpages.Priority, tsysreportpages.Sortorder", DB.NewDBParameter("@page", bc.State.Element("SelectPage").Value));
        }
    }
}
