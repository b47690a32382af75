/*
 * Serves the license pages: Load reads the action query value and hands off to private handlers
 * for three license families (general software, OS and SQL), each with sublicenses or sub-servers,
 * orders and documents. Read handlers fill the DataTables passed by ref for the page to render,
 * while edit, delete, add and list handlers change rows or write their own response body, often
 * JSON from JsReturnObject with AddedRows, Error and Emsg. Documents are saved on disk under
 * DOCS\Licenses as Doclink GUID, underscore and Docname, and the download and delete handlers
 * rebuild that path from the stored row. Two list handlers answer the DataTables paging protocol
 * (sEcho, iDisplayStart, iDisplayLength). User-typed dates are read and shown with formats taken
 * from the WebUser object in session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Text;
using System.Web.Script.Serialization;
using System.Data;
using GARTATRO.WS.Exclude;



namespace GARTATRO.CF
{
    /// <summary>
    /// Every member is static and reads its input from HttpContext.Current, and most methods cast
    /// the current handler to Page, so they only work inside an ASP.NET page request.
    /// </summary>
    public static class LicenseActions
    {
        /// <summary>
        /// Entry point for the page; currentsymbol, licensetypes and dtresults are outputs. Up to
        /// two dispatch stages run in order: a read stage when id is not the empty string, then
        /// either the non-postback stage, which returns, or the postback write stage. The action
        /// query value is required everywhere, since a missing action makes ToLower throw.
        /// </summary>
        public static void Load(ref string currentsymbol, ref DataTable licensetypes, ref  DataTable dtresults)
        {
            // The page is needed for IsPostBack below, which chooses between the non-postback and
            // postback stages.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            // Currency symbol of the current thread culture, HTML-decoded, handed back so the page
            // can show it beside prices.
            currentsymbol = con.Server.HtmlDecode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);

            // A missing id is null, and null also differs from "", so this stage runs then too;
            // the readers check for "" again, and any value that is not an integer makes their
            // int.Parse throw.
            if (con.Request["id"] != "")
            {

                // Lowercased so the switch matches whatever casing the query string uses.
                var method = con.Request["action"].ToLower();

                // Read actions fill dtresults, plus licensetypes for the two info actions. On a
                // postback with getinfo, getosinfo or getsqlinfo this read runs before the
                // matching write in the last switch, so dtresults holds the rows as they were
                // before the update.
                switch (method)
                {
                    case "getinfo":
                        GetInformation(ref dtresults, ref licensetypes);
                        break;
                    case "getsoftware":
                        GetSoftware(ref dtresults);
                        break;
                    case "getdocs":
                        GetDocs(ref dtresults);
                        break;
                    case "getorders":
                        GetOrders(ref dtresults);
                        break;
                    case "getosinfo":
                        GetOsInformation(ref dtresults);
                        break;
                    case "getossoftware":
                        GetOsSoftware(ref dtresults);
                        break;
                    case "getosorders":
                        GetOsOrders(ref dtresults);
                        break;
                    case "getosdocs":
                        GetOsDocs(ref dtresults);
                        break;
                    case "getsqlinfo":
                        GetSqlInformation(ref dtresults, ref licensetypes);
                        break;
                    case "getsqldocs":
                        GetSqlDocs(ref dtresults);
                        break;
                    case "getsqlorders":
                        GetSqlOrders(ref dtresults);
                        break;

                }
            }




            // On a first request these actions change rows, stream a file or write their own
            // response body; the return below keeps them out of the postback stage.
            if (page.IsPostBack == false)
            {
                var method = con.Request["action"].ToLower();

                switch (method)
                {

                    case "editsoftware":
                        Editsoftware();
                        break;
                    case "delsoftware":
                        Delsoftware();
                        break;
                    case "orderstable":
                        Editorder();
                        break;
                    case "delorder":
                        Delorder();
                        break;
                    case "editlicenses":
                        Editlicenses();
                        break;
                    case "dellicense":
                        Dellicense();
                        break;
                    case "getsoftwarelist":
                        Getsoftwarelist();
                        break;
                    case "deldoc":
                        Deldoc();
                        break;
                    case "getdocfile":
                        Getdocfile();
                        break;
                    case "docstable":
                        Editdoc();
                        break;
                    case "deloslicense":
                        Deloslicense();
                        break;
                    case "tbloslicenses":
                        Osedit();
                        break;
                    case "ossoftware":
                        Editossoftware();
                        break;
                    case "delossoftware":
                        Delossoftware();
                        break;
                    case "osorderstable":
                        Editosorder();
                        break;
                    case "delosorder":
                        Delosorder();
                        break;
                    case "docstableos":
                        Editosdoc();
                        break;
                    case "delosdoc":
                        Delosdoc();
                        break;
                    case "getosdocfile":
                        Getosdocfile();
                        break;
                    case "getsqllicenseslist":
                        GetSqlLicensesList();
                        break;
                    case "delsqllicense":
                        DelSqlLicense();
                        break;
                    case "delsqldoc":
                        DelSqlDoc();
                        break;
                    case "getsqldocfile":
                        GetSqlDocfile();
                        break;
                    case "delsqlorder":
                        DelSqlOrder();
                        break;
                    case "tblsqllicenses":
                        EditSqlLicense();
                        break;
                    // Two action names lead to the same SQL order editor.
                    case "sqlserverorderstable":
                    case "sqlorderstable":
                        EditSqlOrder();
                        break;
                    case "docstablesql":
                        EditSqlDoc();
                        break;
                    case "getsqlservers":
                        // The only action in this stage that fills dtresults instead of writing a
                        // response.
                        ViewSqlSubServers(ref dtresults);
                        break;
                    case "editsservers":
                        EditSqlSubServer();
                        break;
                    case "delsqlserver":
                        DelSqlSubServer();
                        break;



                }

                // Without this return a plain GET with action getinfo would fall into the postback
                // switch and run UpdateInfo against form fields that were never posted.
                return;
            }



            // Postback stage for form posts that add rows or save a license header. getinfo,
            // getosinfo and getsqlinfo here save the header form of the license whose rows the
            // read stage loaded above.
            switch (con.Request["action"].ToLower())
            {


                case "getinfo":
                    UpdateInfo();
                    break;

                case "addorder":
                    AddOrder();
                    break;
                case "addsoftware":
                    AddSoftware();
                    break;
                case "adddoc":
                    AddDoc();
                    break;
                case "addos":
                    AddOs();
                    break;
                case "getosinfo":
                    UpdateOsInfo();
                    break;
                case "addsqllicense":
                    AddSqlLicense();
                    break;
                case "getsqlinfo":
                    UpdateSqlInfo();
                    break;
                case "addsqlserver":
                    AddSqlSubServer();
                    break;


            }

        }
        

        /// <summary>
        /// Orders of one OS license, matched on OSLicenseidID from the id query value; an empty id
        /// leaves dtresults as it was passed in.
        /// </summary>
        private static void GetOsOrders( ref  DataTable dtresults)
        {

            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblOSSublicensesOrders WHERE OSLicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Sublicense rows of one OS license, with the same empty-id early return as the other
        /// readers.
        /// </summary>
        private static void GetOsSoftware(ref DataTable dtresults)
        {

            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblOssubLicenses WHERE OSLicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Header row of one OS license for the details form.
        /// </summary>
        private static void GetOsInformation(ref DataTable dtresults)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblOsLicenses WHERE OSLicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Orders of one general license, matched on LicenseidID.
        /// </summary>
        private static void GetOrders(ref DataTable dtresults)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblSublicensesOrders WHERE LicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Document rows of one general license; the files these rows describe live under
        /// DOCS\Licenses.
        /// </summary>
        private static void GetDocs(ref DataTable dtresults)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblSublicenseDocs WHERE LicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Document rows of one OS license, read from the OS documents table.
        /// </summary>
        private static void GetOsDocs(ref DataTable dtresults)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblOSSublicenseDocs WHERE OSLicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Fills dtresults with the license joined to its type row and datatypes with every license
        /// type ordered by LicenseType. The LEFT OUTER JOIN keeps a license whose LicenseType has
        /// no tsyslicensetype row, with the type columns left null.
        /// </summary>
        private static void GetInformation(ref DataTable dtresults, ref DataTable datatypes)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM  tblLicenses "
                                               + "LEFT OUTER JOIN " +
	                                            "tsyslicensetype "

                                               + "ON tsyslicensetype.LicenseType" +
                                            " = tblLicenses.LicenseType" 
                                               + " WHERE LicenseidID=@p1", DB.NewDBParameter("@p1", lid));


            datatypes = DB.ExecuteDataset("SELECT * FROM tsyslicensetype ORDER BY LicenseType");
        }

        /// <summary>
        /// Streams a general-license document as a download. The id query value is the Doclink
        /// GUID, not a numeric key, and the disk name is rebuilt as Doclink_Docname, the pattern
        /// AddDoc saves under. An unknown Doclink leaves the table empty, so Rows[0] throws and the
        /// catch answers 500 with a fixed message.
        /// </summary>
        private static void Getdocfile()
        {

            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            try
            {
                string id = con.Request["id"];

                var dt = DB.ExecuteDataset("SELECT * FROM tblSublicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
                string directory = con.Server.MapPath("~") + @"\DOCS\Licenses\";
                string filename = dt.Rows[0]["Doclink"] + "_" + dt.Rows[0]["Docname"];

                // The browser is offered the plain Docname, without the Doclink prefix that the
                // file has on disk.
                con.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + dt.Rows[0]["Docname"] + "\"");
                con.Response.ContentType = "application/octet-stream";
                con.Response.WriteFile(directory + filename);
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write("Error while getting file");
            }
        }

        /// <summary>
        /// Same as Getdocfile but looks the Doclink up in tblOSSublicenseDocs; the folder is the
        /// same because AddDoc writes every document kind into DOCS\Licenses.
        /// </summary>
        private static void Getosdocfile()
        {

            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            try
            {
                string id = con.Request["id"];

                var dt = DB.ExecuteDataset("SELECT * FROM tblOSSublicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
                string directory = con.Server.MapPath("~") + @"\DOCS\Licenses\";
                string filename = dt.Rows[0]["Doclink"] + "_" + dt.Rows[0]["Docname"];

                con.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + dt.Rows[0]["Docname"] + "\"");
                con.Response.ContentType = "application/octet-stream";
                con.Response.WriteFile(directory + filename);
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write("Error while getting file");
            }
        }

        /// <summary>
        /// Deletes a general-license document whose Doclink arrives as LicensesubdocID. The row is
        /// read first because the disk name needs Docname, which is gone once the row is deleted.
        /// There is no try here, so an unknown Doclink makes Rows[0] throw out of the request.
        /// </summary>
        private static void Deldoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            string id = con.Request["LicensesubdocID"];
            var dt = DB.ExecuteDataset("SELECT * FROM tblSublicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
            string directory = con.Server.MapPath("~") + @"\DOCS\Licenses\";
            string filename = dt.Rows[0]["Doclink"] + "_" + dt.Rows[0]["Docname"];
            DB.ExecuteNonQuery("DELETE FROM tblSublicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
            System.IO.File.Delete(directory + filename);

        }

        /// <summary>
        /// OS counterpart of Deldoc: the same read-then-delete order against tblOSSublicenseDocs,
        /// with the file taken from the shared DOCS\Licenses folder.
        /// </summary>
        private static void Delosdoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            string id = con.Request["LicensesubdocID"];
            var dt = DB.ExecuteDataset("SELECT * FROM tblOSSublicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
            string directory = con.Server.MapPath("~") + @"\DOCS\Licenses\";
            string filename = dt.Rows[0]["Doclink"] + "_" + dt.Rows[0]["Docname"];
            DB.ExecuteNonQuery("DELETE FROM tblOSSublicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
            System.IO.File.Delete(directory + filename);

        }

        /// <summary>
        /// Handles the upload form for all three license kinds. The file is saved first, then a row
        /// goes into the table picked by the to form value. The reply is a script that calls
        /// closeIframe on the parent window with the new row: a download link, the Doclink and the
        /// comment. Any failure redirects back to the adddoc form with the message in the error
        /// query value.
        /// </summary>
        private static void AddDoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();
            string error = "error: ";

            FileUpload fileupload = (FileUpload)page.FindControl("fileupload");
            // Continues only when a file was posted and it has content; the else branch covers
            // both a missing file and an empty one.
            if (fileupload.PostedFile != null && fileupload.PostedFile.ContentLength > 0)
            {
                // GetFileName drops any directory part the client sent and keeps only the last
                // path segment.
                string filename = System.IO.Path.GetFileName(fileupload.PostedFile.FileName);
                // A fresh GUID becomes the Doclink. It prefixes the disk name, so two uploads with
                // the same name get distinct files, and it is the key that later downloads,
                // comment edits and deletes look up.
                string doclink = Guid.NewGuid().ToString();
                // The owning license id must be an integer; this parse runs outside the try below,
                // so a bad id throws out of the request.
                var id = int.Parse(con.Request["id"]);
                string comments = ((TextBox)page.FindControl("doccomment")).Text;

                string[] allowedextensions =
                {
                    ".doc", ".docx", ".dotx", ".odt", ".xls", ".xlsx", ".xltx", ".ods", ".ppt", ".pptx", ".potx", ".odp",
                    ".xml", ".log", ".nfo", ".txt", ".pdf", ".jpg", ".jpeg", ".png", ".gif", ".rar", ".zip", ".cab",
                    ".tar", ".tar.gz", ".iso", ".bin", ".msg", ".pst", ".ost", ".abf", ".ini", ".pcc", ".csv"
                };
                // The extension comes from the uploaded name and is lowercased so the allowed list
                // matches in any case, e.g. "Scan.PDF" gives ".pdf".
                string extension = System.IO.Path.GetExtension(fileupload.FileName).ToLower();

                TextBox docname = (TextBox)page.FindControl("docname");
                // A non-empty docname replaces the uploaded name but keeps the uploaded extension:
                // docname "Contract" with upload "scan.pdf" stores Docname "Contract.pdf".
                // GetFileName again strips any path typed into docname.
                if (docname.Text != "")
                {
                    filename = System.IO.Path.GetFileName(docname.Text + extension);
                }

                bool extensionallowed = allowedextensions.Contains(extension);

                // Creates DOCS and then DOCS\Licenses under the application root when they are
                // missing, so the first upload works on a fresh install.
                string directory = con.Server.MapPath("~") + @"\DOCS\";
                if (!System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }
                directory += @"Licenses\";
                if (!System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }

                // Disk name is Doclink + "_" + filename, the same pattern the download and delete
                // handlers rebuild from the stored row.
                string path = directory + doclink + "_" + filename;

                try
                {
                    // The extension check throws into the catch, so a rejected type goes through
                    // the same redirect as any other failure.
                    if (!extensionallowed)
                    {
                        error += "file extension ('" + extension + "') is not allowed.";
                        throw new Exception(error);
                    }

                    // Resolves the full path and refuses the upload when it does not start with
                    // the resolved upload folder; the comparison ignores case.
                    string fullpath = System.IO.Path.GetFullPath(path);
                    if (!fullpath.StartsWith(System.IO.Path.GetFullPath(directory), StringComparison.OrdinalIgnoreCase))
                    {
                        error += "file name is not valid.";
                        throw new Exception(error);
                    }

                    // The file is written before the row is inserted.
                    fileupload.PostedFile.SaveAs(fullpath);

                    int nid;
                    // The to value chooses the table: "os" gives OS documents, "sql" gives SQL
                    // documents, and any other value, including none, gives general documents.
                    if (con.Request["to"] != "os" && con.Request["to"] != "sql")
                    {
                        DB.ExecuteInsert("INSERT INTO tblSublicenseDocs(LicenseidID,Docname,Doclink,Comments) VALUES(@p1,@p2,@p3,@p4)",
                            out nid, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", filename),
                            DB.NewDBParameter("@p3", doclink), DB.NewDBParameter("@p4", comments));

                        // The link points at getdocfile with the Doclink, which is exactly what
                        // Getdocfile looks up.
                        jsret.AddedRows.Add(new[] { "<a href='LicenseActions.aspx?action=getdocfile&id=" + doclink + "'>" + filename + "</a>", doclink, comments });
                    }
                    else if (con.Request["to"] != "sql")
                    {
                        DB.ExecuteInsert("INSERT INTO tblOSSublicenseDocs(OSLicenseidID,Docname,Doclink,Comments) VALUES(@p1,@p2,@p3,@p4)",
                            out nid, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", filename),
                            DB.NewDBParameter("@p3", doclink), DB.NewDBParameter("@p4", comments));

                        // OS documents link to getosdocfile, so a download searches the table the
                        // row went into.
                        jsret.AddedRows.Add(new[] { "<a href='LicenseActions.aspx?action=getosdocfile&id=" + doclink + "'>" + filename + "</a>", doclink, comments });
                    }
                    else
                    {
                        DB.ExecuteInsert("INSERT INTO tblSqlLicenseDocs(LicenseID,Docname,Doclink,Comments) VALUES(@p1,@p2,@p3,@p4)",
                            out nid, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", filename),
                            DB.NewDBParameter("@p3", doclink), DB.NewDBParameter("@p4", comments));

                        // SQL documents store LicenseID instead of LicenseidID and link to
                        // getsqldocfile.
                        jsret.AddedRows.Add(new[] { "<a href='LicenseActions.aspx?action=getsqldocfile&id=" + doclink + "'>" + filename + "</a>", doclink, comments });
                    }

                    // Clears any buffered output so the body holds only the script.
                    con.Response.Clear();
                    con.Response.Write("<script>window.parent.closeIframe(" + jsret.GetJson() + ");</script>");
                }
                catch (Exception ex)
                {
                    // Redirect with endResponse false: the request carries on instead of aborting
                    // the thread, and the message and id travel URL-encoded.
                    con.Response.Redirect("LicenseActions.aspx?action=adddoc&error=" + con.Server.UrlEncode(ex.Message) + "&id=" + con.Server.UrlEncode(con.Request["id"]), false);
                }
            }
            else
            {
                // Reached when no file was posted or it was empty; the to value is carried back so
                // the form keeps its target.
                error += " Filesize has to be between 0Mb and 50MB.";
                con.Response.Redirect("LicenseActions.aspx?action=adddoc&error=" + con.Server.UrlEncode(error) + "&id=" + con.Server.UrlEncode(con.Request["id"]) + "&to=" + con.Request["to"], false);
            }
        }

        /// <summary>
        /// Inline edit of a document comment, keyed by Doclink from LicensesubdocID. Success echoes
        /// the new value in AddedRows; any exception sets Error, copies the message to Emsg and
        /// echoes originalvalue instead, and both outcomes write the JSON to the response.
        /// </summary>
        private static void Editdoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;


            try
            {
                string id = con.Request["LicensesubdocID"];
                string value = con.Request["value"];
                DB.ExecuteNonQuery("UPDATE tblSublicenseDocs SET Comments=@p1 WHERE Doclink=@id",
                DB.NewDBParameter("@p1", value), DB.NewDBParameter("@id", id));

                jsret.AddedRows.Add(new[] { value });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }

            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// OS variant of Editdoc against tblOSSublicenseDocs, with the same request fields and JSON
        /// reply.
        /// </summary>
        private static void Editosdoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;


            try
            {
                string id = con.Request["LicensesubdocID"];
                string value = con.Request["value"];
                DB.ExecuteNonQuery("UPDATE tblOSSublicenseDocs SET Comments=@p1 WHERE Doclink=@id",
                DB.NewDBParameter("@p1", value), DB.NewDBParameter("@id", id));

                jsret.AddedRows.Add(new[] { value });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }

            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Deletes one general-license order by LicensesuborderID. No body is written, and a
        /// non-integer id throws out of the request.
        /// </summary>
        private static void Delorder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            var id = int.Parse(con.Request["LicensesuborderID"]);
            DB.ExecuteNonQuery("DELETE FROM tblSublicensesOrders WHERE LicensesuborderID=@id", DB.NewDBParameter("@id", id));

        }

        /// <summary>
        /// Deletes one OS order by OSLicensesuborderid; like Delorder it writes no body and has no
        /// catch.
        /// </summary>
        private static void Delosorder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            var id = int.Parse(con.Request["OSLicensesuborderid"]);
            DB.ExecuteNonQuery("DELETE tblOSSublicensesOrders WHERE OsLicensesuborderid=@id", DB.NewDBParameter("@id", id));

        }

        /// <summary>
        /// Updates all order columns in one statement. Each column reads its own form field when
        /// that field is posted and otherwise falls back to the shared value field. The reply
        /// echoes value on success or originalvalue with Error set on any failure.
        /// </summary>
        private static void Editosorder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            try
            {
                var id = int.Parse(con.Request["OSLicensesuborderid"]);
                string comments = con.Request["Comments"] ?? con.Request["value"];
                string licensekey = con.Request["Licensekey"] ?? con.Request["value"];
                string ordernumber = con.Request["Ordernumber"] ?? con.Request["value"];
                // Price and count are parsed in the current culture; text that does not parse
                // sends control to the catch before any update runs.
                double priceperlicense = double.Parse((con.Request["Priceperlicense"] ?? con.Request["value"]));
                int numberoflicense = int.Parse(con.Request["Nrlicenses"] ?? con.Request["value"]);
                // Orderdate goes through FormatDate, so text that does not match the user's
                // DateFormat is stored as NULL rather than rejected.
                string orderdate = (con.Request["Orderdate"] ?? con.Request["value"]);




                DB.ExecuteNonQuery("UPDATE tblOSSublicensesOrders SET Comments=@p1,Licensekey=@p2,Ordernumber=@p3,Priceperlicense=@p4,Nrlicenses=@p5,Orderdate=@p6 WHERE OSLicensesuborderid=@id",
                DB.NewDBParameter("@id", id),
                DB.NewDBParameter("@p1", comments),
                DB.NewDBParameter("@p2", licensekey),
                DB.NewDBParameter("@p3", ordernumber),
                DB.NewDBParameter("@p4", priceperlicense),
                DB.NewDBParameter("@p5", numberoflicense),
                DB.NewDBParameter("@p6", FormatDate(orderdate))
               );


                jsret.AddedRows.Add(new[] { con.Request["value"] });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());


        }

        /// <summary>
        /// Twin of Editosorder for general licenses: it updates tblSublicensesOrders keyed by
        /// LicensesuborderID, with the same field fallback, parsing and reply.
        /// </summary>
        private static void Editorder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            try
            {
                var id = int.Parse(con.Request["LicensesuborderID"]);
                string comments = con.Request["Comments"] ?? con.Request["value"];
                string licensekey = con.Request["Licensekey"] ?? con.Request["value"];
                string ordernumber = con.Request["Ordernumber"] ?? con.Request["value"];
                double priceperlicense = double.Parse(con.Request["Priceperlicense"] ?? con.Request["value"]);
                int numberoflicense = int.Parse(con.Request["Nrlicenses"] ?? con.Request["value"]);
                string orderdate = con.Request["Orderdate"] ?? con.Request["value"];




                DB.ExecuteNonQuery("UPDATE tblSublicensesOrders SET Comments=@p1,Licensekey=@p2,Ordernumber=@p3,Priceperlicense=@p4,Nrlicenses=@p5,Orderdate=@p6 WHERE LicensesuborderID=@id",
                DB.NewDBParameter("@id", id),
                DB.NewDBParameter("@p1", comments),
                DB.NewDBParameter("@p2", licensekey),
                DB.NewDBParameter("@p3", ordernumber),
                DB.NewDBParameter("@p4", priceperlicense),
                DB.NewDBParameter("@p5", numberoflicense),
                DB.NewDBParameter("@p6", FormatDate(orderdate))
               );


                jsret.AddedRows.Add(new[] { con.Request["value"] });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }
            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Deletes one OS sublicense by OSLicensesubid.
        /// </summary>
        private static void Delossoftware()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            var id = int.Parse(con.Request["OSLicensesubid"]);
            DB.ExecuteNonQuery("DELETE tblOssubLicenses WHERE OSLicensesubid=@p1", DB.NewDBParameter("@p1", id));

        }

        /// <summary>
        /// Renames one OS sublicense by writing the value field into its OS column. The reply
        /// follows the value/originalvalue JSON pattern.
        /// </summary>
        private static void Editossoftware()
        {

            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            JsReturnObject jsret = new JsReturnObject();

            try
            {
                var value = con.Request["value"];
                var id = int.Parse(con.Request["OSLicensesubid"]);
                string sql = "UPDATE tblOssubLicenses SET OS=@os WHERE OSLicensesubid=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@os", value));

                jsret.AddedRows.Add(new[] { value });
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }
            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Saves the OS license header form posted back with action getosinfo. There is no catch: a
        /// missing or non-numeric id or Priceperlicense (parsed as a double in the current culture)
        /// throws before the update.
        /// </summary>
        private static void UpdateOsInfo()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            var id = int.Parse(con.Request["id"]);
            string comments = con.Request["Comments"];
            string licensecontact = con.Request["LicenseContact"];
            string licenseowner = con.Request["LicenseOwner"];
            double priceperlicense = double.Parse(con.Request["Priceperlicense"]);

            string sql = "UPDATE tblOsLicenses SET Comments=@comment,LicenseContact=@contact,LicenseOwner=@owner, Priceperlicense=@price WHERE OSLicenseidID=@id";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", id), DB.NewDBParameter("@comment", comments),
              DB.NewDBParameter("@contact", licensecontact), DB.NewDBParameter("@owner", licenseowner), DB.NewDBParameter("@price", priceperlicense));

        }

        /// <summary>
        /// Renames an OS license through the OS column of tblOslicenses. Duplicate-key failures get
        /// a readable message: SQL Server errors 2601 and 2627 through SqlClient, or native error
        /// 25016 through SQL Server Compact. Any other database error reports its code and text.
        /// </summary>
        private static void Osedit()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;

            try
            {
                string value = con.Request["value"];
                int id = int.Parse(con.Request["LicenseidID"]);

                string sql = "UPDATE tblOslicenses SET OS=@s WHERE OSLicenseidID=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@s", value));

                jsret.AddedRows.Add(new[] { value });

            }
            catch (System.Data.SqlClient.SqlException ex1)
            {
                jsret.Error = true;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                // Only the first error in the collection is inspected to decide whether the name
                // was a duplicate.
                if (ex1.Errors[0].Number == 2601 || ex1.Errors[0].Number == 2627)
                {
                    jsret.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsret.Emsg = ex1.ErrorCode + ": " + ex1.Message;
                }


            }

            catch (System.Data.SqlServerCe.SqlCeException se)
            {
                jsret.Error = true;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                if (se.Errors[0].NativeError == 25016)
                {
                    jsret.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsret.Emsg = se.ErrorCode + ": " + se.Message;
                }
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());
        }

        /// <summary>
        /// Deletes the OS license row whose OSLicenseidID equals the posted LicenseidID.
        /// </summary>
        private static void Deloslicense()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            var id = int.Parse(con.Request["LicenseidID"]);
            string sql = "DELETE tblOslicenses WHERE OSLicenseidID=@p1";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));

        }

        /// <summary>
        /// Adds OS entries from selected, a JSON array of strings. With id -1 each string creates a
        /// new OS license with Priceperlicense 500 plus one sublicense of the same name, and the
        /// reply row carries the new license id. With any other id each string becomes a sublicense
        /// of that license, and the reply carries the sublicense id. Example: id -1 with ["A","B"]
        /// inserts two licenses and two sublicenses.
        /// </summary>
        private static void AddOs()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            string obj;

            try
            {
                var id = int.Parse(con.Request["id"]);

                JavaScriptSerializer deserializer = new JavaScriptSerializer();
                var del = (Array)deserializer.Deserialize(con.Request["selected"], typeof(object[]));
                // Each element is cast to string. A non-string element throws into the catch,
                // after any earlier elements have already been inserted.
                foreach (string see in del)
                {
                    // Trailing spaces are trimmed and HTML entities decoded before storing, e.g.
                    // "A &amp; B  " becomes "A & B".
                    obj = see.TrimEnd();
                    obj = HttpUtility.HtmlDecode(obj);
                    if (id == -1)
                    {
                        int nid;

                        DB.ExecuteInsert("INSERT INTO tblOsLicenses(OS, Priceperlicense) VALUES(@p1,500)",
                            out  nid, DB.NewDBParameter("@p1", obj));
                        DB.ExecuteNonQuery("INSERT INTO tblOssubLicenses(OSLicenseidID,OS) VALUES(@id,@os)",
                            DB.NewDBParameter("@id", nid), DB.NewDBParameter("@os", obj));

                        jsret.AddedRows.Add(new[] { obj, nid.ToString() });

                    }
                    else
                    {

                        int nid;

                        DB.ExecuteInsert("INSERT INTO tblOssubLicenses(OSLicenseidID,OS) VALUES(@id,@os)",
                        out nid, DB.NewDBParameter("@id", id), DB.NewDBParameter("@os", obj));
                        jsret.AddedRows.Add(new[] { obj, nid.ToString() });

                    }
                }


            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Renames a general license through softwareName in tblLicenses, with the same
        /// duplicate-name handling as Osedit for SqlClient and SQL Server Compact errors.
        /// </summary>
        private static void Editlicenses()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            try
            {
                var id = int.Parse(con.Request["LicenseidID"]);
                string license = con.Request["value"];

                string sql = "UPDATE tblLicenses SET softwareName=@p2 WHERE LicenseidID=@p1";

                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", license));

                jsret.AddedRows.Add(new[] { license });

            }
            catch (System.Data.SqlClient.SqlException ex1)
            {
                jsret.Error = true;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                if (ex1.Errors[0].Number == 2601 || ex1.Errors[0].Number == 2627)
                {
                    jsret.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsret.Emsg = ex1.ErrorCode + ": " + ex1.Message;
                }


            }

            catch (System.Data.SqlServerCe.SqlCeException se)
            {
                jsret.Error = true;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                if (se.Errors[0].NativeError == 25016)
                {
                    jsret.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsret.Emsg = se.ErrorCode + ": " + se.Message;
                }
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Deletes a general license, then its sublicenses, document rows and orders by the same
        /// LicenseidID, as four separate statements run in this order.
        /// </summary>
        private static void Dellicense()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            var id = int.Parse(con.Request["LicenseidID"]);

            string sql = "DELETE FROM tblLicenses WHERE LicenseidID=@p1";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));
            string sql2 = "DELETE FROM tblSublicenses WHERE LicenseidID=@p1";
            DB.ExecuteNonQuery(sql2, DB.NewDBParameter("@p1", id));
            string sql3 = "DELETE FROM tblSublicenseDocs WHERE LicenseidID=@p1";
            DB.ExecuteNonQuery(sql3, DB.NewDBParameter("@p1", id));

            string sql4 = "DELETE FROM tblSublicensesOrders WHERE LicenseidID=@p1";
            DB.ExecuteNonQuery(sql4, DB.NewDBParameter("@p1", id));

        }

        /// <summary>
        /// Inserts an order for the license in id into one of three target tables, chosen by to
        /// and, for SQL, by type. It returns the stored values as one AddedRows entry. General and
        /// OS orders store Licensekey; SQL orders have no such column. The reply row ends with nid,
        /// the out value of the insert call.
        /// </summary>
        private static void AddOrder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            int nid = 0;
            string comments;
            string orderdate;
            string orderno;
            int nroflicenses;
            double priceperlicense;
            string licensekey;

            try
            {
                var id = int.Parse(con.Request["id"]);
                comments = con.Request["Comments"];
                licensekey = con.Request["Licensekey"];
                orderdate = con.Request["Orderdate"];
                orderno = con.Request["Ordernumber"];
                // type stays 1 for SQL server orders and for all non-SQL orders; only SQL
                // non-server orders set it to 0, and it is sent back only for SQL.
                int type = 1;

                nroflicenses = 0;
                // TryParse writes 0 when the text does not parse, so a missing or non-numeric
                // count is stored as 0 instead of failing the request.
                int.TryParse(con.Request["Nrlicenses"], out nroflicenses);
                priceperlicense = 500d;
                double.TryParse(con.Request["Priceperlicense"], out priceperlicense);

                if (con.Request["to"] != "os" && con.Request["to"] != "sql")
                {


                    string sql = "INSERT INTO tblSublicensesOrders(LicenseidID,Comments,Licensekey,Ordernumber,Priceperlicense,Nrlicenses,Orderdate) VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6)";

                    DB.ExecuteInsert(sql, out nid, DB.NewDBParameter("@p0", id), DB.NewDBParameter("@p1", comments), DB.NewDBParameter("@p2", licensekey),
                        DB.NewDBParameter("@p3", orderno), DB.NewDBParameter("@p4", priceperlicense), DB.NewDBParameter("@p5", nroflicenses), DB.NewDBParameter("@p6", FormatDate(orderdate))
                      );
                }
                else if (con.Request["to"] != "sql")
                {
                    string sql = "INSERT INTO tblOSSublicensesOrders(OSLicenseidID,Comments,Licensekey,Ordernumber,Priceperlicense,Nrlicenses,Orderdate) VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6)";

                    DB.ExecuteInsert(sql, out nid, DB.NewDBParameter("@p0", id), DB.NewDBParameter("@p1", comments), DB.NewDBParameter("@p2", licensekey),
                        DB.NewDBParameter("@p3", orderno), DB.NewDBParameter("@p4", priceperlicense), DB.NewDBParameter("@p5", nroflicenses), DB.NewDBParameter("@p6", FormatDate(orderdate))
                      );
                }
                else
                {
                    // type "server" routes to tblSqlLicensesServerOrders and anything else to
                    // tblSqlLicensesOrders; the table name is only ever one of these two literals.
                    string to1 = "";
                    if (con.Request["type"] == "server")
                    {
                        to1 = "tblSqlLicensesServerOrders";
                    }
                    else
                    {
                        to1 = "tblSqlLicensesOrders";
                        type = 0;
                    }
                    string sql = "INSERT INTO " + to1 + "(LicenseID,Comments,Ordernumber,Priceperlicense,Nrlicenses,Orderdate) VALUES(@p0,@p1,@p3,@p4,@p5,@p6)";

                    DB.ExecuteInsert(sql, out nid, DB.NewDBParameter("@p0", id), DB.NewDBParameter("@p1", comments),
                        DB.NewDBParameter("@p3", orderno), DB.NewDBParameter("@p4", priceperlicense), DB.NewDBParameter("@p5", nroflicenses), DB.NewDBParameter("@p6", FormatDate(orderdate))
                      );
                }

                // Reply layout: non-SQL [date, count, price, number, comments, key, nid]; SQL
                // [type, date, count, price, number, comments, nid]. The date is the text as
                // posted, not the parsed value.
                string[] obj;

                if (con.Request["to"] != "sql")
                {
                    obj = new[] { orderdate, nroflicenses.ToString(), priceperlicense.ToString(), orderno, comments, licensekey, nid.ToString() };
                }
                else
                {
                    obj = new[] { type.ToString(), orderdate, nroflicenses.ToString(), priceperlicense.ToString(), orderno, comments, nid.ToString() };
                }
                
                jsret.AddedRows.Add(obj);

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }

            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Adds sublicenses from selected, a JSON array of [name, version] pairs, with both parts
        /// HTML-decoded. With to=licenses, each name not yet seen in this request first gets its
        /// own tblLicenses row; otherwise every pair is added under the license in id.
        /// </summary>
        private static void AddSoftware()
        {
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            try
            {
                var id = int.Parse(con.Request["id"]);

                JavaScriptSerializer deserializer = new JavaScriptSerializer();
                var del = (Array)deserializer.Deserialize(con.Request["selected"], typeof(object[][]));
                var addedlicenses = new List<string>();
                foreach (var see in del)
                {
                    string name = HttpUtility.HtmlDecode(((Array)see).GetValue(0).ToString());
                    string version = HttpUtility.HtmlDecode(((Array)see).GetValue(1).ToString());

                    // Example with to=licenses and [["App","1"],["App","2"]]: the first pair
                    // inserts license App and sublicense App 1 and adds one reply row; the second
                    // finds App in addedlicenses, looks its id up by softwareName and only inserts
                    // sublicense App 2.
                    if (con.Request["to"] == "licenses")
                    {
                        int licenseid;
                        if (addedlicenses.Contains(name))
                        {
                            // The lookup by name finds the license inserted earlier in this same
                            // loop.
                            licenseid = (int)DB.ExecuteScalar("select LicenseidID FROM tblLicenses WHERE softwareName=@name",
                                DB.NewDBParameter("@name", name));
                        }
                        else
                        {
                            addedlicenses.Add(name);
                            // A new license gets Priceperlicense 500 and LicenseType 11, and only
                            // new licenses produce reply rows, as [name, license id].
                            DB.ExecuteInsert("INSERT INTO tblLicenses(softwareName, Priceperlicense, LicenseType) VALUES(@name,500,11)",
                                out licenseid, DB.NewDBParameter("@name", name));
                            jsret.AddedRows.Add(new[] { name, licenseid.ToString() });
                        }

                        int nid;
                        DB.ExecuteInsert("INSERT INTO tblSublicenses(LicenseidID,softwareName,softwareVersion) VALUES(@id,@name,@version)",
                            out nid, DB.NewDBParameter("@id", licenseid), DB.NewDBParameter("@name", name), DB.NewDBParameter("@version", version));
                    }
                    else
                    {
                        // Under an existing license each pair gives one reply row: [name, new
                        // sublicense id, version].
                        int nid;
                        DB.ExecuteInsert("INSERT INTO tblSublicenses(LicenseidID,softwareName,softwareVersion) VALUES(@id,@name,@version)",
                            out nid, DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@version", version));
                        jsret.AddedRows.Add(new[] { name, nid.ToString(), version });
                    }
                }
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }

            con.Response.Write(jsret.GetJson());
        }

        /// <summary>
        /// Answers a DataTables paging request with installed software that has no sublicense yet.
        /// The SQL groups software on active assets (tblAssetCustom.State = 1) by name, publisher
        /// and version. It filters by the global search on all three columns and by column searches
        /// 1 to 3. Everything that matches is fetched and then paged in memory; the JSON is built
        /// by hand and the response ended.
        /// </summary>
        private static void Getsoftwarelist()
        {
            StringBuilder jsonObj;
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            string sql;
            string sLimit;

            var id = int.Parse(con.Request["id"]);
            // sEcho, iDisplayLength and iDisplayStart must be integers; a missing one throws
            // before any query runs.
            int sEcho = int.Parse(con.Request.Params["sEcho"]);
            int pageSize = int.Parse(con.Request.Params["iDisplayLength"]);
            int startRow = int.Parse(con.Request.Params["iDisplayStart"]);
            // Each search text is wrapped in % for LIKE; an absent value gives "%%", which matches
            // any non-null value.
            string search = "%" + con.Request.Params["sSearch"] + "%";
            string search1 = "%" + con.Request["sSearch_1"] + "%";
            string search2 = "%" + con.Request["sSearch_2"] + "%";
            string search3 = "%" + con.Request["sSearch_3"] + "%";
            string sendDir = con.Request["sSortDir_0"];
            string sortCol;

            // The sort column comes from this fixed switch, so only these four names reach ORDER
            // BY; an unknown or missing index sorts by softwareName.
            switch (con.Request["iSortCol_0"])
            {
                case "0":
                    sortCol = "softwareName";
                    break;
                case "1":
                    sortCol = "SoftwarePublisher";
                    break;
                case "2":
                    sortCol = "softwareVersion";
                    break;
                case "3":
                    sortCol = "Count";
                    break;
                default:
                    sortCol = "softwareName";
                    break;
            }

            jsonObj = new StringBuilder();
            jsonObj.Clear();


            sql = "";
            // The filter clause is built first and gets the SELECT for the chosen mode put in
            // front of it below.
            sql += " ((softwareName LIKE @p1) OR (SoftwarePublisher LIKE @p1) OR (softwareVersion LIKE @p1)) AND softwareName LIKE @p11 AND SoftwarePublisher LIKE @p12 AND softwareVersion LIKE @p13 ";
            //not the ones already licensed
            sql += " AND NOT EXISTS(SELECT softwareName,softwareVersion FROM tblSublicenses WHERE softwareName=tblSoftwareUni.softwareName AND softwareVersion=tblSoftware.softwareVersion) ";


            // id -1 lists software for a new license and also leaves out names that already have a
            // tblLicenses row; other ids list any version without a sublicense.
            if (id == -1)
            {
                //not the ones already licensed
                sql = "Select Count(*) As Count, tblSoftwareUni.softwareName,tblSoftwareUni.SoftwarePublisher,tblSoftware.softwareVersion, COUNT(softwareName) As Count2 From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID  INNER JOIN tblAssetCustom ON tblSoftware.AssetID = tblAssetCustom.AssetID WHERE (tblAssetCustom.State = 1) AND softwareName NOT IN(SELECT softwareName FROM tblLicenses) AND " + sql;
            }
            else
            {
                sql = "Select Count(*) As Count,tblSoftwareUni.softwareName,tblSoftwareUni.SoftwarePublisher,tblSoftware.softwareVersion, COUNT(softwareName) As Count2 From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID  INNER JOIN tblAssetCustom ON tblSoftware.AssetID = tblAssetCustom.AssetID WHERE  (tblAssetCustom.State = 1) AND " + sql;

            }



            // Only "desc" sorts descending; any other or missing direction sorts ascending.
            if (sendDir == "desc")
                sql += "Group By softwareName, SoftwarePublisher,softwareVersion ORDER BY " + sortCol + " DESC";
            else
                sql += "Group By softwareName, SoftwarePublisher,softwareVersion ORDER BY " + sortCol + " ASC";

            // @p1 binds the global search; @p11, @p12 and @p13 bind the column searches for name,
            // publisher and version.
            var dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", search), DB.NewDBParameter("@p11", search1), DB.NewDBParameter("@p12", search2), DB.NewDBParameter("@p13", search3));

            var iFilteredTotal = dt.Rows.Count;

            jsonObj.Clear();

            sLimit = String.Empty;

            // Total and display counts are both the filtered row count, because no separate
            // unfiltered count is run.
            var iTotal = iFilteredTotal;
            var iTotalDisplayRecords = iFilteredTotal;
            // Paging in memory: iDisplayStart 20 with iDisplayLength 10 yields rows 21 to 30 of
            // the sorted result; a start past the end yields no rows.
            foreach (DataRow rrr in dt.AsEnumerable().Skip(startRow).Take(pageSize))
            {

                jsonObj.Append("{");
                // DT_RowId is name and version joined, HTML-encoded and then JSON-quoted. The text
                // cells are HTML-encoded before quoting, while the checkbox markup is sent as is.
                jsonObj.Append(string.Format("\"DT_RowId\":{0},",
                                             JSONHelper.ToJSON(HttpUtility.HtmlEncode(rrr["softwareName"].ToString() + rrr["softwareVersion"].ToString()))));
                jsonObj.Append(string.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" class=\"chksoft\"/>")));
                jsonObj.Append(string.Format("\"1\":{0},",
                                             JSONHelper.ToJSON(HttpUtility.HtmlEncode(rrr["softwareName"].ToString()))));
                jsonObj.Append(string.Format("\"2\":{0},",
                                             JSONHelper.ToJSON(HttpUtility.HtmlEncode(rrr["SoftwarePublisher"].ToString()))));
                jsonObj.Append(string.Format("\"3\":{0},",
                                             JSONHelper.ToJSON(HttpUtility.HtmlEncode(rrr["softwareVersion"].ToString()))));
                jsonObj.Append(string.Format("\"4\":{0},", JSONHelper.ToJSON(rrr["Count"].ToString())));
                jsonObj.Append("\"5\":\"\"");


                jsonObj.Append("},");

            }

            // Each row ended with "},", so the last comma is cut off. With no rows the string is
            // empty, stays empty, and aaData becomes [].
            sLimit = jsonObj.ToString();
            if (sLimit.Length > 1)
            {
                sLimit = sLimit.Remove(sLimit.Length - 1);
            }

            jsonObj.Clear();
            // sEcho is returned unchanged so DataTables can match this reply to its request.
            jsonObj.Append('{');
            jsonObj.Append("\"sEcho\": ");
            jsonObj.Append(sEcho);
            jsonObj.Append(',');
            jsonObj.Append("\"iTotalRecords\": ");
            jsonObj.Append(iTotal);
            jsonObj.Append(',');
            jsonObj.Append("\"iTotalDisplayRecords\": ");
            jsonObj.Append(iTotalDisplayRecords);
            jsonObj.Append(',');
            jsonObj.Append("\"aaData\": [");
            jsonObj.Append(sLimit);
            jsonObj.Append(']');
            jsonObj.Append('}');


            sLimit = jsonObj.ToString();
            con.Response.Clear();
            con.Response.Write(sLimit);
            // Response.End stops the request here, so the page's own markup is not appended after
            // the JSON.
            con.Response.End();
        }

       
    

    



        /// <summary>
        /// Sublicense rows of one general license, matched on LicenseidID.
        /// </summary>
        private static void GetSoftware(ref DataTable dtresults)
        {

            HttpContext context = HttpContext.Current;
            if (context.Request["id"] == "") return;

            var lid = int.Parse(context.Request["id"]);
            dtresults = DB.ExecuteDataset("SELECT * FROM tblSublicenses WHERE LicenseidID=@p1", DB.NewDBParameter("@p1", lid));
        }

        /// <summary>
        /// Deletes one general sublicense by LicenseSubID.
        /// </summary>
        private static void Delsoftware()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            var id = int.Parse(con.Request["LicenseSubID"]);
            string sql = "DELETE FROM tblSublicenses " +
                " WHERE LicensesubID=@p1";

            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));
        }

        /// <summary>
        /// Updates a sublicense's name and version; each takes its own form field when posted, else
        /// value, and both are HTML-decoded before storing. Unique-key failures (2601/2627, or
        /// 25016 on SQL Server Compact) are reported as a duplicate sublicense, and other failures
        /// as their message.
        /// </summary>
        private static void Editsoftware()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();
            try
            {

                var id = int.Parse(con.Request["LicenseSubID"]);
                string version = con.Request["softwareVersion"] ?? con.Request["value"];
                string name = con.Request["softwareName"] ?? con.Request["value"];
                name = con.Server.HtmlDecode(name);
                version = con.Server.HtmlDecode(version);


                string sql = "UPDATE tblSublicenses SET softwareName=@p2, softwareVersion=@p3  WHERE LicensesubID=@p1";
                DB.ExecuteNonQuery(sql,
                DB.NewDBParameter("@p1", id),
                DB.NewDBParameter("@p2", name),
                DB.NewDBParameter("@p3", version));

                jsret.AddedRows.Add(new[] { con.Request["value"] });

            }
            catch (System.Data.SqlClient.SqlException ex1)
            {
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                jsret.Error = true;
                if (ex1.Errors[0].Number == 2601 || ex1.Errors[0].Number == 2627)
                {
                    jsret.Emsg = "This sublicense already exists! \n Please enter a unique sublicense.";
                }
                else
                {
                    jsret.Emsg = ex1.ErrorCode + ": " + ex1.Message;
                }


            }

            catch (System.Data.SqlServerCe.SqlCeException se)
            {
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                jsret.Error = true;
                if (se.Errors[0].NativeError == 25016)
                {
                    jsret.Emsg = "This sublicense already exists! \n Please enter a unique sublicense.";
                }
                else
                {
                    jsret.Emsg = se.ErrorCode + ": " + se.Message;
                }
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }

            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Saves the general license header form. A checked LicenseContract posts "on"; an
        /// unchecked checkbox is not posted at all, so it stores 0. LicenseExpiration goes through
        /// FormatDate, so an empty or mismatched date stores NULL. LicenseType and Priceperlicense
        /// (decimal, current culture) must parse, or the request throws before the update.
        /// </summary>
        private static void UpdateInfo()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            var id = int.Parse(con.Request["id"]);
            string comments = con.Request["Comments"];
            string licensecontact = con.Request["LicenseContact"];
            int licensecontrac = (con.Request["LicenseContract"] == "on") ? 1 : 0;
            object licenseexpiration = FormatDate(con.Request["LicenseExpiration"]);
            string licenseowner = con.Request["LicenseOwner"];
            int licensetype = int.Parse(con.Request["LicenseType"]);
            string licensetypecomments = con.Request["LicenseTypeComments"];
            decimal priceperlicense = decimal.Parse(con.Request["Priceperlicense"]);

            string sql = "UPDATE tblLicenses SET Comments=@comment,LicenseContact=@contact,LicenseContract=@licensecontr,LicenseExpiration=@savedate,LicenseOwner=@owner,LicenseType=@licensetype,LicenseTypeComments=@licensetypecomments, Priceperlicense=@price WHERE LicenseidID=@id";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", id), DB.NewDBParameter("@comment", comments),
                DB.NewDBParameter("@contact", licensecontact), DB.NewDBParameter("@licensecontr", licensecontrac), DB.NewDBParameter("@savedate", licenseexpiration), DB.NewDBParameter("@owner", licenseowner),
                DB.NewDBParameter("@licensetype", licensetype), DB.NewDBParameter("@licensetypecomments", licensetypecomments), DB.NewDBParameter("@price", priceperlicense));
        }

        /// <summary>
        /// Formats a parseable date with the session user's DateFormatTime pattern and keeps the
        /// first 10 characters; unparseable text returns "". The formatted text must be at least 10
        /// characters long or Substring throws, and Session["Webuser"] must hold a WebUser.
        /// </summary>
        public static string FormatDateTime(string date)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            DateTime temp;
            return DateTime.TryParse(date, out temp) ? string.Format("{0:" + ((WebUser)con.Session["Webuser"]).DateFormatTime + "}", temp).Substring(0, 10) : "";

        }

        /// <summary>
        /// Turns user-typed date text into a database parameter value. An exact match of the
        /// session user's DateFormat, read with the invariant culture, returns the DateTime.
        /// Anything else, including null or empty text, returns DBNull.Value, so the column is
        /// stored as NULL.
        /// </summary>
        private static object FormatDate(string text)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            DateTime dt;
            {
                if (DateTime.TryParseExact(text, ((WebUser)con.Session["Webuser"]).DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    return dt;

                }

                return DBNull.Value;
            }
        }

        // SqlLicenses
        private static void GetSqlInformation(ref DataTable dtresults, ref DataTable datatypes)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            // Unlike the general and OS readers, the SQL readers catch failures and answer 500
            // with the message; dtresults and datatypes then keep what they held before.
            try
            {
                if (con.Request["id"] == "") return;

                var lid = int.Parse(con.Request["id"]);
                dtresults = DB.ExecuteDataset("SELECT * FROM  tblSqlLicenses WHERE LicenseID=@p1", DB.NewDBParameter("@p1", lid));

                // SQL license types come from tsysSqlLicenseTypes, a table separate from the
                // general tsyslicensetype.
                datatypes = DB.ExecuteDataset("SELECT * FROM tsysSqlLicenseTypes ORDER BY LicenseType");
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Answers a DataTables request with SQL Server instances on active assets that no
        /// tblSqlSubServers entry covers yet. Coverage uses LIKE: the instance's displayVersion + '
        /// ' + skuName is compared with the stored Name, and its asset name with the stored
        /// AssetName, so a stored entry containing % covers many instances. Paging, sort direction
        /// and JSON layout follow Getsoftwarelist.
        /// </summary>
        private static void GetSqlLicensesList()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            var id = int.Parse(con.Request["id"]);


            string sql;
            string sLimit;

            // The three paging values must be integers; a missing one throws before the query.
            int sEcho = int.Parse(con.Request.Params["sEcho"]);
            int pageSize = int.Parse(con.Request.Params["iDisplayLength"]);
            int startRow = int.Parse(con.Request.Params["iDisplayStart"]);
            string search = con.Request.Params["sSearch"];
            string search1 = "%" + con.Request["sSearch_1"] + "%";
            string search2 = "%" + con.Request["sSearch_2"] + "%";
            string search3 = "%" + con.Request["sSearch_3"] + "%";
            string sendDir = con.Request["sSortDir_0"];

            var searchCriteria1 = "";
            var searchCriteria2 = "";

            StringBuilder jsonObj = new StringBuilder();
            jsonObj.Clear();


            sql = "";
            sql += searchCriteria1;
            sql += searchCriteria2;
            sql += " tblSqlServers.displayVersion LIKE @p1 AND tblSqlServers.skuName LIKE @p2 AND tblAssets.AssetName LIKE @p3 ";
            //not the ones already licensed
            sql += " AND NOT EXISTS(SELECT Name, AssetName FROM tblSqlSubServers WHERE (tblSqlServers.displayVersion + ' ' + tblSqlServers.skuName) LIKE Name AND tblAssets.AssetName LIKE AssetName) ";
            // DISTINCT turns instances sharing version, skuName and asset name into a single row.
            sql = "Select distinct tblSqlServers.displayVersion, tblSqlServers.skuName, tblAssets.AssetName From tblSqlServers, tblAssets, tblAssetCustom WHERE tblSqlServers.AssetID = tblAssets.AssetID AND tblAssets.AssetID = tblAssetCustom.AssetID AND tblAssetCustom.State = 1 AND " + sql;

            // Sort index 0 picks displayVersion, 1 picks skuName, and anything else sorts by asset
            // name.
            switch (con.Request["iSortCol_0"])
            {
                case "0":
                    sql += "ORDER BY tblSqlServers.displayVersion"; break;
                case "1":
                    sql += "ORDER BY tblSqlServers.skuName"; break;
                default: sql += "ORDER BY tblAssets.AssetName"; break;
            }

            sql += sendDir == "desc" ? " DESC" : " ASC";

            // Only the column searches are bound: @p1 to @p3 here carry search1 to search3 for
            // version, skuName and asset name.
            var dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", search1), DB.NewDBParameter("@p2", search2), DB.NewDBParameter("@p3", search3));

            var iFilteredTotal = dt.Rows.Count;

            jsonObj.Clear();


            sLimit = String.Empty;

            var iTotal = iFilteredTotal;
            var iTotalDisplayRecords = iFilteredTotal;
            // Same in-memory Skip/Take paging and trailing-comma handling as Getsoftwarelist.
            foreach (DataRow rrr in dt.AsEnumerable().Skip(startRow).Take(pageSize))
            {

                jsonObj.Append("{");
                jsonObj.Append(string.Format("\"DT_RowId\":{0},", 0));
                jsonObj.Append(string.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" class=\"chksqlserv\"/>")));
                jsonObj.Append(string.Format("\"1\":{0},", JSONHelper.ToJSON((rrr["displayVersion"].ToString()))));
                jsonObj.Append(string.Format("\"2\":{0},", JSONHelper.ToJSON((rrr["skuName"].ToString()))));
                jsonObj.Append(string.Format("\"3\":{0},", JSONHelper.ToJSON((rrr["AssetName"].ToString()))));
                jsonObj.Append("\"4\":\"\"");


                jsonObj.Append("},");

            }

            sLimit = jsonObj.ToString();
            if (sLimit.Length > 1)
            {
                sLimit = sLimit.Remove(sLimit.Length - 1);
            }

            jsonObj.Clear();
            jsonObj.Append('{');
            jsonObj.Append("\"sEcho\": ");
            jsonObj.Append(sEcho);
            jsonObj.Append(',');
            jsonObj.Append("\"iTotalRecords\": ");
            jsonObj.Append(iTotal);
            jsonObj.Append(',');
            jsonObj.Append("\"iTotalDisplayRecords\": ");
            jsonObj.Append(iTotalDisplayRecords);
            jsonObj.Append(',');
            jsonObj.Append("\"aaData\": [");
            jsonObj.Append(sLimit);
            jsonObj.Append(']');
            jsonObj.Append('}');


            sLimit = jsonObj.ToString();
            con.Response.Clear();
            con.Response.Write(sLimit);
            con.Response.End();
        }

        /// <summary>
        /// Creates a SQL license named by the selected value with LicenseType 1, zero prices,
        /// counts and SharedCAL, and the current server time as expiration. The reply is [name, new
        /// id], with the id formatted in the invariant culture. An empty selected value writes
        /// nothing at all.
        /// </summary>
        private static void AddSqlLicense()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;

            string softwarename = con.Request["selected"];
            if (softwarename != "")
            {
                try
                {
                    string sql = "INSERT INTO tblSqlLicenses(LicenseType, PricePerServer, NrOfTerms, PricePerTerm, Name, SharedCAL, LicenseExpiration) VALUES(1, 0, 0, 0, @name, 0, @date)";

                    int nid;
                    DB.ExecuteInsert(sql, out nid, DB.NewDBParameter("@name", softwarename), DB.NewDBParameter("@date", DateTime.Now));

                    jsret.AddedRows.Add(new[] {
                    softwarename, nid.ToString(CultureInfo.InvariantCulture)});
                }
                catch (Exception ex)
                {
                    jsret.Error = true;
                    jsret.Emsg = ex.Message;
                    jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
                }
                con.Response.Write(jsret.GetJson());
            }
        }

        /// <summary>
        /// Deletes the SQL license row by LicenseID; failures answer 500 with the exception
        /// message.
        /// </summary>
        private static void DelSqlLicense()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            try
            {
                var id = int.Parse(con.Request["LicenseID"]);

                string sql = "DELETE tblSqlLicenses WHERE LicenseID=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Saves the SQL license header form posted back with getsqlinfo; any parse or database
        /// failure answers 500 with the message.
        /// </summary>
        private static void UpdateSqlInfo()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            try
            {
                var id = int.Parse(con.Request["id"]);
                var licensetype = int.Parse(con.Request["LicenseTypeSQL"]);
                string licensetypecomments = con.Request["LicenseTypeComments"];
                var sharedCALs = (con.Request["SharedCALs"] == "on") ? 1 : 0;
                // A missing NrOfTerms counts as 0, while a non-numeric one throws into the catch.
                int nrOfTerms = int.Parse(con.Request["NrOfTerms"] ?? "0");
                string comments = con.Request["Comments"];
                string licensecontact = con.Request["LicenseContact"];
                string licenseowner = con.Request["LicenseOwner"];
                object licenseExpiration = FormatDate(con.Request["LicenseExpirationSQL"]);

                // Which prices apply depends on the type, and a price that does not apply is
                // stored as 0 without being parsed. Types 1 and 4 keep the per-server price, and
                // every type except 1 keeps the per-term price: type 1 gives per-server only, type
                // 4 both, type 2 per-term only.
                decimal pricePerLicense = licensetype == 1 || licensetype == 4 ? decimal.Parse(con.Request["PriceperlicenseSQL"]) : 0;
                decimal pricePerTerm = licensetype != 1 ? decimal.Parse(con.Request["PricePerTerm"]) : 0;

                string sql = "UPDATE tblSqlLicenses SET PricePerServer=@priceperlicense, LicenseType=@licensetype, LicenseTypeComments=@licensetypecomments, SharedCAL=@sharedCAL, NrOfTerms=@nrofterms, PricePerTerm=@priceperterm, Comments=@comment, LicenseContact=@contact, LicenseOwner=@owner, LicenseExpiration=@licenseExpiration WHERE LicenseID=@id";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", id), DB.NewDBParameter("@priceperlicense", pricePerLicense),
                    DB.NewDBParameter("@licensetype", licensetype), DB.NewDBParameter("@licensetypecomments", licensetypecomments), DB.NewDBParameter("@sharedCAL", sharedCALs),
                    DB.NewDBParameter("@nrofterms", nrOfTerms), DB.NewDBParameter("@priceperterm", pricePerTerm), DB.NewDBParameter("@comment", comments),
                    DB.NewDBParameter("@contact", licensecontact), DB.NewDBParameter("@owner", licenseowner), DB.NewDBParameter("@licenseExpiration", licenseExpiration));
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Document rows of one SQL license, matched on LicenseID, with failures answered as 500.
        /// </summary>
        private static void GetSqlDocs(ref DataTable dtresults)
        {

            HttpContext context = HttpContext.Current;
            try 
            {
                if (context.Request["id"] == "") return;

                var lid = int.Parse(context.Request["id"]);
                dtresults = DB.ExecuteDataset("SELECT * FROM tblSqlLicenseDocs WHERE LicenseID=@p1", DB.NewDBParameter("@p1", lid));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// SQL counterpart of Deldoc: the Doclink arrives as LicensedocID, and failures, an unknown
        /// Doclink included, answer 500 with the message.
        /// </summary>
        private static void DelSqlDoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            try 
            {
                string id = con.Request["LicensedocID"];
                var dt = DB.ExecuteDataset("SELECT * FROM tblSqlLicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
                string directory = con.Server.MapPath("~") + @"\DOCS\Licenses\";
                string filename = dt.Rows[0]["Doclink"] + "_" + dt.Rows[0]["Docname"];
                DB.ExecuteNonQuery("DELETE FROM tblSqlLicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
                System.IO.File.Delete(directory + filename);
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Downloads a SQL license document with the same Doclink lookup and Doclink_Docname path
        /// as Getdocfile, against tblSqlLicenseDocs.
        /// </summary>
        private static void GetSqlDocfile()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            try
            {
                string id = con.Request["id"];

                var dt = DB.ExecuteDataset("SELECT * FROM tblSqlLicenseDocs WHERE Doclink=@id", DB.NewDBParameter("@id", id));
                string directory = con.Server.MapPath("~") + @"\DOCS\Licenses\";
                string filename = dt.Rows[0]["Doclink"] + "_" + dt.Rows[0]["Docname"];

                con.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + dt.Rows[0]["Docname"] + "\"");
                con.Response.ContentType = "application/octet-stream";
                con.Response.WriteFile(directory + filename);
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write("Error during getting file");
            }
        }

        /// <summary>
        /// Combines both SQL order tables into dtresults for one grid. Each table gets a
        /// ServerOrder bool column, false for normal orders and true for server orders, before the
        /// server rows are merged in. DelSqlOrder and EditSqlOrder use the server table only when
        /// serverorder is "1".
        /// </summary>
        private static void GetSqlOrders(ref DataTable dtresults)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            try
            {
                if (con.Request["id"] == "") return;

                var lid = int.Parse(con.Request["id"]);
                dtresults = DB.ExecuteDataset("SELECT * FROM tblSqlLicensesOrders WHERE LicenseID=@p1", DB.NewDBParameter("@p1", lid));
                // The flag column is added to both tables before the merge, so they share a schema
                // and the flag carries into dtresults.
                dtresults.Columns.Add("ServerOrder", typeof(bool));
                foreach (DataRow row in dtresults.Rows)
                {
                    row["ServerOrder"] = false;
                }
                var serverordertable = DB.ExecuteDataset("SELECT * FROM tblSqlLicensesServerOrders WHERE LicenseID=@p1", DB.NewDBParameter("@p1", lid));
                serverordertable.Columns.Add("ServerOrder", typeof(bool));
                foreach (DataRow rrr in serverordertable.Rows)
                {
                    rrr["ServerOrder"] = true;
                }
                dtresults.Merge(serverordertable);
            }
            catch (Exception ex) {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Deletes from the server or the normal SQL order table according to serverorder. A
        /// missing serverorder throws on ToString, and the catch answers 500.
        /// </summary>
        private static void DelSqlOrder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            try
            {
                var id = int.Parse(con.Request["Licenseorderid"]);
                if (con.Request["serverorder"].ToString(CultureInfo.InvariantCulture) == "1")
                {
                    string sqlserver = "DELETE tblSqlLicensesServerOrders WHERE Licenseorderid=@id";
                    DB.ExecuteNonQuery(sqlserver, DB.NewDBParameter("@id", id));
                }
                else
                {
                    string sql = "DELETE tblSqlLicensesOrders WHERE Licenseorderid=@id";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", id));
                }
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }

        }

        /// <summary>
        /// Renames a SQL license through the value field; there is no duplicate-name case, and any
        /// failure echoes originalvalue with Error set.
        /// </summary>
        private static void EditSqlLicense()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;

            try
            {
                string value = con.Request["value"];
                int id = int.Parse(con.Request["LicenseID"]);

                string sql = "UPDATE tblSqllicenses SET Name=@s WHERE LicenseID=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@s", value));

                jsret.AddedRows.Add(new[] { value });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }
            con.Response.Write(jsret.GetJson());
        }

        /// <summary>
        /// Updates a SQL order in the table picked by serverorder, with the same own-field-or-value
        /// fallback as Editorder. SQL orders have no Licensekey column, so none is read.
        /// </summary>
        private static void EditSqlOrder()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();

            string comments;
            string ordernumber;
            double priceperlicense;
            int numberoflicense;
            string orderdate;
            int id;
            try
            {
                id = int.Parse(con.Request["Licenseorderid"]);
                comments = con.Request["Comments"] ?? con.Request["value"];
                ordernumber = con.Request["Ordernumber"] ?? con.Request["value"];
                priceperlicense = double.Parse((con.Request["Priceperlicense"] ?? con.Request["value"]));
                numberoflicense = int.Parse(con.Request["Nrlicenses"] ?? con.Request["value"]);
                orderdate = (con.Request["Orderdate"] ?? con.Request["value"]);

                // The table name is only ever one of these two literals.
                var to = (con.Request["serverorder"].ToString(CultureInfo.InvariantCulture) == "1") ? "tblSqlLicensesServerOrders" : "tblSqlLicensesOrders"; ;

                string sql = "UPDATE " + to + " SET Comments=@p1,Ordernumber=@p3,Priceperlicense=@p4,Nrlicenses=@p5,Orderdate=@p6 WHERE Licenseorderid=@id";

                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", id), DB.NewDBParameter("@p1", comments), DB.NewDBParameter("@p3", ordernumber),
                    DB.NewDBParameter("@p4", priceperlicense), DB.NewDBParameter("@p5", numberoflicense), DB.NewDBParameter("@p6", FormatDate(orderdate)));

                jsret.AddedRows.Add(new[] { con.Request["value"] });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Comment edit for SQL license documents, keyed by the Doclink sent as LicensedocID.
        /// </summary>
        private static void EditSqlDoc()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;

            try
            {
                string id = con.Request["LicensedocID"];
                string value = con.Request["value"];
                DB.ExecuteNonQuery("UPDATE tblSqlLicenseDocs SET Comments=@p1 WHERE Doclink=@id",
                DB.NewDBParameter("@p1", value), DB.NewDBParameter("@id", id));

                jsret.AddedRows.Add(new[] { value });

            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });
            }

            con.Response.Write(jsret.GetJson());

        }

        /// <summary>
        /// Fills dtresults with a SQL license's sub-server entries, wildcard entries (Name
        /// containing %) last. The first query reads every entry; the second drops each entry whose
        /// Name matches any wildcard Name, which removes the wildcard entries themselves and the
        /// plain entries they cover. The wildcard rows are then appended.
        /// </summary>
        private static void ViewSqlSubServers(ref DataTable dtresults)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            try
            {

                if (con.Request["id"] == "") return;

                string sql;
                var lid = int.Parse(con.Request["id"]);
                var dtserversselected = DB.ExecuteDataset("SELECT * FROM tblSqlSubServers WHERE LicenseID=@p1 ORDER BY SubServerID ASC", DB.NewDBParameter("@p1", lid));
                sql = "SELECT * FROM tblSqlSubServers WHERE LicenseID=@p1 ";
                var parameters = new List<object> { DB.NewDBParameter("@p1", lid) };
                int namecount = 0;
                // Example: entries "Alpha One", "Al%" and "Beta" give one parameter @n1 = "Al%";
                // the second query returns only "Beta" and the loop below appends "Al%", so "Alpha
                // One" is not listed.
                foreach (DataRow row in dtserversselected.Rows)
                {
                    if (row["Name"].ToString().IndexOf('%') > -1)
                    {
                        namecount++;
                        sql += "AND Name NOT LIKE @n" + namecount + " ";
                        parameters.Add(DB.NewDBParameter("@n" + namecount, row["Name"].ToString()));
                    }
                }
                // The parameter list holds @p1 plus one @nN per wildcard entry, numbered from 1.
                dtresults = DB.ExecuteDataset(sql + "ORDER BY SubServerID ASC", parameters.ToArray());

                foreach (DataRow row in dtserversselected.Rows)
                {
                    if (row["Name"].ToString().IndexOf('%') > -1)
                    {
                        // ImportRow copies the row into dtresults; the columns line up because
                        // both queries select * from the same table.
                        dtresults.ImportRow(row);
                    }
                }
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Adds sub-server entries from selected, a JSON array of [displayVersion, skuName,
        /// assetName] triples. Name is stored as version and skuName joined by one space, the same
        /// form the LIKE coverage checks build. Reply rows are [name, new id, asset name].
        /// </summary>
        private static void AddSqlSubServer()
        {
            Page page = (Page)HttpContext.Current.Handler;
            JsReturnObject jsret = new JsReturnObject();
            HttpContext con = HttpContext.Current;

            try
            {

                var id = int.Parse(con.Request["id"]);

                JavaScriptSerializer deserializer = new JavaScriptSerializer();
                Array del = (Array)deserializer.Deserialize(con.Request["selected"], typeof(object[][]));
                foreach (var see in del)
                {
                    string display = ((Array)see).GetValue(0).ToString();
                    string skuname = ((Array)see).GetValue(1).ToString();
                    var assetname = ((Array)see).GetValue(2).ToString();
                    int nid;
                    DB.ExecuteInsert("INSERT INTO tblSqlSubServers(LicenseID,Name,AssetName) VALUES(@id,@name,@assetname)", out  nid, DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", display + " " + skuname), DB.NewDBParameter("@assetname", assetname));
                    jsret.AddedRows.Add(new[] { display + " " + skuname, nid.ToString(CultureInfo.InvariantCulture), assetname });

                }
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());
        }

        /// <summary>
        /// Changes an entry's Name and AssetName patterns, each taken from its own field or else
        /// value. First it searches for an existing instance that matches the new patterns and is
        /// already covered by another entry (SubServerID not this one); one such instance rejects
        /// the edit. SubServerID is parsed and looked up before the try, so a missing or unknown id
        /// throws out of the request.
        /// </summary>
        private static void EditSqlSubServer()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;
            JsReturnObject jsret = new JsReturnObject();
            string name = con.Request["Name"] ?? con.Request["value"];
            string assetname = con.Request["AssetName"] ?? con.Request["value"];
            int id = int.Parse(con.Request["SubServerID"]);

            var dtservers = DB.ExecuteDataset("SELECT LicenseID FROM tblSqlSubServers WHERE SubServerID=@subserverid", DB.NewDBParameter("@subserverid", int.Parse(con.Request["SubServerID"])));
            var licenseid = int.Parse(dtservers.Rows[0][0].ToString());

            try
            {
                // check whether these servers are already covered by another entry
            string sql = @"SELECT tblSqlServers.sqlServerId FROM tblSqlServers INNER JOIN tblAssets ON tblAssets.AssetID = tblSqlServers.AssetID 
                                    WHERE tblAssets.AssetName LIKE @p1 AND tblSqlServers.displayVersion + ' ' + tblSqlServers.skuName LIKE @p2 AND
                                    tblSqlServers.sqlServerId IN (SELECT tblSqlServers.sqlServerId FROM tblAssets INNER JOIN
                                      tblSqlServers ON tblAssets.AssetID = tblSqlServers.AssetID INNER JOIN tblSqlSubServers ON tblAssets.AssetName LIKE tblSqlSubServers.AssetName AND 
                                      tblSqlServers.displayVersion + ' ' + tblSqlServers.skuName LIKE tblSqlSubServers.Name WHERE tblSqlSubServers.SubServerID <> @p3)";
            // Example: another entry has AssetName "HOST1" and Name "Alpha%"; setting this entry
            // to Name "Alpha One" and AssetName "HOST1" finds the HOST1 instance whose version and
            // skuName form "Alpha One", so the edit is refused.
            var dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", assetname), DB.NewDBParameter("@p2", name), DB.NewDBParameter("@p3", id));
            if (dt.Rows.Count > 0)
            {
                // Thrown into the catch below, so the reply carries Error, this message and the
                // originalvalue echo.
                throw new Exception("Some of these servers have already been added.");
            }

            // Reached only when no instance covered by another entry was found.
            string sql3 = "UPDATE tblSqlSubServers SET Name=@name, AssetName=@assetname WHERE SubServerID=@p1";
                DB.ExecuteNonQuery(sql3, DB.NewDBParameter("@p1", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@assetname", assetname));

                jsret.AddedRows.Add(new[] { con.Request["value"] });
            }
            catch (Exception ex)
            {
                jsret.Error = true;
                jsret.Emsg = ex.Message;
                jsret.AddedRows.Add(new[] { con.Request["originalvalue"] });

            }
            con.Response.Write(jsret.GetJson());
        }

        /// <summary>
        /// Deletes one sub-server entry by SubServerID; failures answer 500 with the message.
        /// </summary>
        private static void DelSqlSubServer()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext con = HttpContext.Current;

            try
            {

                var id = int.Parse(con.Request["SubServerID"]);

                const string sql = "DELETE tblSqlSubServers WHERE SubServerID=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));
            }
            catch (Exception ex)
            {
                con.Response.StatusCode = 500;
                con.Response.Write(ex.Message);
            }
        }
    }
}
