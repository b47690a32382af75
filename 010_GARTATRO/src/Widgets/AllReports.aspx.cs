/*
 * Drives a widget that lists reports and their totals, keeping its height and a zero-total option
 * in the control's XML state. On a save-state request, Load rebuilds the state from posted form
 * fields and saves it; otherwise it loads the stored state. Both paths then call LoadData, which
 * reads the state back into the ref arguments and queries tsysreports.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using GARTATRO;

namespace GARTATRO.Widgets
{
    public static class AllReports
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int height,
                                ref DataTable reports, ref bool empty)
        {
            var context = HttpContext.Current;
            var controlhandler = ((BaseControl) HttpContext.Current.CurrentHandler);
            WidgetForm.Action = controlhandler.FormAction;
            if (controlhandler.IsSaveState())
            {
                // save state
                controlhandler.State = new XElement("state", "");
                height = 150;
                
                // TryParse sets height to 0 when allReportsHeight is missing or not a number,
                // which is why 0 falls back to 150.
                int.TryParse(context.Request["allReportsHeight"], out height);
                if (height == 0)
                {
                    height = 150;
                }
                var x1 = new XElement("height", height);
                controlhandler.State.Add(new XElement(x1));

                // A posted allReportsNoEmpty value is stored as it is; when the field is absent,
                // an empty element is stored.
                var x3 = new XElement("empty", context.Request["allReportsNoEmpty"] == null ? "" : context.Request["allReportsNoEmpty"].ToString());
                controlhandler.State.Add(new XElement(x3));

                controlhandler.SaveState();
                LoadData(ref height, ref reports, ref empty);
            }
            else
            {
                // load state
                controlhandler.LoadState();
                LoadData(ref height, ref reports, ref empty);
            }
        }

        private static void LoadData(ref int height, ref DataTable reports, ref bool empty)
        {
            var controlhandler = (BaseControl) HttpContext.Current.CurrentHandler;
            height = 150;
            // empty stays true only when the stored empty element is "on", or when it is missing
            // and reading it throws. True lists every report; false lists only those with a
            // nonzero Total.
            empty = true;
            if (controlhandler.State != null)
            {
                int.TryParse(controlhandler.State.Element("height").Value, out height);
                try
                {
                    if (controlhandler.State.Element("empty").Value != "on")
                    {
                        empty = false;
                    }
                }
                catch (Exception)
                {
                    empty = true;
                }
            }
            else
            {
                // With no stored state yet, a default of height 150 and empty "on" is written and
                // saved, and the defaults set above are used for this request.
                controlhandler.State = new XElement("state", "");

                var x1 = new XElement("height", 150);
                controlhandler.State.Add(new XElement(x1));

                var x3 = new XElement("empty", "on");
                controlhandler.State.Add(new XElement(x3));

                controlhandler.SaveState();
            }
            if (empty)
            {
                reports = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc");
            }
            else
            {
                reports =
                    DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports WHERE Total <> 0 order by reporttitle asc");
            }
        }
    }
}
