/*
 * Handles three actions selected by the action request value. On postback, it either deletes an AD
 * user row or uploads a user picture, each after an EditData role check. For logout, it answers
 * with an empty 401. The upload saves the file as the user's (temp).jpg under userpictures,
 * removes that user's cached thumbnails from the session Hashtable, bumps a per-user version
 * counter in application state, and finally tells the parent frame through a script to close its
 * iframe.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using GARTATRO.WS.Exclude;


namespace GARTATRO.WS
{
    public class UserActions 
    {
        public UserActions()
        {
        }

        public static void Load()
        {
            HttpContext context = HttpContext.Current;
            // The cast requires the current handler to be a Page, and both the postback checks and
            // FindControl depend on it.
            Page page = (Page)HttpContext.Current.Handler;

            if (context.Request["action"] == "deleteuser" && page.IsPostBack)
            { //Delete a user


                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    // On failure this answers status 500 with the exception text; on success
                    // nothing is written.
                    DB.ExecuteNonQuery("DELETE FROM tblADusers WHERE Username=@username AND Userdomain=@userdomain", DB.NewDBParameter("@username", context.Request["username"]), DB.NewDBParameter("@userdomain", context.Request["userdomain"]));
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }
            else if (context.Request["action"] == "imgupload" && page.IsPostBack)
            { // upload user picture

                User.Current().CheckRoleRedirect(WebRole.EditData);


                FileUpload FileText = (FileUpload)page.FindControl("FileText");
                string errorMessage = "";
                string extension;
                JsReturnObject rvalue = new JsReturnObject();
                context.Response.Clear();
                // Nothing is written when no file, or an empty file, was posted.
                if (FileText.PostedFile != null && FileText.PostedFile.ContentLength > 0)
                {
                    // Only the lower-cased extension is checked, so 'A.JPG' passes. Whatever the
                    // real format, the file is saved under a .jpg name.
                    extension = System.IO.Path.GetExtension(FileText.FileName).ToLower();
                    try
                    {
                        if ((extension != ".jpg") && (extension != ".png") && (extension != ".gif") && (extension != ".bmp"))
                        {
                            errorMessage += "Only file extension .jpg, .png, .gif and .bmp are allowed.";
                            throw new Exception(errorMessage);
                        }

                        // Check if path Exists
                        string sDirPath = General.PathPrefix() + "userpictures\\" + context.Request["userdomain"];
                        // sDirPath is the domain folder and path is the user's base file name
                        // without extension. Both must resolve inside userpictures, otherwise the
                        // upload fails with 'Invalid user name or domain.'.
                        string picturesFolder = context.Server.MapPath("~/userpictures");
                        string path = context.Server.MapPath("~/userpictures/\\" + context.Request["userdomain"] + "\\" + context.Request["username"]);
                        if (!IsInsideFolder(context.Server.MapPath(sDirPath), picturesFolder) || !IsInsideFolder(path + "(temp).jpg", picturesFolder))
                        {
                            errorMessage += "Invalid user name or domain.";
                            throw new Exception(errorMessage);
                        }
                        // The domain folder is created on the first upload for that domain.
                        if (!System.IO.Directory.Exists(context.Server.MapPath(sDirPath)))
                        {
                            System.IO.Directory.CreateDirectory(context.Server.MapPath(sDirPath));
                        }


                        // After saving, the session cache entries for the 100 and 26 sizes are
                        // removed so the new picture is not hidden behind old thumbnails.
                        FileText.SaveAs(path + "(temp).jpg");
                       ((System.Collections.Hashtable)HttpContext.Current.Session["userpictures"]).Remove((path.ToLowerInvariant() + ".jpg-100"));
                        ((System.Collections.Hashtable)HttpContext.Current.Session["userpictures"]).Remove((path.ToLowerInvariant() + ".jpg-26"));

                        if (context.Application["UserThumbnailVersions"] == null) { context.Application["UserThumbnailVersions"] = new System.Collections.Generic.Dictionary<string, int>(); }
                        if (((System.Collections.Generic.Dictionary<string, int>)context.Application["UserThumbnailVersions"]).ContainsKey(context.Request["userdomain"] + "\\" + context.Request["username"]))
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)context.Application["UserThumbnailVersions"])[context.Request["userdomain"] + "\\" + context.Request["username"]] += 1;
                        }
                        else
                        {
                            ((System.Collections.Generic.Dictionary<string, int>)context.Application["UserThumbnailVersions"]).Add(context.Request["userdomain"] + "\\" + context.Request["username"], 1); 
                        }
                        // rvalue was never filled in, so the parent's closeIframe receives GetJson
                        // of its initial state.
                        context.Response.Write("<script>window.parent.closeIframe(" + rvalue.GetJson() + ");</script>");
                    }
                    catch (Exception exc)
                    {
                        // On error the message is written, then the client is redirected back to
                        // this page with the message in the error parameter.
                        context.Response.Write(exc.Message);
                        context.Response.Redirect("UserActions.aspx?action=imgupload&error=" + exc.Message);
                    }
                }
            }

            else if (context.Request["action"] == "logout")
            {
                context.Response.Clear();
                // Logout only clears the response and sets status 401, with no body.
                context.Response.StatusCode = 401;
            }
        }

        /// <summary>
        /// Same check as in the thumbnail handler: full paths are compared, ignoring case, with a
        /// trailing separator required after the folder.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        
    }
}
