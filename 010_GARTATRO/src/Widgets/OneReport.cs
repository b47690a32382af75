/*
 * Shows one saved report chosen from a dropdown, with an editable height and row limit. On a save
 * post, Load stores the selected report's value and title along with the height and top text,
 * otherwise it loads the stored state; ShowReport then binds the report list and restores the
 * selection and the text boxes from that state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    public static class OneReport
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int count, ref DataTable dschanges, ref string errormessage, ref bool hasassetid, ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txttop, ref int top)
        {
            var context = HttpContext.Current;
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = wc.FormAction;
            if (wc.IsSaveState())
            {
                wc.State = new XElement("state", "");
                // The selected value is the report's query text, because the list uses ReportQuery
                // as its value field.
                wc.State.Add(new XElement("report", report.SelectedValue));
                wc.State.Add(new XElement("reporttitle", report.SelectedItem.Text));
                wc.State.Add(new XElement("height", txtheight.Text));
                wc.State.Add(new XElement("top", txttop.Text));
                wc.SaveState();
                ShowReport(ref count, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
            }
            else
            { 
                wc.LoadState();
                ShowReport(ref count, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
            }
        }

        private static void ShowReport(ref int count, ref string errormessage, ref bool hasassetid, ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txttop, ref int top)
        {
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            // The list is filled from tsysreports on every request and ordered by title.
            var dsReports = DB.ExecuteDataset("SELECT ReportQuery,Reporttitle FROM tsysreports order by reporttitle asc");
            report.DataSource = dsReports;
            report.DataTextField = "Reporttitle";
            report.DataValueField = "ReportQuery";

            // top starts at 100. A stored top that is not a number becomes 0 through TryParse,
            // while a missing top element throws inside the try and leaves 100.
            top = 100;
            if (wc.State == null)
            {
                height = "350";
                txttop.Text = "100";
                result = new DataTable();
            }
            else
            {
                try
                {
                    int.TryParse(wc.State.Element("top").Value, out top);
                }
                catch { }
                height = wc.State.Element("height").Value;
                // The selection is set before DataBind so that it is applied once the items are
                // bound; height, report and reporttitle must exist in the state, or Value throws.
                report.SelectedValue = wc.State.Element("report").Value;
                title = wc.State.Element("reporttitle").Value;
            }

            // The height and top boxes are refilled from the values just worked out, so after a
            // save they show the stored text.
            report.DataBind();
            txtheight.Text = height;
            txttop.Text = top.ToString();
        }
    }
}
