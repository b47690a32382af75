/*
 * Serves thumbnails for a user, an asset or a helpdesk picture, choosing the first branch whose
 * request values are present, in that order. Each branch builds a relative file path from request
 * values, maps it to disk, and returns without output when IsInsideFolder finds it outside that
 * branch's folder. Otherwise it passes the path, a fallback image under ~/images, the requested
 * size, any picture bytes and an identifying key to a ThumbImage method.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;



namespace GARTATRO.WS
{
    public static class Thumbnailaspx
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            string strImageFilename;
            string thumbnailFile;
            Byte[] ImageData = new Byte[0];
            DataTable userdt;
            String fileName;

            if (context.Request["domain"] != null && context.Request["user"] != null)
            { //Thumbnail of user
                try
                {
                    thumbnailFile = "userpictures\\" + context.Request["domain"] + "\\" + context.Request["user"];
                    if (context.Request["temp"] == "1") { thumbnailFile += "(temp)"; }

                    thumbnailFile += ".jpg";
                    if (context.Request["temp"] == "0") { thumbnailFile += "gg"; }
                    thumbnailFile = context.Server.MapPath(thumbnailFile);
                    // Values such as ..\ in domain or user that resolve outside userpictures end
                    // the request here with nothing written.
                    if (!IsInsideFolder(thumbnailFile, context.Server.MapPath("userpictures"))) { return; }

                    userdt = new DataTable();
                    // A failed lookup leaves userdt as the empty table created above, so ImageData
                    // stays a zero-length array.
                    try
                    {
                        userdt = DB.ExecuteDataset("SELECT Picture FROM tblADusers WHERE Username=@name AND Userdomain=@domain", DB.NewDBParameter("@name", context.Request["user"].ToString()), DB.NewDBParameter("@domain", context.Request["domain"].ToString()));
                    }
                    catch (Exception)
                    {
                    }

                    // A DBNull Picture stringifies to "" and is skipped; any other value is cast
                    // straight to a byte array.
                    if ((userdt.Rows.Count > 0) && (userdt.Rows[0][0].ToString() != ""))
                    {
                        ImageData = (Byte[])userdt.Rows[0][0];
                    }
                    strImageFilename = context.Server.MapPath("~/images") + "\\nopicture.png";
                    // A missing size converts to 0. A non-numeric size throws, and the surrounding
                    // empty catch discards the exception, so the response has no body.
                    ThumbImage.Makethumbnail(thumbnailFile, strImageFilename, Convert.ToInt32(context.Request["size"]), ImageData, context.Request["user"].ToString() + context.Request["domain"].ToString());

                }
                catch
                {
                }
            }
            else if (context.Request["assetid"] != null && context.Request["assetid"] != "")
            { //Thumbnail of asset
                // Unlike the user branch, this branch has no try, so exceptions such as one from a
                // non-numeric size propagate. ImageData is always empty here.
                thumbnailFile = "assetpictures\\" + context.Request["assetid"];
                if (context.Request["temp"] == "1") { thumbnailFile += "(temp)"; }

                thumbnailFile += ".jpg";
                if (context.Request["temp"] == "0") { thumbnailFile += "gg"; }
                thumbnailFile = context.Server.MapPath(thumbnailFile);
                if (!IsInsideFolder(thumbnailFile, context.Server.MapPath("assetpictures"))) { return; }

                strImageFilename = context.Server.MapPath("~/images") + "\\noassetpicture.png";
                ThumbImage.MakeAssetthumbnail(thumbnailFile, strImageFilename, Convert.ToInt32(context.Request["size"]), ImageData, context.Request["assetid"]);
            }
            else if (context.Request["file"] != null)
            {
                // file may contain subfolders; the containment check below is what keeps the
                // resolved path under helpdesk\pictures.
                fileName = "helpdesk\\pictures\\" + context.Request["file"];
                fileName = context.Server.MapPath(fileName);
                if (!IsInsideFolder(fileName, context.Server.MapPath("helpdesk\\pictures"))) { return; }
                strImageFilename = context.Server.MapPath("~/images") + "\\nopicture.png";
                ThumbImage.MakeHelpdeskuserthumbnail(fileName, strImageFilename, Convert.ToInt32(context.Request["size"]), ImageData, context.Request["file"]);
            }
        }

        /// <summary>
        /// Resolves both paths to full form and requires path to start with the folder plus one
        /// trailing separator, ignoring case. That separator stops a sibling such as userpictures2
        /// from counting as inside userpictures.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
    }
}
