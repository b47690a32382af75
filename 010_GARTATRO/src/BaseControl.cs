/*
 * Base page for tab-control widgets. On init it reads the widget's TabControlID from the request,
 * loads and saves the widget's XML State row in tsysWebTabControls, and emits script that reloads
 * the widget into its '#drbox<id>' container. OnInit must run before LoadState, SaveState,
 * RefreshWidget or AutoRefresh, because they all use the TabControlID and BaseUrl it sets. Without
 * the request value, TabControlID stays 0 and both URLs stay null. FormAction carries SaveState=1,
 * which IsSaveState detects on the request that follows.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Text;

namespace GARTATRO
{
    public class BaseControl:System.Web.UI.Page
    {
        public string BaseUrl;
        public string FormAction;
        public int TabControlID;
        /// <summary>
        /// Parsed widget state. It stays null until LoadState finds a non-blank stored value, and
        /// SaveState writes nothing while it is null.
        /// </summary>
        public XElement State = null;



        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (Request["TabcontrolID"] != null)
            {
                // Convert.ToInt32 throws on a non-numeric value such as 'abc'. The value '12'
                // gives FormAction '<path>?TabControlID=12&SaveState=1' and BaseUrl
                // '<path>?TabControlID=12'.
                TabControlID = Convert.ToInt32(Request["TabcontrolID"]);
                FormAction = Request.CurrentExecutionFilePath + "?TabControlID=" + TabControlID.ToString() + "&SaveState=1";
                BaseUrl = Request.CurrentExecutionFilePath + "?TabControlID=" + TabControlID.ToString();
            }

        }

        public void LoadState()
        {

            DataTable ds = new DataTable();
            string Q = "select State from tsysWebTabControls where TabControlID=@p1";
            ds = DB.ExecuteDataset(Q, DB.NewDBParameter("@p1", TabControlID));
            if (ds.Rows.Count > 0)
            {
                if (ds.Rows[0]["state"].ToString().Trim() != "")
                {

                    // XElement.Parse throws if the stored text is not well-formed XML. A missing
                    // row or blank text leaves State as it was.
                    State = XElement.Parse(ds.Rows[0]["state"].ToString().Trim());
                    
                }
            }
            ds.Dispose();
        }

        public void SaveState()
        {

            if (State != null)
            {
                string Q = "update tsysWebTabControls set State=@p1 where TabControlID=@p2";
                DB.ExecuteNonQuery(Q, DB.NewDBParameter("@p1", State.ToString()), DB.NewDBParameter("@p2", TabControlID));
            }

        }

        public void RefreshWidget() //Same as the widgetdashboard refreshwidget, but then refreshes itself
        {

            StringBuilder js = new StringBuilder("<html>");
            js.AppendLine();
            js.AppendLine("<head>");
            js.AppendLine("<script src=\"" + General.PathPrefix() + "js/jquery-1.9.1.min.js\" type=\"text/javascript\"></script>");
            js.AppendLine("<script type=\"text/javascript\">");
            js.AppendLine("$(document).ready(function(){");
            js.AppendLine("$.ajaxSetup({cache: false});");
            js.AppendLine("var str;");
            // Shows a loading image in the parent page's container while the GET below fetches
            // fresh content.
            js.AppendLine("str = \"<div style='text-align:center'><img src='" + General.PathPrefix() + "images/loading.gif' width='32' heigth='32'/></div>\";");
            js.AppendLine("$(parent.document).find('#drbox" + TabControlID.ToString() + "').html(str);");
            // Requests the current page again with only TabControlID, so SaveState is absent, and
            // the reply replaces the container's contents in the parent document.
            js.AppendLine("$.get('" + Request.CurrentExecutionFilePath + "', { TabControlID : " + TabControlID.ToString() + "}, function(data){$(parent.document).find('#drbox" + TabControlID.ToString() + "').html(data);});");
            js.AppendLine("});");
            js.AppendLine("</script>");
            js.AppendLine("</head>");
            js.AppendLine("<body>123 iframe");
            js.AppendLine("</body>");
            js.AppendLine("</html>");

            //close
            Response.Clear();
            Response.Write(js.ToString());
            // Response.End stops the rest of the page from rendering, so the iframe receives only
            // this script page.
            Response.End();            
            js = null;
        }

        public string AutoRefresh(int Seconds)
        {

            StringBuilder autorefresh = new StringBuilder("<script type=\"text/javascript\">");
            autorefresh.AppendLine();
                        
            autorefresh.AppendLine("$.ajaxSetup({cache: false});");
            
            autorefresh.AppendLine("$(document).ready(function () {");
            autorefresh.AppendLine("var refreshId" + TabControlID.ToString() + " = setInterval(function () {");

            
            autorefresh.AppendLine("if (!($('#drbox" + TabControlID.ToString() + "').find('.editpanel').is(':visible'))) {");
            // The interval is cleared before the load, so this timer reloads the widget at most
            // once. A tick that finds a visible .editpanel skips the reload and leaves the timer
            // running.
            autorefresh.AppendLine("refreshId"+ TabControlID.ToString()+" = window.clearInterval(refreshId"+TabControlID.ToString()+");");
            autorefresh.AppendLine("$('#drbox" + TabControlID.ToString() + "').load('" + BaseUrl + "');");
            autorefresh.AppendLine("}");
            // Appending '000' turns seconds into milliseconds, so 30 becomes 30000.
            autorefresh.AppendLine("}, " + Seconds.ToString() + "000);");
            autorefresh.AppendLine("});");
            autorefresh.AppendLine("</script>");

            return autorefresh.ToString();
        }
       
        public bool IsSaveState()
        {
            // Only the exact value '1' counts, and FormAction is what adds it to the URL.
            if (Request["SaveState"] == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }

}
