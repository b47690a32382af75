/*
 * On a POST, deletes the tab with the posted tabID from the current user's page and writes
 * progress text to the response.
 */
using System;
using System.Web;

namespace GARTATRO.WS
{
    public static class RemoveTab
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request.HttpMethod == "POST")
            {
                // A missing tabID converts to 0; non-numeric text throws FormatException.
                int tabID = Convert.ToInt32(context.Request.Form["tabID"]);
                context.Response.Write("saving...");
                DB.ExecuteNonQuery("delete from tsysWebTabs where TabID=@tabid and pageid=@pageid", DB.NewDBParameter("@tabid", tabID),DB.NewDBParameter("@pageid", User.Current().PageID));

                context.Response.Write("saved");
            }
        }
    }
}
