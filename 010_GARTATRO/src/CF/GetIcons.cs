/*
 * Writes the names of files in the site's actions folder, after an EditConfiguration role check,
 * as a single-quoted name-to-name map passed through JSONHelper.ToJSON.
 */
using System.IO;

namespace GARTATRO.CF
{
    public static class GetIcons
    {
        public static void Load()
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;

            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;

            User.Current().CheckRoleRedirect(WebRole.EditConfiguration);

            DirectoryInfo dirInfo = new DirectoryInfo(context.Server.MapPath("~/actions"));
            FileInfo[] fileInfos = dirInfo.GetFiles();

            string icons = "{";
            foreach (var fileInfo in fileInfos)
            {
                // Thumbs.db entries are left out of the map.
                if (fileInfo.Name != "Thumbs.db")
                {
                    icons += "'" + fileInfo.Name + "':'" + fileInfo.Name + "',";
                }
            }
            // Drops the comma left after the last entry.
            icons = icons.Remove(icons.Length - 1);
            icons += "}";
            context.Response.Write(JSONHelper.ToJSON(icons));
        }
    }
}
