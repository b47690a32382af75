/*
 * Routes requests by their "action" value to handlers that edit, toggle, delete, add or export
 * rows in the file-scan, registry-scan and event-ignore tables. GET-style actions run only on
 * first load, and the add and ignore actions run only on postback. Every database write is
 * followed by setting the matching column (Files, Registry or EventsIgnore) of the tsysupdate row
 * where Config=1 to the current time. Handlers for inline editors and forms write a JsReturnObject
 * as JSON. Toggle, delete and root-key handlers write nothing on success and answer status 500
 * with a fixed message on failure. All request data comes from HttpContext.Current, and nothing is
 * kept between calls.
 */
using System;
using GARTATRO.WS.Exclude;
using System.Data;
using System.Web;
using System.Web.UI;


namespace GARTATRO.CF
{
    public static class CustomScanningActions
    {
        /// <summary>
        /// Has an event-handler signature and gets the Page by casting the current handler, so it
        /// throws InvalidCastException when the handler is not a Page. A missing or unknown action
        /// produces no output in either branch.
        /// </summary>
        public static void Load(Object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;

            // Every case in this switch returns, including default, so a non-postback request
            // never reaches the second switch.
            if (!page.IsPostBack)
            {
                switch (c.Request["action"])
                {
                    case "editTsysfiles":
                        editTsysfiles();
                        return;
                    case "editTsysregistry":
                        editTsysregistry();
                        return;
                    case "delTsysregistry":
                        delTsysregistry();
                        return;
                    case "delTsysfiles":
                        delTsysfiles();
                        return;
                    case "CHKeditTsysfiles":
                        CHKeditTsysfiles();
                        return;
                    case "CHKeditTsysregistry":
                        CHKeditTsysregistry();
                        return;
                    case "SELECTeditTsysregistry":
                        SELECTeditTsysregistry();
                        return;
                    case "deleventignoretable":
                        deleventignoretable();
                        return;
                    case "eventignoretable":
                        eventignoretable();
                        return;
                    case "exportfilesTSV":
                        exportfilesTSV();
                        return;
                    case "exportregistryTSV":
                        exportregistryTSV();
                        return;
                    default:
                        return;
                }
            }

            // Reached only on postback, which is where the form-add and ignore-event actions
            // arrive.
            switch (c.Request["action"] as string)
            {
                case "frmaddTsysregistry":
                    frmaddTsysregistry();
                    break;
                case "frmaddTsysfiles":
                    frmaddTsysfiles();
                    break;
                case "ignoreevent":
                    ignoreevent();
                    break;
            }
        }

        /// <summary>
        /// Streams every enabled file search entry as a downloadable tab-separated file. Each field
        /// is followed by a tab, so each line ends with a tab before CRLF. For example, a row
        /// "c:\a.exe" becomes "c:\a.exe\t\r\n".
        /// </summary>
        private static void exportfilesTSV()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            c.Response.ContentType = "application/TSV;charset=utf8";
            c.Response.AppendHeader("Content-Disposition", "attachment; filename=Files.tsv");

