/*
 * Backs a user detail page, with the user picked by the username and userdomain request values. On
 * a postback that carries new=1, it checks the edit role, deletes or replaces the user's picture
 * under ~/userpictures and applies removals, edits and additions to tblAssetUserRelations from
 * posted fields. After that, on every request, it loads the user record, logon computers, action
 * lists, action path, asset relations, AD groups, manager and managed users into the out and ref
 * parameters. Each picture change bumps a per-user counter kept in Application state. A failure
 * while saving sets status 500 and writes the message, but loading still goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;

namespace GARTATRO.WS
{
    public static class Useraspx
    {
        
        /// <summary>
        /// The save block runs only on a postback with new=1. It handles the picture first, then
        /// removals, then edits, then inserts. The load queries after it run whether or not the
        /// save succeeded.
        /// </summary>
        public static void Load(object sender, EventArgs e, out DataTable dsAdvanced, out DataTable dsBasic, out string actionpath, out DataTable dsuser, out DataTable logoncomputers, HtmlHead header, ref System.Data.DataTable dsAssetUserRelations, ref bool existsInDatabase, ref System.Data.DataTable dsADgroups, ref System.Data.DataTable manager, ref System.Data.DataTable underlings)
        {

            // The current handler is cast to Page only to read IsPostBack. The cast throws if this
            // is called from a handler that is not a Page.
            System.Web.UI.Page thepage = (System.Web.UI.Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;
            // This is the base picture path with no extension. '.jpg' is added for the current
            // picture and '(temp).jpg' for an uploaded picture waiting to be applied.
            string path = context.Server.MapPath("~/userpictures/\\" + context.Request["userdomain"] + "\\" + context.Request["username"]);
            // Every file operation below needs this to be true. A user or domain value that
            // resolves outside the pictures folder touches no file.
            bool pathInFolder = IsInsideFolder(path, context.Server.MapPath("~/userpictures/"));

            if (thepage.IsPostBack && context.Request["new"] == "1")
            {

                // The EditData role is required before any of the writes below run.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {

 

                    // delimg=1 deletes the current picture. When it is set, any waiting temp
                    // upload is not applied.
                    if (context.Request["delimg"] == "1")
                    {
                      
                        if (pathInFolder && File.Exists(path + ".jpg")) File.Delete(path + ".jpg");

                        if (context.Application["UserThumbnailVersions"] == null) context.Application["UserThumbnailVersions"] = new Dictionary<string,int>();

                        // The first change for a user stores 1, and each later change adds 1,
                        // giving 2, 3 and so on.
                        if (((Dictionary < string, int>) context.Application["UserThumbnailVersions"]).ContainsKey(context.Request["userdomain"] + @"\" + context.Request["username"]))
                            ((Dictionary<string, int>)context.Application["UserThumbnailVersions"])[context.Request["userdomain"] + @"\" + context.Request["username"]]++;
                        else ((Dictionary<string, int>)context.Application["UserThumbnailVersions"]).Add(context.Request["userdomain"] + @"\" + context.Request["username"], 1);


                    }
                    else
                        if (pathInFolder && File.Exists(path + "(temp).jpg"))
                        {
                            // The old picture is removed first so the save below writes a fresh
                            // file.
                            if (File.Exists(path + ".jpg")) File.Delete(path + ".jpg");

                            // The temp image is loaded and saved again under the final name.
                            System.Drawing.Image i = System.Drawing.Image.FromFile(path + "(temp).jpg");
                            i.Save(path + ".jpg");
                            // Image.FromFile keeps the source file locked until the image is
                            // disposed, so disposal has to come before the temp file is deleted.
                            i.Dispose();
                            File.Delete(path + "(temp).jpg");



                            if (context.Application["UserThumbnailVersions"] == null) context.Application["UserThumbnailVersions"] = new Dictionary<string, int>();

                            if (((Dictionary<string, int>)context.Application["UserThumbnailVersions"]).ContainsKey(context.Request["userdomain"] + @"\" + context.Request["username"]))
                                ((Dictionary<string, int>)context.Application["UserThumbnailVersions"])[context.Request["userdomain"] + @"\" + context.Request["username"]]++;
                            else ((Dictionary<string, int>)context.Application["UserThumbnailVersions"]).Add(context.Request["userdomain"] + @"\" + context.Request["username"], 1);
                        }

                    // Both lists are comma-separated, and a missing or empty value gives an empty
                    // array. A newUserRelations entry has the form id;assetID;type. For example,
                    // 'n1;42;3' inserts AssetID 42 with Type 3, and reads its fields usercomments
                    // n1 and startdate n1.
                    string[] newRelations = context.Request["newUserRelations"] == null || context.Request["newUserRelations"] == "" ? new string[0] : context.Request["newUserRelations"].Split(',');
                    string[] removeRelations = context.Request["removeUserRelations"] == null || context.Request["removeUserRelations"] == "" ? new string[0] : context.Request["removeUserRelations"].Split(',');


                    if (removeRelations.Length > 0)
                        foreach (string r in removeRelations)
                        {

                            int relationId;
                            // Entries that are not numbers are skipped silently.
                            if (int.TryParse(r, out relationId))
                            {


                                DB.ExecuteNonQuery("DELETE FROM tblAssetUserRelations WHERE RelationID = @RID", DB.NewDBParameter("@RID", relationId));

                            }
                        }



                    // Removals have already run, so deleted relations no longer appear here and
                    // are not updated.
                    foreach (DataRow row in DB.ExecuteDataset("SELECT RelationID FROM tblAssetUserRelations WHERE Username=@un AND Userdomain=@ud", DB.NewDBParameter("@un", context.Request["username"]), DB.NewDBParameter("@ud", context.Request["userdomain"])).Rows)
                    {

                        // A relation is updated when either of its fields was posted. If comments
                        // arrive without a startdate, ParseExact gets null and throws, which falls
                        // through to the 500 handler.
                        if (context.Request["usercomments" + row["RelationID"]] != null || context.Request["startdate" + row["RelationID"]] != null)
                        {
                            DB.ExecuteNonQuery("UPDATE tblAssetUserRelations SET Comments=@comm, StartDate=@std WHERE RelationID=@rid",
                                DB.NewDBParameter("@comm", context.Request["usercomments" + row["RelationID"]]),
                                DB.NewDBParameter("@rid", row["RelationID"]),
                                DB.NewDBParameter("@std", DateTime.ParseExact(context.Request["startdate" + row["RelationID"]], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None))
                                );
                        }
                    }

                    if (newRelations.Length > 0)
                        foreach (string r in newRelations)
                        {
                            // An entry with fewer than three parts makes token[1] or token[2]
                            // throw, which ends the save with a 500.
                            string[] token = r.Split(';');


                            // A relation that was added and then removed before saving shares its
                            // id in both lists, so it is never inserted.
                            if (!removeRelations.Contains(token[0]))
                            {


                                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (Username, Userdomain, AssetID, Type, Comments, StartDate) VALUES (@UN, @domain, @AID, @type, @comm, @std)",
                                                            DB.NewDBParameter("@UN", context.Request["username"]),
                                                            DB.NewDBParameter("@domain", context.Request["userdomain"]),
                                                            DB.NewDBParameter("@AID", token[1]),
                                                            DB.NewDBParameter("@type", token[2]),
                                                            DB.NewDBParameter("@comm", context.Request["usercomments" + token[0]]),
                                                            DB.NewDBParameter("@std", DateTime.ParseExact(context.Request["startdate" + token[0]], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None))
                                                            );
                            }
                        }







                }
                catch (Exception ex)
                {
                    // Statements that ran before the exception are not undone by this method.
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }

            }


            // A leftover temp picture is deleted on every load, including GETs, so an unapplied
            // upload lasts only until the next request to this page.
            if (pathInFolder && File.Exists(path + "(temp).jpg")) File.Delete(path + "(temp).jpg");

            dsuser = DB.ExecuteDataset(@"SELECT tblADusers.*, tblADObjects.LastScanned, Lastchanged FROM  tblADusers LEFT OUTER JOIN tblADObjects ON tblADusers.ADObjectID = tblADObjects.ADObjectID WHERE (tblADusers.Username = @username) AND (tblADusers.Userdomain = @userdomain)", DB.NewDBParameter("@username", context.Request["username"]),
                    DB.NewDBParameter("@userdomain", context.Request["userdomain"]));
            logoncomputers = DB.ExecuteObject("Web50searchuserlogon",
                DB.NewDBParameter("@username", context.Request["username"]),
                DB.NewDBParameter("@userdomain", context.Request["userdomain"]));
            dsBasic = DB.ExecuteObject("Web50userActionsB");
            dsAdvanced = DB.ExecuteObject("Web50userActionsA");

            // Rows[0] throws if TsysConfig is empty. The path is given a trailing backslash, so
            // 'C:\Actions' becomes 'C:\Actions\'.
            DataTable actions = DB.ExecuteDataset("SELECT      TOP 1 Actionpath  FROM          TsysConfig");
            actionpath = actions.Rows[0]["actionpath"].ToString();
            if (Strings.Right(actionpath, 1) != @"\") actionpath = actionpath + @"\";

            // When the user is not in tblADusers, a placeholder row with only username and
            // userdomain is added. This keeps the Rows[0] reads below working, and
            // existsInDatabase tells the caller which case happened.
            if (dsuser.Rows.Count == 0)
            {
                existsInDatabase = false;
                DataRow row = dsuser.NewRow();

                row["username"] = context.Request["username"];
                row["userdomain"] = context.Request["userdomain"];


                dsuser.Rows.Add(row);
            }
            else
            {
                existsInDatabase = true;
            }



            // The title is HTML-encoded because it comes straight from request values when the
            // user is not found.
            header.Title = HttpUtility.HtmlEncode(dsuser.Rows[0]["userdomain"] + "\\" + dsuser.Rows[0]["username"]);


            // The relation's ReverseName is returned as its Type label. Rows are capped at 100000
            // and ordered by start date.
            dsAssetUserRelations = DB.ExecuteDataset("SELECT TOP 100000 tblAssetUserRelations.RelationID, tblAssetUserRelations.Comments, tblAssetUserRelations.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS icon, tsysAssetRelationTypes.ReverseName AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType, tblAssetUserRelations.StartDate FROM tsysAssetRelationTypes INNER JOIN tblAssetUserRelations INNER JOIN tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType ON tblAssetUserRelations.AssetID = tblAssets.AssetID ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type WHERE tblAssetUserRelations.Username=@username AND tblAssetUserRelations.Userdomain=@domain ORDER BY tblAssetUserRelations.StartDate ASC",
                DB.NewDBParameter("@username", context.Request["username"]),
                DB.NewDBParameter("@domain", context.Request["userdomain"]));

            // Groups are the parent objects of the user's AD object in tblADMembership. The name
            // falls back to sAMAccountName when a group has no tblADGroups row.
            dsADgroups = DB.ExecuteDataset(@"SELECT  COALESCE(tblADGroups.name, tblADObjects_1.sAMAccountName)  AS groupname, tblADObjects_1.ADObjectID AS id,
tblADGroups.Description
FROM tblADMembership 
INNER JOIN tblADObjects ON tblADMembership.ChildAdObjectID = tblADObjects.ADObjectID 
INNER JOIN tblADObjects AS tblADObjects_1 ON tblADMembership.ParentAdObjectID = tblADObjects_1.ADObjectID 
INNER JOIN tblADusers ON tblADObjects.ADObjectID = tblADusers.ADObjectID
left outer join tblADGroups on tblADGroups.ADObjectID=tblADObjects_1.ADObjectID 
                    WHERE (tblADusers.Userdomain = @p1) AND (tblADusers.Username = @p2)  ORDER BY groupname",
                                    DB.NewDBParameter("@p1", context.Request["userdomain"]),
                                    DB.NewDBParameter("@p2", context.Request["username"])
                    );

            // Returns the user whose ADObjectID equals this user's ManagerADObjectId.
            manager = DB.ExecuteDataset(@"SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname FROM tblADusers INNER JOIN
                                        tblADusers AS tblADusers_1 ON tblADusers.ADObjectID = tblADusers_1.ManagerADObjectId
                                        WHERE (tblADusers_1.Userdomain = @userdomain) AND (tblADusers_1.Username = @username)", 
                                        DB.NewDBParameter("@username", context.Request["username"]),
                                        DB.NewDBParameter("@userdomain", context.Request["userdomain"])
                                        );


            // Returns the users whose ManagerADObjectId is this user's ADObjectID, sorted by
            // display name.
            underlings = DB.ExecuteDataset(@"SELECT tblADusers_1.Username, tblADusers_1.Userdomain, tblADusers_1.Displayname FROM tblADusers INNER JOIN
                                            tblADusers AS tblADusers_1 ON tblADusers.ADObjectID = tblADusers_1.ManagerADObjectId
                                            WHERE (tblADusers.Username = @username) AND (tblADusers.Userdomain = @userdomain) ORDER BY tblADusers_1.Displayname",
                                             DB.NewDBParameter("@username", context.Request["username"]),
                                            DB.NewDBParameter("@userdomain", context.Request["userdomain"]));



        }

        /// <summary>
        /// Both paths are resolved, and the folder is given exactly one trailing separator so that
        /// a sibling such as 'userpictures2' does not match 'userpictures'. The match ignores case,
        /// and any exception from GetFullPath counts as outside.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            try
            {
                string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
