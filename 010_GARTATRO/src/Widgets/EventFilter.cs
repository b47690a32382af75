/*
 * Shows a list of recent Windows event-log entries, narrowed by user-defined filters, and lets the
 * widget's settings be edited and saved. Load runs first on every request: it fills the lookup
 * tables for the filter editor, and on a save post it rebuilds the widget's XML state from the
 * text boxes and the posted filter rows. Both branches then call ShowWidget, which reads that
 * state back, copies its values into the text boxes and output references, and turns the saved
 * filters into a parameterized SQL query. The query result comes back through the result
 * reference, so callers read all outputs only after Load returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    public static class Eventfilter
    {
        /// <summary>
        /// The three lookup tables are filled on every request, so the filter editor has its
        /// choices whether or not this is a save post.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm,
                   ref DataTable domainroles, ref XElement filters, ref string height,
                   ref DataTable ntlogfiles, ref DataTable result, ref DataTable sources,
                   ref string title, ref TextBox txtdays, ref TextBox txttitle,
                   ref TextBox txttop, ref TextBox txtheight , ref TextBox nrFilters)
        {
            int i;
            var context = HttpContext.Current;
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = wc.FormAction;
            domainroles = DB.ExecuteDataset("SELECT * FROM tblDomainroles order by domainrolename");
            ntlogfiles = DB.ExecuteDataset("SELECT * FROM tblNtlogFile order by logfile");
            sources = DB.ExecuteDataset("SELECT * FROM tblNtlogSource order by sourcename");
            if (wc.IsSaveState())
            {
                wc.State = new XElement("state", "");
                wc.State.Add(new XElement("days", txtdays.Text));
                wc.State.Add(new XElement("title", txttitle.Text));
                wc.State.Add(new XElement("top", txttop.Text));
                int newHeight;
                // Only an integer height is stored as typed; for example "400" is kept, while
                // "400px" or an empty box is stored as "auto".
                if (int.TryParse(txtheight.Text, out newHeight))
                {
                    wc.State.Add(new XElement("height", txtheight.Text));
                }
                else
                {
                    wc.State.Add(new XElement("height", "auto"));
                }
                int nr = 0;
                // The posted nrFilters value gives the highest row index; if it is missing or not
                // a number it becomes 0, the loop does not run, and an empty filters element is
                // saved.
                int.TryParse(context.Request["nrFilters"], out nr);

                filters = new XElement("filters");
                // The indices run from 1 to nr inclusive, so nr = 3 checks oper1, oper2 and oper3.
                for (i = 1; i < nr + 1; i++)
                {
                    // A row index with no posted operator is skipped, so fewer rows than nr may be
                    // saved; ShowWidget numbers the saved rows again from 1.
                    if (context.Request["oper" + i] != null)
                    {
                        //create new filter 
                        XElement filter = new XElement("filt");
                        filter.Add(new XElement("filter", context.Request["filter" + i]));              //add filter text
                        filter.Add(new XElement("operator", context.Request["oper" + i]));              //add operator type
                        filter.Add(new XElement("selector", context.Request["selec" + i]));             //add what selector has been selected  
                        filters.Add(filter);
                    }
                }
                // The XElement copy constructor adds a copy of filters to the state, and
                // ShowWidget later reassigns the filters reference to the element stored in the
                // state.
                wc.State.Add(new XElement(filters));
                wc.SaveState();
                ShowWidget(ref domainroles, ref filters, ref height, ref ntlogfiles,
                    ref result, ref sources, ref title, ref txtdays, ref txttitle,
                    ref txttop, ref txtheight , ref nrFilters);
            }
            else
            { 
                wc.LoadState();
                ShowWidget(ref domainroles, ref filters, ref height, ref ntlogfiles,
                    ref result, ref sources, ref title, ref txtdays, ref txttitle,
                    ref txttop, ref txtheight, ref nrFilters);
            }
        }

        /// <summary>
        /// Fills default state when none exists, pushes the state values to the text boxes and
        /// outputs, and builds and runs the event query. The final query is the fixed SELECT, then
        /// any extra joins, then the time window, then one bracketed AND group for each filter
        /// field used, then the sort.
        /// </summary>
        public static void ShowWidget(ref DataTable domainroles, ref XElement filters, 
            ref string height, ref DataTable ntlogfiles, ref DataTable result, 
            ref DataTable sources, ref string title, ref TextBox txtdays, 
            ref TextBox txttitle, ref TextBox txttop, ref TextBox txtheight, ref TextBox nrFilters)
        {
            string query;
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            // With no saved state, the defaults are no filters, 7 days, a fixed title, a height of
            // 350 and a top of 50.
            if (wc.State == null)
            {
                wc.State = new XElement("state", "");
                wc.State.Add(new XElement("filters", ""));
                wc.State.Add(new XElement("days", "7"));
                wc.State.Add(new XElement("title", "Event filter"));
                wc.State.Add(new XElement("height", "350"));
                wc.State.Add(new XElement("top", "50"));
            }

            // The state must contain filters, days, title, height and top elements, because Value
            // on a missing element throws here.
            filters = wc.State.Element("filters");
            // For example, three saved filt rows put "3" into the nrFilters box.
            nrFilters.Text = filters.Elements().Count().ToString();

            txtdays.Text = wc.State.Element("days").Value;
            txttitle.Text = wc.State.Element("title").Value;
            txtheight.Text = wc.State.Element("height").Value;
            txttop.Text = wc.State.Element("top").Value;

            result = new DataTable();
            title = wc.State.Element("title").Value;
            height = wc.State.Element("height").Value;

            //------------------------------------
            //building query to the database

            string _operator = "";
            int filtercount = 0;
            int top;
            // If top is missing or not an integer, the catch falls back to 50, so only a parsed
            // integer is ever joined into the SQL text.
            try
            {
                top = int.Parse(wc.State.Element("top").Value);
            }
            catch
            {
                top = 50;
            }
            // The four inner joins always apply, so an event appears only if it has matching
            // message, source, asset and computersystem rows.
            query = "SELECT TOP " + top +" tblNtlog.TimeGenerated, tblNtlogMessage.Message, tblntlog.eventcode, tblNtlogSource.Sourcename, tblNtlogSource.SourcenameID, tblNtlog.Eventtype, " +
           " tblAssets.AssetName, tblAssets.AssetID FROM  tblNtlog" +
           " INNER JOIN tblNtlogMessage ON tblNtlog.MessageID = tblNtlogMessage.MessageID" +
           " INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID" +
           " INNER JOIN tblAssets ON tblNtlog.AssetID = tblAssets.AssetID" +
           " INNER JOIN tblComputersystem ON tblAssets.AssetID = tblComputersystem.AssetID ";

            // Extra joins for the log file and user filters collect here; they are placed after
            // the fixed joins and before the WHERE clause.
            string joins = "";

            // Each key is a slot for one filter field code. Slot 0 always holds the time window
            // that opens the WHERE clause. Slots 1 to 9 stay empty until a filter with that code
            // appears, and then hold a single " AND (...) " group.
            Dictionary<int, string> selector = new Dictionary<int, string>();
            selector[0] = "WHERE TimeGenerated >= getdate()-@days ";
            selector[1] = "";
            selector[2] = "";
            selector[3] = "";
            selector[4] = "";
            selector[5] = "";
            selector[6] = "";
            selector[7] = "";
            selector[8] = "";
            selector[9] = "";
            // The list gets one @filterN parameter for each saved filter, plus @days at the end.
            var dbparams = new List<IDbDataParameter>();
            // start a foreach
            foreach (var filter in filters.Elements())
            {
                // Filters are numbered by their position in the state, starting at 1, and each one
                // gets its own @filterN parameter whatever field it targets.
                filtercount++;
                _operator = "";
                // Operator codes 1 to 4 map to =, !=, Like and Not Like; any other code throws and
                // stops the query from being built.
                switch (filter.Element("operator").Value)
                {
                    case "1":
                        {
                            _operator += "=";
                            break;
                        }
                    case "2":
                        {
                            _operator += "!=";
                            break;
                        }
                    case "3":
                        {
                            _operator += "Like";
                            break;
                        }
                    case "4":
                        {
                            _operator += "Not Like";
                            break;
                        }
                    default:
                        {
                            //error bij operator
                            throw new Exception("Operator does not exist");
                        }
                }
                // Filters on the same field are joined with OR inside one bracket, and groups for
                // different fields are joined with AND.
                switch (filter.Element("selector").Value)
                {
                    //1 = assetname, 2= eventcode, 3 = eventtype, 4 = logfile, 5=source, 6 = user

                    //-------assetname-------
                    case "1":
                        {
                            if (selector[1] == "")
                            {
                                selector[1] = " AND (tblAssets.AssetName " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                // Cutting the last two characters removes the closing ") " so that
                                // another OR term can go inside the bracket. For example, an
                                // asset-name filter 1 with = gives " AND (tblAssets.AssetName =
                                // @filter1) ", and a second one with Like turns it into " AND
                                // (tblAssets.AssetName = @filter1 OR tblAssets.AssetName Like
                                // @filter2) ".
                                selector[1] = selector[1].Remove(selector[1].Length - 2, 2) + " OR tblAssets.AssetName " + _operator + " @filter" + filtercount;
                            }
                            selector[1] += ") ";
                            break;
                        }
                //-------eventcode-------
                    case "2":
                        {
                            if (selector[2] == "")
                            {
                                selector[2] = " AND (tblNtlog.Eventcode " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[2] = selector[2].Remove(selector[2].Length - 2, 2) + " OR tblNtlog.Eventcode " + _operator + " @filter" + filtercount;
                            }
                            selector[2] += ") ";
                            break;
                        }
                //-------eventtype-------
                    case "3":
                        {
                            if (selector[3] == "")
                            {
                                selector[3] = " AND (tblNtlog.Eventtype " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[3] = selector[3].Remove(selector[3].Length - 2, 2) + " OR tblNtlog.Eventtype " + _operator + " @filter" + filtercount;
                            }
                            selector[3] += ") ";
                            break;
                        }
                    //-------logfile-------
                    case "4":
                        {
                            // The log file join is added only once, however many log file filters
                            // there are; the Contains check must match the appended text exactly,
                            // casing included.
                            if (!joins.Contains("Inner Join tblNtlogFile"))
                            {
                                joins += " Inner Join tblNtlogFile On tblNtlogFile.LogfileID = tblNtlog.LogfileID ";
                            }

                            if (selector[4] == "")
                            {
                                selector[4] = " AND (tblNtlogFile.LogfileID " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[4] = selector[4].Remove(selector[4].Length - 2, 2) + " OR tblNtlogFile.LogfileID " + _operator + " @filter" + filtercount;
                            }
                            selector[4] += ") ";
                            break;
                        }

                //-------sourcename-------
                    case "5":
                        {
                            if (selector[5] == "")
                            {
                                selector[5] = " AND (tblNtlogSource.SourcenameID " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[5] = selector[5].Remove(selector[5].Length - 2, 2) + " OR tblNtlogSource.SourcenameID " + _operator + " @filter" + filtercount;
                            }
                            selector[5] += ") ";
                            break;
                        }

                //-------user-------
                    case "6":
                        {
                            // Like the log file join, the user join is added at most once for any
                            // number of user filters.
                            if (!joins.Contains("Inner Join tblNtlogUser"))
                            {
                                joins += " Inner Join tblNtlogUser On tblNtlogUser.LoguserID = tblNtlog.LoguserID ";
                            }
                            if (selector[6] == "")
                            {
                                selector[6] = " AND (tblNtlogUser.Loguser " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[6] = selector[6].Remove(selector[6].Length - 2, 2) + " OR tblNtlogUser.Loguser " + _operator + " @filter" + filtercount;
                            }
                            selector[6] += ") ";
                            break;
                        }
                //-------domain-------
                    case "7":
                        {
                            if (selector[7] == "")
                            {
                                selector[7] = " AND (tblAssets.Domain " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[7] = selector[7].Remove(selector[7].Length - 2, 2) + " OR tblAssets.Domain " + _operator + " @filter" + filtercount;
                            }
                            selector[7] += ") ";
                            break;
                        }
                //-------message-------
                    case "8":
                        {
                            if (selector[8] == "")
                            {
                                selector[8] = " AND (tblNtlogMessage.Message " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[8] = selector[8].Remove(selector[8].Length - 2, 2) + " OR tblNtlogMessage.Message " + _operator + " @filter" + filtercount;
                            }
                            selector[8] += ") ";
                            break;
                        }
                //-------domainrole-------
                    case "9":
                        {
                            if (selector[9] == "")
                            {
                                selector[9] = " AND (tblComputersystem.Domainrole " + _operator + " @filter" + filtercount;
                            }
                            else
                            {
                                selector[9] = selector[9].Remove(selector[9].Length - 2, 2) + " OR tblComputersystem.Domainrole " + _operator + " @filter" + filtercount;
                            }
                            selector[9] += ") ";
                            break;
                        }

                    // An unknown field code throws, so no query runs for this state.
                    default:
                        {
                            //error bij source
                            throw new Exception("Source does not exist");
                        }
                }
                //add a parameter
                dbparams.Add(DB.NewDBParameter("@filter" + filtercount, filter.Element("filter").Value));
            }
            //end of foreach



            query += joins;
            // The slot texts are joined in the order the dictionary gives them back, which the
            // query needs to be 0 to 9 so that the WHERE text comes before the AND groups; empty
            // slots add nothing.
            query = selector.Values.Aggregate(query, (current, value) => current + value);
            // Because the sort is newest first and TOP limits the rows, the result holds the
            // newest top events in the window.
            query += " ORDER BY tblNtlog.TimeGenerated DESC";
            //add days parameter

            try
            {
                // getdate()-@days subtracts whole days from the current time, so 7 keeps the last
                // seven days; a missing or non-numeric days value falls back to 7.
                dbparams.Add(DB.NewDBParameter("@days", int.Parse(wc.State.Element("days").Value)));
            }
            catch
            {
                dbparams.Add(DB.NewDBParameter("@days", 7));
            }

            result = DB.ExecuteDataset(query, dbparams.ToArray());
        }
    }
}
