/*
 * Serves an asset-management web page: Load reads the "action" request value and runs exactly one
 * matching branch of a long if/else chain. The branches edit comments, store and stream documents,
 * validate and apply bulk field edits, and link assets to groups, users, parents and locations;
 * they also save location maps and pictures and page through asset searches. Most branches call
 * the database through DB with named parameters and answer by writing JSON, plain text or a small
 * script straight into the current response, often after clearing it. Several action names behave
 * differently on first load and on postback, so Page.IsPostBack is part of the dispatch key.
 * FillDataGrid, RemoveAll, SendToRescan and SendToWol carry the list-page actions, while siSql,
 * GetAssetUnique, CheckColumnName and ConvertDateString supply date parsing, the AssetUnique key
 * rule, column-name screening and date search patterns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO.WS.Exclude;
using Image = System.Drawing.Image;

namespace GARTATRO.WS
{
    /// <summary>
    /// Keeps no fields of its own; each call reads its input from HttpContext.Current and its
    /// arguments, so all shared state sits in the database, the session or the application object.
    /// </summary>
    public static class AssetActions
    {
        /// <summary>
        /// Entry point for every action. fileup and txtdocname are read only by addDoc. OUTcomment
        /// carries the stored comment text back on the first load of editcomment and is "" on every
        /// other path. customFieldValues is replaced by the assetfieldschange and testfieldschange
        /// branches. Because the branches form a single else-if chain keyed on the "action" value
        /// (and sometimes IsPostBack), at most one runs. A request whose action matches nothing
        /// does no work beyond the access check.
        /// </summary>
        public static void Load(object sender, EventArgs e, FileUpload fileup, TextBox txtdocname, out string OUTcomment, ref DataTable customFieldValues)
        {
            // Runs before any action is examined, so every branch, including the read-only ones
            // without a role check of their own, first goes through the website access check.
            User.Current().CheckWebsiteAccess();

            // An out parameter must be assigned on every path before the method returns, and the
            // early return in selectuser is one such path, so it is set once here rather than in
            // each branch.
            OUTcomment = "";
            // The cast assumes the request is served by a Page. The page supplies IsPostBack,
            // which separates the first GET of an action from its form post; labeldocs and
            // getassets also write their reply through it.
            Page p = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            #region addcomment

            // First load of the comment editor: the stored text is fetched by CommentID and handed
            // back through OUTcomment for the page to prefill. A non-numeric commentId throws from
            // int.Parse, and an unknown ID leaves the table empty so Rows[0] throws; neither is
            // caught here.
            if (context.Request["action"] == "editcomment" && !p.IsPostBack)
            {
                User.Current().CheckRoleRedirect(WebRole.AddComments);

                var commentID = int.Parse(context.Request["commentId"]);
                string sql = "SELECT Comment FROM tblAssetComments WHERE CommentID=@id";
                OUTcomment = DB.ExecuteDataset(sql, DB.NewDBParameter("@id", commentID)).Rows[0]["Comment"].ToString();
             }
             else if (context.Request["action"] == "editcomment" && p.IsPostBack)
            {
                User.Current().CheckRoleRedirect(WebRole.AddComments);

                string comment = context.Request["txtcomment"];
                int cid = int.Parse(context.Request["commentId"]);
                string by = User.Current().Displayname;

                // Captured once so the same instant is stored in Added and returned to the client;
                // reading the clock twice could make the displayed time differ from the saved one.
                DateTime dt = DateTime.Now;

                string sql = "UPDATE tblAssetComments SET Comment=@com,AddedBy=@by,Added=@now  WHERE CommentID=@id";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@com", comment),
                    DB.NewDBParameter("@now", dt), DB.NewDBParameter("@by", by), DB.NewDBParameter("@id", cid));

                // The reply is a three-element JSON array: encoded comment, time in the user's
                // DateFormatTime, author. addcomment uses a different order (time first, then
                // comment, author and new ID), so client code for the two actions is not
                // interchangeable.
                List<string> arrReturn = new List<string>();
                arrReturn.Add(General.FixMessage(HttpUtility.HtmlEncode(comment)));
                arrReturn.Add(dt.ToString(User.Current().DateFormatTime));
                arrReturn.Add(by);

                // Clearing drops whatever page output was already buffered, leaving the JSON as
                // the whole body the client parses.
                context.Response.Clear();
                context.Response.Write(JSONHelper.ToJSON(arrReturn));
            }

            #endregion

            #region remove

            else if (context.Request["action"] == "getallassets")
            {
                // Not gated on IsPostBack or a role of its own; FillDataGrid reads its paging,
                // sort and filter values straight from the request and writes the JSON itself.
                FillDataGrid(context, p);
            }
            else if (context.Request["action"] == "rescans")
            {
                // AssetIDS is expected to be a JSON object whose keys are asset IDs and whose
                // values are scan server names; SendToRescan applies the Rescan role check.
                SendToRescan(context.Request["AssetIDS"]);
            }
            else if (context.Request["action"] == "wol")
            {
                // Same JSON shape as rescans; SendToWol queues a different job type and checks the
                // WakeOnLan role.
                SendToWol(context.Request["AssetIDS"]);
            }
            else if (context.Request["action"] == "remove")
            {
                // RemoveAll deletes every asset keyed in the JSON object together with its picture
                // files and writes no reply.
                RemoveAll(context.Request["AssetIDS"]);
            }
            #endregion

            #region comments and docs and deletion

            else if (p.IsPostBack && context.Request["action"] == "addcomment")
            {
                User.Current().CheckRoleRedirect(WebRole.AddComments);

                // Add comment to db.
                WebUser wu = (WebUser)context.Session["Webuser"];
                // Only the exact empty string skips the insert, and in that case nothing is
                // written, so the client gets an empty body. A missing txtcomment field is null,
                // passes this test and reaches the insert.
                string com = context.Request["txtcomment"];
                if (com != "")
                {
                    try
                    {
                        // A non-numeric assetId throws here and is reported by the catch below as
                        // status 500 with the exception text.
                        int aid = int.Parse(context.Request["assetId"]);
                        string by;
                        // Authenticated sessions are recorded as domain, backslash, user name;
                        // other sessions by display name. addDoc applies the same rule for
                        // document authors.
                        if (wu.IsAuthenticated)
                            by = wu.UserDomain + "\\" + wu.UserName;
                        else
                            by = wu.Displayname;

                        // The INSERT sets no date column, so this server-side time is used only
                        // for the reply and is not the value stored with the comment.
                        DateTime dt = DateTime.Now;

                        string sql = "INSERT INTO tblAssetComments(AssetID,Comment,AddedBy) VALUES(@p1,@p2,@p3)";
                        int InsertID;
                        // ExecuteInsert hands back the new CommentID through the out parameter. It
                        // goes back to the client as the fourth element, so the new comment can be
                        // edited or deleted without reloading.
                        DB.ExecuteInsert(sql, out InsertID, DB.NewDBParameter("@p1", aid), DB.NewDBParameter("@p2", com), DB.NewDBParameter("@p3", by));

                        List<string> arrReturn = new List<string>();
                        arrReturn.Add(dt.ToString(User.Current().DateFormatTime));
                        arrReturn.Add(General.FixMessage(HttpUtility.HtmlEncode(com)));
                        arrReturn.Add(by);
                        arrReturn.Add("" + InsertID);

                        context.Response.Clear();
                        context.Response.Write(JSONHelper.ToJSON(arrReturn));
                    }
                    catch (Exception ex)
                    {
                        // Status 500 plus the message is how the client learns the insert failed;
                        // on success the body is the JSON array.
                        context.Response.StatusCode = 500;
                        context.Response.Write(ex.Message);
                    }
                }


            }
            else if (context.Request["action"] == "delcomment")
            {
                // Deletion is by CommentID alone, with no check that the comment belongs to a
                // particular asset, and it is not limited to postbacks.
                User.Current().CheckRoleRedirect(WebRole.AddComments);

                try
                {
                    // A bad commentId throws here and falls into the catch, which answers 500 with
                    // the message; an ID that matches no row deletes nothing and returns an empty
                    // success.
                    int commentid = int.Parse(context.Request["commentId"]);

                    string sql = "DELETE FROM tblAssetComments WHERE CommentID=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", commentid));
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            else if (p.IsPostBack && context.Request["action"] == "addDoc")
            {
                User.Current().CheckRoleRedirect(WebRole.AddDocs);

                // Every error message sent back to the upload form starts with this prefix; the
                // two failure paths append their own reason.
                string evalError = "error: ";

                // A missing file or a zero-byte file goes to the else branch and redirects with
                // the size message; only a non-empty upload proceeds.
                if (fileup.PostedFile != null && fileup.PostedFile.ContentLength > 0)
                {
                    // Path.GetFileName keeps only the last segment, so a browser that sends a full
                    // client path still yields a bare file name.
                    string filename = Path.GetFileName(fileup.PostedFile.FileName);
                    // The GUID ties the tblAssetDocs row to the file on disk: the file is saved as
                    // guid_name, and getDoc and delDoc rebuild that name from Docguid and Docname.
                    // Two uploads with the same name therefore never overwrite each other.
                    string docguid = Guid.NewGuid().ToString();
                    int aid = int.Parse(context.Request["assetId"]);
                    DateTime moment = DateTime.Now;
                    // Used only in the reply; the INSERT below does not store a date.
                    string dt = moment.ToString(User.Current().DateFormatTime);

                    WebUser wu = (WebUser)context.Session["Webuser"];
                    string by = "";
                    if (wu.IsAuthenticated)
                        by = wu.UserDomain + "\\" + wu.UserName;
                    else
                        by = wu.Displayname;

                    // Allowed extensions, each compared for exact equality with the lowercased
                    // extension of the uploaded file; anything not listed is refused before the
                    // file is written.
                    string[] allowedFiletypes = {".doc", ".docx", ".dotx", ".odt", ".xls", ".xlsx" , ".xltx", ".ods", ".ppt", ".pptx", ".potx", ".odp", ".xml" , ".log" , ".nfo"
                                                ,".txt" , ".pdf",".jpg",".jpeg" , ".png" , ".gif" , ".rar" , ".zip" , ".cab" , ".tar" , ".tar.gz" , ".iso" , ".bin" ,".vsd" , ".vsdx" , ".rtf" , ".7z" , ".msg" , ".pst" , ".ost" , ".abf" , ".ini" , ".pcc"
                                                };

                    // Taken from the uploaded name, not from the typed document name, and
                    // lowercased, so "Report.PDF" is checked as ".pdf".
                    string filetypecheck = Path.GetExtension(fileup.FileName).ToLower();

                    // A typed name replaces the uploaded name but keeps the uploaded extension:
                    // typing "Q3 summary" for an upload named "scan.PDF" stores "Q3 summary.pdf".
                    // GetFileName drops any folder part the user typed.
                    if (txtdocname.Text != "")
                        filename = Path.GetFileName(txtdocname.Text) + filetypecheck;

                    // Starts false, and the loop below sets it true when any entry matches; the
                    // outcome does not depend on the order of the list.
                    bool Fileallowed = false;

                    foreach (string ft in allowedFiletypes)
                    {
                        if (ft == filetypecheck)
                            Fileallowed = true;
                        else
                            continue;
                    }

                    // The DOCS folder directly under the application root; getDoc and delDoc build
                    // the same path, so all three must change together.
                    string strfilepath = HttpContext.Current.Server.MapPath("~") + "\\DOCS\\";
                    string savefilepath = strfilepath + docguid + "_" + filename;

                    // Created on demand so the first upload does not fail on a missing folder;
                    // this runs even when the extension is about to be refused.
                    if (!Directory.Exists(strfilepath))
                    {
                        Directory.CreateDirectory(strfilepath);
                    }

                    try
                    {
                        // Throwing routes the refusal through the same catch as save and database
                        // errors, so every failure ends in the redirect back to the form.
                        if (!Fileallowed)
                        {
                            evalError += "file extension ('" + filetypecheck + "') is not allowed.";
                            throw new Exception(evalError);
                        }

                        // The file is written to disk before its row is inserted.
                        fileup.PostedFile.SaveAs(savefilepath);

                        // Save doc to database
                        string sql = "INSERT INTO tblAssetDocs(AssetID,Docname,Docguid,AddedBy) VALUES(@p1,@p2,@p3,@p4)";
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", aid), DB.NewDBParameter("@p2", filename),
                            DB.NewDBParameter("@p3", docguid), DB.NewDBParameter("@p4", by));


                        // The reply array is asset ID, stored file name, document GUID, author and
                        // formatted time, in that order.
                        List<string> arrReturn = new List<string>();
                        arrReturn.Add("" + aid);
                        arrReturn.Add(filename);
                        arrReturn.Add(docguid);
                        arrReturn.Add(by);
                        arrReturn.Add(dt);

                        context.Response.Clear();
                        // The reply is a script that passes the JSON to closeIframe on
                        // window.parent, so the upload is expected to come from a form inside an
                        // iframe, and the parent page receives the result.
                        context.Response.Write("<script>window.parent.closeIframe(" + JSONHelper.ToJSON(arrReturn) + ");</script>");
                    }
                    catch (Exception ex)
                    {
                        context.Response.Write(ex.Message);
                        // The exception text and the assetId go into the query string so the
                        // re-shown form can display the error for the same asset.
                        context.Response.Redirect("AssetActions.aspx?action=addDoc&error=" + ex.Message + "&assetId=" + context.Request["assetId"]);
                    }


                }
                else
                {
                    // Reached when there is no file or it has zero length; the reply is a redirect
                    // back to the form carrying this message.
                    evalError += " Filesize has to be between 0Mb and 50MB.";
                    context.Response.Redirect("AssetActions.aspx?action=addDoc&error=" + evalError + "&assetId=" + context.Request["assetId"]);
                }
            }

            else if (context.Request["action"] == "getDoc")
            {
                // Set inside the try but acted on after it, so the redirect runs outside the
                // catch(Exception) block. Response.Redirect ends the response by throwing
                // ThreadAbortException, which that catch would otherwise turn into the 500 reply.
                bool redirect = false;
                try
                {
                    string docguid = context.Request["docId"];
                    int assetId = int.Parse(context.Request["assetId"]);

                    // Get docname for name, return name + content
                    string sql = "SELECT Docname FROM tblAssetDocs WHERE Docguid=@p1 AND AssetID=@p2";
                    // Matching on both Docguid and AssetID means a GUID only fetches a document
                    // under the asset it was added to. No match leaves the table empty, Rows[0]
                    // throws, and the catch answers 500.
                    DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", docguid), DB.NewDBParameter("@p2", assetId));

                    string strFilepath = HttpContext.Current.Server.MapPath("~") + "\\DOCS\\";
                    // Rebuilds the on-disk name that addDoc used: GUID, underscore, stored
                    // Docname.
                    string filepath = docguid + "_" + dt.Rows[0]["Docname"];
                    if (!File.Exists(strFilepath + filepath))
                    {
                        redirect = true;
                    }
                    else
                    {
                        // The header offers the stored Docname, without the GUID prefix, as the
                        // download name, and the octet-stream type makes the browser save the file
                        // rather than display it.
                        context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + dt.Rows[0]["Docname"] + "\"");
                        context.Response.ContentType = "application/octet-stream";
                        context.Response.WriteFile(strFilepath + filepath);
                    }
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write("Error while getting file");
                }
                if (redirect)
                {
                    // assetId is parsed again so the query string gets its integer form; the
                    // redirect points at the document list with error=true when the row exists but
                    // the file is gone.
                    context.Response.Redirect(General.PathPrefix() + "AssetDocs.aspx?error=true&AssetID=" + int.Parse(context.Request["assetId"]));
                    context.Response.Flush();
                }


            }
            else if (context.Request["action"] == "delDoc")
            {
                // Needs the AddDocs role and has no try block, so a bad assetId or an unknown
                // document throws out of Load.
                User.Current().CheckRoleRedirect(WebRole.AddDocs);

                string docguid = context.Request["docId"];
                int assetId = int.Parse(context.Request["assetId"]);

                // Get docname for file deletion, then delete it
                string sql = "SELECT Docname FROM tblAssetDocs WHERE Docguid=@p1 AND AssetID=@p2";
                // The name has to be read before the row is deleted, because the file name on disk
                // is built from Docguid and Docname.
                DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", docguid), DB.NewDBParameter("@p2", assetId));

                string strFilepath = HttpContext.Current.Server.MapPath("~") + "\\DOCS\\";
                string filepath = docguid + "_" + dt.Rows[0]["Docname"];
                sql = "DELETE FROM tblAssetDocs WHERE Docguid=@p1 AND AssetID=@p2";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", docguid), DB.NewDBParameter("@p2", assetId));

                // The row is already gone at this point. File.Delete does not throw when the file
                // does not exist, so a missing file still ends as a success.
                File.Delete(strFilepath + filepath);
            }

            else if (context.Request["action"] == "delete")
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    // A non-numeric assetid throws here; the catch logs it through
                    // General.LogError and answers 500 with the message.
                    int id = Int32.Parse(context.Request["assetid"]);
                    string sql = "DELETE FROM tblAssets WHERE AssetID=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));

                    // Pictures live in assetpictures, named by asset ID: "<id>(temp).jpg" holds a
                    // pending upload from imgupload and "<id>.jpg" the current picture. Both are
                    // removed once the row is deleted; deletemap and RemoveAll use the same
                    // pattern.
                    string pictureName = context.Server.MapPath("~/assetpictures/" + @"\" + id);
                    if (File.Exists(pictureName + "(temp)" + ".jpg")) { File.Delete(pictureName + "(temp)" + ".jpg"); }
                    if (File.Exists(pictureName + ".jpg")) { File.Delete(pictureName + ".jpg"); }
                }
                catch (Exception ex)
                {
                    General.LogError("AssetActions->delete", ex.Message);
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            else if (context.Request["action"] == "checkAssetUnique")
            {
                //Check if assetunique given by user is unique in the DB
                bool unique = false;

                // Any row with this Assetunique makes the value taken; this variant has no asset
                // to exclude, unlike checkAssetUniqueExisting below.
                string sql = "SELECT * FROM tblAssets WHERE Assetunique=@p1";
                DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", context.Request["assetunique"]));

                if (dt.Rows.Count == 0)
                {
                    unique = true;
                }

                //Create client-side assetunique
                string  assetunique = context.Request["assetunique"].ToString() == "$$$$" ? "" : context.Request["assetunique"].ToString();
                // Builds a numeric string from the value the client sent, where the literal "$$$$"
                // is treated as empty. Each character is replaced by its UTF-16 code in decimal,
                // so "A" becomes "65" and "AB" becomes "6566".
                string assetuniquenumerical = "";

                for (int i = 0; i < assetunique.Length; i++)
                {
                    assetuniquenumerical += ((int)assetunique[i]).ToString();
                }

                try
                {
                    // The digit string is read as a double, divided by 15 and printed with the
                    // round-trip "R" format; for "A", 65 / 15 prints as "4.33333…". An empty
                    // string, or anything else double.Parse rejects, throws; that is swallowed and
                    // the raw digit string is kept.
                    double assetint = double.Parse(assetuniquenumerical);
                    assetint /= 15;
                    assetuniquenumerical = assetint.ToString("R");
                }
                catch
                { }

                // "R" formatting uses the current culture's decimal separator, so both "." and ","
                // are removed to leave the digits; for "A" this gives "433333…".
                assetuniquenumerical = assetuniquenumerical.Replace(".", "").Replace(",", "");

                List<string> arrRet = new List<string>();
                arrRet.Add(unique.ToString(CultureInfo.InvariantCulture));
                // The reply is a two-element array: "True" or "False" for uniqueness, then the
                // numeric string cut to at most ten characters, so "A" yields "4333333333".
                arrRet.Add(assetuniquenumerical.Length > 10 ? assetuniquenumerical.Substring(0, 10) : assetuniquenumerical);

                context.Response.Clear();
                context.Response.Write(JSONHelper.ToJSON(arrRet));
            }

            else if (p.IsPostBack && context.Request["action"] == "addtogroup")
            {
                // Needs EditData and a postback. AddToGroupSelect is a comma-separated list of
                // group IDs, and AddToGroup a JSON object whose keys are asset IDs.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    string[] groupm = context.Request["AddToGroupSelect"].ToString(CultureInfo.InvariantCulture).Split(',');

                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    var groupSelection = serializer.Deserialize<Dictionary<string, string>>(context.Request["AddToGroup"]);

                    // Every asset is tried against every selected group, so two assets and three
                    // groups make six checks. The SELECT before each INSERT keeps an existing link
                    // from being added twice; pairs that are already linked are skipped silently.
                    foreach (KeyValuePair<string, string> g in groupSelection)
                    {
                        foreach (string s in groupm)
                        {
                            string sql = "SELECT * FROM tblAssetGroupLink WHERE AssetID=@assetID AND AssetGroupID=@gid";
                            if (DB.ExecuteDataset(sql, DB.NewDBParameter("@assetID", g.Key), DB.NewDBParameter("@gid", s)).Rows.Count == 0)
                            {
                                sql = "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@assetID, @gid)";
                                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@assetID", g.Key), DB.NewDBParameter("@gid", s));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }
            else if (context.Request["action"] == "checkAssetUniqueExisting")
            {
                //Check if assetunique given is unique in the DB
                bool unique = false;

                // Excludes the asset being edited, so an asset that keeps its own current value is
                // reported as unique. The reply is a one-element array holding "True" or "False".
                string sql = "SELECT * FROM tblAssets WHERE Assetunique=@p1 AND AssetID <> @p2";
                DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", context.Request["assetunique"]), DB.NewDBParameter("@p2", context.Request["assetid"]));

                if (dt.Rows.Count == 0)
                {
                    unique = true;
                }

                List<string> arrRet = new List<string>();
                arrRet.Add(unique.ToString(CultureInfo.InvariantCulture));

                context.Response.Clear();
                context.Response.Write(JSONHelper.ToJSON(arrRet));
            }
            else if (p.IsPostBack && context.Request["action"] == "qrcodes")
            {
                // Stores the chosen asset IDs and host name in session under "QRIDS" and "QRhost"
                // for a later request to read, then echoes the label options back. A missing Ok,
                // hostname, typeselect, ToAppend, orientation, papertype or color makes ToString
                // throw on null and answers 500; textalign, url and titleposition default to "".
                try
                {
                    context.Response.Clear();
                    context.Session["QRIDS"] = context.Request["Ok"].ToString(CultureInfo.InvariantCulture);
                    context.Session["QRhost"] = context.Request["hostname"].ToString(CultureInfo.InvariantCulture);
                    string codeType = context.Request["typeselect"].ToString(CultureInfo.InvariantCulture);
                    string ToAppend = context.Request["ToAppend"].ToString(CultureInfo.InvariantCulture);
                    string orientation = context.Request["orientation"].ToString(CultureInfo.InvariantCulture);
                    string papertype = context.Request["papertype"].ToString(CultureInfo.InvariantCulture);
                    string color = context.Request["color"].ToString(CultureInfo.InvariantCulture);
                    string textalignment = context.Request["textalign"] == null ? "" : context.Request["textalign"].ToString(CultureInfo.InvariantCulture);
                    string url = context.Request["url"] == null ? "" : context.Request["url"].ToString(CultureInfo.InvariantCulture);
                    string titlepos = context.Request["titleposition"] == null ? "" : context.Request["titleposition"].ToString(CultureInfo.InvariantCulture);

                    // The client reads this array by position: type, orientation, text to append,
                    // color, paper type, URL, text alignment, title position.
                    context.Response.Write(JSONHelper.ToJSON(new List<string>() { codeType,
                                                                                    orientation,
                                                                                    ToAppend,
                                                                                    color,
                                                                                    papertype,
                                                                                    url,
                                                                                    textalignment,
                                                                                    titlepos}));
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            else if (p.IsPostBack && context.Request["action"] == "labeldocs")
            {
                // Unlike most branches, the response is not cleared first; the selection is
                // HTML-encoded before it is written back.
                p.Response.Write(HttpUtility.HtmlEncode(context.Request["LabelDocSelect"]));
            }

            else if (p.IsPostBack && context.Request["action"] == "qrcodesingle")
            {
                try
                {
                    context.Response.Clear();
                    // Only QRhost is stored in session here; the single asset ID travels in the
                    // reply instead.
                    string assetId = context.Request["Ok"].ToString(CultureInfo.InvariantCulture);
                    context.Session["QRhost"] = context.Request["hostname"].ToString(CultureInfo.InvariantCulture);
                    string codeType = context.Request["typeselect"].ToString(CultureInfo.InvariantCulture);
                    string color = context.Request["color"].ToString(CultureInfo.InvariantCulture);
                    string labelselect = context.Request["sizeselect"].ToString(CultureInfo.InvariantCulture);
                    // A checked HTML checkbox posts "on"; any other value, or none, gives "0".
                    string showname = context.Request["showname"] == "on" ? "1" : "0";
                    bool writetoresponse = true;
                    // For code type "3" the asset must have a serial number. The LEFT OUTER JOIN
                    // gives DBNull when there is no tblAssetCustom row, and ToString turns that
                    // into "", so that case and the literal "None" both count as missing. An
                    // unknown asset ID leaves no row, and Rows[0] throws into the 500 reply.
                    if (codeType == "3")
                    {
                        string sql = "SELECT tblAssetCustom.Serialnumber FROM tblAssets LEFT OUTER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID WHERE tblAssets.AssetID=@id";
                        DataTable dtServiceTag = DB.ExecuteDataset(sql, DB.NewDBParameter("@id", assetId));
                        if (dtServiceTag.Rows[0]["Serialnumber"].ToString() == "" || dtServiceTag.Rows[0]["Serialnumber"].ToString() == "None")
                        {
                            writetoresponse = false;
                        }
                    }

                    if (writetoresponse)
                    {

                        // The reply by position: asset ID, code type, color, size selection,
                        // show-name flag.
                        context.Response.Write(JSONHelper.ToJSON(new List<string>() { assetId,
                                                                                    codeType,
                                                                                    color,
                                                                                    labelselect,
                                                                                    showname}));
                    }
                    else
                    {
                        // A missing serial is reported as a JsReturnObject error in a normal
                        // response, not as a 500.
                        JsReturnObject jobj = new JsReturnObject();
                        jobj.Error = true;
                        jobj.Emsg = "No serial found";
                        context.Response.Write(jobj.GetJson());
                    }
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            #endregion

            #region move stuff

            else if (!p.IsPostBack && context.Request["action"] == "assetfieldschange")
            {
                // First load of the bulk edit form. It fills customFieldValues with one row per
                // configured custom field, using Customname when Displayname is empty and flagging
                // the rows Custom "1". The columns selected here fix the table's schema, which the
                // built-in rows below must match.
                customFieldValues = DB.ExecuteDataset("SELECT Customname, CASE WHEN Displayname = '' THEN Customname ELSE Displayname END AS Displayname, convert(nvarchar(25), Type) AS Type, Info, [Values], '1' AS Custom FROM tsysCustomNames ORDER By Displayname ASC");

                // Types, Custom and Displayname are parallel arrays read by the same index. Each
                // holds 21 entries, and the loop runs over Types.Length, so a new built-in field
                // must be added to all three at the same position. Type "2" marks the dates that
                // the postback converts with siSql, and "3" the checkbox that becomes yes or no.
                string[] Types = { "0", "0", "0", "0", "1", "0", "0", "1", "0", "2", "2", "2", "0", "0", "0", "2", "0", "state", "2", "0", "3" };
                string[] Custom = { "AssetName", "Barcode", "Branchoffice", "Building", "Comments", "Contact",
                                                        "Department", "Description", "Domain", "LastFullBackup", "LastFullimage", "LastPatched",
                                                        "Location", "Manufacturer", "Model", "PurchaseDate", "Serialnumber", "State", "WarrantyDate", "OrderNumber", "PreventCleanup" };

                string[] Displayname = { "Asset Name", "Barcode", "Branchoffice", "Building", "Comments", "Contact",
                                                        "Department", "Description", "Domain", "Last Full Backup", "Last Full Image", "Last Patched",
                                                        "Location", "Manufacturer", "Model", "Purchase Date", "Serialnumber", "State", "Warranty Date", "Order Number", "Not affected by cleanup options" };

                // Built-in fields are marked Custom "0" with empty Info and Values.
                for (int i = 0; i < Types.Length; i++)
                {
                    DataRow Row = customFieldValues.NewRow();
                    Row["Customname"] = Custom[i];
                    Row["Displayname"] = Displayname[i];
                    Row["Type"] = Types[i];
                    Row["Info"] = "";
                    Row["Values"] = "";
                    Row["Custom"] = "0";
                    customFieldValues.Rows.Add(Row);
                }

                // The AssetType field is offered as a list: Values becomes the type names joined
                // with commas in name order, with type code "4", which the Scanserver list below
                // also uses. DataRow column lookups ignore case by default, so "AssetTypeName"
                // finds the AssetTypename column.
                DataTable assTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC");
                string typestring = "";
                foreach (DataRow t in assTypes.Rows)
                {
                    if (typestring != "") typestring += ",";
                    typestring += t["AssetTypeName"];
                }

                DataRow TypeRow = customFieldValues.NewRow();
                TypeRow["Customname"] = "AssetType";
                TypeRow["Displayname"] = "Asset Type";
                TypeRow["Type"] = "4";
                TypeRow["Info"] = "";
                TypeRow["Values"] = typestring;
                TypeRow["Custom"] = "0";
                customFieldValues.Rows.Add(TypeRow);

                //Checks if there is more than one scan server, if so the scan server is offered in a combo box
                DataTable asServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers");
                // A Scanserver field is offered only when more than one scan server exists; with a
                // single server the row is left out.
                if (asServers.Rows.Count > 1)
                {
                    string serverstring = "";
                    foreach (DataRow t in asServers.Rows)
                    {
                        if (serverstring != "") serverstring += ",";
                        serverstring += t["Servername"];
                    }

                    DataRow ServerRow = customFieldValues.NewRow();
                    ServerRow["Customname"] = "Scanserver";
                    ServerRow["Displayname"] = "Scanserver";
                    ServerRow["Type"] = "4";
                    ServerRow["Info"] = "";
                    ServerRow["Values"] = serverstring;
                    ServerRow["Custom"] = "0";
                    customFieldValues.Rows.Add(ServerRow);
                }

                // Sorting the default view and copying it with ToTable replaces the ref table with
                // a new one ordered by display name, with custom and built-in fields mixed.
                DataView dv = customFieldValues.DefaultView;
                dv.Sort = "Displayname asc";
                customFieldValues = dv.ToTable();
            }
            else if (context.Request["action"] == "testfieldschange")
            {
                // Dry run of the bulk edit. It applies the same Windows uniqueness and type rules
                // as the postback branch and also reports locked fields, but writes nothing. The
                // asset selection comes from "assets" here and from "ChangeField(s)" in the real
                // edit.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JsReturnObject objReturn = new JsReturnObject();

                // fieldselect names the chosen fields, separated by commas; a "-1" entry matches
                // none of the checks below and is ignored.
                string[] Types = context.Request["fieldselect"].ToString().Split(',');
                string winkeys = "";
                string errors = "";
                string errors2 = "";

                Dictionary<string, string> dictDisp = new Dictionary<string, string>();
                customFieldValues = DB.ExecuteDataset("SELECT Customname, Displayname, [Type] FROM tsysCustomNames");

                string field_domain = context.Request["xxDomain"] ?? "";

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var assetSelection = serializer.Deserialize<Dictionary<string, string>>(context.Request["assets"]);

                // Empty means the field is not being changed, so the asset's current domain or
                // name is kept when its new key is built below.
                string whatAssetDomain = (Types.Contains("Domain")) ? context.Request["xxDomain"] : "";
                string whatAssetName = (Types.Contains("AssetName")) ? context.Request["xxAssetName"] : "";

                try
                {
                    List<string> uniques = new List<string>();

                    // Runs only when the change can alter a Windows key: the domain or name
                    // changes, or the type becomes Windows.
                    if (whatAssetDomain + whatAssetName != "" ||
                        (Types.Contains("AssetType") && context.Request["xxAssetType"] == "Windows"))
                    {
                        foreach (KeyValuePair<string, string> g in assetSelection)
                        {
                            string sql = "SELECT Domain, AssetName, AssetType FROM tblAssets WHERE AssetID=@assetid";
                            DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@assetid", g.Key));

                            // Applies to assets that are Windows already (type -1) or are being
                            // turned into Windows. Their key is domain\name\1 with the new values
                            // filled in, the same form GetAssetUnique builds for type -1.
                            if ((Types.Contains("AssetType") && context.Request["xxAssetType"] == "Windows") ||
                                dt.Rows[0]["Assettype"].ToString() == "-1")
                            {
                                string unique = (whatAssetDomain == "" ? dt.Rows[0]["Domain"] : whatAssetDomain) + "\\" + (whatAssetName == "" ? dt.Rows[0]["AssetName"] : whatAssetName) + "\\1";

                                sql = "SELECT AssetID FROM tblAssets WHERE AssetID <> @assetid AND AssetUnique = @data";
                                // Conflict with an asset outside the selection: another row
                                // already holds the key this asset would get.
                                DataTable existing = DB.ExecuteDataset(sql, DB.NewDBParameter("@data", unique), DB.NewDBParameter("@assetid", g.Key));

                                if (existing.Rows.Count > 0)
                                {
                                    throw new Exception("More than one Windows computer with the same domain and assetname detected.");
                                }
                                // Conflict inside the selection: with two assets in domain D and
                                // the name set to PC1 for both, the second computes D\PC1\1 again
                                // and is rejected here, before any write.
                                if (uniques.IndexOf(unique) > -1)
                                {
                                    throw new Exception("More than one Windows computer with the same domain and assetname detected.");
                                }
                                uniques.Add(unique);
                            }
                        }
                    }

                    // Collects into winkeys the names of assets that have one of the chosen fields
                    // locked. For each asset, the Types loop breaks at the first locked field in
                    // the first two groups, so such an asset is listed once.
                    foreach (KeyValuePair<string, string> g in assetSelection)
                    {
                        foreach (string s in Types)
                        {
                            // These fields keep their lock flag in tblAssetCustom, in a column
                            // named after the field plus "Lock", such as ModelLock.
                            if (s == "Location" || s == "Manufacturer" || s == "Contact" || s == "Model" || s == "Serialnumber"
                                || s == "WarrantyDate" || s == "PurchaseDate")
                            {
                                if (s != "-1")
                                {
                                    string sqlText = "SELECT tblAssetCustom." + s + "Lock, tblAssets.AssetName FROM tblAssetCustom, tblAssets " +
                           "WHERE tblAssets.AssetID=@aid AND tblAssets.AssetID = tblAssetCustom.AssetID";

                                    DataTable dt = DB.ExecuteDataset(sqlText, DB.NewDBParameter("@aid", g.Key));
                                    bool lockBool = false;
                                    // A lock counts only if its text parses as true; DBNull yields
                                    // "" and counts as unlocked.
                                    bool.TryParse(dt.Rows[0][s + "Lock"].ToString(), out lockBool);
                                    if (dt.Rows[0][s + "Lock"].ToString() != "" && lockBool)
                                    {
                                        if (winkeys != "") winkeys += ", ";
                                        winkeys += dt.Rows[0]["AssetName"].ToString();
                                        break;
                                    }
                                }
                            }

                            // AssetName and Description keep their lock columns on tblAssets
                            // instead of tblAssetCustom.
                            if (s == "AssetName" || s == "Description")
                            {
                                if (s != "-1")
                                {
                                    string sqlText = "SELECT tblAssets." + s + "Lock, tblAssets.AssetName FROM tblAssets " +
                                    "WHERE tblAssets.AssetID=@aid";

                                    DataTable dt = DB.ExecuteDataset(sqlText, DB.NewDBParameter("@aid", g.Key));
                                    bool lockBool = false;
                                    bool.TryParse(dt.Rows[0][s + "Lock"].ToString(), out lockBool);
                                    if (dt.Rows[0][s + "Lock"].ToString() != "" && lockBool)
                                    {
                                        if (winkeys != "") winkeys += ", ";
                                        winkeys += dt.Rows[0]["AssetName"].ToString();
                                        break;
                                    }
                                }
                            }

                            // Type changes are checked three ways. A Windows asset (type -1) set
                            // to a non-Windows type is listed in errors. An AssetTypeLock that
                            // parses as true adds the name to winkeys. An asset that would become
                            // Windows without a domain in the table or the form is listed in
                            // errors2.
                            if (s == "AssetType")
                            {
                                string sqlText = "SELECT Assettype, AssetName, AssetTypeLock, Domain FROM tblAssets WHERE AssetID=@aid";

                                DataTable dt = DB.ExecuteDataset(sqlText, DB.NewDBParameter("@aid", g.Key));
                                if (dt.Rows[0]["Assettype"].ToString() == "-1" && context.Request["xxAssettype"].ToString() != "Windows")
                                {
                                    if (errors != "") errors += ", ";
                                    errors += dt.Rows[0]["AssetName"].ToString();
                                }

                                bool lockBool = false;
                                bool.TryParse(dt.Rows[0]["AssetTypeLock"].ToString(), out lockBool);
                                if (lockBool)
                                {
                                    winkeys += dt.Rows[0]["AssetName"].ToString();
                                }

                                if (context.Request["xxAssettype"].ToString() == "Windows" && dt.Rows[0]["Domain"].ToString() == "" && field_domain == "")
                                {
                                    if (errors2 != "") errors2 += ", ";
                                    errors2 += dt.Rows[0]["AssetName"].ToString();
                                }
                            }

                        }
                    }

                    // Locks alone give a message ending in "Continue anyway?", so the client can
                    // ask the user and then send the real edit, which does not read locks. If
                    // errors or errors2 is set, the combined message lists every problem, joined
                    // with <br/>.
                    if (errors == "" && errors2 == "" && winkeys != "")
                        throw new Exception("These assets have got some of their fields locked: " + winkeys + Environment.NewLine + "Continue anyway?");

                    if ((errors != "" || errors2 != "" || winkeys != ""))
                        throw new Exception(
                            (winkeys == "" ? "" : "These assets have got some of their fields locked: " + winkeys) + "<br/>" +
                            (errors == "" ? "" : "These are Windows assets, which types' cannot be changed: " + errors) + "<br/>" +
                            (errors2 == "" ? "" : "These assets require a domain in order to become a Windows asset: " + errors2));
                }
                catch (Exception ex)
                {
                    // Every problem, including duplicate Windows keys, reaches the client as Error
                    // and Emsg in the JSON body, not as an HTTP error status.
                    objReturn.Error = true;
                    objReturn.Emsg = ex.Message; ;
                }

                context.Response.Write(objReturn.GetJson());
            }
            else if (p.IsPostBack && context.Request["action"] == "assetfieldschange")
            {
                // Applies the bulk edit. The Windows key and type checks are repeated, then keys,
                // fields and lock flags are written for every selected asset. Locks are not read
                // here; only testfieldschange warns about them.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JsReturnObject objReturn = new JsReturnObject();

                try
                {
                    string[] Types = context.Request["fieldselect"].ToString().Split(',');

                    string winkeys = "";
                    string errors = "";
                    string errors2 = "";

                    Dictionary<string, string> dictDisp = new Dictionary<string, string>();
                    // Used to look up each custom field's type when its value is converted below.
                    customFieldValues = DB.ExecuteDataset("SELECT Customname, Displayname, [Type] FROM tsysCustomNames");

                    string field_domain = context.Request["xxDomain"] ?? "";

                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    var assetSelection = serializer.Deserialize<Dictionary<string, string>>(context.Request["ChangeField(s)"]);

                    string whatAssetDomain = (Types.Contains("Domain")) ? context.Request["xxDomain"] : "";
                    string whatAssetName = (Types.Contains("AssetName")) ? context.Request["xxAssetName"] : "";

                    //Windows asset extra check.
                    List<string> uniques = new List<string>();

                    // The same uniqueness check as in testfieldschange, done before anything is
                    // written, so a conflict leaves all assets untouched.
                    if (whatAssetDomain + whatAssetName != "" ||
                        (Types.Contains("AssetType") && context.Request["xxAssetType"] == "Windows"))
                    {
                        foreach (KeyValuePair<string, string> g in assetSelection)
                        {
                            string sql = "SELECT Domain, AssetName, AssetType FROM tblAssets WHERE AssetID=@assetid";
                            DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@assetid", g.Key));

                            if ((Types.Contains("AssetType") && context.Request["xxAssetType"] == "Windows") ||
                                dt.Rows[0]["Assettype"].ToString() == "-1")
                            {
                                string unique = (whatAssetDomain == "" ? dt.Rows[0]["Domain"] : whatAssetDomain) + "\\" + (whatAssetName == "" ? dt.Rows[0]["AssetName"] : whatAssetName) + "\\1";

                                sql = "SELECT AssetID FROM tblAssets WHERE AssetID <> @assetid AND AssetUnique = @data";
                                DataTable existing = DB.ExecuteDataset(sql, DB.NewDBParameter("@data", unique), DB.NewDBParameter("@assetid", g.Key));

                                if (existing.Rows.Count > 0)
                                {
                                    throw new Exception("More than one Windows computer with the same domain and assetname detected.");
                                }
                                if (uniques.IndexOf(unique) > -1)
                                {
                                    throw new Exception("More than one Windows computer with the same domain and assetname detected.");
                                }
                                uniques.Add(unique);
                            }
                        }
                    }

                    foreach (KeyValuePair<string, string> g in assetSelection)
                    {
                        foreach (string s in Types)
                        {

                            // Only the type rules are checked in this pass.
                            if (s == "AssetType")
                            {
                                string sqlText = "SELECT Assettype, AssetName, AssetTypeLock, Domain FROM tblAssets WHERE AssetID=@aid";

                                DataTable dt = DB.ExecuteDataset(sqlText, DB.NewDBParameter("@aid", g.Key));
                                if (dt.Rows[0]["Assettype"].ToString() == "-1" && context.Request["xxAssettype"].ToString() != "Windows")
                                {
                                    if (errors != "") errors += ", ";
                                    errors += dt.Rows[0]["AssetName"].ToString();
                                }

                                if (context.Request["xxAssettype"].ToString() == "Windows" && dt.Rows[0]["Domain"].ToString() == "" && field_domain == "")
                                {
                                    if (errors2 != "") errors2 += ", ";
                                    errors2 += dt.Rows[0]["AssetName"].ToString();
                                }

                            }

                        }
                    }

                    context.Response.Clear();


                    // Writes happen only when both type lists are empty; otherwise the else branch
                    // throws their combined message.
                    if (errors == "" && errors2 == "")
                    {
                        // Windows asset saving check
                        if (whatAssetDomain + whatAssetName != "" ||
                            (Types.Contains("AssetType") && context.Request["xxAssetType"] == "Windows"))
                        {

                            // Writes the new domain\name\1 key for the same assets that were
                            // checked above, built from the same values.
                            foreach (KeyValuePair<string, string> g in assetSelection)
                            {
                                string sql1 = "SELECT Domain, AssetName, AssetType FROM tblAssets WHERE AssetID=@assetid";
                                DataTable dt = DB.ExecuteDataset(sql1, DB.NewDBParameter("@assetid", g.Key));

                                if (dt.Rows[0]["Assettype"].ToString() == "-1" ||
                                    (Types.Contains("AssetType") && context.Request["xxAssetType"] == "Windows"))
                                {
                                    string sql = "UPDATE tblAssets SET AssetUnique=@data WHERE AssetID=@assetid";
                                    DB.ExecuteDataset(sql, DB.NewDBParameter("@data",
                                        (whatAssetDomain == "" ? dt.Rows[0]["Domain"] : whatAssetDomain) + "\\" + (whatAssetName == "" ? dt.Rows[0]["AssetName"] : whatAssetName) + "\\1"),
                                        DB.NewDBParameter("@assetid", g.Key));
                                }
                            }
                        }
                        foreach (string s in Types)
                        {
                            // "-1" marks an unselected entry in the field list and is skipped.
                            if (s != "-1")
                            {
                                // Custom fields are not written here; their converted values are
                                // collected in dictDisp and written to every asset after the other
                                // fields.
                                if (s.IndexOf("Custom") > -1)
                                {
                                    foreach (DataRow r in customFieldValues.Rows)
                                    {
                                        if (s == r["Customname"].ToString())
                                        {
                                            string typenumber = r["Customname"].ToString();
                                            // Column names are normalised from two-digit to plain
                                            // numbering: "Custom05" becomes "Custom5", while
                                            // "Custom12" stays as it is. Substring(6, 2) needs a
                                            // name at least eight characters long; a shorter one
                                            // throws, and the edit ends with an error reply.
                                            typenumber = int.Parse(typenumber.Substring(6, 2)) < 10 ? typenumber.Substring(0, 6) + typenumber.Substring(7, 1) : typenumber;
                                            // The request value is read under the unnormalised
                                            // name, so the form field for "Custom05" is
                                            // "xxCustom05".
                                            string value = context.Request["xx" + r["Customname"].ToString()] ?? "";
                                            if (r["Type"].ToString() == "3")
                                            {
                                                // Type "3" is a checkbox: any non-empty value stores
                                                // "yes", an empty or missing one stores "no".
                                                value = value == "" ? "no" : "yes";

                                            }
                                            else if (r["Type"].ToString() == "2")
                                            {
                                                // Type "2" is a date: siSql parses it in the user's
                                                // format and the result's ToString is stored, which
                                                // for an unparsable value is the empty string that
                                                // DBNull gives.
                                                value = siSql(context.Request["xx" + r["Customname"].ToString()].ToString(CultureInfo.InvariantCulture)).ToString();
                                            }
                                            // Add throws on a repeated key, so a custom field
                                            // listed twice in fieldselect ends the edit with an
                                            // error reply.
                                            dictDisp.Add(typenumber, value);
                                            break;
                                        }
                                    }
                                }
                                else if (s == "Domain")
                                {
                                    // Only the Domain column is updated here; the Windows key that
                                    // depends on it was written earlier.
                                    foreach (KeyValuePair<string, string> g in assetSelection)
                                    {
                                        string sql = "UPDATE tblAssets SET Domain=@data WHERE AssetID=@assetid";
                                        DB.ExecuteDataset(sql, DB.NewDBParameter("@data", context.Request["xx" + s]),
                                            DB.NewDBParameter("@assetid", g.Key));
                                    }
                                }
                                else if (s == "AssetType")
                                {
                                    // The posted type name is turned into its numeric code; an
                                    // unknown name makes ExecuteScalar return null, and ToString
                                    // throws. Each asset then gets AssetTypeLock set to 1, which
                                    // testfieldschange reports from then on.
                                    string sqlText = "SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @p1";
                                    string nAssType = DB.ExecuteScalar(sqlText, DB.NewDBParameter("@p1", context.Request["xx" + s].ToString())).ToString();

                                    foreach (KeyValuePair<string, string> g in assetSelection)
                                    {
                                        string sql = "UPDATE tblAssets SET Assettype=@type WHERE AssetID=@assetID";
                                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@assetID", g.Key), DB.NewDBParameter("@type", nAssType));

                                        sql = "UPDATE tblAssets SET AssetTypeLock=@locked WHERE AssetID=@assetid";
                                        DB.ExecuteDataset(sql, DB.NewDBParameter("@locked", 1), DB.NewDBParameter("@assetid", g.Key));
                                    }
                                }
                                else if (s == "Scanserver")
                                {
                                    foreach (KeyValuePair<string, string> g in assetSelection)
                                    {
                                        string sql = "UPDATE tblAssets SET Scanserver=@sn WHERE AssetID=@assetID";
                                        // "-1" in the scan server list clears the column to NULL;
                                        // any other value is stored as sent.
                                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@assetID", g.Key), DB.NewDBParameter("@sn",
                                            context.Request["xx" + s] == "-1" ? DBNull.Value : (object)context.Request["xx" + s]));

                                    }
                                }
                                else if (s == "PreventCleanup")
                                {
                                    foreach (KeyValuePair<string, string> g in assetSelection)
                                    {
                                        string sql = "UPDATE tblAssetCustom SET PreventCleanup=@type WHERE AssetID=@assetID";
                                        // "on" from the checkbox stores 1; anything else stores 0.
                                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@assetID", g.Key), DB.NewDBParameter("@type", context.Request["xx" + s] == "on" ? 1 : 0));
                                    }
                                }

                                else
                                {
                                    foreach (KeyValuePair<string, string> g in assetSelection)
                                    {
                                        // Date fields are written only when a value was entered,
                                        // so an empty box leaves the stored date alone; the text
                                        // is parsed with siSql.
                                        if (s == "PurchaseDate" || s == "WarrantyDate" || s == "LastPatched" || s == "LastFullBackup" || s == "LastFullimage")
                                        {
                                            if (context.Request["xx" + s].ToString() != "")
                                            {
                                                string sql = "UPDATE tblAssetCustom SET " + s + "=@data WHERE AssetID=@aid";
                                                DB.ExecuteDataset(sql, DB.NewDBParameter("@data", siSql(context.Request["xx" + s]).ToString()),
                                                    DB.NewDBParameter("@aid", g.Key));
                                            }

                                        }
                                        else if (s == "AssetName" || s == "Description")
                                        {
                                            string sql = "UPDATE tblAssets SET " + s + "=@data WHERE AssetID=@aid";
                                            DB.ExecuteDataset(sql, DB.NewDBParameter("@data", context.Request["xx" + s]), DB.NewDBParameter("@aid", g.Key));
                                        }
                                        else
                                        {
                                            // The remaining field names come from the request, so
                                            // CheckColumnName rejects any that are not plain
                                            // letters, digits and underscores before the name is
                                            // joined into the SQL.
                                            string sql = "UPDATE tblAssetCustom SET " + CheckColumnName(s) + "=@data WHERE AssetID=@aid";
                                            DB.ExecuteDataset(sql, DB.NewDBParameter("@data", context.Request["xx" + s]),
                                                DB.NewDBParameter("@aid", g.Key));
                                        }

                                        // Fields edited here are marked locked: in tblAssetCustom
                                        // for these seven and in tblAssets for AssetName and
                                        // Description. testfieldschange reports them from then on.
                                        if (s == "Manufacturer" || s == "Location" || s == "Contact" || s == "Model" || s == "Serialnumber"
                                            || s == "PurchaseDate" || s == "WarrantyDate")
                                        {
                                            string sql = "UPDATE tblAssetCustom SET " + s + "Lock=@locked WHERE AssetID=@assetid";
                                            DB.ExecuteDataset(sql, DB.NewDBParameter("@locked", 1), DB.NewDBParameter("@assetid", g.Key));
                                        }
                                        if (s == "AssetName" || s == "Description")
                                        {
                                            string sql = "UPDATE tblAssets SET " + s + "Lock=@locked WHERE AssetID=@assetid";
                                            DB.ExecuteDataset(sql, DB.NewDBParameter("@locked", 1), DB.NewDBParameter("@assetid", g.Key));
                                        }
                                    }
                                }
                            }
                        }
                        // Every collected custom value is written to every selected asset; the
                        // column names in dictDisp come from tsysCustomNames, not from the
                        // request.
                        foreach (KeyValuePair<string, string> kvp in dictDisp)
                        {
                            foreach (KeyValuePair<string, string> g in assetSelection)
                            {
                                string sql = "UPDATE tblAssetCustom SET " + kvp.Key + "=@pp WHERE AssetID=@assetID";
                                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@assetID", g.Key), DB.NewDBParameter("@pp", kvp.Value));
                            }
                        }

                        // The reply lists one row per chosen field: [field, posted value], or for
                        // AssetType [field, type code, type name, 16-pixel icon], so the client
                        // can redraw the type column.
                        foreach (string s in Types)
                        {
                            if (s == "AssetType")
                            {
                                string sql = "SELECT AssetType, AssetTypename, AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetTypename = @p1";

                                DataRow dr = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", context.Request["xxAssetType"].ToString())).Rows[0];
                                objReturn.AddedRows.Add(new string[] { s, dr[0].ToString(), dr[1].ToString(), dr[2].ToString() });

                            }
                            else
                                objReturn.AddedRows.Add(new string[] { s, context.Request["xx" + s] });
                        }
                    }
                    else
                    {
                        // Unlike the test branch, the two messages are joined here with no
                        // separator.
                        throw new Exception((errors == "" ? "" : "These are Windows assets, which types' cannot be changed: " + errors) +
                            (errors2 == "" ? "" : "These assets require a domain in order to become a Windows asset: " + errors2));
                    }
                }
                catch (Exception ex)
                {
                    objReturn.Error = true;
                    objReturn.Emsg = ex.Message; ;
                }

                context.Response.Write(objReturn.GetJson());
            }

            else if (p.IsPostBack && context.Request["action"] == "selectasset")
            {
                // Returns display data for assets being added to a picker. With multiple "1",
                // addingassets is a comma-separated ID list and each ID becomes an [ID, name,
                // icon] row in a JsReturnObject. Otherwise it is a single ID, and the reply is a
                // bare three-element array.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    context.Response.Clear();
                    if (context.Request["multiple"] == "1")
                    {
                        JsReturnObject objReturn = new JsReturnObject();

                        string[] spl = context.Request["addingassets"].Split(',');

                        foreach (string each in spl)
                        {
                            // The INNER JOIN drops assets whose type is not in tsysAssetTypes, so
                            // such an ID leaves the table empty, and Rows[0] throws into the 500
                            // reply.
                            string sql = "SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE tblAssets.AssetID = @assetID";
                            DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@assetID", each));

                            objReturn.AddedRows.Add(new string[] { dt.Rows[0][0].ToString(), dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString() });
                        }
                        context.Response.Write(objReturn.GetJson());
                    }
                    else
                    {
                        string sql = "SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE tblAssets.AssetID = @assetID";
                        DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@assetID", context.Request["addingassets"]));
                        context.Response.Write(JSONHelper.ToJSON(new string[] { dt.Rows[0][0].ToString(), dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString() }));
                    }
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            else if (p.IsPostBack && context.Request["action"] == "selectuser")
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);


                JsReturnObject objReturn = new JsReturnObject();

                // "&#94;" is turned back into "^". Entries are separated by "!!!!!", and each
                // entry is a user name and a domain joined by "!!!".
                string custUserSelect = context.Request["userSelect"].Replace("&#94;", "^");
                string[] userParts = custUserSelect.Split(new string[] { "!!!!!" }, StringSplitOptions.None);

                if (context.Request["multiple"] != null && context.Request["multiple"].ToString() == "1")
                {
                    try
                    {
                        for (int i = 0; i < userParts.Length; i++)
                        {
                            string u = userParts[i];
                            // Every entry after the first loses its leading character before it is
                            // split; an empty entry, such as one after a trailing separator, is
                            // skipped.
                            if (i > 0 && u.Length > 0)
                            {
                                u = u.Substring(1, u.Length - 1);
                            }
                            if (u.Length > 0)
                            {
                                string sql = "SELECT Username, Name, Userdomain FROM tblADusers WHERE Username=@unm AND Userdomain=@dom";
                                // "!" has no special meaning in a regular expression, so
                                // Regex.Split acts as a plain split on "!!!". Part 0 is the user
                                // name and part 1 the domain. An entry without "!!!" throws on
                                // index 1, and any failure sets Error in the reply.
                                DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@unm", Regex.Split(u, "!!!")[0]),
                                    DB.NewDBParameter("@dom", Regex.Split(u, "!!!")[1]));

                                objReturn.AddedRows.Add(new string[] { dt.Rows[0][0].ToString(), dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString() });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        objReturn.Emsg = ex.Message;
                        objReturn.Error = true;
                    }
                    context.Response.Clear();
                    context.Response.Write(objReturn.GetJson());
                    // Returns at once; no code follows the chain, so this only makes the exit
                    // explicit.
                    return;
                }
                else
                {
                    try
                    {
                        // The single-user path expects exactly one "user!!!domain" pair and
                        // answers [Username, Name, Userdomain].
                        custUserSelect = context.Request["userSelect"].Replace("&#94;", "^");
                        string sql = "SELECT Username, Name, Userdomain FROM tblADusers WHERE Username=@unm AND Userdomain=@dom";
                        DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@unm", Regex.Split(custUserSelect, "!!!")[0]),
                            DB.NewDBParameter("@dom", Regex.Split(custUserSelect, "!!!")[1]));
                        context.Response.Clear();
                        context.Response.Write(JSONHelper.ToJSON(new string[] { dt.Rows[0][0].ToString(), dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString() }));
                    }
                    catch (Exception ex)
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Write(ex.Message);
                    }
                }
            }

            else if (context.Request["action"] == "showusers")
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    // An empty search term still produces "%%" below, which matches every user in
                    // the domain.
                    string username = context.Request["username"] ?? "";

                    // Counts matching users for the pager. The search term may appear anywhere in
                    // the name, user name, display name or domain, while the domain itself must
                    // match exactly. With type "location", users that have a type 14 entry in
                    // tblAssetUserRelations are left out.
                    string sql = "SELECT  distinct COUNT(Name) FROM tblADusers s  WHERE (Name LIKE @unm OR Username LIKE @unm OR Displayname LIKE @unm OR Userdomain LIKE @unm) AND Userdomain=@dom";
                    if (context.Request["type"] == "location")
                    {
                        sql += " AND (NOT EXISTS (SELECT Username, Userdomain FROM tblAssetUserRelations WHERE (Type = 14) AND (Username = s.Username) AND (Userdomain = s.Userdomain)))";
                    }
                    int count = int.Parse(DB.ExecuteDataset(sql, DB.NewDBParameter("@unm", "%" + username + "%"), DB.NewDBParameter("@dom", context.Request["dom"])).Rows[0][0].ToString());


                    sql = "SELECT distinct Username, Name, Userdomain, Displayname FROM tblADusers s WHERE (Name LIKE @unm OR Username LIKE @unm OR Displayname LIKE @unm OR Userdomain LIKE @unm) AND Userdomain=@dom ";
                    if (context.Request["type"] == "location")
                    {
                        sql += "AND (NOT EXISTS (SELECT Username, Userdomain FROM tblAssetUserRelations WHERE (Type = 14) AND (Username = s.Username) AND (Userdomain = s.Userdomain))) ";
                    }
                    sql += "ORDER BY Name";
                    // Zero-based offset of the requested page: page 3 with display 25 gives 50.
                    // The page size is passed to DB.ExecuteDataset together with this offset and
                    // the query.
                    int start = (int.Parse(context.Request["page"]) - 1) * int.Parse(context.Request["display"]);
                    int end = int.Parse(context.Request["display"]);

                    DataTable dtLocations = DB.ExecuteDataset(sql, start, end, DB.NewDBParameter("@unm", "%" + username + "%"), DB.NewDBParameter("@dom", context.Request["dom"]));

                    // The reply starts with the total count as a string, followed by one string
                    // array per row in column order.
                    List<object> arrReturn = new List<object>();
                    arrReturn.Add(count.ToString(CultureInfo.InvariantCulture));
                    // Rows are added from last to first, so the array holds the page in reverse of
                    // the Name order.
                    for (int i = dtLocations.Rows.Count - 1; i > -1; i--)
                    {
                        string[] objectReturn = new string[dtLocations.Columns.Count];
                        for (int j = 0; j < dtLocations.Columns.Count; j++)
                        {
                            objectReturn[j] = dtLocations.Rows[i][j].ToString();
                        }
                        arrReturn.Add(objectReturn);
                    }
                    context.Response.Clear();
                    context.Response.Write(JSONHelper.ToJSON(arrReturn));
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            else if (context.Request["action"] == "editcustomfield")
            {
                // Inline edit of one field on one asset. data is a JSON object with assetid, data,
                // field and type; it is deserialised before the try, so malformed JSON throws out
                // of Load instead of giving the 500 reply.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var data = serializer.Deserialize<Dictionary<string, string>>(context.Request["data"]);

                try
                {
                    int assetID = int.Parse(data["assetid"].ToString());

                    // The indexer throws for a missing key, so ?? only covers a key that is
                    // present with a null value.
                    string sdata = data["data"] ?? "";
                    string field = data["field"];
                    string type = data["type"];

                    // These three fields feed the AssetUnique key. The key is recomputed with the
                    // new value in place of the old one and, if it changes, checked against other
                    // assets and saved before the field itself is written.
                    if (field == "IPAddress" || field == "Mac" || field == "Assettype")
                    {
                        string sql = "SELECT Domain, AssetName, Mac, Assettype, IPAddress, AssetUnique FROM tblAssets WHERE AssetID = @p1";
                        DataTable dt_pre = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", assetID));

                        // Unboxing Assettype with (int) requires the column to come back as an
                        // int.
                        string AssetUnique = GetAssetUnique(field == "Assettype" ? int.Parse(sdata) : (int)dt_pre.Rows[0]["Assettype"],
                            dt_pre.Rows[0]["Domain"].ToString(), dt_pre.Rows[0]["AssetName"].ToString(), field == "IPAddress" ? sdata : dt_pre.Rows[0]["IPAddress"].ToString(),
                            field == "Mac" ? sdata : dt_pre.Rows[0]["Mac"].ToString());
                        if (AssetUnique != dt_pre.Rows[0]["AssetUnique"].ToString())
                        {
                            sql = "SELECT AssetID FROM tblAssets WHERE AssetID <> @p1 AND AssetUnique = @p2";
                            DataTable dtConflict = DB.ExecuteDataset(sql, DB.NewDBParameter("@p2", AssetUnique), DB.NewDBParameter("@p1", assetID));
                            if (dtConflict.Rows.Count > 0)
                            {
                                throw new Exception("Conflict with another asset detected.");
                            }

                            sql = "UPDATE tblAssets SET AssetUnique = @p1 WHERE AssetID = @p2";
                            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", AssetUnique), DB.NewDBParameter("@p2", assetID));
                        }
                    }

                    if (field == "State")
                    {
                        string sql = "UPDATE tblAssetCustom SET " + field + "=@data WHERE AssetID=@assetid";
                        DB.ExecuteDataset(sql, DB.NewDBParameter("@data", sdata), DB.NewDBParameter("@assetid", assetID));

                        // State is echoed back as [value, value].
                        context.Response.Write(JSONHelper.ToJSON(new List<string>() { sdata, sdata }));
                    }
                    else if (field == "IPAddress")
                    {
                        string sql = "UPDATE tblAssets SET IPAddress=@data WHERE AssetID=@assetid";
                        DB.ExecuteDataset(sql, DB.NewDBParameter("@data", sdata), DB.NewDBParameter("@assetid", assetID));

                        // An empty address clears IPNumeric to NULL.
                        if (sdata == "")
                        {
                            sql = "UPDATE tblAssets SET IPNumeric=@data WHERE AssetID=@assetid";
                            DB.ExecuteDataset(sql, DB.NewDBParameter("@data", DBNull.Value), DB.NewDBParameter("@assetid", assetID));
                        }
                        else
                        {
                            // IPNumeric holds the address as one digit string with each part
                            // left-padded to three digits: parts 7, 42, 100 and 1 give
                            // "007042100001". FillDataGrid joins tsysIPLocations by comparing
                            // IPNumeric with StartIP and EndIP. An address with fewer than four
                            // parts throws at the index and answers 500.
                            string[] ipParts = sdata.Split('.');
                            for (int i = 0; i < ipParts.Length; i++)
                            {
                                if (ipParts[i].Length == 1)
                                    ipParts[i] = "00" + ipParts[i];
                                if (ipParts[i].Length == 2)
                                    ipParts[i] = "0" + ipParts[i];
                            }

                            sql = "UPDATE tblAssets SET IPNumeric=@data WHERE AssetID=@assetid";
                            DB.ExecuteDataset(sql, DB.NewDBParameter("@data", ipParts[0] + ipParts[1] + ipParts[2] + ipParts[3]),
                                DB.NewDBParameter("@assetid", assetID));
                        }
                    }
                    else if (field == "FQDN" || field == "Mac" || field == "Description")

                    {
                        // Uppercasing makes the column name in the UPDATE below read MAC.
                        if (field == "Mac")
                        {
                            field = field.ToUpper();

                            string sql = "SELECT Assettype FROM tblAssets WHERE AssetID=@p1";
                            int typ = int.Parse(DB.ExecuteScalar(sql, DB.NewDBParameter("@p1", assetID)).ToString());

                            // Windows assets (type -1) must keep a MAC. For other types, a new MAC
                            // also becomes the AssetUnique key once no other asset is found using
                            // it. An emptied MAC on a non-Windows asset leaves the key alone here.
                            if (sdata == "" && typ == -1)
                            {
                                throw new Exception("Windows assets require a MAC address.");
                            }
                            else if (sdata != "" && typ != -1)
                            {
                                // Change the asset's MAC
                                sql = "SELECT * FROM tblAssets WHERE Assetunique=@p1 AND AssetID <> @p2";
                                DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", sdata), DB.NewDBParameter("@p2", assetID));

                                if (dt.Rows.Count > 0)
                                {
                                    throw new Exception("This Mac address is already in use.");
                                }

                                sql = "UPDATE tblAssets SET AssetUnique=@p1 WHERE AssetID=@p2";
                                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", sdata), DB.NewDBParameter("@p2", assetID));
                            }
                        }

                        // field is one of FQDN, MAC or Description at this point, a fixed set, so
                        // it is joined into the SQL directly.
                        string sql2 = "UPDATE tblAssets SET " + field + "=@data WHERE AssetID=@id";
                        DB.ExecuteDataset(sql2, DB.NewDBParameter("@data", sdata), DB.NewDBParameter("@id", assetID));
                        if (field == "Description")
                        {
                            string sql3 = "UPDATE tblAssets SET DescriptionLock=@locked WHERE AssetID=@assetid";
                            DB.ExecuteDataset(sql3, DB.NewDBParameter("@locked", 1), DB.NewDBParameter("@assetid", assetID));
                        }
                    }
                    else if (field == "PreventCleanup")
                    {
                        string sql = "UPDATE tblAssetCustom SET PreventCleanup=@p1 WHERE AssetID=@p2";
                        // "on" from the checkbox stores 1; anything else stores 0.
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", sdata == "on" ? 1 : 0), DB.NewDBParameter("@p2", assetID));
                    }
                    else if (field == "Assettype")
                    {
                        string sql = "UPDATE tblAssets SET Assettype = @p1 WHERE AssetID = @p2";
                        // The posted value is the numeric type code, already used for the key
                        // check above.
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", sdata), DB.NewDBParameter("@p2", assetID));
                    }
                    else if (field == "Scanserver")
                    {
                        string sql = "UPDATE tblAssets SET Scanserver = @p1 WHERE AssetID = @p2";
                        // "-1" from the server list clears Scanserver to NULL.
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", sdata == "-1" ? DBNull.Value : (object)sdata), DB.NewDBParameter("@p2", assetID));
                    }
                    else if (field == "Domain")
                    {
                        // For Windows assets the key is domain\name\1, so a new domain must not
                        // collide with another asset's key. Other types keep their stored
                        // AssetUnique, which is written back unchanged.
                        string sql = "SELECT Assettype, AssetName, AssetUnique FROM tblAssets WHERE AssetID = @p1";
                        DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", assetID));

                        if (dt.Rows[0]["Assettype"].ToString() == "-1")
                        {
                            sql = "SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1 AND AssetID <> @p2";
                            DataTable dt2 = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", sdata + "\\" + dt.Rows[0]["AssetName"] + "\\1"),
                            DB.NewDBParameter("@p2", assetID));

                            if (dt2.Rows.Count > 0)
                            {
                                throw new Exception("There already is another asset with this domain and assetname.");
                            }
                        }
                        sql = "UPDATE tblAssets SET Domain = @p1, AssetUnique = @p2 WHERE AssetID = @p3";
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", sdata), DB.NewDBParameter("@p2",
                            dt.Rows[0]["Assettype"].ToString() == "-1" ? sdata + "\\" + dt.Rows[0]["AssetName"] + "\\1" : dt.Rows[0]["AssetUnique"]),
                            DB.NewDBParameter("@p3", assetID));
                    }
                    else
                    {
                        // True when the field name is "Custom" followed by a digit. Substring
                        // throws for names shorter than seven characters; that is swallowed and
                        // leaves the flag false.
                        bool checkss = false;
                        try
                        {
                            int aaa;
                            checkss = field.Substring(0, 6) == "Custom" && int.TryParse(field.Substring(6, 1), out aaa);
                        }
                        catch { }

                        // The column name comes from the client, so CheckColumnName limits it to
                        // letters, digits and underscores before it is joined into the SQL.
                        string sql = "UPDATE tblAssetCustom SET " + CheckColumnName(field) + "=@data WHERE AssetID=@assetid";
                        // Type "3" stores "yes" when the checkbox posted "on", else "no". Type "2"
                        // is parsed with siSql: custom columns get the string form of the result,
                        // while built-in date columns get the DateTime or DBNull itself. Any other
                        // type is stored as sent.
                        DB.ExecuteDataset(sql, DB.NewDBParameter("@data", (type == "3" ? (sdata == "on" ? "yes" : "no") : (type == "2" ? (checkss ? siSql(sdata).ToString() : (object)siSql(sdata)) : (object)sdata))),
                            DB.NewDBParameter("@assetid", assetID));

                        // These built-in fields are marked locked once edited here, as the bulk
                        // edit does.
                        if (field == "Manufacturer" || field == "Location" || field == "Contact" || field == "Model" || field == "Serialnumber"
                            || field == "Warrantydate" || field == "PurchaseDate")
                        {
                            string sql2 = "UPDATE tblAssetCustom SET " + field + "Lock=@locked WHERE AssetID=@assetid";
                            DB.ExecuteDataset(sql2, DB.NewDBParameter("@locked", 1), DB.NewDBParameter("@assetid", assetID));
                        }

                        context.Response.Clear();
                        // Checkbox fields reply with the stored text and the raw value; other
                        // fields echo the value twice.
                        if (type == "3")
                        {
                            context.Response.Write(JSONHelper.ToJSON(new List<string>() { sdata == "on" ? "yes" : "no", sdata }));
                        }
                        else
                        {
                            context.Response.Write(JSONHelper.ToJSON(new List<string>() { sdata, sdata }));
                        }
                    }
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Write(ex.Message);
                }
            }

            else if (p.IsPostBack && context.Request["action"] == "addrelation")
            {
                // Creates relations for a set of assets, and assetOrUser chooses the kind. "-1"
                // links each asset to its most frequent logged-on user. "1" makes assetOrUserData
                // the parent asset of each. Any other value links each asset to the user given as
                // "user!!!domain". The reply is plain text: "ok" or the error message.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                context.Response.Clear();
                bool OK = true;

                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    var assetSelection = serializer.Deserialize<Dictionary<string, string>>(context.Request["AddRelation(s)"]);

                    int typeSelect = int.Parse(context.Request["typeSelect"].ToString());
                    DateTime startDate = DateTime.Now;
                    // startdate must match the user's DateFormat exactly; otherwise the current
                    // time is used.
                    if (!DateTime.TryParseExact(context.Request["startdate"], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                        startDate = DateTime.Now;

                    if (context.Request["assetOrUser"].ToString() == "-1")
                    {
                        foreach (KeyValuePair<string, string> g in assetSelection)
                        {
                            // Counts logons per user on the asset, keeping only users known in
                            // tblADusers, busiest first, so row 0 is the user to link. An asset
                            // without such logons is skipped.
                            string sql = "SELECT tblCPlogoninfo.Username, tblCPlogoninfo.Domain, COUNT(tblCPlogoninfo.AssetID) AS cnt\r\n" +
                                                "FROM tblCPlogoninfo INNER JOIN\r\n" +
                                                "tblADusers ON tblCPlogoninfo.Username = tblADusers.Username AND tblCPlogoninfo.Domain = tblADusers.Userdomain\r\n" +
                                                "WHERE (tblCPlogoninfo.AssetID = @p1)\r\n" +
                                                "GROUP BY tblCPlogoninfo.Username, tblCPlogoninfo.Domain\r\n" +
                                                "ORDER BY cnt DESC";

                            DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", g.Key));

                            if (dt.Rows.Count > 0)
                            {
                                // The domain is stored lowercased for these automatic links.
                                string newUser = dt.Rows[0]["Username"].ToString(); string newDomain = dt.Rows[0]["Domain"].ToString().ToLower();

                                // A failed insert for one asset is ignored, and the loop goes on
                                // with the next.
                                try
                                {
                                    sql = "INSERT tblAssetUserRelations (Username, Userdomain, AssetID, Type, Comments, StartDate) VALUES (@p1,@p2,@p3,@p4,@p5,@p6)";
                                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", newUser),
                                        DB.NewDBParameter("@p2", newDomain), DB.NewDBParameter("@p3", g.Key),
                                        DB.NewDBParameter("@p4", typeSelect), DB.NewDBParameter("@p5", context.Request["comments"]),
                                        DB.NewDBParameter("@p6", startDate));
                                }
                                catch
                                {

                                }

                            }
                        }
                    }
                    else
                    {
                        if (context.Request["assetOrUser"].ToString() == "1")
                        {
                            string sqlP = context.Request["assetOrUserData"];

                            foreach (KeyValuePair<string, string> g in assetSelection)
                            {
                                string sql = "SELECT AssetType FROM tblAssets WHERE AssetID=@id";
                                // All assets are checked before any insert, so a rejected
                                // selection adds nothing. Type 66 is the type savemap gives to new
                                // location assets, and an asset cannot be made its own parent.
                                if (DB.ExecuteDataset(sql, DB.NewDBParameter("@id", g.Key)).Rows[0][0].ToString() == "66")
                                {
                                    throw new Exception("Locations can't have relations.");
                                }
                                else if (sqlP.ToString() == g.Key)
                                {
                                    throw new Exception("Could not complete the action: the selected parent asset was found in the group of selected assets.");
                                }
                            }

                            foreach (KeyValuePair<string, string> g in assetSelection)
                            {
                                string sql = "INSERT tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate) VALUES (@p1,@p2,@p3,@p4,@p5)";
                                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", sqlP), DB.NewDBParameter("@p2", g.Key),
                                    DB.NewDBParameter("@p3", typeSelect), DB.NewDBParameter("@p4", context.Request["comments"]), DB.NewDBParameter("@p5", startDate));
                            }
                        }
                        else
                        {
                            // Regex.Split on "!!!" acts as a plain split: part 0 is the user name,
                            // part 1 the domain, and a value without "!!!" throws into the error
                            // reply.
                            string newUser = System.Text.RegularExpressions.Regex.Split(context.Request["assetOrUserData"].ToString(), "!!!")[0];
                            string newDomain = System.Text.RegularExpressions.Regex.Split(context.Request["assetOrUserData"].ToString(), "!!!")[1];

                            foreach (KeyValuePair<string, string> g in assetSelection)
                            {
                                string sql = "INSERT tblAssetUserRelations (Username, Userdomain, AssetID, Type, Comments, StartDate) VALUES (@p1,@p2,@p3,@p4,@p5,@p6)";
                                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", newUser),
                                    DB.NewDBParameter("@p2", newDomain), DB.NewDBParameter("@p3", g.Key),
                                    DB.NewDBParameter("@p4", typeSelect), DB.NewDBParameter("@p5", context.Request["comments"]),
                                    DB.NewDBParameter("@p6", startDate));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OK = false;
                    context.Response.Write(ex.Message);
                }
                // On failure the body holds only the exception text; on success it is just "ok".
                if (OK) context.Response.Write("ok");
            }
            else if (!p.IsPostBack && context.Request["action"] == "getassets")
            {
                // Paged asset picker, first loads only. Paging happens in memory: the whole
                // filtered result is fetched, only the rows from start up to start+rpp are
                // returned, and the total row count goes in Emsg.
                JsReturnObject objReturn = new JsReturnObject();

                try
                {
                    // The page size is capped at 5000; page 2 with top 50 starts at row 50.
                    int rpp = int.Parse(context.Request["top"]);
                    if (rpp > 5000) rpp = 5000;
                    int start = (int.Parse(context.Request["page"]) - 1) * rpp;

                    string[] searchString = new string[9];
                    for (int i = 0; i < 9; i++)
                    {
                        if (i == 3)
                        {
                            // state
                            searchString[i] = context.Request["s" + i];
                        }
                        else
                        {
                            searchString[i] = "%" + context.Request["s" + i] + "%";
                        }


                    }

                    // COALESCE turns missing joined values into "", so "%%" still matches assets
                    // without an OU, model or OS. The INNER JOINs drop assets that have no
                    // tblAssetCustom row or no known state.
                    string sql = "SELECT DISTINCT s.AssetID, tsysAssetTypes.AssetTypename, s.IPAddress, tblAssetCustom.Model, tblAssetCustom.Manufacturer, tsysOS.OSname, tsysAssetTypes.AssetTypeIcon16, \r\n" +
                        "                         s.Domain, COALESCE (tblADComputers.OU, '') AS OU, s.AssetName, tblstate.State, tblstate.Statename\r\n" +
                        "FROM            tblAssets AS s INNER JOIN\r\n" +
                        "                         tsysAssetTypes ON s.Assettype = tsysAssetTypes.AssetType LEFT OUTER JOIN\r\n" +
                        "                         tblADComputers ON s.AssetID = tblADComputers.AssetID INNER JOIN\r\n" +
                        "                         tblAssetCustom ON s.AssetID = tblAssetCustom.AssetID INNER JOIN\r\n" +
                        "                         tblstate ON tblAssetCustom.State = tblstate.State LEFT OUTER JOIN\r\n" +
                        "                         tsysOS ON s.OScode = tsysOS.OScode\r\n" +
                        "WHERE        (COALESCE (s.AssetName, '') LIKE @s1) AND (COALESCE (s.Domain, '') LIKE @s2) AND (COALESCE (tsysAssetTypes.AssetTypename, '') LIKE @s3) AND \r\n" +
                    "(COALESCE (tblADComputers.OU, '') LIKE @s5) AND (COALESCE (s.IPAddress, '') LIKE @s6) AND (COALESCE (tblAssetCustom.Model, '') LIKE @s7) AND \r\n" +
                    "(COALESCE (tblAssetCustom.Manufacturer, '') LIKE @s8) AND (COALESCE (tsysOS.OSname, '') LIKE @s9) AND tblstate.State = @s4 ";
                    // "location" hides assets that are already the child of a type 14 relation,
                    // the link savemap and addmapassets create; "relation" hides assets of type
                    // 66.
                    if (context.Request["type"] == "location")
                    {
                        sql += "AND (NOT EXISTS\r\n" +
                                                          "(SELECT     ChildAssetID\r\n" +
                                                            "FROM          tblAssetRelations\r\n" +
                                                            "WHERE      (Type = 14) AND (ChildAssetID = s.AssetID))) ";
                    }
                    if (context.Request["type"] == "relation")
                    {
                        sql += "AND tsysAssetTypes.AssetType <> 66 ";
                    }
                    // Only these fixed strings are appended, so orderby never puts client text
                    // into the SQL; any other value sorts by AssetName.
                    switch (context.Request["orderby"])
                    {
                        case "2": sql += " ORDER BY AssetName"; break;
                        case "3": sql += " ORDER BY Domain"; break;
                        case "4": sql += " ORDER BY AssetTypename"; break;
                        case "5": sql += " ORDER BY tblstate.Statename"; break;
                        case "6": sql += " ORDER BY OU"; break;
                        case "7": sql += " ORDER BY IPAddress"; break;
                        case "8": sql += " ORDER BY Model"; break;
                        case "9": sql += " ORDER BY Manufacturer"; break;
                        case "10": sql += " ORDER BY OSname"; break;
                        default: sql += " ORDER BY AssetName"; break;
                    }

                    if (context.Request["dir"] == "desc")
                    {
                        sql += " DESC";
                    }
                    else
                    {
                        sql += " ASC";
                    }
                    DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@s1", searchString[0]), DB.NewDBParameter("@s2", searchString[1]),
                        DB.NewDBParameter("@s3", searchString[2]), DB.NewDBParameter("@s4", searchString[3]), DB.NewDBParameter("@s5", searchString[4]),
                        DB.NewDBParameter("@s6", searchString[5]), DB.NewDBParameter("@s7", searchString[6]), DB.NewDBParameter("@s8", searchString[7]),
                        DB.NewDBParameter("@s9", searchString[8])

                        );

                    // Clamped to the row count so the last page stops at the final row; a start
                    // beyond the end returns no rows.
                    int end = start + rpp;
                    if (end > dt.Rows.Count) end = dt.Rows.Count;

                    for (int x = start; x < end; x++)
                    {
                        DataRow Row = dt.Rows[x];

                        // Every text value is HTML-encoded. The client reads the row by position:
                        // ID, icon, name, domain, type, state, OU, IP, model, manufacturer, OS.
                        objReturn.AddedRows.Add(new string[]{
                                Row["AssetID"].ToString(),
                                context.Server.HtmlEncode(Row["AssetTypeIcon16"].ToString()),
                                context.Server.HtmlEncode(Row["AssetName"].ToString()),
                                context.Server.HtmlEncode(Row["Domain"].ToString()),
                                context.Server.HtmlEncode(Row["AssetTypename"].ToString()),
                                context.Server.HtmlEncode(Row["Statename"].ToString()),
                                context.Server.HtmlEncode(Row["OU"].ToString()),
                                context.Server.HtmlEncode(Row["IPAddress"].ToString()),
                                context.Server.HtmlEncode(Row["Model"].ToString()),
                                context.Server.HtmlEncode(Row["Manufacturer"].ToString()),
                                context.Server.HtmlEncode(Row["OSname"].ToString()),
                                });

                    }
                    objReturn.Emsg = dt.Rows.Count.ToString();
                }
                catch (Exception ex)
                {
                    objReturn.Emsg = ex.Message;
                    objReturn.Error = true;
                }
                p.Response.Write(objReturn.GetJson());
            }

            else if (context.Request["action"] == "imgupload" && p.IsPostBack)
            {
                // Stores an uploaded picture as the pending "(temp).jpg" for an asset; savemap
                // later turns it into the final picture. Without a file nothing is written, so the
                // reply body is empty.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                FileUpload FileText = (FileUpload)p.FindControl("FileText");
                string strError = "";

                JsReturnObject objReturn = new JsReturnObject();

                context.Response.Clear();
                if (FileText.PostedFile != null && FileText.PostedFile.ContentLength > 0)
                {
                    string testExt = Path.GetExtension(FileText.FileName).ToLower();

                    try
                    {
                        // Only these four extensions pass; whatever the format, the bytes are
                        // saved unchanged under a .jpg name.
                        if (testExt != ".jpg" && testExt != ".png" && testExt != ".gif" && testExt != ".bmp")
                        {
                            strError += "Only file extension .jpg, .png, .gif and .bmp are allowed.";
                            throw new Exception(strError);
                        }

                        // Makes sure a folder named by userdomain exists under assetpictures.
                        string filePath = General.PathPrefix() + "assetpictures\\" + context.Request["userdomain"];
                        if (!Directory.Exists(context.Server.MapPath(filePath)))
                        {
                            Directory.CreateDirectory(context.Server.MapPath(filePath));
                        }

                        //GET FILE NAME

                        int pictureAssetId = int.Parse(context.Request["assetid"]);
                        string picturePath = context.Server.MapPath("~/assetpictures/" + @"\" + pictureAssetId);
                        // Saved as "<asset id>(temp).jpg" in assetpictures. The session picture
                        // cache then drops the entry keyed by the lowercased final path plus
                        // "-100", and the application thumbnail version for the asset is raised by
                        // one. If the session holds no "assetpictures" table, the cast gives null,
                        // Remove throws, and the catch redirects.
                        FileText.SaveAs(picturePath + "(temp).jpg");

                        //REMOVE FROM CACHE
                        ((Hashtable)HttpContext.Current.Session["assetpictures"]).Remove(picturePath.ToLowerInvariant() + ".jpg-100");

                        //NEW PICTURE ADDED, SO UPDATE THE THUMBNAIL VERSION
                        UpdateThumbnailVersion(pictureAssetId);

                        // As in addDoc, the reply is a script that hands the JSON to closeIframe
                        // on the parent page.
                        context.Response.Write("<script>window.parent.closeIframe(" + objReturn.GetJson() + ");</script>");
                    }
                    catch (Exception ex)
                    {
                        context.Response.Write(ex.Message);
                        // Errors send the browser to UserActions.aspx with the exception text in
                        // the query string.
                        context.Response.Redirect("UserActions.aspx?action=imgupload&error=" + ex.Message);
                    }
                }
            }
            else if (context.Request["action"] == "savemap")
            {
                // Saves a location map: the location asset, its child relations and their
                // positions, its name, description and picture. "Relations" maps relation keys to
                // "x;y", "delete" is a JSON array of relation keys to drop, and "relationsadd" is
                // a ";"-separated list of "key|child asset ID" entries for new children.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JsReturnObject objReturn = new JsReturnObject();

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var pos = serializer.Deserialize<Dictionary<string, string>>(context.Request["Relations"]);
                var del = serializer.Deserialize<string[]>(context.Request["delete"]);
                string[] add = context.Request["relationsadd"].Split(';');

                int assetID = int.Parse(context.Request["assetid"]);
                try
                {
                    // A negative assetid means a new location. An asset of type 66 is inserted
                    // with a fresh GUID as its AssetUnique and the location text as its name, plus
                    // a tblAssetCustom row with State 1, and assetID switches to the new ID.
                    if (assetID < 0)
                    {
                        string sql = "INSERT tblAssets (Assettype, AssetUnique, AssetName) VALUES (66,@p1,@p2)";
                        int InsertID;
                        DB.ExecuteInsert(sql, out InsertID, DB.NewDBParameter("@p1", Guid.NewGuid().ToString()),
                           DB.NewDBParameter("@p2", context.Request["location"]));

                        assetID = InsertID;
                        sql = "INSERT tblAssetCustom (AssetID, State, Lastchanged) VALUES (@p1,@p2,@p3)";
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", assetID), DB.NewDBParameter("@p2", 1),
                            DB.NewDBParameter("@p3", DateTime.Now));
                    }
                    // For each new entry whose key is not also in the delete list, a type 14
                    // relation from the location to the child is inserted. The position whose key
                    // equals the entry's key is then written to the new RelationID. With add
                    // "-3|120" and Relations {"-3":"40;75"}, child 120 is linked and placed at 40,
                    // 75.
                    foreach (var a in add)
                    {
                        if (a != "")
                        {
                            bool inarray = false;
                            foreach (var d in del)
                            {
                                if (a.Split('|')[0] == d)
                                {
                                    inarray = true;
                                    break;
                                }
                            }
                            if (!inarray)
                            {
                                int RelationID = 0;
                                string sql = "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type) VALUES (@p2,@p3,14)";
                                DB.ExecuteInsert(sql, out RelationID, DB.NewDBParameter("@p2", assetID), DB.NewDBParameter("@p3", a.Split('|')[1]));

                                foreach (KeyValuePair<string, string> k in pos)
                                {
                                    if (k.Value != "")
                                    {
                                        if (k.Key == a.Split('|')[0])
                                        {
                                            sql = "UPDATE tblAssetRelations SET posX=@x, posY=@y WHERE RelationID=@rid";
                                            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@x", k.Value.Split(';')[0]),
                                                DB.NewDBParameter("@y", k.Value.Split(';')[1]), DB.NewDBParameter("@rid", RelationID));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // Only keys of zero or more are deleted, since negative keys stand for entries
                    // that were never stored; a non-numeric key throws into the error reply.
                    foreach (var d in del)
                    {
                        if (d != "" && int.Parse(d) > -1)
                        {
                            string sql = "DELETE FROM tblAssetRelations WHERE RelationID=@id";
                            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", d));
                        }
                    }

                    // Moves relations that were already stored; negative keys were placed above
                    // with their new rows and are skipped here.
                    foreach (KeyValuePair<string, string> k in pos)
                    {
                        if (k.Value != "" && int.Parse(k.Key) > -1)
                        {
                            string sql = "UPDATE tblAssetRelations SET posX=@x, posY=@y WHERE RelationID=@rid";
                            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@x", k.Value.Split(';')[0]),
                                DB.NewDBParameter("@y", k.Value.Split(';')[1]), DB.NewDBParameter("@rid", k.Key));
                        }
                    }

                    // Runs for new and existing locations alike, and also sets Lastseen to now.
                    string sql2 = "UPDATE tblAssets SET Description=@desc, Lastseen=@ls, AssetName=@an WHERE AssetID=@id";
                    DB.ExecuteNonQuery(sql2, DB.NewDBParameter("@desc", context.Request["description"]),
                        DB.NewDBParameter("@ls", DateTime.Now), DB.NewDBParameter("@an", context.Request["location"]),
                        DB.NewDBParameter("@id", assetID));

                    // Reads the request's assetid rather than assetID, because assetID already
                    // holds the inserted ID for a new location.
                    if (int.Parse(context.Request["assetid"]) > 0)
                    {
                        // Save new image for existing location
                        string pictureName = context.Server.MapPath("~/assetpictures/" + @"\" + assetID);
                        // An existing location swaps in its pending picture: the old file is
                        // deleted, the temp file is loaded and saved under the final name, and the
                        // temp file is removed. Image.FromFile keeps the file locked until
                        // Dispose, so Dispose must come before File.Delete.
                        if (File.Exists(pictureName + "(temp).jpg"))
                        {
                            if (File.Exists(pictureName + ".jpg")) { File.Delete(pictureName + ".jpg"); }

                            Image img = Image.FromFile(pictureName + "(temp).jpg");
                            img.Save(pictureName + ".jpg");
                            img.Dispose();

                            File.Delete(pictureName + "(temp).jpg");
                        }

                    }
                    else
                    {
                        // For a new location, the pending picture sits under the negative ID from
                        // the request, so it is loaded from that name and saved under the newly
                        // inserted asset ID.
                        string pictureName = context.Server.MapPath("~/assetpictures/" + @"\" + int.Parse(context.Request["assetid"]));
                        if (File.Exists(pictureName + "(temp).jpg"))
                        {
                            Image img = Image.FromFile(pictureName + "(temp).jpg");
                            img.Save(context.Server.MapPath("~/assetpictures/" + @"\" + assetID + ".jpg"));
                            img.Dispose();
                            File.Delete(pictureName + "(temp).jpg");
                        }
                    }

                    // The reply carries the location's asset ID, which is how the client learns
                    // the ID given to a new location.
                    objReturn.AddedRows.Add(new string[] { assetID.ToString() });
                }
                catch (Exception ex)
                {
                    objReturn.Error = true;
                    objReturn.Emsg = ex.Message;
                }
                context.Response.Write(objReturn.GetJson());
            }

            else if (context.Request["action"] == "addmapassets")
            {
                // Adds the assets in the "Assets" JSON array as type 14 children of the location
                // in assetid and sets its Lastseen. The body ends with the last RelationID, or 0
                // when nothing was inserted, even after an error message.
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string[] a = serializer.Deserialize<string[]>(context.Request["Assets"]);
                int assetID = int.Parse(context.Request["assetid"].ToString());

                context.Response.Clear();

                int RelationID = 0;

                try
                {
                    foreach (string s in a)
                    {
                        string sql = "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type) VALUES (@p2,@p3,14)";

                        DB.ExecuteInsert(sql, out RelationID, DB.NewDBParameter("@p2", assetID), DB.NewDBParameter("@p3", s));
                    }

                    string sql2 = "UPDATE tblAssets SET Lastseen=@ls WHERE AssetID=@id";
                    DB.ExecuteNonQuery(sql2, DB.NewDBParameter("@ls", DateTime.Now), DB.NewDBParameter("@id", assetID));
                }
                catch (Exception ex)
                {
                    context.Response.Write(ex.Message);
                }

                context.Response.Write(RelationID);
            }

            else if (context.Request["action"] == "addtolocation" && p.IsPostBack)
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JsReturnObject objReturn = new JsReturnObject();

                try
                {
                    // Only echoes the chosen location back as a one-element row; nothing is
                    // stored.
                    string custUserSelect = context.Request["locationSelect"].ToString();
                    objReturn.AddedRows.Add(new string[] { custUserSelect });
                }
                catch (Exception ex)
                {
                    objReturn.Emsg = ex.Message;
                    objReturn.Error = true;
                }
                context.Response.Clear();
                context.Response.Write(objReturn.GetJson());
            }

            else if (context.Request["action"] == "removelocation")
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    // Removes every type 14 link in which the asset is the child.
                    string sql = "DELETE FROM tblAssetRelations WHERE Type=14 AND ChildAssetID=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", context.Request["assetid"]));
                }
                catch (Exception ex)
                {
                    context.Response.Write(ex.Message);
                }
            }

            else if (context.Request["action"] == "haslocation")
            {
                try
                {
                    // Writes "True" or "False", the string form of the bool, telling whether the
                    // asset is the child in any type 14 relation.
                    context.Response.Write(DB.ExecuteDataset("SELECT RelationID FROM tblAssetRelations WHERE ChildAssetID=@child AND Type=14", DB.NewDBParameter("@child", context.Request["assetid"])).Rows.Count > 0);
                }
                catch (Exception ex)
                {
                    context.Response.Write(ex.Message);
                }
            }

            else if (context.Request["action"] == "havelocation")
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string[] a = serializer.Deserialize<string[]>(context.Request["Assets"]);

                context.Response.Clear();


                // "True" as soon as any listed asset is the child of a type 14 relation; the loop
                // stops at the first match.
                bool retVal = false;

                try
                {
                    foreach (string s in a)
                    {
                        if (DB.ExecuteDataset("SELECT RelationID FROM tblAssetRelations WHERE ChildAssetID=@child AND Type=14", DB.NewDBParameter("@child", s)).Rows.Count > 0)
                        {
                            retVal = true;
                            break;
                        }
                    }

                    context.Response.Write(retVal);
                }
                catch (Exception ex)
                {
                    context.Response.Write(ex.Message);
                }
            }

            else if (context.Request["action"] == "deletemap")
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);

                try
                {
                    // Deletes the location asset and its pictures, with the same file pattern as
                    // the delete action.
                    string sql = "DELETE FROM tblAssets WHERE AssetID=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", context.Request["assetid"]));

                    string pictureName = context.Server.MapPath("~/assetpictures/" + @"\" + int.Parse(context.Request["assetid"]));
                    if (File.Exists(pictureName + "(temp).jpg")) { File.Delete(pictureName + "(temp).jpg"); }
                    if (File.Exists(pictureName + ".jpg")) { File.Delete(pictureName + ".jpg"); }
                }
                catch (Exception ex)
                {
                    context.Response.Write(ex.Message);
                }
            }

            else if (context.Request["action"] == "editportname")
            {
                User.Current().CheckRoleRedirect(WebRole.EditData);

                JsReturnObject objReturn = new JsReturnObject();

                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // ports maps IfIndex to the new port name; each rename is echoed as [name,
                    // IfIndex].
                    var ports = serializer.Deserialize<Dictionary<string, string>>(context.Request["ports"]);
                    int assetID = int.Parse(context.Request["assetid"]);

                    foreach (KeyValuePair<string, string> k in ports)
                    {
                        string sql = "UPDATE tblSNMPInfo SET Portname=@p1 WHERE AssetID=@p2 AND IfIndex=@p3";
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", k.Value), DB.NewDBParameter("@p2", assetID), DB.NewDBParameter("@p3", k.Key));
                        objReturn.AddedRows.Add(new string[] { k.Value, k.Key });
                    }
                }
                catch (Exception ex)
                {
                    objReturn.Error = true;
                    objReturn.Emsg = ex.Message; ;
                }

                context.Response.Write(objReturn.GetJson());
            }

            else if (context.Request["action"] == "masseditinfo" && p.IsPostBack)
            {
                // A checked "seenit" box stores 0, anything else 1; this branch has no role check.
                // The next statement stamps the time of the change in tsysupdate with the database
                // clock.
                string sql = "UPDATE TsysConfig SET MassEditInfo=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", context.Request["seenit"] == "on" ? 0 : 1));

                DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
            }

            else if (context.Request["action"] == "setassetsexport")
            {
                JsReturnObject objReturn = new JsReturnObject();

                // Stores the selection in session under "assetsexport" for a later export request,
                // but only when General.ValidStatus allows it; otherwise the reply carries an
                // error message.
                if (General.ValidStatus())
                {
                    try
                    {
                        context.Session["assetsexport"] = context.Request["AssetIDS"];
                    }
                    catch (Exception ex)
                    {
                        objReturn.Error = true;
                        objReturn.Emsg = ex.Message;
                    }
                }
                else
                {
                    objReturn.Error = true;
                    objReturn.Emsg = "This feature is not available in the freeware version.";
                }

                p.Response.Write(objReturn.GetJson());
            }

            else if (context.Request["action"] == "rescanwarranty")
            {
                JsReturnObject objReturn = new JsReturnObject();

                // The role test uses IsInRole, so without the Rescan role the queue is skipped and
                // the JSON reply is still written with no error flag. An asset is queued at most
                // once: the insert runs only when tsysWarrantyQueue does not already hold it.
                if (User.Current().IsInRole(WebRole.Rescan))
                {
                    try
                    {
                        int id = int.Parse(context.Request["id"]);
                        string sql = "SELECT AssetID FROM tsysWarrantyQueue WHERE AssetId = @p1";
                        if (DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", id)).Rows.Count == 0)
                        {
                            sql = "INSERT tsysWarrantyQueue (AssetId) VALUES (@p1)";
                            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));
                        }
                    }
                    catch (Exception)
                    {

                        // Failures are flagged without a message.
                        objReturn.Error = true;
                    }
                }
                context.Response.Write(objReturn.GetJson());
            }

            #endregion
        }


        /// <summary>
        /// Builds the paged JSON for the main asset list. A count query and a page query share the
        /// same joins and filters. The count goes into Emsg, and each asset on the page becomes one
        /// positional string array.
        /// </summary>
        private static void FillDataGrid(HttpContext c, Page p)
        {
            string sql = "", sqlLocs = "";
            object[] param, paramLocs;
            string[] search = new string[30];
            string[] csParts = new string[20];

            string datestyle = "";
            // Maps the user's date format to a SQL Server CONVERT style: 101 gives mm/dd/yyyy, 120
            // gives yyyy-mm-dd with time, and 103, the fallback, gives dd/mm/yyyy; style 108 later
            // adds hh:mi:ss. Date columns are filtered as this text, so a typed fragment is
            // matched against the text these styles produce.
            switch (User.Current().DateFormat)
            {
                case "MM'/'dd'/'yyyy":
                    datestyle = "101";
                    break;
                case "yyyy'-'MM'-'dd":
                    datestyle = "120";
                    break;
                default:
                    datestyle = "103";
                    break;
            }
            string orderBy = c.Request["orderby"];
            string order = c.Request["order"];
            int rpp = int.Parse(c.Request["top"]);
            // Zero-based offset of the page: page 1 starts at 0, page 3 with top 20 at 40.
            int start = (int.Parse(c.Request["page"]) * rpp) - rpp;

            JsReturnObject objReturn = new JsReturnObject();

            // s1 to s30 become contains patterns with % and _ escaped as [%] and [_], so "50%"
            // matches the literal text through "%50[%]%". All of these keys must be present; a
            // missing one throws before the try blocks.
            for (int i = 1; i < 31; i++)
            {
                search[i - 1] = "%" + c.Request["s" + i].Replace("%", "[%]").Replace("_", "[_]") + "%";
            }

            //custom fields
            DataTable dtCustomNames = DB.ExecuteDataset("SELECT Customname, Type FROM tsysCustomNames ORDER BY Customname ASC");

            // dtCustomNames is sorted by Customname, and row i is taken as the type of column
            // Custom(i+1). Name order matches column order only for two-digit names such as
            // Custom05; with plain names, Custom10 would sort before Custom2.
            string addCs = "";
            string addCs2 = "";
            try
            {
                // Adds Custom1 to Custom20 to the select list and one LIKE filter per column, as
                // @s31 to @s50. Fewer than 20 configured names makes Rows[i] throw; the catch
                // flags the error, the remaining csParts stay null, and the method goes on.
                for (int i = 0; i < 20; i++)
                {
                    addCs += "tblAssetCustom.Custom" + (i + 1) + ",";
                    addCs2 += " AND COALESCE(Custom" + (i + 1) + ",'') LIKE @s" + (31 + i) + "";

                    if (dtCustomNames.Rows[i]["Type"].ToString() == "2")
                    {
                        // Date custom fields are filtered by the pattern ConvertDateString builds;
                        // an empty box gives "%%", which matches everything.
                        csParts[i] = c.Request["s" + (31 + i)] == "" ? "%%" : ConvertDateString(c.Request["s" + (31 + i)], c);
                    }
                    else
                    {
                        csParts[i] = "%" + c.Request["s" + (31 + i)].Replace("%", "[%]").Replace("_", "[_]") + "%";
                    }
                }
            }
            catch (Exception ex)
            {
                objReturn.Error = true;
                objReturn.Emsg = ex.Message;
            }

            int preventCleanup;
            // s51 filters on PreventCleanup unless it is "-1"; only a value that parses as an int
            // is appended, so no other request text reaches the SQL here.
            if (c.Request["s51"].ToString() != "-1" && int.TryParse(c.Request["s51"], out preventCleanup))
            {
                addCs2 += " AND tblAssetCustom.PreventCleanup = " + preventCleanup;
            }

            // The page query in 21 pieces, with datestyle spliced in before each date filter.
            // Icon, Icon2 and Icon3 show notscanned.png when, respectively, a type -1 asset has no
            // OScode, a type 11 asset no OSRelease, or a type 13 asset no SystemVersion. OS picks
            // the matching source or "Not scanned". C# requires the declared length to equal the
            // number of pieces, so adding one means changing 21.
            string[] f = new string[21] { "SELECT DISTINCT CASE WHEN tblassets.Assettype = - 1 AND tblAssets.OScode IS NULL THEN 'notscanned.png' ELSE AssetTypeIcon16 END AS Icon, tblAssets.AssetID, tblAssets.AssetName, tblassets.Assettype, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.Lasttried, tblAssets.FQDN, tblAssets.Description, tblAssetCustom.OrderNumber," +
"CASE WHEN (tblAssets.Assettype = - 1 AND tblAssets.OScode IS NULL) OR (tblAssets.Assettype = 11 AND (tblLinuxSystem.OSRelease IS NULL OR tblLinuxSystem.OSRelease = '')) OR (tblAssets.Assettype = 13 AND (tblMacOSInfo.SystemVersion IS NULL OR tblMacOSInfo.SystemVersion = '')) THEN 'Not scanned' ELSE " +
"(CASE WHEN tblAssets.Assettype = 11 THEN tblLinuxSystem.OSRelease ELSE (CASE WHEN tblAssets.Assettype = 13 THEN tblMacOSInfo.SystemVersion ELSE OSName END) END) END AS OS, tblAssetCustom.Model, tblAssetCustom.ModelLock, " +
"tblAssetCustom.Manufacturer, tblAssetCustom.ManufacturerLock, tblAssetCustom.PurchaseDate, tblAssetCustom.WarrantyDate, tblAssets.Mac, ",
addCs,
" tblState.Statename AS thestate, tblState.State, tblAssets.IPAddress, tblAssets.IPNumeric, tblAssets.Scanserver, tsysIPLocations.IPLocation, tblAssetCustom.LastPatched, tblAssetCustom.LastFullBackup, tblAssetCustom.LastFullimage, " +
"tblAssetCustom.Building, tblAssetCustom.Department, tblAssetCustom.Branchoffice, tblAssetCustom.Barcode, tblAssetCustom.Contact, tblAssetCustom.ContactLock, tblAssetCustom.Location, tblAssetCustom.DNSName, tblAssetCustom.LocationLock, tblAssetCustom.WarrantyDateLock, tblAssetCustom.PurchaseDateLock" +
", tblAssetCustom.Serialnumber, tblAssetCustom.SerialnumberLock, tblADComputers.OU, tblAssets.Firstseen, tblAssets.Lastseen, tblLinuxSystem.OSRelease, CASE WHEN tblassets.Assettype = 11 AND (tblLinuxSystem.OSRelease IS NULL OR tblLinuxSystem.OSRelease = '') THEN 'notscanned.png' ELSE " +
"AssetTypeIcon16 END AS Icon2, tblMacOSInfo.SystemVersion, CASE WHEN tblassets.Assettype = 13 AND (tblMacOSInfo.SystemVersion IS NULL OR tblMacOSInfo.SystemVersion = '') THEN 'notscanned.png' ELSE AssetTypeIcon16 END AS Icon3, " +
"tblAssetCustom.PreventCleanup, tblAssets.Scanserver" +
" FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode LEFT OUTER JOIN tsysIPLocations ON " +
"tblAssets.IPNumeric >= tsysIPLocations.StartIP AND tblAssets.IPNumeric <= tsysIPLocations.EndIP INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID INNER JOIN tblState ON tblAssetCustom.State = tblState.State LEFT OUTER JOIN tblADComputers ON tblADComputers.AssetID = tblAssets.AssetID LEFT OUTER JOIN tblLinuxSystem " +
 "ON tblLinuxSystem.AssetID = tblAssets.AssetID LEFT OUTER JOIN tblMacOSInfo ON tblMacOSInfo.AssetID = tblAssets.AssetID WHERE COALESCE(AssetName,'') LIKE @s1 AND COALESCE(AssetTypename,'') LIKE @s2 AND COALESCE(Domain,'') LIKE @s3 AND COALESCE(CASE WHEN (tblAssets.Assettype = - 1 AND tblAssets.OScode IS NULL) OR (tblAssets.Assettype = 11 AND (tblLinuxSystem.OSRelease IS NULL OR tblLinuxSystem.OSRelease = '')) OR (tblAssets.Assettype = 13 AND (tblMacOSInfo.SystemVersion IS NULL OR tblMacOSInfo.SystemVersion = '')) THEN 'Not scanned' ELSE " +
 "(CASE WHEN tblAssets.Assettype = 11 THEN tblLinuxSystem.OSRelease ELSE (CASE WHEN tblAssets.Assettype = 13 THEN tblMacOSInfo.SystemVersion ELSE OSName END) END) END,'') LIKE @s4 AND COALESCE(Model,'') LIKE @s5 AND COALESCE(tblAssetCustom.Manufacturer,'') LIKE @s6 AND COALESCE(IPAddress,'') LIKE @s7  AND COALESCE(IPLocation,'') LIKE @s8 AND COALESCE(Mac,'') LIKE @s9 AND COALESCE(OU,'') LIKE @s10 AND COALESCE(Statename,'') LIKE @s11 AND " +
            "COALESCE(CONVERT(nvarchar(24),Firstseen,",
datestyle,
") + ' ' + CONVERT(nvarchar(24),Firstseen,108),'') LIKE @s12 AND COALESCE(CONVERT(nvarchar(24),Lastseen,",
datestyle,
") + ' ' + CONVERT(nvarchar(24),Lastseen,108),'') LIKE @s13 AND COALESCE(CONVERT(nvarchar(24),Lasttried,",
datestyle,
") + ' ' + CONVERT(nvarchar(24),Lasttried,108),'') LIKE @s14 AND COALESCE(tblAssets.Description,'') LIKE @s15 AND COALESCE(CONVERT(nvarchar(24),PurchaseDate,",
datestyle,
") + ' ' + CONVERT(nvarchar(24),PurchaseDate,108),'') LIKE @s16 AND COALESCE(CONVERT(nvarchar(24),WarrantyDate,",
datestyle,
") + ' ' + CONVERT(nvarchar(24),WarrantyDate,108),'') LIKE @s17 " +
            "AND COALESCE(FQDN,'') LIKE @s18 AND COALESCE(DNSName,'') LIKE @s19 AND COALESCE(CONVERT(nvarchar(24),LastPatched,",
 datestyle,
 ") + ' ' + CONVERT(nvarchar(24),LastPatched,108),'') LIKE @s20 AND COALESCE(CONVERT(nvarchar(24),LastFullBackup,",
 datestyle,
 ") + ' ' + CONVERT(nvarchar(24),LastFullBackup,108),'') LIKE @s21 AND COALESCE(CONVERT(nvarchar(24),LastFullimage,",
 datestyle,
 ") + ' ' + CONVERT(nvarchar(24),LastFullimage,108),'') LIKE @s22 AND COALESCE(tblAssetCustom.Location,'') LIKE @s23 AND COALESCE(Building,'') LIKE @s24 AND COALESCE(Department,'') LIKE @s25 AND COALESCE(Branchoffice,'') LIKE @s26 AND COALESCE(Barcode,'') LIKE @s27 AND COALESCE(Contact ,'') LIKE @s28 AND COALESCE(Serialnumber,'') LIKE @s29 AND COALESCE(OrderNumber,'') LIKE @s30 AND COALESCE(Scanserver,'') LIKE @s52 ",
 addCs2,
 " ORDER BY "
};

            // Concat joins the pieces in order; the statement still ends in " ORDER BY " and needs
            // the column appended below.
            sql = String.Concat(f);

            // Codes 1 to 30 mirror the filter numbers, and 51 and 52 are PreventCleanup and
            // Scanserver. Any other number n sorts by Custom(n-30), so 31 means Custom1 and 50
            // means Custom20. A non-numeric orderby throws from int.Parse.
            switch (orderBy)
            {
                case "1": sql += "AssetName"; break;
                case "2": sql += "AssetTypename"; break;
                case "3": sql += "Domain"; break;
                case "4": sql += "OS"; break;
                case "5": sql += "Model"; break;
                case "6": sql += "Manufacturer"; break;
                case "7": sql += "IPNumeric"; break;
                case "8": sql += "IPLocation"; break;
                case "9": sql += "Mac"; break;
                case "10": sql += "OU"; break;
                case "11": sql += "Statename"; break;
                case "12": sql += "Firstseen"; break;
                case "13": sql += "Lastseen"; break;
                case "14": sql += "Lasttried"; break;
                case "15": sql += "Description"; break;
                case "16": sql += "PurchaseDate"; break;
                case "17": sql += "WarrantyDate"; break;
                case "18": sql += "FQDN"; break;
                case "19": sql += "DNSName"; break;
                case "20": sql += "LastPatched"; break;
                case "21": sql += "LastFullBackup"; break;
                case "22": sql += "LastFullimage"; break;
                case "23": sql += "Location"; break;
                case "24": sql += "Building"; break;
                case "25": sql += "Department"; break;
                case "26": sql += "Branchoffice"; break;
                case "27": sql += "Barcode"; break;
                case "28": sql += "Contact"; break;
                case "29": sql += "Serialnumber"; break;
                case "30": sql += "OrderNumber"; break;
                case "51": sql += "tblAssetCustom.PreventCleanup"; break;
                case "52": sql += "tblAssets.Scanserver"; break;
                default: sql += "Custom" + (int.Parse(orderBy) - 30); break;
            }
            switch (order)
            {
                case "asc": sql += " ASC"; break;
                case "desc": sql += " DESC"; break;
                default: sql += " ASC"; break;
            }

            // Ties are broken by asset name unless the list is already sorted by it.
            if (orderBy != "1")
            {
                sql += ", tblAssets.AssetName ASC";
            }

            DataTable dt = new DataTable();

            try
            {
                // Fifty-one parameters: @s1 to @s30 for the fixed filters, @s31 to @s50 for the
                // custom columns, and @s52 for the scan server. @s51 has no parameter because the
                // PreventCleanup value is inlined.
                param = new object[51];
                // The count query repeats the joins and filters of the page query but counts
                // distinct AssetIDs, so the total matches the DISTINCT rows paged below. Any
                // filter added to one statement has to be added to the other, and the 19 must
                // track the number of pieces.
                String[] ha = new string[19] { "SELECT count(*) AS Count FROM (SELECT DISTINCT tblAssets.AssetID as Count FROM tblAssets\r\n" +
                                                        "INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType\r\n" +
                                                        "LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode\r\n" +
                                                        "LEFT OUTER JOIN tsysIPLocations ON tblAssets.IPNumeric >= tsysIPLocations.StartIP AND tblAssets.IPNumeric <= tsysIPLocations.EndIP\r\n" +
                                                        "INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID\r\n" +
                                                        "INNER JOIN tblState ON tblAssetCustom.State = tblState.State\r\n" +
                                                        "LEFT OUTER JOIN tblADComputers ON tblADComputers.AssetID = tblAssets.AssetID\r\n" +
                                                        "LEFT OUTER JOIN tblLinuxSystem ON tblLinuxSystem.AssetID = tblAssets.AssetID\r\n" +
                                                        "LEFT OUTER JOIN tblMacOSInfo ON tblMacOSInfo.AssetID = tblAssets.AssetID\r\n" +
                                                        "WHERE COALESCE(AssetName,'') LIKE @s1 AND\r\n" +
                                                        "COALESCE(AssetTypename,'') LIKE @s2 AND\r\n" +
                                                        "COALESCE(Domain,'') LIKE @s3 AND\r\n" +
                                                        "COALESCE(CASE WHEN (tblAssets.Assettype = - 1 AND tblAssets.OScode IS NULL) OR (tblAssets.Assettype = 11 AND (tblLinuxSystem.OSRelease IS NULL OR tblLinuxSystem.OSRelease = '')) OR (tblAssets.Assettype = 13 AND (tblMacOSInfo.SystemVersion IS NULL OR tblMacOSInfo.SystemVersion = '')) THEN 'Not scanned'\r\n" +
                                                        "ELSE (CASE WHEN tblAssets.Assettype = 11 THEN tblLinuxSystem.OSRelease ELSE (CASE WHEN tblAssets.Assettype = 13 THEN tblMacOSInfo.SystemVersion ELSE OSName END) END) END,'') LIKE @s4 AND\r\n" +
                                                        "COALESCE(Model,'') LIKE @s5 AND\r\n" +
                                                        "COALESCE(tblAssetCustom.Manufacturer,'') LIKE @s6 AND\r\n" +
                                                        "COALESCE(IPAddress,'') LIKE @s7  AND\r\n" +
                                                        "COALESCE(IPLocation,'') LIKE @s8 AND\r\n" +
                                                        "COALESCE(Mac,'') LIKE @s9 AND\r\n" +
                                                        "COALESCE(OU,'') LIKE @s10 AND\r\n" +
                                                        "COALESCE(Statename,'') LIKE @s11 AND\r\n" +
                                                        "COALESCE(CONVERT(nvarchar(24),Firstseen,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),Firstseen,108),'') LIKE @s12 AND COALESCE(CONVERT(nvarchar(24),Lastseen,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),Lastseen,108),'') LIKE @s13 AND COALESCE(CONVERT(nvarchar(24),Lasttried,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),Lasttried,108),'') LIKE @s14 AND COALESCE(tblAssets.Description,'') LIKE @s15 AND COALESCE(CONVERT(nvarchar(24),PurchaseDate,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),PurchaseDate,108),'') LIKE @s16 AND COALESCE(CONVERT(nvarchar(24),WarrantyDate,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),WarrantyDate,108),'') LIKE @s17 AND COALESCE(FQDN,'') LIKE @s18 AND\r\n" +
                                                        "COALESCE(DNSName,'') LIKE @s19 AND\r\n" +
                                                        "COALESCE(CONVERT(nvarchar(24),LastPatched,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),LastPatched,108),'') LIKE @s20 AND COALESCE(CONVERT(nvarchar(24),LastFullBackup,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),LastFullBackup,108),'') LIKE @s21 AND COALESCE(CONVERT(nvarchar(24),LastFullimage,",
                                                        datestyle,
                                                        ") + ' ' + CONVERT(nvarchar(24),LastFullimage,108),'') LIKE @s22 AND COALESCE(tblAssetCustom.Location,'') LIKE @s23 AND\r\n" +
                                                        "COALESCE(Building,'') LIKE @s24 AND\r\n" +
                                                        "COALESCE(Department,'') LIKE @s25 AND\r\n" +
                                                        "COALESCE(Branchoffice,'') LIKE @s26 AND\r\n" +
                                                        "COALESCE(Barcode,'') LIKE @s27 AND\r\n" +
                                                        "COALESCE(Contact ,'') LIKE @s28 AND " +
                                                        "COALESCE(Serialnumber,'') LIKE @s29 AND\r\n" +
                                                        "COALESCE(OrderNumber,'') LIKE @s30 AND\r\n" +
                                                        "COALESCE(Scanserver,'') LIKE @s52 ",
                                                        addCs2,
                                                        ") x "
                                                    };

                String numbst = String.Concat(ha);

                param[0] = DB.NewDBParameter("@s1", search[0]);
                param[1] = DB.NewDBParameter("@s2", search[1]);
                param[2] = DB.NewDBParameter("@s3", search[2]);
                param[3] = DB.NewDBParameter("@s4", search[3]);
                param[4] = DB.NewDBParameter("@s5", search[4]);
                param[5] = DB.NewDBParameter("@s6", search[5]);
                param[6] = DB.NewDBParameter("@s7", search[6]);
                param[7] = DB.NewDBParameter("@s8", search[7]);
                param[8] = DB.NewDBParameter("@s9", search[8]);
                param[9] = DB.NewDBParameter("@s10", search[9]);
                param[10] = DB.NewDBParameter("@s11", search[10]);
                param[11] = DB.NewDBParameter("@s12", search[11]);
                param[12] = DB.NewDBParameter("@s13", search[12]);
                param[13] = DB.NewDBParameter("@s14", search[13]);
                param[14] = DB.NewDBParameter("@s15", search[14]);
                param[15] = DB.NewDBParameter("@s16", search[15]);
                param[16] = DB.NewDBParameter("@s17", search[16]);
                param[17] = DB.NewDBParameter("@s18", search[17]);
                param[18] = DB.NewDBParameter("@s19", search[18]);
                param[19] = DB.NewDBParameter("@s20", search[19]);
                param[20] = DB.NewDBParameter("@s21", search[20]);
                param[21] = DB.NewDBParameter("@s22", search[21]);
                param[22] = DB.NewDBParameter("@s23", search[22]);
                param[23] = DB.NewDBParameter("@s24", search[23]);
                param[24] = DB.NewDBParameter("@s25", search[24]);
                param[25] = DB.NewDBParameter("@s26", search[25]);
                param[26] = DB.NewDBParameter("@s27", search[26]);
                param[27] = DB.NewDBParameter("@s28", search[27]);
                param[28] = DB.NewDBParameter("@s29", search[28]);
                param[29] = DB.NewDBParameter("@s30", search[29]);

                param[30] = DB.NewDBParameter("@s31", csParts[0]);
                param[31] = DB.NewDBParameter("@s32", csParts[1]);
                param[32] = DB.NewDBParameter("@s33", csParts[2]);
                param[33] = DB.NewDBParameter("@s34", csParts[3]);
                param[34] = DB.NewDBParameter("@s35", csParts[4]);
                param[35] = DB.NewDBParameter("@s36", csParts[5]);
                param[36] = DB.NewDBParameter("@s37", csParts[6]);
                param[37] = DB.NewDBParameter("@s38", csParts[7]);
                param[38] = DB.NewDBParameter("@s39", csParts[8]);
                param[39] = DB.NewDBParameter("@s40", csParts[9]);
                param[40] = DB.NewDBParameter("@s41", csParts[10]);
                param[41] = DB.NewDBParameter("@s42", csParts[11]);
                param[42] = DB.NewDBParameter("@s43", csParts[12]);
                param[43] = DB.NewDBParameter("@s44", csParts[13]);
                param[44] = DB.NewDBParameter("@s45", csParts[14]);
                param[45] = DB.NewDBParameter("@s46", csParts[15]);
                param[46] = DB.NewDBParameter("@s47", csParts[16]);
                param[47] = DB.NewDBParameter("@s48", csParts[17]);
                param[48] = DB.NewDBParameter("@s49", csParts[18]);
                param[49] = DB.NewDBParameter("@s50", csParts[19]);
                // The scan server filter is escaped the same way as s1 to s30.
                param[50] = DB.NewDBParameter("@s52", "%" + c.Request["s52"].Replace("%", "[%]").Replace("_", "[_]") + "%");

                // COUNT(*) comes back as an int, so the direct cast holds.
                int totalNum = (int)DB.ExecuteScalar(numbst, param);

                // A second, identical set of parameter objects is built for the page query rather
                // than passing param again.
                paramLocs = new object[51];
                paramLocs[0] = DB.NewDBParameter("@s1", search[0]);
                paramLocs[1] = DB.NewDBParameter("@s2", search[1]);
                paramLocs[2] = DB.NewDBParameter("@s3", search[2]);
                paramLocs[3] = DB.NewDBParameter("@s4", search[3]);
                paramLocs[4] = DB.NewDBParameter("@s5", search[4]);
                paramLocs[5] = DB.NewDBParameter("@s6", search[5]);
                paramLocs[6] = DB.NewDBParameter("@s7", search[6]);
                paramLocs[7] = DB.NewDBParameter("@s8", search[7]);
                paramLocs[8] = DB.NewDBParameter("@s9", search[8]);
                paramLocs[9] = DB.NewDBParameter("@s10", search[9]);
                paramLocs[10] = DB.NewDBParameter("@s11", search[10]);
                paramLocs[11] = DB.NewDBParameter("@s12", search[11]);
                paramLocs[12] = DB.NewDBParameter("@s13", search[12]);
                paramLocs[13] = DB.NewDBParameter("@s14", search[13]);
                paramLocs[14] = DB.NewDBParameter("@s15", search[14]);
                paramLocs[15] = DB.NewDBParameter("@s16", search[15]);
                paramLocs[16] = DB.NewDBParameter("@s17", search[16]);
                paramLocs[17] = DB.NewDBParameter("@s18", search[17]);
                paramLocs[18] = DB.NewDBParameter("@s19", search[18]);
                paramLocs[19] = DB.NewDBParameter("@s20", search[19]);
                paramLocs[20] = DB.NewDBParameter("@s21", search[20]);
                paramLocs[21] = DB.NewDBParameter("@s22", search[21]);
                paramLocs[22] = DB.NewDBParameter("@s23", search[22]);
                paramLocs[23] = DB.NewDBParameter("@s24", search[23]);
                paramLocs[24] = DB.NewDBParameter("@s25", search[24]);
                paramLocs[25] = DB.NewDBParameter("@s26", search[25]);
                paramLocs[26] = DB.NewDBParameter("@s27", search[26]);
                paramLocs[27] = DB.NewDBParameter("@s28", search[27]);
                paramLocs[28] = DB.NewDBParameter("@s29", search[28]);
                paramLocs[29] = DB.NewDBParameter("@s30", search[29]);
                paramLocs[30] = DB.NewDBParameter("@s31", csParts[0]);
                paramLocs[31] = DB.NewDBParameter("@s32", csParts[1]);
                paramLocs[32] = DB.NewDBParameter("@s33", csParts[2]);
                paramLocs[33] = DB.NewDBParameter("@s34", csParts[3]);
                paramLocs[34] = DB.NewDBParameter("@s35", csParts[4]);
                paramLocs[35] = DB.NewDBParameter("@s36", csParts[5]);
                paramLocs[36] = DB.NewDBParameter("@s37", csParts[6]);
                paramLocs[37] = DB.NewDBParameter("@s38", csParts[7]);
                paramLocs[38] = DB.NewDBParameter("@s39", csParts[8]);
                paramLocs[39] = DB.NewDBParameter("@s40", csParts[9]);
                paramLocs[40] = DB.NewDBParameter("@s41", csParts[10]);
                paramLocs[41] = DB.NewDBParameter("@s42", csParts[11]);
                paramLocs[42] = DB.NewDBParameter("@s43", csParts[12]);
                paramLocs[43] = DB.NewDBParameter("@s44", csParts[13]);
                paramLocs[44] = DB.NewDBParameter("@s45", csParts[14]);
                paramLocs[45] = DB.NewDBParameter("@s46", csParts[15]);
                paramLocs[46] = DB.NewDBParameter("@s47", csParts[16]);
                paramLocs[47] = DB.NewDBParameter("@s48", csParts[17]);
                paramLocs[48] = DB.NewDBParameter("@s49", csParts[18]);
                paramLocs[49] = DB.NewDBParameter("@s50", csParts[19]);
                paramLocs[50] = DB.NewDBParameter("@s52", "%" + c.Request["s52"].Replace("%", "[%]").Replace("_", "[_]") + "%");

                // Fetches one page, passing start as the offset and rpp as the row count.
                dt = DB.ExecuteDataset(sql, start, rpp, paramLocs);

                objReturn.Emsg = totalNum.ToString();
            }
            catch (Exception ex)
            {
                objReturn.Error = true;
                objReturn.Emsg = ex.Message;
            }

            // When a query failed, dt is still the empty table created above, so the reply carries
            // only the error.
            foreach (DataRow r in dt.Rows)
            {
                DateTime newdt;
                // Dates are formatted with the user's DateFormatTime; NULL becomes "", which fails
                // to parse, so the cell stays empty.
                string Firstseen = DateTime.TryParse(r["Firstseen"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string Lastseen = DateTime.TryParse(r["Lastseen"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string Lasttried = DateTime.TryParse(r["Lasttried"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string PurchaseDate = DateTime.TryParse(r["PurchaseDate"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string WarrantyDate = DateTime.TryParse(r["WarrantyDate"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string LastPatched = DateTime.TryParse(r["LastPatched"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string LastFullBackup = DateTime.TryParse(r["LastFullBackup"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";
                string LastFullimage = DateTime.TryParse(r["LastFullimage"].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormatTime, CultureInfo.InvariantCulture) : "";

                string[] assetCustomFields = new string[20];
                for (int i = 0; i < 20; i++)
                {
                    // Date custom fields are shown with DateFormat, without the time, and every
                    // other custom value is HTML-encoded.
                    if (dtCustomNames.Rows[i]["Type"].ToString() == "2")
                    {
                        assetCustomFields[i] = DateTime.TryParse(r["Custom" + (i + 1)].ToString(), out newdt) ? newdt.ToString(User.Current().DateFormat) : "";
                    }
                    else
                    {
                        assetCustomFields[i] = HttpUtility.HtmlEncode(r["Custom" + (i + 1)].ToString());
                    }
                }
                bool boolPrevent;
                // PreventCleanup shows "yes" only when its text parses as true; DBNull gives "no".
                bool.TryParse(r["PreventCleanup"].ToString(), out boolPrevent);
                try
                {
                    // The client reads each row by position, so this order is part of the
                    // contract: IDs and names first, then formatted dates, text fields, 20 custom
                    // values, lock flags, type, state, OS data and icons. Scanserver appears
                    // twice, once after Serialnumber and once near the end. An exception while
                    // building a row, such as a missing column, drops that row silently.
                    objReturn.AddedRows.Add(new string[] {
                    HttpUtility.HtmlEncode(r["AssetID"].ToString()),
                    HttpUtility.HtmlEncode(r["Icon"].ToString()),
                    HttpUtility.HtmlEncode(r["AssetName"].ToString()),
                    HttpUtility.HtmlEncode(r["AssetTypename"].ToString()),
                    HttpUtility.HtmlEncode(r["Domain"].ToString()),
                    HttpUtility.HtmlEncode(r["OS"].ToString()),
                    HttpUtility.HtmlEncode(r["Model"].ToString()),
                    HttpUtility.HtmlEncode(r["Manufacturer"].ToString()),
                    HttpUtility.HtmlEncode(r["IPAddress"].ToString()),
                    HttpUtility.HtmlEncode(r["IPLocation"].ToString()),
                    HttpUtility.HtmlEncode(r["Mac"].ToString()),
                    HttpUtility.HtmlEncode(r["OU"].ToString()),
                    HttpUtility.HtmlEncode(r["thestate"].ToString()),
	                Firstseen,
                    Lastseen,
	                Lasttried,
                    HttpUtility.HtmlEncode(r["Description"].ToString()),
                    PurchaseDate,
                    WarrantyDate,
                    HttpUtility.HtmlEncode(r["FQDN"].ToString()),
                    HttpUtility.HtmlEncode(r["DNSName"].ToString()),
                    LastPatched,
                    LastFullBackup,
                    LastFullimage,
                    HttpUtility.HtmlEncode(r["Location"].ToString()),
                    HttpUtility.HtmlEncode(r["Building"].ToString()),
                    HttpUtility.HtmlEncode(r["Department"].ToString()),
                    HttpUtility.HtmlEncode(r["Branchoffice"].ToString()),
                    HttpUtility.HtmlEncode(r["Barcode"].ToString()),
                    HttpUtility.HtmlEncode(r["Contact"].ToString()),
                    HttpUtility.HtmlEncode(r["Serialnumber"].ToString()),
                    HttpUtility.HtmlEncode(r["Scanserver"].ToString()),
                    assetCustomFields[0],
                    assetCustomFields[1],
                    assetCustomFields[2],
                    assetCustomFields[3],
                    assetCustomFields[4],
                    assetCustomFields[5],
                    assetCustomFields[6],
                    assetCustomFields[7],
                    assetCustomFields[8],
                    assetCustomFields[9],
                    assetCustomFields[10],
                    assetCustomFields[11],
                    assetCustomFields[12],
                    assetCustomFields[13],
                    assetCustomFields[14],
                    assetCustomFields[15],
                    assetCustomFields[16],
                    assetCustomFields[17],
                    assetCustomFields[18],
                    assetCustomFields[19],
                    HttpUtility.HtmlEncode(r["LocationLock"].ToString()),
                    HttpUtility.HtmlEncode(r["ManufacturerLock"].ToString()),
                    HttpUtility.HtmlEncode(r["ContactLock"].ToString()),
                    HttpUtility.HtmlEncode(r["SerialnumberLock"].ToString()),
                    HttpUtility.HtmlEncode(r["ModelLock"].ToString()),
                    HttpUtility.HtmlEncode(r["assettype"].ToString()),
                    HttpUtility.HtmlEncode(r["PurchaseDateLock"].ToString()),
                    HttpUtility.HtmlEncode(r["WarrantyDateLock"].ToString()),
                    HttpUtility.HtmlEncode(r["State"].ToString()),
                    HttpUtility.HtmlEncode(r["OSRelease"].ToString()),
                    HttpUtility.HtmlEncode(r["Icon2"].ToString()),
                    HttpUtility.HtmlEncode(r["SystemVersion"].ToString()),
                    HttpUtility.HtmlEncode(r["Icon3"].ToString()),
                    boolPrevent ? "yes" : "no",
                    HttpUtility.HtmlEncode(r["Scanserver"].ToString()),
                    HttpUtility.HtmlEncode(r["OrderNumber"].ToString())
                });
                }
                catch (Exception)
                {

                }
            }

            // Written without clearing the response first.
            c.Response.Write(objReturn.GetJson());
        }

        /// <summary>
        /// Deletes each asset whose ID is a key in the JSON object, together with its pictures.
        /// Each asset has its own try, so a failure skips only that asset, and nothing is written
        /// back.
        /// </summary>
        private static void RemoveAll(string selectAssetsKeys)
        {
            User.Current().CheckRoleRedirect(WebRole.EditData);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var assetSelection = serializer.Deserialize<Dictionary<string, string>>(selectAssetsKeys);
            var context = HttpContext.Current;

            foreach (KeyValuePair<string, string> kvp in assetSelection)
            {
                try
                {
                    string sql = "DELETE tblAssets WHERE AssetID=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", kvp.Key));

                    string pictureName = context.Server.MapPath("~/assetpictures/" + @"\" + kvp.Key);
                    if (File.Exists(pictureName + "(temp).jpg")) { File.Delete(pictureName + "(temp).jpg"); }
                    if (File.Exists(pictureName + ".jpg")) { File.Delete(pictureName + ".jpg"); }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Queues a job of type 2 for each asset that has a server name; keys are asset IDs and
        /// values are server names, and an empty value skips the asset. int.Parse lets only a
        /// number be joined into the SQL, and a bad key or a failed insert skips that asset
        /// silently.
        /// </summary>
        private static void SendToRescan(string selectAssetsKeys)
        {
            User.Current().CheckRoleRedirect(WebRole.Rescan);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var assetSelection = serializer.Deserialize<Dictionary<string, string>>(selectAssetsKeys);

            foreach (KeyValuePair<string, string> kvp in assetSelection)
            {
                if (kvp.Value != "")
                {
                    try
                    {
                        string sql = "INSERT INTO tsysscanqueue (Scantarget, Type, Servername) VALUES(" + int.Parse(kvp.Key) + ",2, @server )";
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@server", kvp.Value));
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Works like SendToRescan, but checks the WakeOnLan role and queues type 5 jobs.
        /// </summary>
        private static void SendToWol(string selectAssetsKeys)
        {
            User.Current().CheckRoleRedirect(WebRole.WakeOnLan);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var assetSelection = serializer.Deserialize<Dictionary<string, string>>(selectAssetsKeys);

            foreach (KeyValuePair<string, string> kvp in assetSelection)
            {
                if (kvp.Value != "")
                {
                    try
                    {
                        string sql = "INSERT INTO tsysscanqueue (Scantarget, Type, Servername) VALUES(" + int.Parse(kvp.Key) + ",5, @server )";
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@server", kvp.Value));
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Parses a date typed in the user's DateFormat, exactly and with the invariant culture. It
        /// returns the boxed DateTime, or DBNull.Value when the text does not match. The object
        /// return type lets callers hand it straight to a parameter, which then writes NULL for bad
        /// input.
        /// </summary>
        private static object siSql(string dt)
        {
            DateTime dtReturn;
            if (DateTime.TryParseExact(dt, User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dtReturn))
                return dtReturn;
            else
                return DBNull.Value;
        }

        /// <summary>
        /// Derives the AssetUnique key. Windows (type -1) uses domain\name\1. Any other type uses
        /// the MAC when there is one, else the IP followed by \1, else a new GUID. With neither MAC
        /// nor IP, the GUID differs on every call, so editcustomfield finds the key changed and
        /// writes a fresh one each time.
        /// </summary>
        private static string GetAssetUnique(int assetType, string domain, string assetName, string ip, string mac)
        {
            // -1 = windows
            if (assetType == -1)
                return domain + @"\" + assetName + @"\1";
            if (mac != "")
                return mac;
            if (ip != "")
                return ip + @"\1";

            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Accepts only names made of ASCII letters, digits and underscores; null or anything else
        /// throws "Invalid field name.", so "Building" passes and "Building x" fails.
        /// </summary>
        private static string CheckColumnName(string name)
        {
            if (name == null || !Regex.IsMatch(name, "^[A-Za-z0-9_]+$"))
                throw new Exception("Invalid field name.");
            return name;
        }

        /// <summary>
        /// Turns a date typed into a grid filter into a LIKE pattern that always reads
        /// month/day[/year], with one leading zero stripped from month and day. Text with no "/" or
        /// "-" becomes a plain contains pattern. Any exception, such as one from an empty part,
        /// leaves "%%", which matches everything; so does any DateFormat other than the three
        /// handled.
        /// </summary>
        public static string ConvertDateString(string date, HttpContext c)
        {
            string retVal = "%%";
            try
            {
                WebUser u = (WebUser)c.Session["Webuser"];


                // A lone number, such as a year or a day, is matched anywhere in the text.
                if (date.IndexOf('/') == -1 && date.IndexOf('-') == -1)
                {
                    retVal = "%" + date + "%";
                }
                else
                {
                    if (u.DateFormat == "MM/dd/yyyy")
                    {
                        // Three parts: the text before the first "/" is the month, the text
                        // between the slashes the day, and the rest the year, so "0M/0D/YYYY"
                        // becomes "%M/D/YYYY%".
                        if (date.Split('/').Length > 2)
                        {
                            string month = date.Substring(0, date.IndexOf('/'));
                            if (month.Substring(0, 1) == "0") month = month.Substring(1);

                            string day = date.Substring(date.IndexOf('/') + 1, date.Substring(date.IndexOf('/') + 1).IndexOf('/'));
                            if (day.Substring(0, 1) == "0") day = day.Substring(1);

                            // The start index is the position just after the second "/": that
                            // slash's offset within the remainder, plus the first slash's index,
                            // plus two.
                            string year = date.Substring(date.Substring(date.IndexOf('/') + 1).IndexOf('/') + 2 + date.IndexOf('/'));

                            retVal = "%" + month + "/" + day + "/" + year + "%";
                        }
                        else
                        {
                            // Two parts are month and day: "0M/0D" becomes "%M/D%".
                            string month = date.Substring(0, date.IndexOf('/'));
                            if (month.Substring(0, 1) == "0") month = month.Substring(1);

                            string day = date.Substring(date.IndexOf('/') + 1);
                            if (day.Substring(0, 1) == "0") day = day.Substring(1);

                            retVal = "%" + month + "/" + day + "%";
                        }
                    }
                    else if (u.DateFormat == "dd/MM/yyyy")
                    {
                        // The day comes first in the input, but the pattern is still
                        // month/day/year: "0D/0M/YYYY" becomes "%M/D/YYYY%".
                        if (date.Split('/').Length > 2)
                        {
                            string day = date.Substring(0, date.IndexOf('/'));
                            if (day.Substring(0, 1) == "0") day = day.Substring(1);

                            string month = date.Substring(date.IndexOf('/') + 1, date.Substring(date.IndexOf('/') + 1).IndexOf('/'));
                            if (month.Substring(0, 1) == "0") month = month.Substring(1);

                            string year = date.Substring(date.Substring(date.IndexOf('/') + 1).IndexOf('/') + 2 + date.IndexOf('/'));

                            retVal = "%" + month + "/" + day + "/" + year + "%";
                        }
                        else
                        {
                            string day = date.Substring(0, date.IndexOf('/'));
                            if (day.Substring(0, 1) == "0") day = day.Substring(1);

                            string month = date.Substring(date.IndexOf('/') + 1);
                            if (month.Substring(0, 1) == "0") month = month.Substring(1);

                            // A second part longer than two characters is treated as a year rather
                            // than a month: "D/YYYY" becomes "%D/%/YYYY%".
                            if (month.Length > 2)
                            {
                                retVal = "%" + day + "/%/" + month + "%";
                            }
                            else
                            {
                                retVal = "%" + month + "/" + day + "%";
                            }
                        }
                    }
                    else if (u.DateFormat == "yyyy-MM-dd")
                    {
                        // "YYYY-0M-0D" becomes "%M/D/YYYY%", the same month/day/year order.
                        if (date.Split('-').Length > 2)
                        {
                            string year = date.Substring(0, date.IndexOf('-'));
                            string month = date.Substring(date.IndexOf('-') + 1, date.Substring(date.IndexOf('-') + 1).IndexOf('-'));
                            if (month.Substring(0, 1) == "0") month = month.Substring(1);

                            string day = date.Substring(date.Substring(date.IndexOf('-') + 1).IndexOf('-') + 2 + date.IndexOf('-'));
                            if (day.Substring(0, 1) == "0") day = day.Substring(1);

                            retVal = "%" + month + "/" + day + "/" + year + "%";
                        }
                        else
                        {
                            string month = date.Substring(0, date.IndexOf('-'));
                            if (month.Substring(0, 1) == "0") month = month.Substring(1);

                            string day = date.Substring(date.IndexOf('-') + 1);
                            if (day.Substring(0, 1) == "0") day = day.Substring(1);

                            // With two parts, the first is taken as the month; when it is longer
                            // than two characters it is treated as a year, so "YYYY-0M" becomes
                            // "%M/%/YYYY%".
                            if (month.Length > 2)
                            {
                                retVal = "%" + day + "/%/" + month + "%";
                            }
                            else
                            {
                                retVal = "%" + month + "/" + day + "%";
                            }

                        }
                    }
                }

            }
            catch (Exception ) { }

            return retVal;
        }

        /// <summary>
        /// Keeps an application-wide map from asset ID to a version counter, shared by every user
        /// and request. The map is created on first use; an asset not yet in it starts at 1, and
        /// each later call adds 1.
        /// </summary>
        public static void UpdateThumbnailVersion(int assetID)
        {
            HttpContext c = HttpContext.Current;
            if (c.Application["AssetThumbnailVersions"] == null) c.Application["AssetThumbnailVersions"] = new Dictionary<int, int>();
            if (((Dictionary<int, int>)c.Application["AssetThumbnailVersions"]).ContainsKey(assetID))
                ((Dictionary<int, int>)c.Application["AssetThumbnailVersions"])[assetID]++;
            else
                ((Dictionary<int, int>)c.Application["AssetThumbnailVersions"]).Add(assetID, 1);
        }
    }
}