            DataTable dt = DB.ExecuteDataset("SELECT searchfile FROM tsysfiles where enabled = 1");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // Boolean columns are written as 1 or 0 instead of True or False, so the
                    // output has one numeric convention for flags.
                    if (Type.GetTypeCode(dc.DataType) == TypeCode.Boolean)
                    {
                        if (Convert.ToBoolean(dr[dc.ColumnName]) == true)
                            sb.Append('1');
                        else
                            sb.Append('0');
                    }
                    else
                    {
                        // Tabs and CRLF pairs are removed from values so a value cannot add a
                        // column or row to the TSV.
                        sb.Append(Stripline(dr[dc.ColumnName].ToString()));
                    }
                    sb.Append('\t');
                }
                sb.Append("\r\n");
            }
            c.Response.Write(sb.ToString());
            // Response.End stops further page processing once the file body has been written.
            c.Response.End();
            sb = null;
        }

        /// <summary>
        /// Removes every tab and every exact "\r\n" pair. A lone "\r" or "\n" is kept, so
        /// "a\tb\r\nc" becomes "abc" but "a\nb" stays unchanged.
        /// </summary>
        private static string Stripline(string Content)
        {
            Content = Content.Replace("\t", "");
            Content = Content.Replace("\r\n", "");
            return Content;
        }

        /// <summary>
        /// Same export as the file list, over enabled registry entries, with columns rootkey,
        /// regpath and regvalue in that order.
        /// </summary>
        private static void exportregistryTSV()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            c.Response.ContentType = "application/TSV;charset=utf8";
            c.Response.AppendHeader("Content-Disposition", "attachment; filename=Registry.tsv");

            DataTable dt = DB.ExecuteDataset("SELECT rootkey,regpath,regvalue FROM TsysRegistry where enabled = 1");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    if (Type.GetTypeCode(dc.DataType) == TypeCode.Boolean)
                    {
                        if (Convert.ToBoolean(dr[dc.ColumnName]) == true)
                            sb.Append('1');
                        else
                            sb.Append('0');
                    }
                    else
                    {
                        sb.Append(Stripline(dr[dc.ColumnName].ToString()));
                    }
                    sb.Append('\t');
                }
                sb.Append("\r\n");
            }
            c.Response.Write(sb.ToString());
            c.Response.End();
            sb = null;
        }

        /// <summary>
        /// Saves an inline edit of an event-ignore row. The editor posts the new text as "value",
        /// and each named field that is absent falls back to it. For example, EventCode=4625 with
        /// value="Svc" stores Eventcode 4625 and Sourcename "Svc". On success the posted value is
        /// echoed; on failure "originalvalue" is echoed with the error so the client gets the
        /// pre-edit text back.
        /// </summary>
        private static void eventignoretable()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                // int.Parse throws on a missing or non-numeric IgnoreID, and the catch below turns
                // that into an error response.
                int IgnoreID = int.Parse(c.Request["IgnoreID"]);
                string Eventcode = c.Request["EventCode"] ?? c.Request["value"]; ;
                string Sourcename = c.Request["Sourcename"] ?? c.Request["value"];
                DB.ExecuteNonQuery("UPDATE tsyseventignore SET Sourcename=@source, Eventcode=@ecode WHERE IgnoreID=@IgnoreID",
                                       DB.NewDBParameter("@IgnoreID", IgnoreID), DB.NewDBParameter("@ecode", Eventcode),
                                       DB.NewDBParameter("@source", Sourcename));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventsIgnore=getdate() WHERE Config=1");
                jro.AddedRows.Add(new[] { c.Request["value"] });
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
                jro.AddedRows.Add(new[] { c.Request["originalvalue"] });
            }
            page.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Deletes one ignore row by id and returns no body. There is no try block, so a parse or
        /// database error propagates out of Load.
        /// </summary>
        private static void deleventignoretable()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            int IgnoreID = int.Parse(c.Request["IgnoreID"]);

            DB.ExecuteNonQuery("DELETE FROM tsyseventignore WHERE IgnoreID=@IgnoreID",
                                   DB.NewDBParameter("@IgnoreID", IgnoreID));
            DB.ExecuteNonQuery("UPDATE tsysupdate SET EventsIgnore=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Adds an ignore rule for an event id and source name. The new identity comes back through
        /// lastid.
        /// </summary>
        private static void ignoreevent()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                int EventID = int.Parse(c.Request["EventID"]);
                string Sourcename = c.Request["Sourcename"];
                int lastid = 0;

                DB.ExecuteInsert("INSERT INTO tsyseventignore(Sourcename, Eventcode) VALUES(@source,@code)", out lastid, DB.NewDBParameter("@source", Sourcename), DB.NewDBParameter("@code", EventID));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventsIgnore=getdate() WHERE Config=1");
                // The row cells are the new id, the HTML-encoded source name and the event code,
                // so the client can render the added row.
                jro.AddedRows.Add(new[] { lastid.ToString(), HttpUtility.HtmlEncode(Sourcename), EventID.ToString() });
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
                // On failure a single blank cell is returned alongside the error message.
                jro.AddedRows.Add(new[] { " " });
            }
            page.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Handles the add-file form. The insert happens only when the posted checksum matches the
        /// file name. On a mismatch the JSON has no rows and no error flag.
        /// </summary>
        private static void frmaddTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                // A ticked checkbox posts "on", and an unticked one posts nothing, which gives 0.
                int enabled = c.Request["fEnabled"] == "on" ? 1 : 0;
                string filename = c.Request["txtfilename"];
                if (General.ValidChecksum(c.Request["chksm"], filename))
                {
                    // An empty name is rejected by throwing, which routes it to the catch and
                    // returns "originalvalue" with the message.
                    if (filename == "")
                    {
                        throw new Exception("Filename cannot be an empty string.");
                    }

                    int lastid;
                    DB.ExecuteInsert("INSERT INTO TsysFiles(Searchfile,Enabled) values(@p1,@p2)", out lastid, DB.NewDBParameter("@p2", enabled), DB.NewDBParameter("@p1", filename));
                    DB.ExecuteNonQuery("UPDATE tsysupdate SET Files=getdate() WHERE Config=1");
                    
                    // The cells are a checkbox reflecting Enabled, the encoded name, a report link
                    // and the new id. For the link, each lowercase placeholder is replaced by a
                    // lone "%", so "%windir%\notepad.exe" becomes "%\notepad.exe" before URL
                    // encoding. The replacement is case-sensitive, so "%WINDIR%" is left as is.
                    jro.AddedRows.Add(new[]
                    {
                        "<input type='checkbox' " + boolchk(enabled.ToString()) + " title='Enabled'/>",
                        HttpUtility.HtmlEncode(filename),
                        "<a class=\"filereport\" href=\"" + General.PathPrefix() + "report.aspx?det=web50singlefilereport&amp;@name=" +
                        HttpUtility.UrlEncode(filename.Replace("%windir%", "%").Replace("%programfiles%", "%").Replace("%programfiles(x86)%", "%")) +
                        "&amp;title=Scan%20for%20file:%20" + HttpUtility.UrlEncode(filename) + "\">Report</a>",
                        lastid.ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
                jro.AddedRows.Add(new[] { c.Request["originalvalue"] });
            }
            page.Response.Write(jro.GetJson());
        }


        /// <summary>
        /// Handles the add-registry form. The checksum covers regpath and regvalue concatenated,
        /// not rootkey. An empty rootkey or path is rejected by throwing, and a checksum mismatch
        /// returns JSON with no rows.
        /// </summary>
        private static void frmaddTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                int enabled = c.Request["REnabled"] == "on" ? 1 : 0;
                string rootkey = c.Request["Rrootkey"];
                string regpath = c.Request["txtRegpath"];
                string regvalue = c.Request["txtRegvalue"];
                if (General.ValidChecksum(c.Request["chksm"], regpath + regvalue))
                {
                    if (rootkey == "" || regpath == "")
                    {
                        throw new Exception("Invalid path selected.");
                    }

                    int lastid;
                    DB.ExecuteInsert("INSERT INTO TsysRegistry(RegPath,Enabled,Regvalue,Rootkey) values(@p1,@p2,@p3,@p4)", out lastid, 
                        DB.NewDBParameter("@p4", rootkey), DB.NewDBParameter("@p3", regvalue), DB.NewDBParameter("@p2", enabled), DB.NewDBParameter("@p1", regpath));
                    DB.ExecuteNonQuery("UPDATE tsysupdate SET Registry=getdate() WHERE Config=1");
                    
                    // At most one option gets the selected attribute, and only when rootkey
                    // exactly matches one of the five hive names. Otherwise none is preselected.
                    string selected0 = rootkey == "HKEY_LOCAL_MACHINE" ? "selected='selected'" : "";
                    string selected1 = rootkey == "HKEY_CURRENT_USER" ? "selected='selected'" : "";
                    string selected2 = rootkey == "HKEY_USERS" ? "selected='selected'" : "";
                    string selected3 = rootkey == "HKEY_CURRENT_CONFIG" ? "selected='selected'" : "";
                    string selected4 = rootkey == "HKEY_CLASSES_ROOT" ? "selected='selected'" : "";
                    string rootkeys = "<select title='Rootkey' name='Rootkey' style='width:150px;font-size:11px;' ><option " + selected0 +
                                      " value='HKEY_LOCAL_MACHINE'> HKEY_LOCAL_MACHINE</option><option " + selected1 + " value='HKEY_CURRENT_USER' >HKEY_CURRENT_USER</option><option " + selected2 +
                                      " value='HKEY_USERS'>HKEY_USERS</option><option " + selected3 + " value='HKEY_CURRENT_CONFIG'>HKEY_CURRENT_CONFIG</option><option " + selected4 +
                                      " value='HKEY_CLASSES_ROOT' >HKEY_CLASSES_ROOT</option></select>";

                    // In the report link, rootkey and regpath are URL-encoded separately and
                    // joined by a literal backslash. For example, HKEY_USERS and "S\X" give
                    // "HKEY_USERS\S%5cX".
                    jro.AddedRows.Add(new[]
                    {
                        "<input type='checkbox' " + boolchk(enabled.ToString()) + " title='Enabled'/>",
                        rootkeys,
                        HttpUtility.HtmlEncode(regpath),
                        HttpUtility.HtmlEncode(regvalue),
                        "<a class=\"registryreport\" href=\"" + General.PathPrefix() + "report.aspx?det=web50registrysinglekey&amp;@regkey=" +
                        HttpUtility.UrlEncode(rootkey) +
                        "\\" + HttpUtility.UrlEncode(regpath) + "&amp;@vm=" + HttpUtility.UrlEncode(regvalue) + "&amp;title=Registry%20key%20scan:%20" +
                        HttpUtility.UrlEncode(regpath) + ",%20valuename=" + HttpUtility.UrlEncode(regvalue) + "\">Report</a>",
                        lastid.ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
                jro.AddedRows.Add(new[] { c.Request["originalvalue"] });
            }
            page.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Returns the checked attribute for "true" in any case or for "1", and an empty string
        /// otherwise. The callers here pass an int's ToString(), so only "1" matches.
        /// </summary>
        private static string boolchk(string valuein)
        {
            if (valuein.ToLower() == "true")
                return "checked='checked'";
            
            if (valuein.ToLower() == "1")
                return "checked='checked'";

            return "";
        }

        /// <summary>
        /// Stores the root key chosen in an inline dropdown. Any failure, including a bad RegID,
        /// becomes status 500 with a fixed message, and the exception text is not sent.
        /// </summary>
        private static void SELECTeditTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            try
            {
                int RegID = int.Parse(c.Request["RegID"]);
                string Rootkey = c.Request["Rootkey"];

                DB.ExecuteNonQuery("UPDATE TsysRegistry SET Rootkey=@p2 WHERE RegID=@p1", DB.NewDBParameter("@p1", RegID), DB.NewDBParameter("@p2", Rootkey));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Registry=getdate() WHERE Config=1");
            }
            catch (Exception e)
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while updating table TsysRegistry");
            }
        }

        /// <summary>
        /// Sets the Enabled flag of one registry row. Both ints are parsed before the try, so
        /// malformed input escapes as an exception instead of the 500 message.
        /// </summary>
        private static void CHKeditTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            int enabled = int.Parse(c.Request["Enabled"]);
            int regID = int.Parse(c.Request["RegID"]);

            try
            {
                DB.ExecuteNonQuery("UPDATE TsysRegistry SET Enabled=@p2 WHERE RegID=@p1", DB.NewDBParameter("@p1", regID), DB.NewDBParameter("@p2", enabled));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Registry=getdate() WHERE Config=1");
            }
            catch (Exception e)
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while updating table TsysRegistry");
            }
        }

        /// <summary>
        /// Sets the Enabled flag of one file row by VersionID. Parsing happens outside the try, as
        /// in the registry toggle.
        /// </summary>
        private static void CHKeditTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            int enabled = int.Parse(c.Request["Enabled"]);
            int versionID = int.Parse(c.Request["VersionID"]);
            try
            {
                // Two statements share this line: the Enabled update, then the Files timestamp on
                // tsysupdate.
                DB.ExecuteNonQuery("UPDATE TsysFiles SET Enabled=@p2 WHERE VersionID=@p1", DB.NewDBParameter("@p1", versionID), DB.NewDBParameter("@p2", enabled));                DB.ExecuteNonQuery("UPDATE tsysupdate SET Files=getdate() WHERE Config=1");
            }
            catch (Exception e)
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while updating table TsysFiles");
            }
        }

        /// <summary>
        /// Deletes one file row by VersionID. Only database errors are turned into a 500 response.
        /// </summary>
        private static void delTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            int versionID = int.Parse(c.Request["VersionID"]);
            try
            {
                DB.ExecuteNonQuery("DELETE FROM TsysFiles WHERE VersionID=@p1", DB.NewDBParameter("@p1", versionID));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Files=getdate() WHERE Config=1");
            }
            catch (Exception e)
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while deleting from table TsysFiles");
            }
        }

        /// <summary>
        /// Deletes one registry row by RegID. Only database errors are turned into a 500 response.
        /// </summary>
        private static void delTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            int RegID = int.Parse(c.Request["RegID"]);
            try
            {
                DB.ExecuteNonQuery("DELETE FROM TsysRegistry WHERE RegID=@p1", DB.NewDBParameter("@p1", RegID));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Registry=getdate() WHERE Config=1");
            }
            catch (Exception e)
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error while deleting table TsysRegistry");
            }
        }

        /// <summary>
        /// Saves an inline edit of a registry row's path or value name. An absent named field falls
        /// back to "value", as in the event-ignore editor, and both columns are written in one
        /// UPDATE.
        /// </summary>
        private static void editTsysregistry()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                int RegID = int.Parse(c.Request["RegID"]);

                string Regvalue = c.Request["Regvalue"] ?? c.Request["value"]; ;
                string RegPath = c.Request["RegPath"] ?? c.Request["value"];

                DB.ExecuteNonQuery("UPDATE TsysRegistry SET Regvalue=@p2,RegPath=@p4 WHERE RegID=@p1",
                                       DB.NewDBParameter("@p1", RegID), DB.NewDBParameter("@p2", Regvalue), DB.NewDBParameter("@p4", RegPath));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Registry=getdate() WHERE Config=1");
                jro.AddedRows.Add(new[] { c.Request["value"] });
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
                jro.AddedRows.Add(new[] { c.Request["originalvalue"] });
            }
            page.Response.Write(jro.GetJson());
        }


        /// <summary>
        /// Saves an inline rename of a file search entry from "value", and echoes it HTML-encoded
        /// on success or "originalvalue" on failure.
        /// </summary>
        private static void editTsysfiles()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                int versionID = int.Parse(c.Request["VersionID"]);
                string fname = c.Request["value"];
                DB.ExecuteNonQuery("UPDATE TsysFiles SET Searchfile=@p2 WHERE VersionID=@p1", DB.NewDBParameter("@p1", versionID), DB.NewDBParameter("@p2", fname));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Files=getdate() WHERE Config=1");
                jro.AddedRows.Add(new[] { HttpUtility.HtmlEncode(c.Request["value"]) });
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
                jro.AddedRows.Add(new[] { c.Request["originalvalue"] });
            }
            page.Response.Write(jro.GetJson());
        }
    }
}
