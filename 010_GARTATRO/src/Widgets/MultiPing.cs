/*
 * Runs a multi-host ping widget. A request with action=getIPstatus is answered directly with a
 * single status digit for one address and then ends the response. Any other request saves or loads
 * the widget's settings (a comma-separated address list and a timeout) through the state, and
 * ShowWidget copies them into the output references.
 */
using System;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.UI.HtmlControls;

namespace GARTATRO.Widgets
{
    public static class MultiPing
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string ips, ref int timeout)
        {
            var context = HttpContext.Current;
            // This branch answers one ping query and ends the response, so no form or state
            // handling runs for it.
            if ((context.Request["action"] != null) &&
                (context.Request["action"] == "getIPstatus"))
            {
                // The timeout field must hold an integer, since int.Parse throws on a missing or
                // non-numeric value.
                PingIP(context.Request["IP"], int.Parse(context.Request["timeout"]));
                context.Response.End();
                return;
            }

            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = wc.FormAction;
            if (wc.IsSaveState())
            {
                wc.State = new System.Xml.Linq.XElement("state", "");
                System.Xml.Linq.XElement ipsElement = new System.Xml.Linq.XElement("ips", context.Request["widgetIPs"]);
                wc.State.Add(new System.Xml.Linq.XElement(ipsElement));
                // A missing or non-numeric timeout parses as 0 and, like any value below 500, is
                // raised to 500 ms.
                int.TryParse(context.Request["widgetTimeout"], out timeout);
                if (timeout < 500)
                {
                    timeout = 500;
                }
                System.Xml.Linq.XElement timeoutElement = new System.Xml.Linq.XElement("timeout", timeout);
                wc.State.Add(new System.Xml.Linq.XElement(timeoutElement));
                wc.SaveState();
                ShowWidget(ref ips, ref timeout);
            }
            else
            { 
                wc.LoadState();
                ShowWidget(ref ips, ref timeout);
            }
        }

        /// <summary>
        /// The defaults are an empty address list and a 1000 ms timeout; a stored timeout that is
        /// not a number becomes 0 through TryParse.
        /// </summary>
        private static void ShowWidget(ref string ips, ref int timeout)
        {
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            ips = "";
            timeout = 1000;

            if (wc.State != null)
            {
                try { ips = wc.State.Element("ips").Value; }
                catch (Exception) { }
                try { int.TryParse(wc.State.Element("timeout").Value, out timeout); }
                catch (Exception) { }
            }

            ips.Split(',');
        }

        /// <summary>
        /// Writes a single digit as the whole response: 0 when the text is not an IPv4 address or
        /// Ping throws InvalidOperationException, 1 when the host answers, and 2 for any other
        /// reply status.
        /// </summary>
        public static void PingIP(string str, int timeout)
        {
            var context = HttpContext.Current;

            int status = 0;
            if (RegexValidation.IPv4(str))
            {
                using (var ping = new Ping())
                {
                    try
                    {
                        PingReply pingReply = ping.Send(str, timeout);
                        // Success gives 1; any other status, such as a timeout, gives 2.
                        if (pingReply == null || pingReply.Status == IPStatus.Success)
                        {
                            status = 1;
                        }
                        else
                        {
                            status = 2;
                        }
                    }
                    catch (InvalidOperationException) { }
                }
            }
            // The response is cleared first so that the digit is the only content sent back.
            context.Response.Clear();
            context.Response.Write(status);
        }
    }
}
