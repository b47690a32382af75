/*
 * Summarises event log entries by source and event type for a chosen domain, machine role and
 * number of days. Load stores the posted domain, role and day count in the handler's State only
 * when the day count parses as an integer; otherwise it loads stored state. LoadEvents then resets
 * the role list. When state exists, it restores the controls and queries the 17 most frequent
 * source and type pairs. Without state, it only sets a default of 7 days and an empty result
 * table.
 */
using System;

using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    public static class EventSummary
    {
        /// <summary>
        /// Loader
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        /// <param name="WidgetForm">WidgetForm</param>
        /// <param name="dayss">days</param>
        /// <param name="displaydomainrole">displaydomainrole</param>
        /// <param name="domain">domain</param>
        /// <param name="result">resulr</param>
        /// <param name="thedomainrole">thedomainrole</param>
        /// <param name="txtdomain">txtdomain</param>
        /// <param name="days">days</param>
        /// <param name="domainrole">domainrole</param>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int dayss, ref string displaydomainrole, ref string domain, ref DataTable result, ref int thedomainrole, ref TextBox txtdomain, ref TextBox days, ref DropDownList domainrole)
        {
            var context = HttpContext.Current;
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = bc.FormAction;

            int parsedDays;
            // A day count that is not an integer, such as "abc", sends the request down the load
            // branch, so the posted domain and role are not stored either.
            if (bc.IsSaveState() && int.TryParse(days.Text, out parsedDays))
            {
                bc.State = new XElement("state", "");
                bc.State.Add(new XElement("domain", txtdomain.Text));
                bc.State.Add(new XElement("domainrole", domainrole.SelectedValue));
                bc.State.Add(new XElement("days", parsedDays.ToString()));
                bc.SaveState();

                LoadEvents(ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole);
            }
            else
            {
                bc.LoadState();
                
                LoadEvents(ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole);
            }
        }

        private static void LoadEvents(ref int dayss, ref string displaydomainrole, ref string domain, ref DataTable result, ref int thedomainrole, ref TextBox txtdomain, ref TextBox days, ref DropDownList domainrole)
        {
            string sql;
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            domainrole.DataTextField = "Domainrolename";
            domainrole.DataValueField = "Domainrole";
            domainrole.DataBind();
            // The bound items are replaced by three fixed choices; inserting each at index 0
            // leaves them ordered All (0), Workstations (3), Servers (2).
            domainrole.Items.Clear();
            domainrole.Items.Insert(0, new ListItem("Servers", "2"));
            domainrole.Items.Insert(0, new ListItem("Workstations", "3"));
            domainrole.Items.Insert(0, new ListItem("All", "0"));
            
            if (bc.State == null)
            {
                days.Text = "7";
                result = new DataTable();
            }
            else
            {
                domain = bc.State.Element("domain").Value;
                string selectedRole = bc.State.Element("domainrole").Value;
                // The stored values must be integers, or int.Parse and Convert.ToInt32 throw.
                // Roles other than 0, 2 and 3 leave displaydomainrole unchanged.
                dayss = int.Parse(bc.State.Element("days").Value);
                switch (Convert.ToInt32(bc.State.Element("domainrole").Value))
                {
                    case 2:
                        displaydomainrole = "Servers";
                        break;
                    case 3:
                        displaydomainrole = "Workstations";
                        break;
                    case 0:
                        displaydomainrole = "";
                        break;
                }

                txtdomain.Text = domain;
                domainrole.SelectedValue = selectedRole;

                days.Text = dayss.ToString() ?? "";
                thedomainrole = Convert.ToInt32(selectedRole);

                sql = "SELECT TOP 17 tblNtlog.SourcenameID, tblNtlog.Eventtype, tblNtlogSource.Sourcename, COUNT(tblNtlog.EventlogID) AS Total "
                    + "FROM tblNtlog INNER JOIN tblComputersystem ON tblComputersystem.AssetID = tblNtlog.AssetID INNER JOIN tblNtlogSource "
                    + "ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID INNER JOIN tblAssets ON tblAssets.AssetID = tblComputersystem.AssetID "
                    + "WHERE ";

                // An empty domain drops the domain filter; @domain is still passed to the query
                // but then unused.
                if (domain != "")
                {
                    // DATEADD with - @days counts back from now: with 7, only entries generated in
                    // the last 7 days are counted.
                    sql += "tblAssets.Domain=@domain AND " + " (tblNtlog.TimeGenerated >= DATEADD(day, - @days, GETDATE())) ";
                }
                else
                {
                    sql += "(tblNtlog.TimeGenerated >= DATEADD(day, - @days, GETDATE())) ";
                }

                // Role 3 keeps machines with Domainrole below 2, and role 0 adds no filter. Any
                // other role, such as 2, keeps Domainrole above 1.
                if (int.Parse(selectedRole) == 3)
                {
                    sql += " AND (tblComputersystem.Domainrole < 2) ";
                }
                else if (int.Parse(selectedRole) != 0)
                {
                    sql += " AND (tblComputersystem.Domainrole > 1) ";
                }

                // Grouping by source id, event type and source name counts the events for each
                // pair; TOP 17 with ORDER BY Total DESC keeps the highest counts.
                sql += " GROUP BY tblNtlog.SourcenameID, tblNtlog.Eventtype, tblNtlogSource.Sourcename ORDER BY Total DESC";
                // Domain and days go in as parameters, while the role filter was built into the
                // text above.
                result = DB.ExecuteDataset(sql, DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@days", dayss));
            }
        }
    }
}
