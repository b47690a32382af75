/*
 * Builds a widget's bookmark list and keeps it as XML in the current page handler's State. Load
 * either rebuilds the list from the posted titleN and linkN fields and saves it, or loads stored
 * state. Both paths end in LoadBookmarks, which hands back the bookmarks element and its count
 * through the ref parameters. When State is empty, LoadBookmarks supplies two built-in bookmarks
 * instead.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace GARTATRO.Widgets
{
    public static class Bookmarks
    {
        /// <summary>
        /// Loads
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        /// <param name="WidgetForm">WidgetForm</param>
        /// <param name="bookmarks">bookmarks</param>
        /// <param name="nrBookmarks">nrBookmarks</param>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref XElement bookmarks, ref HiddenField nrBookmarks)
        {
            var context = HttpContext.Current;
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = bc.FormAction;

            if (bc.IsSaveState())
            {
                // State is replaced wholesale, so the posted fields must carry the full list;
                // earlier bookmarks not posted again are dropped.
                bc.State = new XElement("state", "");

                int i;
                XElement bookmark;
                int nr = 0;
                // If nrBookmarks is missing or not a number, TryParse leaves nr at 0, the loop
                // never runs, and an empty bookmarks list is saved.
                int.TryParse(context.Request["nrBookmarks"], out nr);
                XElement bkarr = new XElement("bookmarks");

                for (i = 1; i < nr + 1; i++)
                {
                    // Gaps are allowed: with nr = 3 and only link1 and link3 posted, two bookmarks
                    // are stored. A missing titleN gives an empty title element.
                    if (context.Request["link" + i] != null)
                    {
                        bookmark = new XElement("b");
                        bookmark.Add(new XElement("title", context.Request["title" + i]));
                        bookmark.Add(new XElement("link", context.Request["link" + i]));
                        bkarr.Add(bookmark);
                    }
                }

                bc.State.Add(new XElement(bkarr));
                bc.SaveState();

                LoadBookmarks(ref bookmarks, ref nrBookmarks);
            }
            else
            {
                bc.LoadState();

                LoadBookmarks(ref bookmarks, ref nrBookmarks);
            }
        }
        
        private static void LoadBookmarks(ref XElement bookmarks, ref HiddenField nrBookmarks)
        {
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            // This branch runs only when no state was loaded; the two built-in bookmarks apply to
            // this request but are not saved here.
            if (bc.State == null)
            {
                bc.State = new XElement("state", "");

                XElement bkarr = new XElement("bookmarks");
                XElement bookmark = new XElement("b");
                bookmark.Add(new XElement("title", "Google"));
                bookmark.Add(new XElement("link", "http://www.google.com"));
                bkarr.Add(bookmark);
                bookmark = new XElement("b");
                bookmark.Add(new XElement("title", "Ralvorix"));
                bookmark.Add(new XElement("link", "http://www.ralvorix.example/"));
                bkarr.Add(bookmark);

                bc.State.Add(bkarr);
            }

            bookmarks = bc.State.Element("bookmarks");
            nrBookmarks.Value = bookmarks.Elements().Count().ToString();
        }
    }
}
