/*
 * Stores and shows the settings for a widget that embeds a web page: a main address, height,
 * title, and an optional list of seven per-weekday addresses with a flag to use them. On a save
 * post, Load writes the posted values into the XML state, otherwise it loads the stored state;
 * either way ShowIframe then fills the output references from that state.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    public static class Iframe
    {
        /// <summary>
        /// The URLs array passed in must have at least seven slots, because the save branch writes
        /// indices 0 to 6 into it before joining them.
        /// </summary>
        public static void Load(object sender, EventArgs e, 
            ref HtmlForm WidgetForm, ref string url, ref int height, ref string title, ref string[] URLs, ref bool dailyURL)
        {
            var context = HttpContext.Current;
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = wc.FormAction;
            if (wc.IsSaveState())
            {
                wc.State = new XElement("state", "");
                XElement urlElement = new XElement("url", context.Request["siteURL"]);
                wc.State.Add(new XElement(urlElement));
                int.TryParse(context.Request["siteHeight"], out height);
                // A missing, non-numeric or small height leaves TryParse with a value below 50, so
                // it is raised to 50; for example an input of 20 is saved as 50.
                if (height == 0 || height<50)
                {
                    height = 50;
                }
                XElement heightElement = new XElement("height", height);
                wc.State.Add(new XElement(heightElement));
                XElement titleElement = new XElement("title", context.Request["siteTitle"]);
                wc.State.Add(new XElement(titleElement));
                // The daily checkbox field name ends with the tab control ID, so several of these
                // widgets on one page post separate values.
                XElement dailyURLElement = new XElement("daily", context.Request["dailyURL" + wc.TabControlID]);
                wc.State.Add(new XElement(dailyURLElement));
                // Slots follow a Sunday-first order: 0 is Sunday, 1 to 6 are Monday to Saturday.
                URLs[1] = context.Request["monURL"]; //mon
                URLs[2] = context.Request["tueURL"]; //tue
                URLs[3] = context.Request["wedURL"]; //wed
                URLs[4] = context.Request["thuURL"]; //thu
                URLs[5] = context.Request["friURL"]; //fri
                URLs[6] = context.Request["satURL"]; //sat
                URLs[0] = context.Request["sunURL"]; //sun
                // The seven addresses are saved as one ';'-separated string, which ShowIframe
                // splits back apart.
                XElement urlsElement = new XElement("urls", string.Join(";", URLs));
                wc.State.Add(new XElement(urlsElement));
                wc.SaveState();
                ShowIframe(ref url, ref height, ref title, ref URLs, ref dailyURL);
            }
            else
            { 
                wc.LoadState();
                ShowIframe(ref url, ref height, ref title, ref URLs, ref dailyURL);
            }
        }

        /// <summary>
        /// Resets every output to a default first (300 height, a fixed default address, title
        /// "Iframe", seven empty slots, daily off). Each state element is then read in its own try
        /// block, so a missing element keeps only its own default.
        /// </summary>
        private static void ShowIframe(ref string url, ref int height, ref string title, ref string[] URLs, ref bool dailyURL)
        {
            var wc = (BaseControl)HttpContext.Current.CurrentHandler;
            height = 300;
            url = "http://www.ralvorix.com";
            title = "Iframe";
            URLs = new string[7];
            dailyURL = false;

            if (wc.State != null)
            {
                try { url = wc.State.Element("url").Value; }
                catch (Exception) { }
                // If the stored height is not a number, TryParse sets height to 0 instead of
                // keeping 300.
                try { int.TryParse(wc.State.Element("height").Value, out height); }
                catch (Exception) { }
                try { title = wc.State.Element("title").Value; }
                catch (Exception) { }
                // Splitting on ';' turns a string saved by Load back into seven entries; an
                // address that itself contains ';' would add more entries.
                try { URLs = wc.State.Element("urls").Value.Split(';'); }
                catch (Exception) { }
                // The flag is true only when the stored text is exactly "on".
                try { dailyURL = (wc.State.Element("daily").Value == "on" ? true : false); }
                catch (Exception) { }
            }

            // A shorter list, such as one from a state with no urls element, is padded with empty
            // strings to seven entries; a longer list is kept as it is.
            if (URLs.Length < 7)
            {
                string[] tmpURLs = new string[7];
                for (int i = 0; i < URLs.Length; i++)
                {
                    tmpURLs[i] = URLs[i];
                }
                for (int j = URLs.Length; j < 7; j++)
                {
                    tmpURLs[j] = "";
                }
                URLs = tmpURLs;
            }
        }
    }
}
