/*
 * Gathers everything the asset pages screen needs in one call, replacing each ref argument with a
 * fresh result: the action, custom name, asset link, config, state and custom field type tables,
 * plus the files found in the site's actions folder.
 */
using System.IO;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// Functions that are used in the Asset Pages Page
    /// </summary>
    public static class AssetPages
    {
        /// <summary>
        /// Loads the Asset Pages data
        /// </summary>
        public static void Load(ref System.Data.DataTable tsysactions, ref System.Data.DataTable tsysCustomNames, ref System.Data.DataTable tsysassetlinks, ref FileInfo[] iconlist, ref System.Data.DataTable tsysconfig, ref System.Data.DataTable dsStates, ref System.Data.DataTable customTypes)
        {
            tsysactions = DB.ExecuteDataset("SELECT * FROM tsysactions");
            tsysCustomNames = DB.ExecuteDataset("SELECT * FROM tsysCustomNames");
            tsysassetlinks = DB.ExecuteDataset("SELECT * FROM tsysassetlinks");
            // MapPath turns the virtual ~/actions path into a server folder, and every file in it
            // is listed, with no extension filter.
            DirectoryInfo iconFolder = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/actions"));
            iconlist = iconFolder.GetFiles();
            tsysconfig = DB.ExecuteDataset("SELECT wolport,Actionpath,Qrcodehostname FROM tsysconfig");
            dsStates = DB.ExecuteDataset("SELECT * FROM tblState ORDER BY State ASC");
            customTypes = DB.ExecuteDataset("SELECT * FROM tsysCustomFieldTypes ORDER BY typename ASC");
        }
    }
}
