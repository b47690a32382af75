/*
 * Renders a chart widget from stored report queries whose titles start with "Chart:", returning
 * series data, axis labels and renderer options as strings. Load either saves the posted report,
 * chart type, height, data-table and legend settings into the handler's State, or loads stored
 * state; in both cases it then calls BindChart. BindChart fills the report list, runs the chosen
 * report and picks one of three builders by chart type. Each builder turns column 0 into labels
 * and the value columns into chartdata and ticks; the bar and column builders also set legend. All
 * results reach the caller through the ref parameters.
 */
namespace GARTATRO.Widgets
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Xml.Linq;

    /// <summary>
    /// chart
    /// </summary>
    public static class Chart
    {
        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        /// <param name="WidgetForm">WidgetForm</param>
        /// <param name="MyCount">MyCount</param>
        /// <param name="MyUrl">MyUrl</param>
        /// <param name="chartdata">chartdata</param>
        /// <param name="chartoptions">chartoptions</param>
        /// <param name="charttypeselected">charttypeselected</param>
        /// <param name="data">data</param>
        /// <param name="error">error</param>
        /// <param name="height">height</param>
        /// <param name="legend">legend</param>
        /// <param name="legendposition">legendposition</param>
        /// <param name="showdata">showdata</param>
        /// <param name="showlegend">showlegend</param>
        /// <param name="ticks">ticks</param>
        /// <param name="title">title</param>
        /// <param name="chkdatatable">chkdatatable</param>
        /// <param name="chkShowlegend">chkShowlegend</param>
        /// <param name="drplegendposition">drplegendposition</param>
        /// <param name="report">report</param>
        /// <param name="txtheight">txtheight</param>
        /// <param name="charttype">charttype</param>
        /// <param name="tabledata">tabledata</param>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string MyCount, ref string MyUrl
            , ref List<string> chartdata, ref string chartoptions, ref string charttypeselected, ref DataTable data, ref string error, ref int height, ref string legend, ref string legendposition, ref bool showdata, ref bool showlegend, ref string ticks, ref string title, ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype, ref DataGrid tabledata)
        {
            var context = HttpContext.Current;
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = bc.FormAction;

            if (bc.IsSaveState())
            {
                bc.State = new XElement("bc.State", "");
                bc.State.Add(new XElement("chartreport", context.Request["report"]));
                bc.State.Add(new XElement("charttype", context.Request["charttype"]));
                bc.State.Add(new XElement("txtheight", context.Request["txtheight"]));
                // The checkbox and legend values come from the controls rather than the raw
                // request; BindChart reads the two flags back with bool.Parse.
                bc.State.Add(new XElement("showdata", chkdatatable.Checked));
                bc.State.Add(new XElement("showlegend", chkShowlegend.Checked));
                bc.State.Add(new XElement("legendposition", drplegendposition.SelectedValue));
                bc.SaveState();

                // Binding runs after SaveState, so the chart is drawn from the values just stored.
                BindChart(ref chartdata, ref chartoptions, ref charttypeselected, ref data, ref error, ref height, ref legend, ref legendposition, ref showdata, ref showlegend, ref ticks, ref title, ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref tabledata);
            }
            else
            {
                bc.LoadState();

                BindChart(ref chartdata, ref chartoptions, ref charttypeselected, ref data, ref error, ref height, ref legend, ref legendposition, ref showdata, ref showlegend, ref ticks, ref title, ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref tabledata);
            }
        }

        private static void BindChart(ref List<string> chartdata, ref string chartoptions, ref string charttypeselected, ref DataTable data, ref string error, ref int height, ref string legend, ref string legendposition, ref bool showdata, ref bool showlegend, ref string ticks, ref string title, ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype, ref DataGrid tabledata)
        {
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            // Only reports whose title starts with "Chart:" are offered, in title order; this
            // table serves both as the list's data source and as the lookup for the saved choice.
            DataTable reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports WHERE Reporttitle LIKE 'Chart:%' order by reporttitle asc");

            // With no state, only the report list and the default control values are set; no
            // report query runs, and error carries the prompt.
            if (bc.State == null)
            {
                error = "Please select a report to show.";
                
                report.DataSource = reports;
                report.DataTextField = "Reporttitle";
                report.DataValueField = "Reportquery";
                report.DataBind();

                txtheight.Text = "auto";
                charttype.SelectedValue = "Pie";
                drplegendposition.SelectedValue = "ne";
            }
            else
            {
                // Without any chart reports, the saved selection cannot be matched, so this branch
                // sets a different message instead.
                if (reports.Rows.Count > 0)
                {
                    // Every element read here must exist in the loaded state; if one is missing,
                    // Element returns null and reading .Value throws.
                    string chartreport = bc.State.Element("chartreport").Value;
                    charttypeselected = bc.State.Element("charttype").Value;
                    showdata = bool.Parse(bc.State.Element("showdata").Value);
                    showlegend = bool.Parse(bc.State.Element("showlegend").Value);
                    legendposition = bc.State.Element("legendposition").Value;

                    chkShowlegend.Checked = showlegend;
                    chkdatatable.Checked = showdata;
                    drplegendposition.SelectedValue = legendposition;

                    // The saved value is the report's query text, because Reportquery is the
                    // list's value field. Single quotes are doubled so the value stays one string
                    // literal in the DataTable.Select filter; for example, it's becomes it''s.
                    DataRow[] chartrows = reports.Select("Reportquery='" + chartreport.Replace("'", "''") + "'");
                    // When the saved query matches no chart report, the list is rebound for a new
                    // choice and the method returns before any query runs.
                    if (chartrows.Length == 0)
                    {
                        error = "Please select a report to show.";
                        report.DataSource = reports;
                        report.DataTextField = "Reporttitle";
                        report.DataValueField = "Reportquery";
                        report.DataBind();
                        return;
                    }

                    DataRow chartrow = chartrows[0];
                    // ExecuteReport may set error. The checks below overwrite error when the
                    // result has too few columns or no rows.
                    data = DB.ExecuteReport(chartrow["Reportquery"].ToString(), out error);
                    // Removes the six characters of the "Chart:" prefix, so "Chart: Sales" becomes
                    // " Sales", keeping the leading space.
                    title = chartrow["Reporttitle"].ToString().Remove(0, 6);

                    // The table is bound only when showdata is set; data is returned either way.
                    if (showdata)
                    {
                        tabledata.DataSource = data;
                        tabledata.DataBind();
                    }

                    report.DataSource = reports;
                    report.DataTextField = "Reporttitle";
                    report.DataValueField = "Reportquery";
                    report.DataBind();
                    // The selection is set after DataBind, so the item must already exist; the
                    // Select match above guarantees the saved query is in the list.
                    report.SelectedValue = chartreport;
                    charttype.SelectedValue = charttypeselected;
                    txtheight.Text = bc.State.Element("txtheight").Value;

                    // Every builder reads column 0 as labels and at least column 1 as values, so a
                    // result with fewer than two columns is rejected before building.
                    if (data.Columns.Count < 2)
                    {
                        error = "This report has less than 2 columns...";
                    }
                    else
                    {
                        // Zero rows are rejected as well, because each builder removes a trailing
                        // comma that exists only once a row has been written.
                        if (data.Rows.Count == 0)
                        {
                            error = "This report has no results...";
                        }
                        else
                        {
                            // Matching ignores case, so the default "Pie" hits the pie case. Any
                            // unknown type falls back to the column layout with empty
                            // chartoptions.
                            switch (charttypeselected.ToLower())
                            {
                                case "pie":
                                    chartoptions = ",renderer: jQuery.jqplot.PieRenderer";
                                    BuildPieData(ref data, ref chartdata, ref ticks, ref legend);
                                    break;
                                case "bar":
                                    chartoptions = ",renderer:$.jqplot.BarRenderer";
                                    BuildBarData(ref data, ref chartdata, ref ticks, ref legend);
                                    break;
                                case "column":
                                    chartoptions = ",renderer:$.jqplot.BarRenderer";
                                    BuildColumnData(ref data, ref chartdata, ref ticks, ref legend);
                                    break;
                                default:
                                    chartoptions = "";
                                    BuildColumnData(ref data, ref chartdata, ref ticks, ref legend);
                                    break;
                            }

                            try
                            {
                                // Height "auto", in any letter case, scales with the data: 5 rows
                                // and 3 columns give 5 × 3 × 20 = 300.
                                if (txtheight.Text.ToLowerInvariant() == "auto")
                                {
                                    height = data.Rows.Count * data.Columns.Count * 20;
                                }
                                else
                                {
                                    height = int.Parse(txtheight.Text);
                                }
                            }
                            catch (Exception)
                            {
                                // A height that is not an integer, such as "tall", makes int.Parse
                                // throw, and the same rows × columns × 20 size is used.
                                height = data.Rows.Count * data.Columns.Count * 20;
                            }
                        }
                    }
                }
                else
                {
                    error = "No Chart reports available in database";
                }
            }
        }

        /// <summary>
        /// Builds one bar series per value column, each point being [value, row position] with
        /// positions counted from 1, and joins all series into the single string chartdata[0]. For
        /// rows ("A", 5, 1) and ("B", 7, 2), the result is [[5,1],[7,2]],[[1,1],[2,2]] and ticks is
        /// ["A","B"].
        /// </summary>
        private static void BuildBarData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend)
        {
            int column;
            int series;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            StringBuilder sb = new StringBuilder();

            string[] labels = new string[data.Rows.Count];
            // Holds one name per value column, so column n goes to index n - 1.
            string[] names = new string[data.Columns.Count - 1];

            for (column = 1; column < data.Columns.Count; column++)
            {
                names[column - 1] = data.Columns[column].ColumnName;
            }

            chartdata = new List<string>();

            for (series = 1; series < data.Columns.Count; series++)
            {
                int rw = 0;
                sb.Append('[');

                foreach (DataRow r in data.Rows)
                {
                    try
                    {
                        // A cell that does not parse as an integer, such as 3.5 or a DBNull whose
                        // text is empty, is plotted as 0 instead of failing.
                        sb.Append("[" + (int.Parse(r[series].ToString())) + "," + (rw + 1) + "],");
                    }
                    catch (Exception)
                    {
                        sb.Append("[0," + (rw + 1) + "],");
                    }
                    
                    // Labels are filled only during the first series, because every series walks
                    // the same rows.
                    if (series == 1)
                    {
                        labels[rw] = r[0].ToString();
                    }

                    rw++;
                }

                // Drops the comma after this series' last point before closing its bracket.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("],");
            }

            // Drops the comma after the last series; BindChart's two-column check ensures at least
            // one series was written.
            sb.Remove(sb.Length - 1, 1);
            chartdata.Add(sb.ToString());
            // JavaScriptSerializer emits ticks and legend as JSON string arrays, for example
            // ["A","B"].
            ticks = serializer.Serialize(labels);
            legend = serializer.Serialize(names);
        }

        /// <summary>
        /// Builds one pie series of [label, value] pairs from the first two columns, serializing
        /// each cell by its own type: rows ("A", 5) and ("B", 7) give [["A",5],["B",7]]. Further
        /// columns are ignored, and legend is left as it was.
        /// </summary>
        private static void BuildPieData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend)
        {
            JavaScriptSerializer js;

            string[] labels = new string[data.Rows.Count];
            js = new JavaScriptSerializer();
            StringBuilder sb = new StringBuilder();

            sb.Append('[');
            int i = 0;

            foreach (DataRow r in data.Rows)
            {
                sb.Append("[" + js.Serialize(r[0]) + "," + js.Serialize(r[1]) + "],");
                labels[i++] = r[0].ToString();
            }

            // Replaces the comma after the last pair; BindChart ensures at least one row was
            // written.
            sb.Remove(sb.Length - 1, 1);
            sb.Append(']');
            chartdata = new List<string>();
            chartdata.Add(sb.ToString());

            ticks = js.Serialize(labels);
        }

        /// <summary>
        /// Builds one JSON integer array per value column, in row order, then writes the
        /// comma-joined arrays into chartdata[0]. Rows ("A", 5, 1) and ("B", 7, 2) give
        /// [5,7],[1,2]. The entries after index 0 still hold their single series.
        /// </summary>
        private static void BuildColumnData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend)
        {
            int i, j, k;
            JavaScriptSerializer js = new JavaScriptSerializer();
            StringBuilder sb;

            chartdata = new List<string>();
            int[] values;

            string[] labels = new string[data.Rows.Count];
            string[] names = new string[data.Columns.Count - 1];

            for (i = 1; i < data.Columns.Count; i++)
            {
                names[i - 1] = data.Columns[i].ColumnName;
            }

            chartdata = new List<string>();

            for (j = 1; j < data.Columns.Count; j++)
            {
                k = 0;
                values = new int[data.Rows.Count];

                foreach (DataRow r in data.Rows)
                {
                    try
                    {
                        // As with bars, a value that is not an integer becomes 0.
                        values[k] = int.Parse(r[j].ToString());
                    }
                    catch (Exception)
                    {
                        values[k] = 0;
                    }

                    if (j == 1)
                    {
                        labels[k] = r[0].ToString();
                    }

                    k++;
                }

                chartdata.Add(js.Serialize(values));
            }

            // Joins the per-column arrays with commas; the final comma is removed before the
            // result overwrites the first entry.
            sb = new StringBuilder();

            foreach (string serie in chartdata)
            {
                sb.Append(serie);
                sb.Append(',');
            }

            sb.Remove(sb.Length - 1, 1);
            chartdata[0] = sb.ToString();
            ticks = js.Serialize(labels);
            legend = js.Serialize(names);
        }
    }
}
