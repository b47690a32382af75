/*
 * Imports a configuration exported as XML into the database, in three request stages that share
 * the parsed XmlDocument through the session key "xmlconfig". An upload postback checks the
 * extension, parses the XML and stores it. A second postback echoes the option checkboxes back as
 * JSON. A GET of the third stage fills the server drop-downs and sets the ref flags, and its
 * postback applies every section whose option flag is "1". Sections either delete and re-insert or
 * update (replace mode) or add only what is missing (merge mode). AddXmlRow turns an XML row into
 * an INSERT, and MapServer and getsrv translate server names from the XML to local servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    /// <summary>
    /// Static helper with no fields, so a request works only on the ref arguments, the HttpContext,
    /// the session and the database.
    /// </summary>
    public static class UpdateConfig
    {
        /// <summary>
        /// Picks a branch from the action request value together with IsPostBack. The action=update
        /// shortcut returns before scanservers is touched; every other call reloads scanservers
        /// first. multipleServers and customReports are assigned only in the non-postback
        /// importconfiguration3 branch and keep the caller's values everywhere else. Branches that
        /// answer a postback clear the response and write their own body, so the page output is
        /// replaced by that text.
        /// </summary>
        public static void Load(ref DataTable scanservers, ref bool multipleServers, ref bool customReports)
        {
            HttpContext ctx = HttpContext.Current;
            // Runs before any branch, so both the update shortcut and every import stage go
            // through the EditConfiguration role check.
            User.Current().CheckRoleRedirect(WebRole.EditConfiguration);
            WebUser usr = User.Current();
            // overwrite and sameServer are set only in the stage-three postback and read by every
            // section below.
            bool overwrite = false;
            bool sameServer = false;
            // servers holds the XML-to-local server mapping as "source,,target" strings. It stays
            // empty unless the stage-three postback fills it from the servernrs field.
            List<string> servers = new List<string>();

            // The update shortcut has no try block. A value that bool.Parse rejects (anything but
            // true/false in any case), or a missing value, throws out of Load before any write.
            if (ctx.Request["action"] == "update")
            {
                bool updatecheck = bool.Parse(ctx.Request["value"]);
                DB.ExecuteNonQuery("UPDATE TsysConfig SET UpdateCheck=@p1", DB.NewDBParameter("@p1", updatecheck));
                // Sets the TsysConfig column of the Config=1 row in tsysupdate to the current
                // time. The same stamp follows the other TsysConfig writes further down.
                DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
                return;
            }


            // The current handler is cast to Page so controls can be found by ID. Load therefore
            // has to run inside a Page request.
            Page page = (Page)HttpContext.Current.Handler;

            // Local scanning servers are read on every staged request. The stage-three GET
            // compares them with the XML servers, and the postback maps XML rows onto them.
            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers");

            // Stage one is a postback carrying the upload. On success the body is a script that
            // calls window.parent.closeIframe with the JSON of an empty JsReturnObject, so the
            // posting form is expected to sit in a child frame.
            if (page.IsPostBack && ctx.Request["action"] == "importconfiguration")
            {
                FileUpload FileXML = (FileUpload)page.FindControl("FileXML");

                JsReturnObject obj = new JsReturnObject();
                // Clear drops any buffered page output, so the script or error text becomes the
                // whole response body.
                ctx.Response.Clear();
                if ((FileXML.PostedFile != null) && (FileXML.PostedFile.ContentLength > 0))
                {
                    // The extension comes from the client-side file name and is lower-cased, so
                    // ".XML" also passes. After that, the content is judged only by whether
                    // XmlDocument can parse it.
                    string fExt = System.IO.Path.GetExtension(FileXML.FileName).ToLower();
                    try
                    {
                        if (fExt != ".xml")
                        {
                            throw new Exception("Only file extension .xml is allowed.");
                        }
                        XmlDocument e = new XmlDocument();
                        // With XmlResolver set to null, the parser does not fetch external DTDs or
                        // entities that the uploaded document refers to.
                        e.XmlResolver = null;
                        e.Load(FileXML.PostedFile.InputStream);
                        // The parsed document is kept in session, not the raw stream, for stages
                        // two and three. A new upload replaces it, and the stage-three postback
                        // removes it.
                        ctx.Session["xmlconfig"] = e;
                        ctx.Response.Write("<script>window.parent.closeIframe(" + obj.GetJson() + ");</script>");
                    }
                    catch (Exception eX)
                    {
                        // Any extension or parse error sends the browser back to the upload stage,
                        // with the exception message placed in the error query value.
                        ctx.Response.Write(eX.Message);
                        ctx.Response.Redirect("updateConfig.aspx?action=importconfiguration&error=" + eX.Message);
                    }
                }
                else
                {
                    // A missing or zero-length upload takes the same redirect with a fixed error
                    // value and stops here.
                    ctx.Response.Write("No file posted.");
                    ctx.Response.Redirect("updateConfig.aspx?action=importconfiguration&error=No_file_posted.");
                    return;
                }
            }
            else if (page.IsPostBack && ctx.Request["action"] == "importconfiguration2")
            {
                // Stage two turns the checkboxes into one 19-element row of "1"/"0" strings inside
                // AddedRows. Checkbox n lands at index n-1. Stage three reads the comma-separated
                // options value by the same 0 to 18 positions.
                JsReturnObject obj = new JsReturnObject();
                string[] row = new string[19];
                // i runs from 1 to 19 so row[i - 1] covers indices 0 to 18. If a CheckboxN control
                // is missing, FindControl yields null and reading Checked throws.
                for (int i = 1; i < 20; i++)
                    row[i - 1] = ((HtmlInputCheckBox)page.FindControl("Checkbox" + i)).Checked ? "1" : "0";
                obj.AddedRows.Add(row);
                ctx.Response.Clear();
                ctx.Response.Write(obj.GetJson());

            }
            else if (!page.IsPostBack && ctx.Request["action"] == "importconfiguration3")
            {
                // Stage-three GET: the mapping drop-downs are offered only when servers can
                // differ. That means more than one local server, more than one tsysASServers row
                // in the XML, or one of each with different names. Example: local SRV-A and XML
                // SRV-A give no drop-downs; local SRV-A and XML SRV-B do. The test reads
                // scanservers.Rows[0], so at least one local server row is expected, and the XML
                // must contain a tsysASServers row with a Servername child.
                if (scanservers.Rows.Count > 1 || ((XmlDocument)ctx.Session["xmlconfig"]).GetElementsByTagName("tsysASServers").Count > 1 || scanservers.Rows[0][0].ToString() != ((XmlDocument)ctx.Session["xmlconfig"]).GetElementsByTagName("tsysASServers")[0]["Servername"].InnerText)
                {
                    // newServer lists local server names and oldServer lists the XML's server
                    // names, each using the name as both value and text. These are the two sides
                    // of a source,,target mapping entry.
                    HtmlSelect newserver = (HtmlSelect)page.FindControl("newServer");
                    newserver.DataSource = scanservers;
                    newserver.DataValueField = "Servername";
                    newserver.DataTextField = "Servername";
                    newserver.DataBind();
                    HtmlSelect oldserver = (HtmlSelect)page.FindControl("oldServer");
                    foreach (XmlNode server in ((XmlDocument)ctx.Session["xmlconfig"]).GetElementsByTagName("tsysASServers"))
                        oldserver.Items.Add(new ListItem(server["Servername"].InnerText, server["Servername"].InnerText));
                    // multipleServers is raised only when a server-specific option is chosen:
                    // index 1 (scanning setup), 4 (server options) or 18 (e-mail alerts). These
                    // are the sections below that refuse to run in per-server mode without a
                    // mapping.
                    if (ctx.Request["options"].Split(',')[1] == "1"
                        || ctx.Request["options"].Split(',')[18] == "1"
                        || ctx.Request["options"].Split(',')[4] == "1")
                    {
                        if (scanservers.Rows.Count > 1 || ((XmlDocument)ctx.Session["xmlconfig"]).GetElementsByTagName("tsysASServers").Count > 1 || scanservers.Rows[0][0].ToString() != ((XmlDocument)ctx.Session["xmlconfig"]).GetElementsByTagName("tsysASServers")[0]["Servername"].InnerText)
                            multipleServers = true;
                    }
                }
                // customReports is set for option 17 or 18. Those are the two sections that read
                // chkCustomReports and may create missing reports.
                if (ctx.Request["options"].Split(',')[17] == "1" || ctx.Request["options"].Split(',')[18] == "1")
                    customReports = true;

            }
            else if (page.IsPostBack && ctx.Request["action"] == "importconfiguration3")
            {
                // Stage-three postback runs the import. The answer is plain text: empty when every
                // chosen section succeeds, otherwise one prefixed message per failed section.
                JsReturnObject obj = new JsReturnObject();
                ctx.Response.Clear();
                try
                {
                    // The document is removed from session before any work. A repeated post of
                    // this stage then finds no document, fails on the first lookup, and lands in
                    // the outer catch.
                    XmlDocument doc = (XmlDocument)ctx.Session["xmlconfig"];
                    ctx.Session["xmlconfig"] = null;
                    // Schemaversion must exist under TsysConfig and parse as an integer. Otherwise
                    // the import stops in the outer catch before any section writes.
                    int schemav = int.Parse(doc.GetElementsByTagName("TsysConfig")[0]["Schemaversion"].InnerText);

                    // chkOverwrite picks replace mode (delete then insert, or update in place)
                    // over merge mode (insert missing rows, fill empty values).
                    overwrite = ((HtmlInputCheckBox)page.FindControl("chkOverwrite")).Checked;
                    // chkCustomReports allows options 17 and 18 to create reports that have no
                    // local row yet, using the XML's makeview text.
                    bool overwriteReports = ((HtmlInputCheckBox)page.FindControl("chkCustomReports")).Checked;
                    // Per-server mode needs a multi-server situation on either side and the
                    // chkServers box. With one server on each side, sameServer stays false even
                    // when the box is checked.
                    sameServer = ((scanservers.Rows.Count > 1 || doc.GetElementsByTagName("tsysASServers").Count > 1) && ((HtmlInputCheckBox)page.FindControl("chkServers")).Checked);

                    // servernrs holds entries separated by "!!", each "xmlServer,,localServer".
                    // MapServer reads index 0 and getsrv reads index 1. An empty field gives an
                    // empty list, which getsrv treats as accept-all and MapServer as identity.
                    servers = ((HtmlInputHidden)page.FindControl("servernrs")).Value == "" ? new List<string>() : new List<string>(Regex.Split(((HtmlInputHidden)page.FindControl("servernrs")).Value, "!!"));
                    // A local target that is not itself the source of another entry gets an extra
                    // "target,,-999" entry. An XML server of that name then maps to -999, which
                    // getsrv rejects and AddXmlRow finds no server for. servers.Count is re-read
                    // each pass, so appended entries are checked too. Example: ["A,,B"] gains
                    // "B,,-999", then "-999,,-999" twice. The fourth entry finds the third as its
                    // match, and the loop ends with four entries.
                    for (int i = 0; i < servers.Count; i++)
                    {
                        bool foundmatch = false;
                        for (int j = 0; j < servers.Count; j++)
                        {
                            // Index 1 of entry i is compared with index 0 of every other entry.
                            // The i != j guard stops an entry such as "-999,,-999" from matching
                            // itself.
                            if (i != j && Regex.Split(servers[i], ",,")[1] == Regex.Split(servers[j], ",,")[0])
                            {
                                foundmatch = true;
                                break;
                            }

                        }
                        if (!foundmatch)
                            servers.Add(Regex.Split(servers[i], ",,")[1] + ",,-999");
                    }

                    // Flags are read by position, so the options value needs at least 19
                    // comma-separated items. An index past its end throws into the outer catch,
                    // which discards the messages collected so far.
                    string[] options = ctx.Request["options"].Split(',');
                    // Each section catches its own exceptions and adds "prefix : message". A
                    // failing section therefore does not stop the sections after it.
                    List<string> errormsgs = new List<string>();

                    // Option 0: credential settings in TsysConfig, the tsysCredentials rows and
                    // their domain, IP and asset links.
                    if (options[0] == "1")
                    {
                        try
                        {
                            // Tsysconfig
                            XmlNode cfg = doc.GetElementsByTagName("TsysConfig")[0];
                            // The eight columns are read as four login/password pairs. Stepping i
                            // by 2 relies on this order, with column i a login and column i + 1
                            // its password.
                            DataTable cfgcur = DB.ExecuteDataset("SELECT TOP 1 CredWindowsLogin, CredWindowsPassword, CredSSHLogin, CredSSHPassword, CredVMWareLogin, CredVMWarePassword, CredSNMPLogin, CredSNMPPassword FROM TsysConfig");
                            bool chgcfg = false;

                            for (int i = 0; i < 8; i += 2)
                            {
                                // In merge mode a pair is copied only when both of its local
                                // values are empty. The column name from cfgcur is used both as
                                // the XML element name and in the UPDATE text, so the XML element
                                // must carry exactly that name.
                                if (overwrite || (cfgcur.Rows[0][cfgcur.Columns[i].ColumnName].ToString() == "" && cfgcur.Rows[0][cfgcur.Columns[i + 1].ColumnName].ToString() == ""))
                                {
                                    DB.ExecuteNonQuery("UPDATE TsysConfig SET " + cfgcur.Columns[i].ColumnName + "=@p1, " + cfgcur.Columns[i + 1].ColumnName + "=@p2", DB.NewDBParameter("@p1", cfg[cfgcur.Columns[i].ColumnName].InnerText), DB.NewDBParameter("@p2", cfg[cfgcur.Columns[i + 1].ColumnName].InnerText));
                                    chgcfg = true;
                                }
                            }
                            if (chgcfg)
                                DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");

                            // The table is wiped only in replace mode outside per-server mode.
                            if (overwrite && !sameServer)
                                DB.ExecuteDataset("DELETE FROM tsysCredentials");
                            // Credentials & relations
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysCredentials"))
                            {
                                // credid is the local id that this credential's links are
                                // re-pointed to. It is either the new identity from AddXmlRow or
                                // the id of an existing row with the same Credname and Username.
                                int credid = 0;
                                // The same Credname/Username lookup decides whether to insert and,
                                // in the else branch, supplies the existing id.
                                if (overwrite || DB.ExecuteDataset("SELECT CredID FROM tsysCredentials WHERE Credname=@p1 AND Username=@p2", DB.NewDBParameter("@p1", node["Credname"].InnerText), DB.NewDBParameter("@p2", node["Username"].InnerText)).Rows.Count == 0)
                                {
                                    // In per-server mode nothing is inserted and credid stays 0
                                    // for new credentials. Otherwise aint -1 makes AddXmlRow skip
                                    // the first child element and return the id from
                                    // ExecuteInsert, and Blank is converted from bool text to 1/0.
                                    if (!sameServer)
                                        credid = AddXmlRow("tsysCredentials", -1, node.ChildNodes, new List<string>(new string[] { "Blank" }), new List<string>(), "");
                                }
                                else
                                    credid = int.Parse(DB.ExecuteDataset("SELECT CredID FROM tsysCredentials WHERE Credname=@p1 AND Username=@p2", DB.NewDBParameter("@p1", node["Credname"].InnerText), DB.NewDBParameter("@p2", node["Username"].InnerText)).Rows[0][0].ToString());

                                // Link tables are touched only outside per-server mode. Each link
                                // is matched to this credential by the XML's own CredID, then
                                // stored with the local credid.
                                if (!sameServer)
                                {
                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tsysDomainCredentials"))
                                    {
                                        if (node2["CredID"].InnerText == node["CredID"].InnerText)
                                        {
                                            // Replace mode inserts without a duplicate check.
                                            // Merge mode skips a link whose DomainName is already
                                            // linked to credid. IsWorkgroup becomes 1/0, and
                                            // Priority is passed as the XML text.
                                            if (overwrite || DB.ExecuteDataset("SELECT Priority FROM tsysDomainCredentials WHERE DomainName=@p1 AND CredID=@p2", DB.NewDBParameter("@p1", node2["DomainName"].InnerText), DB.NewDBParameter("@p2", credid)).Rows.Count == 0)
                                                DB.ExecuteDataset("INSERT tsysDomainCredentials (DomainName, CredID, Priority, IsWorkgroup) VALUES (@p1,@p2,@p3,@p4)", DB.NewDBParameter("@p1", node2["DomainName"].InnerText), DB.NewDBParameter("@p2", credid), DB.NewDBParameter("@p3", node2["Priority"].InnerText), DB.NewDBParameter("@p4", bool.Parse(node2["IsWorkgroup"].InnerText) ? 1 : 0));
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tsysUniqueIPCredentials"))
                                    {
                                        if (node2["CredID"].InnerText == node["CredID"].InnerText)
                                        {
                                            // IP-specific credentials follow the same rule, keyed
                                            // by IPAddress and the local credid.
                                            if (overwrite || DB.ExecuteDataset("SELECT Priority FROM tsysUniqueIPCredentials WHERE IPAddress=@p1 AND CredID=@p2", DB.NewDBParameter("@p1", node2["IPAddress"].InnerText), DB.NewDBParameter("@p2", credid)).Rows.Count == 0)
                                                DB.ExecuteDataset("INSERT tsysUniqueIPCredentials (IPAddress, CredID, Priority) VALUES (@p1,@p2,@p3)", DB.NewDBParameter("@p1", node2["IPAddress"].InnerText), DB.NewDBParameter("@p2", credid), DB.NewDBParameter("@p3", node2["Priority"].InnerText));
                                        }
                                    }
                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tsysUniqueWindowsCredentials"))
                                    {
                                        if (node2["CredID"].InnerText == node["CredID"].InnerText)
                                        {
                                            // Asset-specific credentials are keyed by AssetUnique
                                            // and the local credid and carry no priority.
                                            if (overwrite || DB.ExecuteDataset("SELECT CredID FROM tsysUniqueWindowsCredentials WHERE AssetUnique=@p1 AND CredID=@p2", DB.NewDBParameter("@p1", node2["AssetUnique"].InnerText), DB.NewDBParameter("@p2", credid)).Rows.Count == 0)
                                                DB.ExecuteDataset("INSERT tsysUniqueWindowsCredentials (AssetUnique, CredID) VALUES (@p1,@p2)", DB.NewDBParameter("@p1", node2["AssetUnique"].InnerText), DB.NewDBParameter("@p2", credid));
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures in option 0 are reported with prefix 0.
                            errormsgs.Add("0 : " + ex.Message);
                        }
                    }

                    // Option 6: IP locations and asset groups. Failures are reported with prefix
                    // 5.
                    if (options[6] == "1")
                    {
                        try
                        {
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysIPLocations");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysIPLocations"))
                            {
                                // Merge mode adds a location only if no row has the same StartIP
                                // and EndIP. aint 0 makes AddXmlRow keep the first element and run
                                // a plain insert.
                                if (overwrite || DB.ExecuteDataset("SELECT IPLocation FROM tsysIPLocations WHERE StartIP=@start AND EndIP=@end", DB.NewDBParameter("@start", node["StartIP"].InnerText), DB.NewDBParameter("@end", node["EndIP"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysIPLocations", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }

                            bool chg = false;
                            if (overwrite)
                            {
                                // Replace mode removes non-built-in local groups whose AssetGroup
                                // name does not appear in the XML. Matching is by name, not by id.
                                DataTable groups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Builtin <> 1");
                                foreach (DataRow group in groups.Rows)
                                {
                                    bool found = false;
                                    foreach (XmlNode node in doc.GetElementsByTagName("tblAssetGroups"))
                                    {
                                        if (node["AssetGroup"].InnerText == group["AssetGroup"].ToString())
                                        {
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroups WHERE AssetGroupID=@gid", DB.NewDBParameter("@gid", group["AssetGroupID"]));
                                        chg = true;
                                    }
                                }
                                if (chg)
                                    DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");
                            }

                            chg = false;
                            // Groups missing locally by name are inserted with id
                            // Max(AssetGroupID)+1; for example, 12 when the highest is 11.
                            // Existing groups are left as they are. The tsysAssetGroupScan section
                            // later resolves XML group ids through these names.
                            foreach (XmlNode node in doc.GetElementsByTagName("tblAssetGroups"))
                            {
                                if (DB.ExecuteDataset("SELECT AssetGroupID FROM tblAssetGroups WHERE AssetGroup=@name", DB.NewDBParameter("@name", node["AssetGroup"].InnerText)).Rows.Count == 0)
                                {
                                    int groupid = (int)DB.ExecuteScalar("SELECT Max(AssetGroupID) FROM tblAssetGroups") + 1;
                                    DB.ExecuteNonQuery("INSERT tblAssetGroups (AssetGroupID, AssetGroup, Builtin) VALUES (@p1,@p2,@p3)", DB.NewDBParameter("@p1", groupid), DB.NewDBParameter("@p2", node["AssetGroup"].InnerText), DB.NewDBParameter("@p3", 0));
                                    // The AssetGroups stamp is written on each insert and again
                                    // after the loop when chg is set.
                                    DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");
                                    chg = true;
                                }
                            }
                            if (chg)
                                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("5 : " + ex.Message);
                        }
                    }

                    // Option 1: per-server scanning setup. It covers scan flags, the do-not-scan
                    // list, domains, OUs, sites, workgroups, IP ranges and their credentials,
                    // schedules, ignored IPs and asset-group scans. Failures are reported with
                    // prefix 1.
                    if (options[1] == "1")
                    {
                        try
                        {
                            // In per-server mode the section needs at least one mapping entry.
                            // Without one it stops here and reports this message.
                            if (sameServer && servers.Count == 0)
                                throw new Exception("Scanning methods could not be altered since no server was selected.");
                            // Assetradar servers
                            bool chg = false;
                            // Only replace mode changes tsysASServers. Each local server accepted
                            // by getsrv takes workgroupscanning and activescanning as 1/0 from the
                            // first XML server that maps to it.
                            if (overwrite)
                            {
                                foreach (DataRow server in scanservers.Rows)
                                {
                                    if (getsrv(servers, server["Servername"].ToString()))
                                    {
                                        foreach (XmlNode node in doc.GetElementsByTagName("tsysASServers"))
                                        {
                                            if (MapServer(servers, node["Servername"].InnerText) == server["Servername"].ToString())
                                            {
                                                DB.ExecuteDataset("UPDATE tsysASServers SET workgroupscanning=@p1, activescanning=@p2 WHERE Servername=@p3", DB.NewDBParameter("@p1", bool.Parse(node["workgroupscanning"].InnerText) ? 1 : 0), DB.NewDBParameter("@p2", bool.Parse(node["activescanning"].InnerText) ? 1 : 0), DB.NewDBParameter("@p3", server["Servername"].ToString()));
                                                chg = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (chg)
                                DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

                            // Donotscan
                            chg = false;
                            // Do-not-scan entries are keyed by AssetName. Replace mode clears the
                            // table and sets chg even when the XML has no entries, so the
                            // DoNotScan stamp still moves.
                            if (overwrite)
                            {
                                DB.ExecuteDataset("DELETE FROM TsysDonotscan");
                                chg = true;
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("TsysDonotscan"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT AssetName FROM TsysDonotscan WHERE AssetName=@p1", DB.NewDBParameter("@p1", node["AssetName"].InnerText)).Rows.Count == 0)
                                {
                                    DB.ExecuteNonQuery("INSERT TsysDonotscan (Assetname) VALUES (@p1)", DB.NewDBParameter("@p1", node["AssetName"].InnerText));
                                    chg = true;
                                }
                            }
                            if (chg)
                                DB.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");

                            // Domains / OU / Sites / Workgroups
                            if (overwrite)
                            {
                                // Replace mode clears domains for every server, or in per-server
                                // mode only for each entry's target (index 1), the appended -999
                                // entries included.
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysASDomains");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysASDomains WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                DB.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysASDomains"))
                            {
                                // Servername is rewritten in the node itself, because AddXmlRow
                                // builds the INSERT from the node's children. The mapped name
                                // stays in the document for the rest of this request.
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                // Outside per-server mode every row is offered. AddXmlRow then
                                // drops rows whose Servername is not a local server.
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    // Domains are deduplicated by server, Domainname and
                                    // Netbiosname.
                                    if (overwrite || DB.ExecuteDataset("SELECT Domainname FROM tsysASDomains WHERE Servername=@p1 AND Domainname=@p2 AND Netbiosname=@p3", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Domainname"].InnerText), DB.NewDBParameter("@p3", node["Netbiosname"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysASDomains", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                                }
                            }

                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysASOU");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysASOU WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                DB.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysASOU"))
                            {
                                // OUs use the same mapping and server filter as domains and are
                                // deduplicated by server and OU text.
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    if (overwrite || DB.ExecuteDataset("SELECT OU FROM tsysASOU WHERE Servername=@p1 AND OU=@p2", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["OU"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysASOU", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                                }
                            }

                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysASSites");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysASSites WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                DB.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysASSites"))
                            {
                                // Sites use the same mapping and filter and are deduplicated by
                                // server, Sitename and NetbiosName.
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    if (overwrite || DB.ExecuteDataset("SELECT Sitename FROM tsysASSites WHERE Servername=@p1 AND Sitename=@p2 AND NetbiosName=@p3", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Sitename"].InnerText), DB.NewDBParameter("@p3", node["NetbiosName"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysASSites", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                                    // The ASSites stamp is written for every site row that passes
                                    // the server filter, whether or not a row was inserted.
                                    DB.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");
                                }
                            }

                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysASWorkgroups");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysASWorkgroups WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                DB.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysASWorkgroups"))
                            {
                                // Workgroups use the same mapping and filter and are deduplicated
                                // by server and Workgroup name.
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    if (overwrite || DB.ExecuteDataset("SELECT Workgroup FROM tsysASWorkgroups WHERE Servername=@p1 AND Workgroup=@p2", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Workgroup"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysASWorkgroups", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                                }
                            }

                            // IP Ranges
                            if (overwrite)
                            {
                                // IP scan ranges are cleared for all servers, or only for the
                                // mapped targets in per-server mode.
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysIPScanRanges");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysIPScanRanges WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysIPScanRanges"))
                            {
                                // The mapped Servername written here is what the range-credential
                                // lookup below reads back from this node.
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    // Ranges are deduplicated by server, Ipstart and Ipend.
                                    // AddXmlRow gets aint -1 for an identity insert, but
                                    // tsysIPScanRanges is the table for which the first element is
                                    // still kept. The listed flag elements become 1/0, and the
                                    // listed time elements become dates, or the current time when
                                    // unparseable.
                                    if (overwrite || DB.ExecuteDataset("SELECT IprangeID FROM tsysIPScanRanges WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Ipstart"].InnerText), DB.NewDBParameter("@p3", node["Ipend"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysIPScanRanges", -1, node.ChildNodes, new List<string>(new string[] { "Enabled", "IPIgnoreWindows", "DontPing", "ScanNow", "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7", "NoSSH", "Minutes", "Recurring" }), new List<string>(new string[] { "Day1time", "Day2time", "Day3time", "Day4time", "Day5time", "Day6time", "Day7time", "LastIPscan" }), "");
                                }
                            }

                            // IP Range credentials
                            if (overwrite)
                            {
                                // Range-credential links are rebuilt in replace mode. Both ends
                                // may have new local ids, so each link is resolved through natural
                                // keys.
                                DB.ExecuteNonQuery("DELETE FROM tsysIPRangeCredentials");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysIPRangeCredentials"))
                            {
                                // credid is found by locating the XML credential with the link's
                                // CredID, then the local row with its Credname and Username.
                                // Rows[0] throws if that credential has no local row, which ends
                                // the section.
                                int credid = 0;
                                foreach (XmlNode node2 in doc.GetElementsByTagName("tsysCredentials"))
                                {
                                    if (node2["CredID"].InnerText == node["CredID"].InnerText)
                                    {
                                        credid = int.Parse(DB.ExecuteDataset("SELECT CredID FROM tsysCredentials WHERE Credname=@p1 AND Username=@p2", DB.NewDBParameter("@p1", node2["Credname"].InnerText), DB.NewDBParameter("@p2", node2["Username"].InnerText)).Rows[0][0].ToString());
                                        break;
                                    }
                                }
                                // rangeid is resolved through the XML range with the link's
                                // IprangeID whose mapped server is accepted, then the local row
                                // with the same Ipstart, Ipend and server. It stays 0 when no XML
                                // range qualifies, and the link is then skipped.
                                int rangeid = 0;
                                foreach (XmlNode node2 in doc.GetElementsByTagName("tsysIPScanRanges"))
                                {
                                    if (getsrv(servers, MapServer(servers, node2["Servername"].InnerText)) && node2["IprangeID"].InnerText == node["IPrangeID"].InnerText)
                                    {
                                        rangeid = int.Parse(DB.ExecuteDataset("SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart=@p1 AND Ipend=@p2 AND Servername=@p3", DB.NewDBParameter("@p1", node2["Ipstart"].InnerText), DB.NewDBParameter("@p2", node2["Ipend"].InnerText), DB.NewDBParameter("@p3", MapServer(servers, node2["Servername"].InnerText))).Rows[0][0].ToString());
                                        break;
                                    }
                                }
                                // A link is inserted only when a range was resolved and the same
                                // range/credential pair is not stored yet. This also prevents
                                // duplicates within the XML.
                                if (rangeid != 0 && DB.ExecuteDataset("SELECT Priority FROM tsysIPRangeCredentials WHERE IPrangeID=@p1 AND CredID=@p2", DB.NewDBParameter("@p1", rangeid), DB.NewDBParameter("@p2", credid)).Rows.Count == 0)
                                    DB.ExecuteDataset("INSERT tsysIPRangeCredentials (IPrangeID,CredID,Priority) VALUES (@p1,@p2,@p3)", DB.NewDBParameter("@p1", rangeid), DB.NewDBParameter("@p2", credid), DB.NewDBParameter("@p3", node["Priority"].InnerText));
                            }

                            // ADSI & Subnet schedule config
                            if (overwrite)
                            {
                                // User schedules are cleared for all servers or only for the
                                // mapped targets. No tsysupdate stamp follows this delete.
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysUserSchedule");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysUserSchedule WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysUserSchedule"))
                            {
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    // User schedules are deduplicated by server, Scantarget and
                                    // Netbiosdomain. Day flags become 1/0, and day times and
                                    // LastScanned become dates.
                                    if (overwrite || DB.ExecuteDataset("SELECT ScheduleID FROM tsysUserSchedule WHERE Servername=@p1 AND Scantarget=@p2 AND Netbiosdomain=@p3", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Scantarget"].InnerText), DB.NewDBParameter("@p3", node["Netbiosdomain"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysUserSchedule", -1, node.ChildNodes, new List<string>(new string[] { "Enabled", "ScanNow", "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7" }), new List<string>(new string[] { "Day1time", "Day2time", "Day3time", "Day4time", "Day5time", "Day6time", "Day7time", "LastScanned" }), "");
                                }
                            }
                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysAdsischedule");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysAdsischedule WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysAdsischedule"))
                            {
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    // ADSI schedules add Scantype to the duplicate key and use the
                                    // same flag and date conversions as user schedules.
                                    if (overwrite || DB.ExecuteDataset("SELECT ScheduleID FROM tsysAdsischedule WHERE Servername=@p1 AND Scantype=@p2 AND Scantarget=@p3 AND Netbiosdomain=@p4", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Scantype"].InnerText), DB.NewDBParameter("@p3", node["Scantarget"].InnerText), DB.NewDBParameter("@p4", node["Netbiosdomain"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysAdsischedule", -1, node.ChildNodes, new List<string>(new string[] { "Enabled", "ScanNow", "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7" }), new List<string>(new string[] { "Day1time", "Day2time", "Day3time", "Day4time", "Day5time", "Day6time", "Day7time", "LastScanned" }), "");
                                }
                            }
                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsyslogschedule");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsyslogschedule WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                // The log schedule is the one schedule table whose delete is
                                // followed by a stamp.
                                DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsyslogschedule"))
                            {
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    // Log schedules are keyed like ADSI schedules. Only Enabled is
                                    // a flag and only LastScanned a date.
                                    if (overwrite || DB.ExecuteDataset("SELECT ScheduleID FROM tsyslogschedule WHERE Servername=@p1 AND Scantype=@p2 AND Scantarget=@p3 AND Netbiosdomain=@p4", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["Scantype"].InnerText), DB.NewDBParameter("@p3", node["Scantarget"].InnerText), DB.NewDBParameter("@p4", node["Netbiosdomain"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsyslogschedule", -1, node.ChildNodes, new List<string>(new string[] { "Enabled" }), new List<string>(new string[] { "LastScanned" }), "");
                                }
                            }

                            // Ignored IP's
                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysIPExclude");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysIPExclude WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysIPExclude"))
                            {
                                node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                {
                                    // Ignored IPs are keyed by server and IPaddress. aint 0 keeps
                                    // every element, including the first.
                                    if (overwrite || DB.ExecuteDataset("SELECT IPaddress FROM tsysIPExclude WHERE Servername=@p1 AND IPaddress=@p2", DB.NewDBParameter("@p1", node["Servername"].InnerText), DB.NewDBParameter("@p2", node["IPaddress"].InnerText)).Rows.Count == 0)
                                        AddXmlRow("tsysIPExclude", 0, node.ChildNodes, new List<string>(new string[] { "Enabled" }), new List<string>(new string[] { "LastScanned" }), "");
                                }
                            }

                            // Asset Group Scan
                            if (overwrite)
                            {
                                if (!sameServer)
                                    DB.ExecuteDataset("DELETE FROM tsysAssetGroupScan");
                                else
                                {
                                    foreach (string serv in servers)
                                        DB.ExecuteDataset("DELETE FROM tsysAssetGroupScan WHERE Servername=@name", DB.NewDBParameter("@name", Regex.Split(serv, ",,")[1]));
                                }
                                // The AssetGroupScan stamp is written only for the replace-mode
                                // delete. AddXmlRow stamps the inserts itself.
                                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
                            }
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysAssetGroupScan"))
                            {
                                // Rows with an AssetGroupID point to a group by the XML's id. That
                                // id is swapped for the local id of the group with the same name,
                                // so the name must exist locally (option 6 can add it); otherwise
                                // Rows[0] throws and ends the section.
                                if (node["AssetGroupID"] != null)
                                {
                                    node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblAssetGroups"))
                                    {
                                        if (node2["AssetGroupID"].InnerText == node["AssetGroupID"].InnerText)
                                        {
                                            node["AssetGroupID"].InnerText = DB.ExecuteDataset("SELECT AssetGroupID FROM tblAssetGroups WHERE AssetGroup=@name", DB.NewDBParameter("@name", node2["AssetGroup"].InnerText)).Rows[0][0].ToString();
                                            // The group id is rewritten before the server test. A
                                            // row for an unselected server leaves the group search
                                            // without inserting.
                                            if (sameServer && !getsrv(servers, node["Servername"].InnerText))
                                                break;
                                            // Group scans are deduplicated per local group id and
                                            // server.
                                            if (overwrite || DB.ExecuteDataset("SELECT AssetGroupScanID FROM tsysAssetGroupScan WHERE AssetGroupID=@agid AND Servername=@serv", DB.NewDBParameter("@agid", node["AssetGroupID"].InnerText), DB.NewDBParameter("@serv", node["Servername"].InnerText)).Rows.Count == 0)
                                                AddXmlRow("tsysAssetGroupScan", -1, node.ChildNodes, new List<string>(new string[] { "Enabled", "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7", "DNS", "Recurring", "Minutes" }), new List<string>(new string[] { "Day1time", "Day2time", "Day3time", "Day4time", "Day5time", "Day6time", "Day7time", "LastAssetTypescan" }), "");
                                            break;
                                        }
                                    }
                                }
                                else if (node["AssetGroupID"] == null)
                                {
                                    // Rows without AssetGroupID are per asset type and are
                                    // deduplicated by AssetType and server.
                                    node["Servername"].InnerText = MapServer(servers, node["Servername"].InnerText);
                                    if (!sameServer || getsrv(servers, node["Servername"].InnerText))
                                    {
                                        if (overwrite || DB.ExecuteDataset("SELECT AssetGroupScanID FROM tsysAssetGroupScan WHERE AssetType=@type AND Servername=@serv", DB.NewDBParameter("@type", node["AssetType"].InnerText), DB.NewDBParameter("@serv", node["Servername"].InnerText)).Rows.Count == 0)
                                            AddXmlRow("tsysAssetGroupScan", -1, node.ChildNodes, new List<string>(new string[] { "Enabled", "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7", "DNS", "Recurring", "Minutes" }), new List<string>(new string[] { "Day1time", "Day2time", "Day3time", "Day4time", "Day5time", "Day6time", "Day7time", "LastAssetTypescan" }), "");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures in option 1 are reported with prefix 1.
                            errormsgs.Add("1 : " + ex.Message);
                        }
                    }

                    // Option 2: ignored event codes, registry values and file checks. Failures are
                    // reported with prefix 2.
                    if (options[2] == "1")
                    {
                        try
                        {
                            // Ignored events
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsyseventignore");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsyseventignore"))
                            {
                                // Merge mode skips an ignored event whose Eventcode is already
                                // present.
                                if (overwrite || DB.ExecuteDataset("SELECT IgnoreID FROM tsyseventignore WHERE Eventcode=@code", DB.NewDBParameter("@code", node["Eventcode"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsyseventignore", -1, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }

                            // Register
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysRegistry");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysRegistry"))
                            {
                                // Registry entries match on Rootkey, RegPath and Regvalue. Enabled
                                // is converted to 1/0.
                                if (overwrite || DB.ExecuteDataset("SELECT RegID FROM tsysRegistry WHERE Rootkey=@key AND RegPath=@path AND Regvalue=@value", DB.NewDBParameter("@key", node["Rootkey"].InnerText), DB.NewDBParameter("@path", node["RegPath"].InnerText), DB.NewDBParameter("@value", node["Regvalue"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysRegistry", -1, node.ChildNodes, new List<string>(new string[] { "Enabled" }), new List<string>(), "");
                            }

                            // Files
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysFiles");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysFiles"))
                            {
                                // Searchfile is compared with LIKE, so % or _ in the XML value act
                                // as wildcards in the duplicate test.
                                if (overwrite || DB.ExecuteDataset("SELECT VersionID FROM tsysFiles WHERE Searchfile LIKE @file", DB.NewDBParameter("@file", node["Searchfile"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysFiles", -1, node.ChildNodes, new List<string>(new string[] { "Enabled" }), new List<string>(), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("2 : " + ex.Message);
                        }
                    }

                    // Option 3: wait times change only in replace mode, by updating the local row
                    // with the same CFGname. No rows are inserted. Failures are reported with
                    // prefix 3.
                    if (options[3] == "1")
                    {
                        try
                        {
                            // Waittime
                            if (overwrite)
                            {
                                foreach (XmlNode node in doc.GetElementsByTagName("tsysWaittime"))
                                    DB.ExecuteNonQuery("UPDATE tsysWaittime SET Waitdays=@p1, Trackchanges=@p2 WHERE CFGname=@p3", DB.NewDBParameter("@p1", node["Waitdays"].InnerText), DB.NewDBParameter("@p2", bool.Parse(node["Trackchanges"].InnerText) ? 1 : 0), DB.NewDBParameter("@p3", node["CFGname"].InnerText));
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("3 : " + ex.Message);
                        }
                    }

                    // Option 4: per-server settings, applied only in replace mode. Failures are
                    // also reported with prefix 3.
                    if (options[4] == "1")
                    {
                        try
                        {
                            if (sameServer && servers.Count == 0)
                                throw new Exception("Server options could not be altered since no server was selected.");
                            bool chg = false;
                            if (overwrite)
                            {
                                // Each local server accepted by getsrv takes its values from the
                                // first XML server that maps to it, then stops searching.
                                foreach (DataRow node in scanservers.Rows)
                                {
                                    if (getsrv(servers, node["Servername"].ToString()))
                                    {
                                        foreach (XmlNode node3 in doc.GetElementsByTagName("tsysASServers"))
                                        {
                                            // Elements missing from the XML fall back to fixed
                                            // values: 0 for flags, and the literal strings in the
                                            // parameter list for day counts, port and thread
                                            // counts, empty text for proxy fields. Flag elements
                                            // that are present must parse as bool.
                                            if (MapServer(servers, node3["Servername"].InnerText) == node["Servername"].ToString())
                                            {
                                                #region sql getting new server options
                                                //hosting Options
                                                DB.ExecuteDataset("UPDATE tsysASServers SET MAKEACTIVE=@p1, NACOMP=@p2, NACOMPDAYS=@p3, DELCOMP=@p4, DELCOMPDAYS=@p5, RMADCOMP=@p6, NAADCOMP=@p7, RMDICOMP=@p8, NADICOMP=@p9, REFRADCOMP=@p10, RMADUSER=@p11, RMDIUSER=@p12, REFRADUSERS=@p13, DELHIST=@p14, DELHISTDAYS=@p15, DELEVENTDAYS=@p16, DELSYSLOGDAYS=@p17, DELLOGONINFO=@p18,"
                                                        + "enableProxy=@p19, proxyName=@p20, proxyPort=@p21, enableProxyAuth=@p22, proxyLogin=@p23, proxyPassword=@p24, proxyDomain=@p25, enableWarrantyScanning=@p26,"
                                                        + "EVwarning=@p27, EVinfo=@p28, EVsuccess=@p29, EVfailure=@p30,"
                                                        + "Listenport=@p31, ConcurrentThreads=@p32, IPscanThreads=@p33"
                                                        + " WHERE Servername=@p34",
                                                        DB.NewDBParameter("@p1", node3["MAKEACTIVE"] == null ? 0 : (bool.Parse(node3["MAKEACTIVE"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p2", node3["NACOMP"] == null ? 0 : (bool.Parse(node3["NACOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p3", node3["NACOMPDAYS"] == null ? "1" : node3["NACOMPDAYS"].InnerText),
                                                        DB.NewDBParameter("@p4", node3["DELCOMP"] == null ? 0 : (bool.Parse(node3["DELCOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p5", node3["DELCOMPDAYS"] == null ? "1" : node3["DELCOMPDAYS"].InnerText),
                                                        DB.NewDBParameter("@p6", node3["RMADCOMP"] == null ? 0 : (bool.Parse(node3["RMADCOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p7", node3["NAADCOMP"] == null ? 0 : (bool.Parse(node3["NAADCOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p8", node3["RMDICOMP"] == null ? 0 : (bool.Parse(node3["RMDICOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p9", node3["NADICOMP"] == null ? 0 : (bool.Parse(node3["NADICOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p10", node3["REFRADCOMP"] == null ? 0 : (bool.Parse(node3["REFRADCOMP"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p11", node3["RMADUSER"] == null ? 0 : (bool.Parse(node3["RMADUSER"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p12", node3["RMDIUSER"] == null ? 0 : (bool.Parse(node3["RMDIUSER"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p13", node3["REFRADUSERS"] == null ? 0 : (bool.Parse(node3["REFRADUSERS"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p14", node3["DELHIST"] == null ? 0 : (bool.Parse(node3["DELHIST"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p15", node3["DELHISTDAYS"] == null ? "60" : node3["DELHISTDAYS"].InnerText),
                                                        DB.NewDBParameter("@p16", node3["DELEVENTDAYS"] == null ? "60" : node3["DELEVENTDAYS"].InnerText),
                                                        DB.NewDBParameter("@p17", node3["DELSYSLOGDAYS"] == null ? "30" : node3["DELSYSLOGDAYS"].InnerText),
                                                        DB.NewDBParameter("@p18", node3["DELLOGONINFO"] == null ? "240" : node3["DELLOGONINFO"].InnerText),
                                                        DB.NewDBParameter("@p19", node3["enableProxy"] == null ? 0 : (bool.Parse(node3["enableProxy"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p20", node3["proxyName"] == null ? "" : node3["proxyName"].InnerText),
                                                        DB.NewDBParameter("@p21", node3["proxyPort"] == null ? "0" : node3["proxyPort"].InnerText),
                                                        DB.NewDBParameter("@p22", node3["enableProxyAuth"] == null ? 0 : (bool.Parse(node3["enableProxyAuth"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p23", node3["proxyLogin"] == null ? "" : node3["proxyLogin"].InnerText),
                                                        DB.NewDBParameter("@p24", node3["proxyPassword"] == null ? "" : node3["proxyPassword"].InnerText),
                                                        DB.NewDBParameter("@p25", node3["proxyDomain"] == null ? "" : node3["proxyDomain"].InnerText),
                                                        DB.NewDBParameter("@p26", node3["enableWarrantyScanning"] == null ? 0 : (bool.Parse(node3["enableWarrantyScanning"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p27", node3["EVwarning"] == null ? 0 : (bool.Parse(node3["EVwarning"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p28", node3["EVinfo"] == null ? 0 : (bool.Parse(node3["EVinfo"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p29", node3["EVsuccess"] == null ? 0 : (bool.Parse(node3["EVsuccess"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p30", node3["EVfailure"] == null ? 0 : (bool.Parse(node3["EVfailure"].InnerText) ? 1 : 0)),
                                                        DB.NewDBParameter("@p31", node3["Listenport"] == null ? "9524" : node3["Listenport"].InnerText),
                                                        DB.NewDBParameter("@p32", node3["ConcurrentThreads"] == null ? "10" : node3["ConcurrentThreads"].InnerText),
                                                        DB.NewDBParameter("@p33", node3["IPscanThreads"] == null ? "10" : node3["IPscanThreads"].InnerText),
                                                        DB.NewDBParameter("@p34", node["Servername"].ToString())
                                                        );
                                                #endregion
                                                chg = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The AsServers stamp is written only if at least one server row
                                // was updated.
                                if (chg)
                                    DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("3 : " + ex.Message);
                        }
                    }

                    // Option 5: role members. Failures are reported with prefix 4.
                    if (options[5] == "1")
                    {
                        try
                        {
                            // Administrator templates
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysWebRoles"))
                            {
                                // Only roles with an AuthMembers element are considered. Merge
                                // mode keeps a role whose members are already set. The Rows[0]
                                // read needs a local role with the same AuthDescription, otherwise
                                // the section ends there.
                                if (node["AuthMembers"] != null)
                                {
                                    if (!overwrite && DB.ExecuteDataset("SELECT AuthMembers FROM tsysWebRoles WHERE AuthDescription=@desc", DB.NewDBParameter("@desc", node["AuthDescription"].InnerText)).Rows[0][0].ToString() != "")
                                        continue;
                                    DB.ExecuteNonQuery("UPDATE tsysWebRoles SET AuthMembers=@p1 WHERE AuthDescription=@p2", DB.NewDBParameter("@p1", node["AuthMembers"].InnerText), DB.NewDBParameter("@p2", node["AuthDescription"].InnerText));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("4 : " + ex.Message);
                        }
                    }

                    // Option 7: action path and wake command, custom asset states, asset links,
                    // custom field names and asset-type actions. Failures are reported with prefix
                    // 6.
                    if (options[7] == "1")
                    {
                        try
                        {
                            // Default settings / actions
                            XmlNode cfg = doc.GetElementsByTagName("TsysConfig")[0];
                            DataTable cfgcur = DB.ExecuteDataset("SELECT TOP 1 Actionpath, Wolcommand FROM TsysConfig");
                            bool chgcfg = false;

                            // Uses the same fill-if-empty rule as the credentials, but per column.
                            // In merge mode Actionpath or Wolcommand is copied only when the local
                            // value is empty.
                            for (int i = 0; i < 2; i++)
                            {
                                if (overwrite || cfgcur.Rows[0][cfgcur.Columns[i].ColumnName].ToString() == "")
                                {
                                    DB.ExecuteNonQuery("UPDATE TsysConfig SET " + cfgcur.Columns[i].ColumnName + "=@p1", DB.NewDBParameter("@p1", cfg[cfgcur.Columns[i].ColumnName].InnerText));
                                    chgcfg = true;
                                }
                            }
                            if (chgcfg)
                                DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");


                            // Only states above 9 are handled here. Lower states are left alone,
                            // and new states are numbered from 10 up.
                            DataTable states = DB.ExecuteDataset("SELECT * FROM tblState WHERE State > 9");
                            List<string> curstates = new List<string>();
                            foreach (DataRow state in states.Rows)
                            {
                                // Replace mode deletes custom states that no tblAssetCustom row
                                // uses. States still in use survive and go into curstates, so
                                // their names are not added twice.
                                if (overwrite && DB.ExecuteDataset("SELECT TOP 1 AssetID FROM tblAssetCustom WHERE State=@state", DB.NewDBParameter("@state", state["State"])).Rows.Count == 0)
                                {
                                    DB.ExecuteNonQuery("DELETE FROM tblState WHERE State=@state", DB.NewDBParameter("@state", state["State"]));
                                    continue;
                                }
                                curstates.Add(state["Statename"].ToString());
                            }

                            // XML states are matched by Statename. The XML's state number is not
                            // used.
                            foreach (XmlNode node in doc.GetElementsByTagName("tblState"))
                            {
                                int res = curstates.IndexOf(node["Statename"].InnerText);
                                if (curstates.IndexOf(node["Statename"].InnerText) < 0)
                                {
                                    // The new number is Max(State)+1, but at least 10. Example: a
                                    // highest state of 12 gives 13; a highest of 5 gives 10.
                                    int sint = (int)DB.ExecuteScalar("SELECT Max(State) FROM tblState") + 1;
                                    if (sint < 10) sint = 10;
                                    DB.ExecuteDataset("INSERT tblState (State, Statename) VALUES(@p1,@p2)", DB.NewDBParameter("@p1", sint), DB.NewDBParameter("@p2", node["Statename"].InnerText));
                                }
                            }

                            // Assetlinks
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysassetlinks");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysassetlinks"))
                            {
                                // Asset links are deduplicated by Vendor and Assetlink.
                                if (overwrite || DB.ExecuteDataset("SELECT Vendor FROM tsysassetlinks WHERE Vendor=@vendor AND Assetlink=@al", DB.NewDBParameter("@vendor", node["Vendor"].InnerText), DB.NewDBParameter("al", node["Assetlink"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysassetlinks", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }

                            // Display names
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysCustomNames"))
                            {
                                // Custom field names are only updated, in replace mode, on the
                                // local row with the same Customname. Nothing is inserted.
                                if (overwrite)
                                    DB.ExecuteDataset("UPDATE tsysCustomNames SET Displayname=@p1, [Type]=@p2, [Values]=@p3, [Info]=@p4 WHERE Customname=@p5", DB.NewDBParameter("@p1", node["Displayname"].InnerText), DB.NewDBParameter("@p2", node["Type"].InnerText), DB.NewDBParameter("@p3", node["Values"].InnerText), DB.NewDBParameter("@p4", node["Info"].InnerText), DB.NewDBParameter("@p5", node["Customname"].InnerText));
                            }

                            // Assettype Actions
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysactions");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysactions"))
                            {
                                // Asset-type actions are deduplicated by Action and Description.
                                if (overwrite || DB.ExecuteDataset("SELECT Action FROM tsysactions WHERE Action=@act AND Description=@desc", DB.NewDBParameter("@act", node["Action"].InnerText), DB.NewDBParameter("desc", node["Description"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysactions", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("6 : " + ex.Message);
                        }
                    }

                    // Option 8: user actions and administrator accounts. Failures are reported
                    // with prefix 7.
                    if (options[8] == "1")
                    {
                        try
                        {
                            // User Actions
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysuseractions");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysuseractions"))
                            {
                                // User actions are keyed by Action. enabled, confirmation and
                                // Advanced are converted from bool text.
                                if (overwrite || DB.ExecuteDataset("SELECT Action FROM tsysuseractions WHERE Action=@act", DB.NewDBParameter("@act", node["Action"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysuseractions", 0, node.ChildNodes, new List<string>(new string[] { "enabled", "confirmation", "Advanced" }), new List<string>(), "");
                            }

                            // Users
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysadmins");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysadmins"))
                            {
                                // Accounts are keyed by Domain and AdminName. aint -1 means the
                                // first child element is not inserted.
                                if (overwrite || DB.ExecuteDataset("SELECT ID FROM tsysadmins WHERE Domain=@dom AND AdminName=@aname", DB.NewDBParameter("@dom", node["Domain"].InnerText), DB.NewDBParameter("@aname", node["AdminName"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysadmins", -1, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("7 : " + ex.Message);
                        }
                    }

                    // Option 9: custom asset types. Failures are reported with prefix 8.
                    if (options[9] == "1")
                    {
                        try
                        {
                            // Assettypes
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysAssetTypes WHERE AssetType > 899");
                            // Replace mode deleted only types above 899. New types are numbered
                            // Max+1 but not below 900; for example, 905 gives 906 and 50 gives
                            // 900. The XML's AssetType value is used only in the duplicate check.
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysAssetTypes"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT AssetType FROM tsysAssetTypes WHERE AssetType=@at AND AssetTypename=@name", DB.NewDBParameter("@at", node["AssetType"].InnerText), DB.NewDBParameter("@name", node["AssetTypename"].InnerText)).Rows.Count == 0)
                                {
                                    int ati = (int)DB.ExecuteScalar("SELECT Max(AssetType) FROM tsysAssetTypes") + 1;
                                    if (ati < 900) ati = 900;
                                    DB.ExecuteDataset("INSERT tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48) VALUES(@p1,@p2,@p3,@p4,@p5)", DB.NewDBParameter("@p1", ati), DB.NewDBParameter("@p2", node["AssetTypename"].InnerText), DB.NewDBParameter("@p3", node["AssetTypeIcon10"].InnerText), DB.NewDBParameter("@p4", node["AssetTypeIcon16"].InnerText), DB.NewDBParameter("@p5", node["AssetTypeIcon48"].InnerText));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("8 : " + ex.Message);
                        }
                    }

                    // Option 10: non-standard relation types. Failures are reported with prefix 9.
                    if (options[10] == "1")
                    {
                        try
                        {
                            // Relationtypes
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysAssetRelationTypes WHERE Standard <> 1");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysAssetRelationTypes"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT Name FROM tsysAssetRelationTypes WHERE Name=@name AND ReverseName=@rname", DB.NewDBParameter("@name", node["Name"].InnerText), DB.NewDBParameter("@rname", node["ReverseName"].InnerText)).Rows.Count == 0)
                                {
                                    // rid stays 1 on an empty table. The TOP 1 probe avoids
                                    // casting the NULL that Max returns on no rows. Otherwise rid
                                    // is Max(RelationTypeID)+1, and inserted types get Standard=0.
                                    int rid = 1;
                                    if (DB.ExecuteDataset("SELECT TOP 1 RelationTypeID FROM tsysAssetRelationTypes").Rows.Count > 0)
                                        rid = (int)DB.ExecuteScalar("SELECT Max(RelationTypeID) FROM tsysAssetRelationTypes") + 1;
                                    string RelationTypeIcon48 = node["RelationTypeIcon48"].InnerText;
                                    DB.ExecuteDataset("INSERT tsysAssetRelationTypes (RelationTypeID, Name, Standard, RelationTypeIcon10, RelationTypeIcon16, RelationTypeIcon48, ReverseName) VALUES(@p1,@p2,0,@p3,@p4,@p5,@p6)",
                                        DB.NewDBParameter("@p1", rid),
                                        DB.NewDBParameter("@p2", node["Name"].InnerText),
                                        DB.NewDBParameter("@p3", node["RelationTypeIcon10"].InnerText),
                                        DB.NewDBParameter("@p4", node["RelationTypeIcon16"].InnerText),
                                        DB.NewDBParameter("@p5", node["RelationTypeIcon48"].InnerText),
                                        DB.NewDBParameter("@p6", node["ReverseName"].InnerText)
                                    );
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("9 : " + ex.Message);
                        }
                    }

                    // Option 11: web controls (tabs). Failures are reported with prefix 10.
                    if (options[11] == "1")
                    {
                        try
                        {
                            // Webcontrols (tabs)
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysWebcontrols WHERE IsDefault <> 1");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysWebcontrols"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT ControlID FROM tsysWebcontrols WHERE Path=@path", DB.NewDBParameter("@path", node["Path"].InnerText)).Rows.Count == 0)
                                {
                                    // Tabs are unique by Path. New ones get Max(ControlID)+1, but
                                    // at least 1000, and CanEdit and IsDefault come from bool
                                    // text.
                                    int ctlid = (int)DB.ExecuteScalar("SELECT Max(ControlID) FROM tsysWebcontrols") + 1;
                                    if (ctlid < 1000) ctlid = 1000;
                                    DB.ExecuteNonQuery("INSERT tsysWebcontrols (ControlID, ControlName, Path, Icon, CanEdit, IsDefault) VALUES (@p1,@p2,@p3,@p4,@p5,@p6)", DB.NewDBParameter("@p1", ctlid), DB.NewDBParameter("@p2", node["ControlName"].InnerText), DB.NewDBParameter("@p3", node["Path"].InnerText), DB.NewDBParameter("@p4", node["Icon"].InnerText), DB.NewDBParameter("@p5", bool.Parse(node["CanEdit"].InnerText) ? 1 : 0), DB.NewDBParameter("@p6", bool.Parse(node["IsDefault"].InnerText) ? 1 : 0));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("10 : " + ex.Message);
                        }
                    }

                    // Option 12: antivirus entries. Failures are reported with prefix 11.
                    if (options[12] == "1")
                    {
                        try
                        {
                            // Anti Virus
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysantivirus");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysantivirus"))
                            {
                                // Software is compared with LIKE, so pattern characters in the XML
                                // value widen the duplicate test.
                                if (overwrite || DB.ExecuteDataset("SELECT Software FROM tsysantivirus WHERE Software LIKE @sw", DB.NewDBParameter("@sw", node["Software"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tsysantivirus", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("11 : " + ex.Message);
                        }
                    }

                    // Option 13: software approval flags. Failures are reported with prefix 1.
                    if (options[13] == "1")
                    {
                        try
                        {
                            // Unauthorized software filter
                            foreach (XmlNode node in doc.GetElementsByTagName("tblSoftwareUni"))
                            {
                                DataTable dt = DB.ExecuteDataset("SELECT Approved FROM tblSoftwareUni WHERE softwareName=@sn", DB.NewDBParameter("@sn", node["softwareName"].InnerText));
                                // Only software already in tblSoftwareUni is updated; nothing is
                                // inserted. Merge mode changes a row only while its Approved value
                                // is "0".
                                if (dt.Rows.Count > 0)
                                {
                                    if (overwrite || dt.Rows[0][0].ToString() == "0")
                                        DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET Approved=@app WHERE softwareName=@sn", DB.NewDBParameter("@app", node["Approved"].InnerText), DB.NewDBParameter("@sn", node["softwareName"].InnerText));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("1 : " + ex.Message);
                        }

                    }

                    // Option 14: patch GUIDs, keyed by guid. Failures are reported with prefix 13.
                    if (options[14] == "1")
                    {
                        try
                        {
                            // Patch management
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tblSafeguids");
                            foreach (XmlNode node in doc.GetElementsByTagName("tblSafeguids"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT guid FROM tblSafeguids WHERE guid=@guid", DB.NewDBParameter("@guid", node["guid"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("tblSafeguids", 0, node.ChildNodes, new List<string>(), new List<string>(), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("13 : " + ex.Message);
                        }
                    }

                    // Option 15: serial keys, keyed by Product and Regkey, with Enabled and
                    // Variations as flags. Failures are reported with prefix 14.
                    if (options[15] == "1")
                    {
                        try
                        {
                            // Serial keys
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM TsysSerials");
                            foreach (XmlNode node in doc.GetElementsByTagName("TsysSerials"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT Product FROM TsysSerials WHERE Product=@prod AND Regkey=@key", DB.NewDBParameter("@prod", node["Product"].InnerText), DB.NewDBParameter("@key", node["Regkey"].InnerText)).Rows.Count == 0)
                                    AddXmlRow("TsysSerials", 0, node.ChildNodes, new List<string>(new string[] { "Enabled", "Variations" }), new List<string>(), "");
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("14 : " + ex.Message);
                        }
                    }

                    // Option 16: SQL, OS and general licenses with their child rows. Failures are
                    // reported with prefix 15.
                    if (options[16] == "1")
                    {
                        try
                        {
                            // Software Licenses (SQL & OEM & Licenses)
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tblSqlLicenses");
                            foreach (XmlNode node in doc.GetElementsByTagName("tblSqlLicenses"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT Name FROM tblSqlLicenses WHERE Name=@name", DB.NewDBParameter("@name", node["Name"].InnerText)).Rows.Count == 0)
                                {
                                    // The new license id from the identity insert becomes the
                                    // parent of the child rows. Children are matched by the XML's
                                    // LicenseID, and licid with changeint "LicenseID" makes
                                    // AddXmlRow store licid in that column instead of the XML
                                    // value.
                                    int licid = AddXmlRow("tblSqlLicenses", -1, node.ChildNodes, new List<string>(new string[] { "SharedCAL" }), new List<string>(new string[] { "LicenseExpiration" }), "");
                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSqlSubServers"))
                                    {
                                        if (node2["LicenseID"].InnerText == node["LicenseID"].InnerText)
                                        {
                                            // Sub-servers are deduplicated by Name (LIKE) and
                                            // AssetName.
                                            if (overwrite || DB.ExecuteDataset("SELECT Name FROM tblSqlSubServers WHERE Name LIKE @name AND AssetName=@aname", DB.NewDBParameter("@name", node2["Name"].InnerText), DB.NewDBParameter("@aname", node2["AssetName"].InnerText)).Rows.Count == 0)
                                                AddXmlRow("tblSqlSubServers", licid, node2.ChildNodes, new List<string>(), new List<string>(), "LicenseID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSqlLicensesOrders"))
                                    {
                                        if (node2["LicenseID"].InnerText == node["LicenseID"].InnerText)
                                        {
                                            // Orders and documents are inserted without a
                                            // duplicate check. They are reached only under a
                                            // license inserted in this pass, and Orderdate becomes
                                            // a date.
                                            AddXmlRow("tblSqlLicensesOrders", licid, node2.ChildNodes, new List<string>(), new List<string>(new string[] { "Orderdate" }), "LicenseID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSqlLicensesServerOrders"))
                                    {
                                        if (node2["LicenseID"].InnerText == node["LicenseID"].InnerText)
                                        {
                                            AddXmlRow("tblSqlLicensesServerOrders", licid, node2.ChildNodes, new List<string>(), new List<string>(new string[] { "Orderdate" }), "LicenseID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSqlLicenseDocs"))
                                    {
                                        if (node2["LicenseID"].InnerText == node["LicenseID"].InnerText)
                                        {
                                            AddXmlRow("tblSqlLicenseDocs", licid, node2.ChildNodes, new List<string>(), new List<string>(), "LicenseID");
                                        }
                                    }


                                }
                            }

                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tblOsLicenses");
                            foreach (XmlNode node in doc.GetElementsByTagName("tblOsLicenses"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT OS FROM tblOsLicenses WHERE OS=@os", DB.NewDBParameter("@os", node["OS"].InnerText)).Rows.Count == 0)
                                {
                                    // OS licenses follow the same parent/child pattern, keyed by
                                    // OS and linked through OSLicenseidID.
                                    int osid = AddXmlRow("tblOsLicenses", -1, node.ChildNodes, new List<string>(), new List<string>(), "");
                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblOssubLicenses"))
                                    {
                                        if (node2["OSLicenseidID"].InnerText == node["OSLicenseidID"].InnerText)
                                        {
                                            if (overwrite || DB.ExecuteDataset("SELECT OS FROM tblOssubLicenses WHERE OS LIKE @os", DB.NewDBParameter("@os", node2["OS"].InnerText)).Rows.Count == 0)
                                                AddXmlRow("tblOssubLicenses", osid, node2.ChildNodes, new List<string>(), new List<string>(), "OSLicenseidID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblOSSublicensesOrders"))
                                    {
                                        if (node2["OSLicenseidID"].InnerText == node["OSLicenseidID"].InnerText)
                                        {
                                            AddXmlRow("tblOSSublicensesOrders", osid, node2.ChildNodes, new List<string>(), new List<string>(new string[] { "Orderdate" }), "OSLicenseidID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblOSSublicenseDocs"))
                                    {
                                        if (node2["OSLicenseidID"].InnerText == node["OSLicenseidID"].InnerText)
                                        {
                                            AddXmlRow("tblOSSublicenseDocs", osid, node2.ChildNodes, new List<string>(), new List<string>(), "OSLicenseidID");
                                        }
                                    }


                                }
                            }


                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tblLicenses");
                            foreach (XmlNode node in doc.GetElementsByTagName("tblLicenses"))
                            {
                                if (overwrite || DB.ExecuteDataset("SELECT LicenseidID FROM tblLicenses WHERE softwareName=@sn", DB.NewDBParameter("@sn", node["softwareName"].InnerText)).Rows.Count == 0)
                                {
                                    // General licenses are keyed by softwareName. LicenseContract
                                    // is a flag and LicenseExpiration a date, and children are
                                    // linked through LicenseidID.
                                    int licid = AddXmlRow("tblLicenses", -1, node.ChildNodes, new List<string>(new string[] { "LicenseContract" }), new List<string>(new string[] { "LicenseExpiration" }), "");
                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSublicenses"))
                                    {
                                        if (node2["LicenseidID"].InnerText == node["LicenseidID"].InnerText)
                                        {
                                            if (overwrite || DB.ExecuteDataset("SELECT LicenseidID FROM tblSublicenses WHERE softwareName LIKE @sn", DB.NewDBParameter("@sn", node2["softwareName"].InnerText)).Rows.Count == 0)
                                                AddXmlRow("tblSublicenses", licid, node2.ChildNodes, new List<string>(), new List<string>(), "LicenseidID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSublicensesOrders"))
                                    {
                                        if (node2["LicenseidID"].InnerText == node["LicenseidID"].InnerText)
                                        {
                                            AddXmlRow("tblSublicensesOrders", licid, node2.ChildNodes, new List<string>(), new List<string>(new string[] { "Orderdate" }), "LicenseidID");
                                        }
                                    }

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tblSublicenseDocs"))
                                    {
                                        if (node2["LicenseidID"].InnerText == node["LicenseidID"].InnerText)
                                        {
                                            AddXmlRow("tblSublicenseDocs", licid, node2.ChildNodes, new List<string>(), new List<string>(), "LicenseidID");
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("15 : " + ex.Message);
                        }
                    }

                    // Option 17: report refresh and dashboard settings, report pages, and, with
                    // chkCustomReports, missing reports. Failures are reported with prefix 16.
                    if (options[17] == "1")
                    {
                        try
                        {
                            // Reports
                            XmlNode cfg = doc.GetElementsByTagName("TsysConfig")[0];
                            if (overwrite)
                            {
                                DB.ExecuteNonQuery("UPDATE TsysConfig SET Reportrefresh=@p1", DB.NewDBParameter("@p1", cfg["Reportrefresh"].InnerText));
                                // AssetDashboard is read from the XML's TsysConfig row and stored
                                // as 1/0 in the assetdashboard column.
                                DB.ExecuteNonQuery("UPDATE TsysConfig SET assetdashboard=@p1", DB.NewDBParameter("@p1", bool.Parse(cfg["AssetDashboard"].InnerText) ? 1 : 0));

                                DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");

                            }

                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysreportpages");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysreportpages"))
                            {
                                // A page is deduplicated by HomepageQuery and PageID. It is added
                                // directly when its report query exists locally.
                                if (overwrite || DB.ExecuteDataset("SELECT HomepageID FROM tsysreportpages WHERE HomepageQuery=@hpg AND PageID=@pid", DB.NewDBParameter("@hpg", node["HomepageQuery"].InnerText), DB.NewDBParameter("@pid", node["PageID"].InnerText)).Rows.Count == 0)
                                {
                                    if (DB.ExecuteDataset("SELECT Reporttitle FROM tsysreports WHERE ReportQuery=@p1", DB.NewDBParameter("@p1", node["HomepageQuery"].InnerText)).Rows.Count != 0)
                                        AddXmlRow("tsysreportpages", -1, node.ChildNodes, new List<string>(), new List<string>(), "");
                                    else if (overwriteReports)
                                    {
                                        // Otherwise, with chkCustomReports, the first XML report
                                        // with that query is created first: its makeview statement
                                        // runs, then its tsysreports row is inserted, then the
                                        // page. A report without makeview text is not created, and
                                        // its page is skipped.
                                        foreach (XmlNode node2 in doc.GetElementsByTagName("tsysreports"))
                                        {
                                            if (node2["Reportquery"].InnerText == node["HomepageQuery"].InnerText)
                                            {
                                                if (node2["makeview"] != null && node2["makeview"].InnerText != "")
                                                {
                                                    DB.ExecuteNonQuery(node2["makeview"].InnerText);
                                                    // Created must parse as a date. Missing CreatedBy,
                                                    // ChangedBy or Permissions are stored as empty
                                                    // strings.
                                                    DB.ExecuteDataset("INSERT tsysreports (Reportquery, Reporttitle, Created, CreatedBy, ChangedBy, Permissions) VALUES (@p1,@p2,@p3,@p4,@p5,@p6)", DB.NewDBParameter("@p1", node2["Reportquery"].InnerText), DB.NewDBParameter("@p2", node2["Reporttitle"].InnerText), DB.NewDBParameter("@p3", DateTime.Parse(node2["Created"].InnerText)), DB.NewDBParameter("@p4", node2["CreatedBy"] == null ? "" : node2["CreatedBy"].InnerText), DB.NewDBParameter("@p5", node2["ChangedBy"] == null ? "" : node2["ChangedBy"].InnerText), DB.NewDBParameter("@p6", node2["Permissions"] == null ? "" : node2["Permissions"].InnerText));
                                                    AddXmlRow("tsysreportpages", -1, node.ChildNodes, new List<string>(), new List<string>(), "");
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("16 : " + ex.Message);
                        }
                    }

                    // Option 18: SMTP and alert-report settings per server, mail groups, event
                    // alerts with filters, and report mail settings. Failures are reported with
                    // prefix 17.
                    if (options[18] == "1")
                    {
                        try
                        {
                            if (sameServer && servers.Count == 0)
                                throw new Exception("E-mail alerts could not be altered since no server was selected.");

                            if (overwrite)
                            {
                                bool chg = false;
                                // Unlike options 1 and 4, this loop starts from the XML's servers.
                                // Each is mapped and must exist locally, and in per-server mode it
                                // must also be selected. Several XML servers mapping to one local
                                // server update it in turn, and the last one wins.
                                foreach (XmlNode node3 in doc.GetElementsByTagName("tsysASServers"))
                                {
                                    string srv = MapServer(servers, node3["Servername"].InnerText);
                                    if (DB.ExecuteDataset("SELECT Servername FROM tsysASServers WHERE Servername=@p1", DB.NewDBParameter("@p1", srv)).Rows.Count != 0)
                                    {
                                        if (!sameServer || getsrv(servers, srv))
                                        {
                                            // Day1timerep to Day7timerep go through DateTime.Parse
                                            // with no fallback, so a server element lacking them
                                            // fails the section. Other missing elements become 0
                                            // or an empty string.
                                            DB.ExecuteDataset("UPDATE tsysASServers SET SMTPUseSSL=@p1,SMTPFROM=@p2,SMTPFROMDISPLAY=@p3,SMTPserver=@p4,SMTPport=@p5,SendEventalerts=@p6,SMTPAuthenticate=@p7,Day1rep=@p8,Day2rep=@p9,Day3rep=@p10,Day4rep=@p11,Day5rep=@p12,Day6rep=@p13,Day7rep=@p14,Day1timerep=@p15,Day2timerep=@p16,Day3timerep=@p17,Day4timerep=@p18,Day5timerep=@p19,Day6timerep=@p20,Day7timerep=@p21,SendAlertreports=@p22,SMTPPassword=@p23,SMTPUsername=@p24 WHERE Servername=@p25",
                                                DB.NewDBParameter("@p1", node3["SMTPUseSSL"] == null ? 0 : (bool.Parse(node3["SMTPUseSSL"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p2", node3["SMTPFROM"] != null ? node3["SMTPFROM"].InnerText : ""),
                                                DB.NewDBParameter("@p3", node3["SMTPFROMDISPLAY"] != null ? node3["SMTPFROMDISPLAY"].InnerText : ""),
                                                DB.NewDBParameter("@p4", node3["SMTPserver"] != null ? node3["SMTPserver"].InnerText : ""),
                                                DB.NewDBParameter("@p5", node3["SMTPport"] != null ? node3["SMTPport"].InnerText : ""),
                                                DB.NewDBParameter("@p6", node3["SendEventalerts"] == null ? 0 : (bool.Parse(node3["SendEventalerts"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p7", node3["SMTPAuthenticate"] == null ? 0 : (bool.Parse(node3["SMTPAuthenticate"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p8", node3["Day1rep"] == null ? 0 : (bool.Parse(node3["Day1rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p9", node3["Day2rep"] == null ? 0 : (bool.Parse(node3["Day2rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p10", node3["Day3rep"] == null ? 0 : (bool.Parse(node3["Day3rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p11", node3["Day4rep"] == null ? 0 : (bool.Parse(node3["Day4rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p12", node3["Day5rep"] == null ? 0 : (bool.Parse(node3["Day5rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p13", node3["Day6rep"] == null ? 0 : (bool.Parse(node3["Day6rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p14", node3["Day7rep"] == null ? 0 : (bool.Parse(node3["Day7rep"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p15", DateTime.Parse(node3["Day1timerep"].InnerText)),
                                                DB.NewDBParameter("@p16", DateTime.Parse(node3["Day2timerep"].InnerText)),
                                                DB.NewDBParameter("@p17", DateTime.Parse(node3["Day3timerep"].InnerText)),
                                                DB.NewDBParameter("@p18", DateTime.Parse(node3["Day4timerep"].InnerText)),
                                                DB.NewDBParameter("@p19", DateTime.Parse(node3["Day5timerep"].InnerText)),
                                                DB.NewDBParameter("@p20", DateTime.Parse(node3["Day6timerep"].InnerText)),
                                                DB.NewDBParameter("@p21", DateTime.Parse(node3["Day7timerep"].InnerText)),
                                                DB.NewDBParameter("@p22", node3["SendAlertreports"] == null ? 0 : (bool.Parse(node3["SendAlertreports"].InnerText) ? 1 : 0)),
                                                DB.NewDBParameter("@p23", node3["SMTPPassword"] != null ? node3["SMTPPassword"].InnerText : ""),
                                                DB.NewDBParameter("@p24", node3["SMTPUsername"] != null ? node3["SMTPUsername"].InnerText : ""),
                                                DB.NewDBParameter("@p25", srv)
                                                );
                                            chg = true;
                                        }
                                    }
                                }
                                if (chg)
                                    DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
                            }

                            // Mail groups
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysMailgroups");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysMailgroups"))
                            {
                                // Mail groups are keyed by Mailgroup name, and Members is copied
                                // as text.
                                if (overwrite || DB.ExecuteDataset("SELECT Mailgroup FROM tsysMailgroups WHERE Mailgroup=@mg", DB.NewDBParameter("@mg", node["Mailgroup"].InnerText)).Rows.Count == 0)
                                    DB.ExecuteDataset("INSERT tsysMailgroups (Mailgroup, Members) VALUES (@mg,@mm)", DB.NewDBParameter("@mg", node["Mailgroup"].InnerText), DB.NewDBParameter("@mm", node["Members"].InnerText));
                            }

                            // Alerts
                            if (overwrite)
                                DB.ExecuteDataset("DELETE FROM tsysEventAlerts");
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysEventAlerts"))
                            {
                                // The duplicate test depends on whether Mailgroup is present. With
                                // one, Alertname and Mailgroup must both match. Without one, the
                                // local row must have a NULL Mailgroup, because an equality test
                                // never matches NULL in SQL.
                                if (overwrite || (node["Mailgroup"] != null ? (DB.ExecuteDataset("SELECT Alertname FROM tsysEventAlerts WHERE Alertname=@an AND Mailgroup=@mg",
                                    DB.NewDBParameter("@an", node["Alertname"].InnerText),
                                    DB.NewDBParameter("@mg", node["Mailgroup"] == null ? "" : node["Mailgroup"].InnerText)).Rows.Count == 0)
                                    : (DB.ExecuteDataset("SELECT Alertname FROM tsysEventAlerts WHERE Alertname=@an AND Mailgroup IS NULL",
                                    DB.NewDBParameter("@an", node["Alertname"].InnerText)).Rows.Count == 0)))
                                {
                                    int id = 0;
                                    // The INSERT is assembled so that Enabled and Mailgroup are
                                    // written only when the XML has them. Otherwise those columns
                                    // get the table's default or NULL.
                                    string s1 = "INSERT tsysEventAlerts (Alertname ";
                                    string s2 = ") VALUES (@nm";
                                    List<object> sqlpars = new List<object>();
                                    sqlpars.Add(DB.NewDBParameter("@nm", node["Alertname"].InnerText));
                                    if (node["Enabled"] != null)
                                    {
                                        s1 += ",Enabled";
                                        s2 += ",@en";
                                        sqlpars.Add(DB.NewDBParameter("@en", node["Enabled"].InnerText));
                                    }
                                    if (node["Mailgroup"] != null)
                                    {
                                        s1 += ",Mailgroup";
                                        s2 += ",@mg";
                                        sqlpars.Add(DB.NewDBParameter("@mg", node["Mailgroup"].InnerText));
                                    }

                                    // ExecuteInsert returns the new alert id in id. The filters
                                    // below use it instead of the XML's AlertID.
                                    DB.ExecuteInsert(s1 + s2 + ")", out id, sqlpars.ToArray());

                                    foreach (XmlNode node2 in doc.GetElementsByTagName("tsysEventfilter"))
                                    {
                                        // Filters belong to an alert through the XML's AlertID and
                                        // are inserted only for alerts created in this pass.
                                        if (node2["AlertID"].InnerText == node["AlertID"].InnerText)
                                        {
                                            DB.ExecuteDataset("INSERT tsysEventfilter (AlertID,Compare,Operator,Comparevalue) VALUES (@aid,@comp,@op,@compv)",
                                                DB.NewDBParameter("@aid", id),
                                                DB.NewDBParameter("@comp", node2["Compare"].InnerText),
                                                DB.NewDBParameter("@op", node2["Operator"].InnerText),
                                                DB.NewDBParameter("@compv", node2["Comparevalue"].InnerText)
                                            );
                                        }
                                    }

                                }
                            }

                            // Reports
                            foreach (XmlNode node in doc.GetElementsByTagName("tsysreports"))
                            {
                                // Report rows without a Reportquery element are ignored.
                                if (node["Reportquery"] != null)
                                {
                                    // A missing report is created only with chkCustomReports, from
                                    // the first XML report with the same query, and only if that
                                    // report has makeview text.
                                    if (DB.ExecuteDataset("SELECT Reporttitle FROM tsysreports WHERE ReportQuery=@p1", DB.NewDBParameter("@p1", node["Reportquery"].InnerText)).Rows.Count == 0)
                                    {
                                        if (overwriteReports)
                                        {
                                            foreach (XmlNode node2 in doc.GetElementsByTagName("tsysreports"))
                                            {
                                                if (node2["Reportquery"].InnerText == node["Reportquery"].InnerText)
                                                {
                                                    if (node2["makeview"] != null && node2["makeview"].InnerText != "")
                                                    {
                                                        DB.ExecuteNonQuery(node2["makeview"].InnerText);
                                                        DB.ExecuteDataset("INSERT tsysreports (Reportquery, Reporttitle, Created, CreatedBy, ChangedBy, Permissions) VALUES (@p1,@p2,@p3,@p4,@p5,@p6)", DB.NewDBParameter("@p1", node2["Reportquery"].InnerText), DB.NewDBParameter("@p2", node2["Reporttitle"].InnerText), DB.NewDBParameter("@p3", DateTime.Parse(node2["Created"].InnerText)), DB.NewDBParameter("@p4", node2["CreatedBy"] == null ? "" : node2["CreatedBy"].InnerText), DB.NewDBParameter("@p5", node2["ChangedBy"] == null ? "" : node2["ChangedBy"].InnerText), DB.NewDBParameter("@p6", node2["Permissions"] == null ? "" : node2["Permissions"].InnerText));
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (node["Mailgroup"] != null)
                                    {
                                        // Mailgroup is set in replace mode, or in merge mode when
                                        // some local row with this query has an empty Mailgroup.
                                        // In merge mode a report with no local row gets no update,
                                        // because Any over zero rows is false.
                                        if ((overwrite || DB.ExecuteDataset("SELECT Mailgroup FROM tsysreports WHERE Reportquery=@query", DB.NewDBParameter("@query", node["Reportquery"].InnerText)).Rows.Cast<DataRow>().Any(r => r[0].ToString() == "")))
                                            DB.ExecuteNonQuery("UPDATE tsysreports SET Mailgroup=@grp WHERE Reportquery=@query", DB.NewDBParameter("@grp", node["Mailgroup"].InnerText), DB.NewDBParameter("@query", node["Reportquery"].InnerText));
                                    }
                                    if (node["Sendmail"] != null)
                                    {
                                        // Sendmail changes only in replace mode and is stored as
                                        // 1/0.
                                        if (overwrite)
                                            DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail=@grp WHERE Reportquery=@query", DB.NewDBParameter("@grp", bool.Parse(node["Sendmail"].InnerText) ? 1 : 0), DB.NewDBParameter("@query", node["Reportquery"].InnerText));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errormsgs.Add("17 : " + ex.Message);
                        }
                    }

                    // The body is empty on success; otherwise it holds the messages separated by
                    // "\n\r", each starting with its section prefix.
                    if (errormsgs.Count == 0)
                        ctx.Response.Write("");
                    else
                    {
                        for (int i = 0; i < errormsgs.Count; i++)
                            ctx.Response.Write((i > 0 ? "\n\r" : "") + errormsgs[i]);
                    }

                }
                catch (Exception Sqlex)
                {
                    // Failures outside the sections, such as a missing document, a bad
                    // Schemaversion or a short options list, come back as the bare message with no
                    // prefix.
                    ctx.Response.Write(Sqlex.Message);
                }
                return;
            }
        }

        /// <summary>
        /// Adds xml tags to the database
        /// </summary>
        /// <param name="table">Table in database</param>
        /// <param name="aint">ID if being used for a different table</param>
        /// <param name="tags">child nodes of the xml row to insert</param>
        /// <param name="boolcols">any columns that are non 0/1 in database but returns bool when tags are read</param>
        /// <param name="datetimecols">any columns whose values are parsed as dates</param>
        private static int AddXmlRow(string table, int aint, XmlNodeList tags, List<string> boolcols, List<string> datetimecols, string changeint)
        {
            // Builds one INSERT from the row's child elements in document order. Element names
            // become column names, and "@p" plus the element position becomes the parameter name.
            // Example: table tsysCredentials, aint -1, children CredID, Credname, Username give
            // "INSERT tsysCredentials(Credname,Username) VALUES (@p1,@p2)", because a nonzero aint
            // skips the first element.
            bool shouldexit = false;
            string query = "", queryvalues = "";
            List<object> sqlparams = new List<object>();
            for (int i = 0; i < tags.Count; i++)
            {
                // A Servername child that names no local tsysASServers row cancels the whole
                // insert, and the method returns 0. This is how rows mapped to -999 or to unknown
                // servers are dropped.
                if (tags[i].Name == "Servername")
                {
                    if (DB.ExecuteDataset("SELECT Servername FROM tsysASServers WHERE Servername=@nm",
                        DB.NewDBParameter("@nm", tags[i].InnerText)).Rows.Count == 0)
                    {
                        shouldexit = true;
                        break;
                    }
                }

                if (query == "")
                {
                    // The first element opens the column list unless aint is nonzero, in which
                    // case it is skipped; for tsysIPScanRanges it is kept anyway. Parameter
                    // numbers follow element positions either way, so @p1 without @p0 is expected.
                    if (aint == 0 || i > 0 || table == "tsysIPScanRanges")
                    {
                        query = "INSERT " + table + "(" + tags[i].Name;
                        queryvalues += ") VALUES (@p" + i;

                        // A positive aint replaces the value of the element named by changeint,
                        // which links a child row to its new parent. An aint of -1 never takes
                        // this path.
                        if (aint > 0 && changeint == tags[i].Name)
                            sqlparams.Add(DB.NewDBParameter("@p" + i, aint));
                        else if (boolcols.Contains(tags[i].Name))
                            sqlparams.Add(DB.NewDBParameter("@p" + i, bool.Parse(tags[i].InnerText) ? 1 : 0));
                        else if (datetimecols.Contains(tags[i].Name))
                        {
                            DateTime datecol;
                            // An unparseable or empty date becomes the current time instead of
                            // failing. Flag text that bool.Parse rejects, by contrast, throws and
                            // ends the caller's section.
                            if (DateTime.TryParse(tags[i].InnerText, out datecol))
                                sqlparams.Add(DB.NewDBParameter("@p" + i, datecol));
                            else
                                sqlparams.Add(DB.NewDBParameter("@p" + i, DateTime.Now));
                        }
                        else
                            sqlparams.Add(DB.NewDBParameter("@p" + i, tags[i].InnerText));
                    }
                }
                else if (tags[i].Name != "makeview" && tags[i].Name != "IprangeID") // these are dropped
                {
                    // Later elements are appended unless named makeview or IprangeID. That filter
                    // is applied only here, after the opening element.
                    query += "," + tags[i].Name;
                    queryvalues += ",@p" + i;
                    // Value conversion repeats the rules used for the opening element: parent id,
                    // flag as 1/0, date with a current-time fallback, or raw text.
                    if (aint > 0 && changeint == tags[i].Name)
                        sqlparams.Add(DB.NewDBParameter("@p" + i, aint));
                    else if (boolcols.Contains(tags[i].Name))
                        sqlparams.Add(DB.NewDBParameter("@p" + i, bool.Parse(tags[i].InnerText) ? 1 : 0));
                    else if (datetimecols.Contains(tags[i].Name))
                    {
                        DateTime datecol;
                        if (DateTime.TryParse(tags[i].InnerText, out datecol))
                            sqlparams.Add(DB.NewDBParameter("@p" + i, datecol));
                        else
                            sqlparams.Add(DB.NewDBParameter("@p" + i, DateTime.Now));
                    }
                    else
                        sqlparams.Add(DB.NewDBParameter("@p" + i, tags[i].InnerText));

                }
            }

            int retint = 0;
            if (!shouldexit)
            {
                // aint 0 runs a plain statement and returns 0. Any other aint uses ExecuteInsert
                // and returns the id it reports, which callers use as the parent id for child
                // rows.
                if (aint == 0)
                    DB.ExecuteNonQuery(query + queryvalues + ")", sqlparams.ToArray());
                else
                    DB.ExecuteInsert(query + queryvalues + ")", out retint, sqlparams.ToArray());
                // Stamps the tsysupdate column for the table. String matching is exact and
                // case-sensitive, so only table names spelled as in these cases trigger a stamp
                // here.
                switch (table)
                {
                    case "tblAssetGroups": DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1"); break;
                    case "tsysAsDomains": DB.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1"); break;
                    case "tsysASOU": DB.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1"); break;
                    case "tsysAssetGroupScan": DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1"); break;
                    case "tsysDoNotScan": DB.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1"); break;
                    case "tsysIPScanRanges": DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1"); break;
                    case "tsysLogSchedule": DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1"); break;
                    case "tsysMacVendor": DB.ExecuteDataset("UPDATE tsysupdate SET MacVendor=getdate() WHERE Config=1"); break;
                    case "tsysOidLookup": DB.ExecuteDataset("UPDATE tsysupdate SET OidLookup=getdate() WHERE Config=1"); break;
                    case "tsysVendorOid": DB.ExecuteDataset("UPDATE tsysupdate SET VendorOid=getdate() WHERE Config=1"); break;
                    case "tsysConfig": DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1"); break;
                    case "tsysAsServers": DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1"); break;
                }
            }
            return retint;
        }

        /// <summary>
        /// Returns the local name for an XML server: the target of the first entry whose source
        /// equals srv, or srv unchanged when none does. Example: with ["OLD,,NEW","NEW,,-999"], OLD
        /// gives NEW, OTHER gives OTHER, and an XML row already named NEW gives -999.
        /// </summary>
        private static string MapServer(List<string> servers, string srv)
        {
            foreach (string s in servers)
            {
                if(srv == Regex.Split(s, ",,")[0])
                    return Regex.Split(s, ",,")[1];
            }
            return srv;
        }

        /// <summary>
        /// Tells whether a local server name is selected. An empty list accepts every name;
        /// otherwise srv must be the target of some entry and not -999. Example:
        /// ["OLD,,NEW","NEW,,-999"] accepts NEW and rejects OLD and -999.
        /// </summary>
        private static bool getsrv(List<string> servers, string srv)
        {
            if(servers.Count == 0)
                return true;
            foreach (string s in servers)
            {
                if (srv != "-999" && srv == Regex.Split(s, ",,")[1])
                    return true;
            }
            return false;
        }
    }
}
