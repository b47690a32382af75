using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using System.Web.UI.WebControls;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Data.SqlServerCe;

namespace GARTATRO.CF
{
    /// <summary>
    /// Static and stateless: most members read their input from HttpContext.Current. They can only
    /// run while an ASP.NET request is being handled, and many cast the current handler to
    /// System.Web.UI.Page, so the request has to be served by a Page.
    /// </summary>
    public static class ScanningServerActions
    {

        /// <summary>
        /// Entry point of the actions page. The three DataTables are assigned only by the
        /// addassetgroup and addtypeexclusion actions on a first request, which fill the dialog
        /// lists; for every other action the caller's tables are left as they were. A missing or
        /// unknown action matches the default case and does nothing.
        /// </summary>
        public static void Load(ref DataTable assettypes, ref DataTable assetGroups, ref DataTable reports)
        {
            // The cast throws InvalidCastException when the current handler is not a Page, so Load
            // has to be called from a page's load processing.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            // HttpRequest's indexer looks through the query string, form fields, cookies and
            // server variables, so the action name can arrive in a link or in a posted form.
            string action = Context.Request["action"];

            // The same name can mean two things: addassetgroup and addtypeexclusion appear in both
            // switches, loading dialog data on a first request and saving the posted dialog on
            // postback.
            if (!page.IsPostBack)
            {
                switch (action)
                {
                    case "acteditDomain": acteditDomain(); break;
                    case "acteditOU": acteditOU(); break;
                    case "acteditSite": acteditSite(); break;
                    case "actdelDomain": actdelDomain(); break;
                    case "actdelOU": actdelOU(); break;
                    case "actdelSite": actdelSite(); break;
                    case "editASsettings": editASsettings(); break;
                    case "acteditWorkgroup": acteditWorkgroup(); break;
                    case "actdelWorkgroup": actdelWorkgroup(); break;
                    case "toggleScan": toggleScan(); break;
                    case "CHKipRangeTable": CHKipRangeTable(); break;
                    case "ipRangeTable": ipRangeTable(); break;
                    case "delIprange": delIprange(); break;
                    case "scanAllIpranges": scanAllIpranges(); break;
                    case "acteditIpexclude": acteditIpexclude(); break;
                    case "actdelIpexclude": actdelIpexclude(); break;
                    case "acteditScheduledscan": acteditScheduledscan(); break;
                    case "actdelScheduledscan": actdelScheduledscan(); break;
                    case "CHKacteditScheduledscan": CHKacteditScheduledscan(); break;
                    case "SELECTacteditScheduledscan": SELECTacteditScheduledscan(); break;
                    case "acteditEventlogscan": acteditEventlogscan(); break;
                    case "actdelEventlogscan": actdelEventlogscan(); break;
                    case "SELECTacteditEventlogscan": SELECTacteditEventlogscan(); break;
                    case "CHKacteditEventlogscan": CHKacteditEventlogscan(); break;
                    case "delExcludedDomain": DelExcludedDomain(); break;
                    case "editExcludedDomain": EditExcludedDomain(); break;
                    case "CHKuserscanning": CHKuserscanning(); break;
                    case "delUserscan": delUserscan(); break;
                    case "scanschedulenow": scanschedulenow(); break;
                    case "scanusernow": scanusernow(); break;
                    case "userscanning": userscanning(); break;
                    case "scanmethodsstatus": ScanMethodsStatus(); break;
                    case "enableallipranges": enableallipranges(); break;
                    case "delserver": delserver(); break;
                    case "rescanfailedwarranties": rescan_failed_warranties(); break;
                    case "rescanallwarranties": rescan_all_warranties(); break;
                    case "exectext": exectext(); break;
                    case "delAssetGroup": delAssetGroup(); break;
                    case "CHKassetGroupsTable": CHKassetGroupsTable(); break;
                    case "scanAllAssetGroups": scanAllAssetGroups(); break;
                    case "scanagnow": scanagnow(); break;
                    // Fills all three tables for the Add Asset group dialog with the groups, types
                    // and reports not yet scheduled on the posted Servername.
                    case "addassetgroup": add_group(ref assettypes, ref assetGroups, ref reports); break;
                    case "enableallassetgroups": enableallassetgroups(); break;
                    // Uses the one-table overload, which refreshes only the asset type list, here
                    // leaving out types already excluded for the server.
                    case "addtypeexclusion": add_group(ref assettypes); break;
                    case "delExcludedType": delExcludedType(); break;
                    case "editTsysDonotscan": EditTsysDonotscan(); break;
                    case "delTsysdonotscan": DelTsysdonotscan(); break;
                    case "getscantime": get_scantime(); break;
                    default: break;
                }
            }
            else
            {
                // Postback actions are the add forms. Most of their handlers insert only after
                // General.ValidChecksum accepts the posted chksm value.
                switch (action)
                {
                    case "actDomainadd": actDomainadd(); break;
                    case "actOUadd": actOUadd(); break;
                    case "actSiteadd": actSiteadd(); break;
                    case "workgroupadd": workgroupadd(); break;
                    case "iprangeadd": iprangeadd(); break;
                    case "ipexcludeadd": ipexcludeadd(); break;
                    case "scheduledscandadd": scheduledscandadd(); break;
                    case "eventlogscanadd": eventlogscanadd(); break;
                    case "frmaddexclusion": FrmAddExclusion(); break;
                    case "userscanadd": userscanadd(); break;
                    case "addscanningtext": add_scanning_text(); break;
                    case "addDomainExclusion": AddDomainExclusion(); break;
                    case "addassetgroup": add_assetgroup(); break;
                    case "addtypeexclusion": add_excluded_types(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Queues a warranty lookup for every asset whose tblAssetCustom.State is 1, inserting its
        /// AssetID and the database's current time into tsysWarrantyQueue. Nothing is written to
        /// the response.
        /// </summary>
        private static void rescan_all_warranties()
        {
            DataTable dt = DB.ExecuteDataset("SELECT  " +
                                             "tblAssets.AssetID  " +
                                             "FROM  tblAssets INNER JOIN tblAssetCustom ON  " +
                                             "tblAssets.AssetID = tblAssetCustom.AssetID  " +
                                             "WHERE (tblAssetCustom.State = 1)");
            foreach (DataRow dr in dt.Rows)
            {
                // The try is per asset, so an insert that throws for one asset is ignored and the
                // loop goes on with the next asset instead of stopping the whole batch.
                try
                {
                    DB.ExecuteNonQuery("INSERT INTO tsysWarrantyQueue VALUES(@AssetID, getdate())", DB.NewDBParameter("@AssetID", dr["AssetID"]));
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Same queueing as rescan_all_warranties, narrowed by the inner join to active assets
        /// whose tblWarranty row has a NULL LastWarrantySuccess. Assets with no tblWarranty row at
        /// all are not queued.
        /// </summary>
        private static void rescan_failed_warranties()
        {
            DataTable dt = DB.ExecuteDataset("SELECT  " +
                                             "tblAssets.AssetID  " +
                                             "FROM  tblAssets INNER JOIN tblAssetCustom ON  " +
                                             "tblAssets.AssetID = tblAssetCustom.AssetID  " +
                                             "INNER JOIN tblWarranty ON tblAssets.AssetID = tblWarranty.AssetId  " +
                                             "WHERE (tblAssetCustom.State = 1) " +
                                             "AND (tblWarranty.LastWarrantySuccess IS NULL)");
            foreach (DataRow dr in dt.Rows)
            {
                try
                {
                    DB.ExecuteNonQuery("INSERT INTO tsysWarrantyQueue VALUES(@AssetID, getdate())", DB.NewDBParameter("@AssetID", dr["AssetID"]));
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes the scanning server row named by the server parameter and stamps AsServers. Only
        /// tsysASServers is touched; rows in other tables that carry the same Servername stay as
        /// they are.
        /// </summary>
        private static void delserver()
        {
            HttpContext Context = HttpContext.Current;
            string servername = Context.Request["server"];

            DB.ExecuteNonQuery("DELETE FROM tsysASServers WHERE Servername=@p1"
                ,DB.NewDBParameter("@p1", servername));

            // ExecuteDataset is used for an UPDATE here and in many handlers below. The returned
            // table is ignored, and the call is made only for the statement's effect.
            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Switches Enabled on every IP range of one server, then stamps IpScanRanges. The
        /// servername goes through UrlDecode first, so an encoded value such as 'SRV%2D01' matches
        /// the stored 'SRV-01'.
        /// </summary>
        private static void enableallipranges()
        {
            HttpContext Context = HttpContext.Current;
            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);

            // Only the exact text 'disable' turns the ranges off; a missing or any other value
            // turns all of them on.
            if (Context.Request["disable"] == "disable")
            {
                DB.ExecuteDataset("UPDATE tsysIPScanRanges SET Enabled=0 WHERE Servername=@server"
                , DB.NewDBParameter("@server", servername));
            }
            else
            {
                DB.ExecuteDataset("UPDATE tsysIPScanRanges SET Enabled=1 WHERE Servername=@server"
                , DB.NewDBParameter("@server", servername));
            }
          
            DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Inline edit of one cell in the user scan schedule table. The edited cell arrives as
        /// value, with its old text as originalvalue, and the other column is posted under its own
        /// name. Of Scantarget and Netbiosdomain, the one that is missing takes value. For example,
        /// editing the domain cell while Scantarget=OU=Sales is posted keeps 'OU=Sales' and stores
        /// value as the domain.
        /// </summary>
        private static void userscanning()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string target = Context.Request["Scantarget"] ?? Context.Request["value"];
                string domain = Context.Request["Netbiosdomain"] ?? Context.Request["value"];
                // int.Parse throws on a missing or non-numeric ScheduleID; the catch below turns
                // that into an error reply.
                int scheduleId = int.Parse(Context.Request["ScheduleID"]);

                DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET Scantarget=@target, Netbiosdomain=@domain WHERE ScheduleID=@id",
                    DB.NewDBParameter("@id", scheduleId),
                    DB.NewDBParameter("@target", target),
                    DB.NewDBParameter("@domain", domain));

                // Stamps DomainUserScanning in tsysUpdate. This helper's UPDATE has no WHERE
                // clause, so it touches every row of tsysUpdate, unlike the Config=1 updates used
                // elsewhere.
                UpdateCacheUserSchedule();

                // The reply row is the posted value itself, not the value read back from the
                // database.
                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                // On failure the reply carries the posted originalvalue as its single row, along
                // with Error and the exception text.
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            // The JSON is written after the try/catch, so a reply is produced whether or not the
            // update succeeded.
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Marks one user schedule for an immediate scan by setting ScanNow, then stamps
        /// DomainUserScanning. No response is written, and a bad id throws from int.Parse without
        /// being caught here.
        /// </summary>
        private static void scanusernow()
        {
            HttpContext Context = HttpContext.Current;
            int id = int.Parse(Context.Request["id"]);

            DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET ScanNow='1' WHERE ScheduleID=@id",
                DB.NewDBParameter("@id", id));

            UpdateCacheUserSchedule();
        }

        /// <summary>
        /// AD schedule counterpart of scanusernow: it sets ScanNow in tsysAdsischedule and stamps
        /// ScheduledComputerScanning.
        /// </summary>
        private static void scanschedulenow()
        {
            HttpContext Context = HttpContext.Current;
            int id = int.Parse(Context.Request["id"]);

            DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow='1' WHERE ScheduleID=@id" ,
                 DB.NewDBParameter("@id", id));

            UpdateCacheAdSchedule();
        }

        /// <summary>
        /// Deletes a user schedule by ScheduleID alone, without a server filter, and stamps
        /// DomainUserScanning.
        /// </summary>
        private static void delUserscan()
        {
            HttpContext Context = HttpContext.Current;
            int id = int.Parse(Context.Request["ScheduleID"]);

            DB.ExecuteNonQuery("DELETE tsysUserSchedule WHERE ScheduleID=@id",
                DB.NewDBParameter("@id", id));

            UpdateCacheUserSchedule();
        }

        /// <summary>
        /// Checkbox toggle for a user schedule. enabled is true only when the posted value is
        /// exactly '1'; any other value, including none, stores false.
        /// </summary>
        private static void CHKuserscanning()
        {
            HttpContext Context = HttpContext.Current;
            int id = int.Parse(Context.Request["ScheduleID"]);
            bool enabled = Context.Request["enabled"] == "1";

            DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET Enabled=@val WHERE ScheduleID=@id",
                DB.NewDBParameter("@id", id),
                DB.NewDBParameter("@val", enabled));

            UpdateCacheUserSchedule();
        }

        /// <summary>
        /// Handles the Add user scan form, whose field names end in 2 (Scantarget2, chsMon2,
        /// txtsMon2...).
        /// </summary>
        private static void userscanadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string scantarget = Context.Request["Scantarget2"];
                string domain = Context.Request["Netbiosdomain2"];
                // A ticked HTML checkbox posts 'on' and an unticked one posts nothing, so each
                // flag is 1 only when 'on' arrived and 0 otherwise.
                int enabled = Context.Request["Enabled2"] == "on" ? 1 : 0;

                int mon = (Context.Request["chsMon2"] == "on") ? 1 : 0;
                int tue = (Context.Request["chsTue2"] == "on") ? 1 : 0;
                int wed = (Context.Request["chsWed2"] == "on") ? 1 : 0;
                int thu = (Context.Request["chsThu2"] == "on") ? 1 : 0;
                int fri = (Context.Request["chsFri2"] == "on") ? 1 : 0;
                int sat = (Context.Request["chsSat2"] == "on") ? 1 : 0;
                int sun = (Context.Request["chsSun2"] == "on") ? 1 : 0;

                string monHours = Context.Request["txtsMon2"];
                string tueHours = Context.Request["txtsTue2"];
                string wedHours = Context.Request["txtsWed2"];
                string thuHours = Context.Request["txtsThu2"];
                string friHours = Context.Request["txtsFri2"];
                string satHours = Context.Request["txtsSat2"];
                string sunHours = Context.Request["txtsSun2"];
                string checksum = Context.Request["chksm"];

                // Prevent sql injection for workstations scanning and domain
                if (General.ValidChecksum(checksum, scantarget + domain + monHours + tueHours + wedHours + thuHours + friHours + satHours + sunHours))
                {
                    // This is reached only when General.ValidChecksum accepts chksm for the
                    // concatenation of target, domain and the seven day times. If it refuses,
                    // nothing is inserted and this method sets neither a row nor an error. There
                    // is no @p3: the names jump from @p2 to @p4, and they only need to match the
                    // DB.NewDBParameter names below.
                    string SQL = "INSERT INTO tsysUserSchedule(Servername,Scantarget,Netbiosdomain,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time) VALUES(@p1,@p2,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19)";
                    DataTable dt;
                    int id;
                    // ExecuteInsert fills id through its out parameter. That id is used below as
                    // the schedule id in the reply row and in both links.
                    DB.ExecuteInsert(SQL, out id,
                        DB.NewDBParameter("@p1", servername),
                        DB.NewDBParameter("@p2", scantarget),
                        DB.NewDBParameter("@p4", domain),
                        DB.NewDBParameter("@p5", enabled),
                        DB.NewDBParameter("@p6", mon),
                        DB.NewDBParameter("@p7", tue),
                        DB.NewDBParameter("@p8", wed),
                        DB.NewDBParameter("@p9", thu),
                        DB.NewDBParameter("@p10", fri),
                        DB.NewDBParameter("@p11", sat),
                        DB.NewDBParameter("@p12", sun),
                        DB.NewDBParameter("@p13", monHours),
                        DB.NewDBParameter("@p14", tueHours),
                        DB.NewDBParameter("@p15", wedHours),
                        DB.NewDBParameter("@p16", thuHours),
                        DB.NewDBParameter("@p17", friHours),
                        DB.NewDBParameter("@p18", satHours),
                        DB.NewDBParameter("@p19", sunHours)
                    );
                    UpdateCacheUserSchedule();
                    // The reply cells, in order: an enabled checkbox; the id; target; domain; a
                    // Show schedule link with type=userschedule and the new id passed as
                    // IprangeID, the parameter LoadSchedule reads for every schedule type; an
                    // empty cell; and a hidden 'In scanning queue' label with a Scan now link to
                    // scanusernow. servername is HTML-attribute encoded inside the link.
                    returnObject.AddedRows.Add(new string[] { 
                        "<input type='checkbox' " + enabledChecked(enabled) + " title='Enabled'/>",
                        id.ToString(),
                        scantarget,
                        domain,
                        "<a href='ShowSchedule.aspx?type=userschedule&amp;servername="+ HttpUtility.HtmlAttributeEncode(servername)+"&amp;IprangeID="+id+"' class='ShowIPSchedule showdetails'><img width='9' height='9' src='"+General.PathPrefix()+"images/expand.gif'>Show schedule</a>",
                        "",
                        "<span class=\"lastScan\" style=\"display: none;\" id=\"aduserscan"+id+"\">In scanning queue</span><a href='"+General.PathPrefix()+"Configuration/ScanningMethods/ScanningServerActions.aspx?action=scanusernow&amp;id="+id+"' class='btn scannow scanbtn'><img width='10' height='10' src='" + General.PathPrefix() + "images/scannow.png'> Scan now</a>"
                    });
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Adds an asset name to the do-not-scan list of one server, or of every server in
        /// tsysASServers when isGlobal is 'true'. On success the reply row is the name and comment;
        /// otherwise the reply carries Error and a message.
        /// </summary>
        private static void FrmAddExclusion()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();
            string exist = "";

            try
            {
                string asstName = Context.Request["exclude"];
                string comment = Context.Request["comment"];
                string servername = Context.Request["servername"];
                // Only the exact text 'true' selects global mode; anything else adds for the
                // posted servername only.
                bool isGlobal = Context.Request["isGlobal"] == "true";

                // check if existing in this servername
                object objA = DB.ExecuteScalar("SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname",
                    DB.NewDBParameter("@ServerName", servername),
                    DB.NewDBParameter("@Assetname", asstName));
                // exists refers only to the posted servername. It is taken before the character
                // check, and in global mode it still decides whether a row is returned at the end.
                bool exists = (objA != null);

                // A name containing any of these characters throws, and the catch answers with
                // Error, the message and the originalvalue row; nothing has been inserted at that
                // point.
                if (asstName.Contains('\\') || asstName.Contains('=') || asstName.Contains(':') || asstName.Contains(';') || asstName.Contains('"') || asstName.Contains('<') || asstName.Contains('>') || asstName.Contains(','))
                    throw new System.Exception("'\\ = | : ; \" < > ,' are not allowed in the assetname. ");

                // Nothing below runs unless the checksum over the asset name passes; a refused
                // checksum gives a reply with no row and no error set here.
                if (General.ValidChecksum(Context.Request["chksm"], asstName))
{
                if (isGlobal)
                {
                    // Global mode walks the server list, inserting the name where it is missing
                    // and counting servers that already had it. Each insert stamps DoNotScan
                    // separately.
                    DataTable dt = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                    int existingRows = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        // check if existing in other scanservers
                        object objB = DB.ExecuteScalar("SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname",
                            DB.NewDBParameter("@ServerName", row["ServerName"].ToString()),
                            DB.NewDBParameter("@Assetname", asstName));
                        bool existsAll = (objB != null);

                        if (!existsAll)
                        {
                            DB.ExecuteNonQuery("INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@p1, @p2,@p3)"
                                , DB.NewDBParameter("@p1", asstName)
                                , DB.NewDBParameter("@p2", comment)
                                , DB.NewDBParameter("@p3", row["ServerName"]));
                            DB.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
                        }
                        else
                        {
                            existingRows++;
                        }
                    }

                    // Only two cases set a message: a single server that already had the name, or
                    // several servers that all had it. When some but not all had it, the others
                    // are filled in and no message is set. For example, with 3 servers and
                    // existingRows 2, the third server gets the row.
                    if (existingRows > 0)
                    {
                        if (dt.Rows.Count == 1)
                        {
                            // With one server the single-server wording is reused, since that
                            // server is the only one checked.
                            exist = "This computer is already excluded.";
                        }
                        else if (dt.Rows.Count > 1 && dt.Rows.Count == existingRows)
                        {
                            exist = "This computer is already exluded in all scanservers.";
                        }
                    }
                }
                else if(!exists)
                {
                    // insert existing servername
                    DB.ExecuteNonQuery("INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@p1, @p2,@p3)"
                            , DB.NewDBParameter("@p1", asstName)
                            , DB.NewDBParameter("@p2", comment)
                            , DB.NewDBParameter("@p3", servername));
                    DB.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
                }
                else
                {
                    // if exists display message
                    exist = "This computer is already excluded.";
                }


                    // A row is returned only when no message was set and the posted server did not
                    // have the name before. In global mode, when the posted server already had it
                    // but other servers were filled in, the reply is an empty success.
                    if (String.IsNullOrEmpty(exist))
                    {
                        if (!exists)
                        {
                            returnObject.AddedRows.Add(new string[] {
                                asstName,
                                comment
                            });
                        }
                    }
                    else
                    {
                        returnObject.Error = true;
                        returnObject.Emsg = exist;
                    }
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Removes a do-not-scan entry. The AssetID parameter carries the asset name, not a numeric
        /// id, and the row is matched on that name plus ServerName; DoNotScan is stamped
        /// afterwards.
        /// </summary>
        private static void DelTsysdonotscan()
        {
            HttpContext Context = HttpContext.Current;
            string assetname = Context.Request["AssetID"];
            string scanserver = Context.Request["ServerName"];

            // delete based on exclusion name
            DB.ExecuteNonQuery("DELETE FROM TsysDonotscan WHERE AssetName=@p1 AND Servername=@Servername",
                DB.NewDBParameter("@p1", assetname),
                DB.NewDBParameter("@Servername", scanserver));

            DB.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Inline edit of the name or the comment of a do-not-scan entry, matched on name plus
        /// ServerName.
        /// </summary>
        private static void EditTsysDonotscan()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                // When the comment cell is edited, AssetID is posted: the name stays the same,
                // serves as the key, and comment takes value. When the name cell is edited,
                // AssetID is absent: the new name is value and the key is originalvalue.
                string assetname = Context.Request["AssetID"] ?? Context.Request["value"];
                // When the name cell is edited, the current Comment has to be posted. Without it,
                // comment also falls back to value and the comment is overwritten with the new
                // name.
                string comment = Context.Request["Comment"] ?? Context.Request["value"];
                string currentAssetName = Context.Request["AssetID"] ?? Context.Request["originalvalue"];
                string scanserver = Context.Request["ServerName"];

                DB.ExecuteNonQuery("UPDATE TsysDonotscan SET AssetName=@p2, [Comment]=@p3 WHERE AssetName=@p1 AND Servername=@Servername",
                    DB.NewDBParameter("@p1", currentAssetName),
                    DB.NewDBParameter("@p2", assetname),
                    DB.NewDBParameter("@p3", comment),
                    DB.NewDBParameter("@Servername", scanserver));

                DB.ExecuteDataset("UPDATE tsysupdate SET DoNotScan=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Sets IPscannow on the server row, asking for all its IP ranges to be scanned, and stamps
        /// AsServers. The reply is plain text, written after clearing anything already buffered.
        /// </summary>
        private static void scanAllIpranges()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;

            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);

            DB.ExecuteNonQuery("UPDATE tsysASServers SET IPscannow=1 WHERE Servername=@p1"
                , DB.NewDBParameter("@p1", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

            page.Response.Clear();
            page.Response.Write("All IP ranges will be scanned");
        }

        /// <summary>
        /// Adds an event log schedule: a recurrence count (txtrecurring) with a unit code from EMH,
        /// a numeric scan type, a target and a domain.
        /// </summary>
        private static void eventlogscanadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = Context.Request["servername"];
                int enabled = Context.Request["chEnabled"] == "on" ? 1 : 0;
                string everyx = Context.Request["EMH"];
                // A non-numeric EScantype throws before the checksum check and ends in the general
                // catch.
                int scantype = int.Parse(Context.Request["EScantype"]);
                string domain = Context.Request["txtDomain"];
                string target = Context.Request["txtTarget"];
                string everyxvalue = Context.Request["txtrecurring"];

                // The checksum covers target, domain and the count only; the unit and the scan
                // type are not part of it. Nothing is inserted when it is refused.
                if (General.ValidChecksum(Context.Request["chksm"], target + domain + everyxvalue))
                {
                    string SQL = "INSERT INTO tsyslogschedule(Servername,Scantype,Scantarget,Netbiosdomain,EveryXvalue,EveryX,Enabled)VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                    DataTable dt;
                    int id;
                    DB.ExecuteInsert(SQL, out id,
                        DB.NewDBParameter("@p1", servername),
                        DB.NewDBParameter("@p2", scantype),
                        DB.NewDBParameter("@p3", target),
                        DB.NewDBParameter("@p4", domain),
                        DB.NewDBParameter("@p5", everyxvalue),
                        DB.NewDBParameter("@p6", everyx),
                        DB.NewDBParameter("@p7", enabled)
                        );

                    // Event log schedules stamp LogSchedule, not the schedule columns used by the
                    // AD and user schedule helpers.
                    DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");

                    // Scan type 1 is labelled Computer and any other number ADSI path, the same
                    // labels scheduledscandadd uses. The unit becomes a select with M or H
                    // preselected; any other code leaves neither option marked.
                    string scanTypeText = scantype.ToString(CultureInfo.InvariantCulture) == "1" ? "Computer" : "ADSI path";
                    string descriptionM = everyx.ToString(CultureInfo.InvariantCulture) == "M" ? "selected='selected'" : "";
                    string descriptionH = everyx.ToString(CultureInfo.InvariantCulture) == "H" ? "selected='selected'" : "";
                    string periodString = "<select name='EveryX' title='EveryX'><option value='M' " + descriptionM + " >M</option><option value='H' " + descriptionH + " >H</option></select>";
                    // Seven cells: the enabled checkbox, the count, the unit select, the type
                    // label, target, domain and the new ScheduleID.
                    returnObject.AddedRows.Add(new string[] {    
                        "<input type='checkbox' " + enabledChecked(enabled) + " title='Enabled'/>",
                        everyxvalue,
                        periodString,
                        scanTypeText,
                        target,
                        domain,
                        id.ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }
            
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Checkbox toggle for an event log schedule. Enabled must be an integer string; a
        /// non-numeric value throws, and there is no catch in this method.
        /// </summary>
        private static void CHKacteditEventlogscan()
        {
            HttpContext Context = HttpContext.Current;

            int enabled = int.Parse(Context.Request["Enabled"]);
            int scheduleid = int.Parse(Context.Request["ScheduleID"]);

            // Enable or disable scanschedule
            DB.ExecuteNonQuery("UPDATE tsyslogschedule SET Enabled=@p2 WHERE ScheduleID=@p1"
                , DB.NewDBParameter("@p1", scheduleid)
                , DB.NewDBParameter("@p2", enabled)
            );
            DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Handles the two dropdown cells of the event log table, changing one column per request.
        /// Scantype is tested first, so a request carrying both updates only the scan type. With
        /// neither present, nothing is written or stamped.
        /// </summary>
        private static void SELECTacteditEventlogscan()
        {
            HttpContext Context = HttpContext.Current;
            int scheduleid = int.Parse(Context.Request["ScheduleID"]);

            // Changing scantype
            if (Context.Request["Scantype"] != null)
            {
                DB.ExecuteNonQuery("UPDATE tsyslogschedule  SET Scantype=@p2 WHERE ScheduleID=@p1"
                            , DB.NewDBParameter("@p1", scheduleid)
                            , DB.NewDBParameter("@p2", int.Parse(Context.Request["Scantype"]))
                            );
                DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
            }
            // Changing everyx value
            else if (Context.Request["EveryX"] != null)
            {
                DB.ExecuteNonQuery("UPDATE tsyslogschedule  SET EveryX=@p2 WHERE ScheduleID=@p1"
                            , DB.NewDBParameter("@p1", scheduleid)
                            , DB.NewDBParameter("@p2", Context.Request["EveryX"])
                            );
                DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
            }
        }

        /// <summary>
        /// Deletes a schedule matched on both server and id, so an id posted with a different
        /// server deletes nothing.
        /// </summary>
        private static void actdelEventlogscan()
        {
            HttpContext Context = HttpContext.Current;
            string servername = Context.Request["servername"];
            int scheduleid = int.Parse(Context.Request["ScheduleID"]);

            DB.ExecuteNonQuery("DELETE FROM tsyslogschedule WHERE Servername=@p1 AND ScheduleID=@p2"
                , DB.NewDBParameter("@p1", servername)
                , DB.NewDBParameter("@p2", scheduleid));

            DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Inline edit of the count, target or domain of an event log schedule, matched on
        /// servername plus ScheduleID. The two unedited columns must be posted under their own
        /// names, and the missing one takes value.
        /// </summary>
        private static void acteditEventlogscan()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = Context.Request["servername"];
                int ScheduleID = int.Parse(Context.Request["ScheduleID"]);

                // For example, editing the count with Scantarget and Netbiosdomain posted sets
                // EveryXvalue to value and rewrites the other two columns with their current text.
                string everyxvalue = Context.Request["EveryXvalue"] ?? Context.Request["value"];
                string domain = Context.Request["Netbiosdomain"] ?? Context.Request["value"];
                string target = Context.Request["Scantarget"] ?? Context.Request["value"];

                DB.ExecuteNonQuery("UPDATE tsyslogschedule SET EveryXvalue=@p6,Scantarget=@p3,Netbiosdomain=@p5 WHERE Servername=@p1 AND ScheduleID=@p2",
                    DB.NewDBParameter("@p1", servername),
                    DB.NewDBParameter("@p2", ScheduleID),
                    DB.NewDBParameter("@p3", target),
                    DB.NewDBParameter("@p5", domain),
                    DB.NewDBParameter("@p6", everyxvalue));

                DB.ExecuteDataset("UPDATE tsysupdate SET LogSchedule=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Dropdown change of the scan type of an AD schedule. Scantype and ScheduleID must both be
        /// numeric; there is no catch. ScheduledComputerScanning is stamped afterwards.
        /// </summary>
        private static void SELECTacteditScheduledscan()
        {
            HttpContext Context = HttpContext.Current;

            int scantype = int.Parse(Context.Request["Scantype"]);
            int scheduleID = int.Parse(Context.Request["ScheduleID"]);

            // Changing scantype
            DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Scantype=@p2 WHERE ScheduleID=@p1"
                , DB.NewDBParameter("@p1", scheduleID)
                , DB.NewDBParameter("@p2", scantype));

            UpdateCacheAdSchedule();
        }

        /// <summary>
        /// Stores the posted Enabled integer as is, so the client has to send a number. Unlike
        /// CHKuserscanning, the value is not compared with '1'.
        /// </summary>
        private static void CHKacteditScheduledscan()
        {
            HttpContext Context = HttpContext.Current;
            int enabled = int.Parse(Context.Request["Enabled"]);
            int scheduleID = int.Parse(Context.Request["ScheduleID"]);

            // Enable or disable scanschedule
            DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Enabled=@p2 WHERE ScheduleID=@p1"
                , DB.NewDBParameter("@p1", scheduleID)
                , DB.NewDBParameter("@p2", enabled));

            UpdateCacheAdSchedule();           
        }

        /// <summary>
        /// Add form for an AD schedule: the same shape as userscanadd, but with unsuffixed field
        /// names and an extra numeric Scantype.
        /// </summary>
        private static void scheduledscandadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = Context.Request["Servername"];
                string scantarget = Context.Request["Scantarget"];
                // Scantype is parsed before the checksum check, so a bad type ends in the catch
                // even when the checksum would have passed.
                int scantype = int.Parse(Context.Request["Scantype"]);
                string domain = Context.Request["Netbiosdomain"];
                int enabled = Context.Request["Enabled"] == "on" ? 1 : 0;

                // Setting intervals
                int mon = (Context.Request["chsMon"] == "on") ? 1 : 0;
                int tue = (Context.Request["chsTue"] == "on") ? 1 : 0;
                int wed = (Context.Request["chsWed"] == "on") ? 1 : 0;
                int thu = (Context.Request["chsThu"] == "on") ? 1 : 0;
                int fri = (Context.Request["chsFri"] == "on") ? 1 : 0;
                int sat = (Context.Request["chsSat"] == "on") ? 1 : 0;
                int sun = (Context.Request["chsSun"] == "on") ? 1 : 0;

                string monHours = Context.Request["txtsMon"];
                string tueHours = Context.Request["txtsTue"];
                string wedHours = Context.Request["txtsWed"];
                string thuHours = Context.Request["txtsThu"];
                string friHours = Context.Request["txtsFri"];
                string satHours = Context.Request["txtsSat"];
                string sunHours = Context.Request["txtsSun"];
                string checksum = Context.Request["chksm"];
                
                // Prevent sql injection for workstations scanning and domain
                if (General.ValidChecksum(checksum, scantarget + domain + monHours + tueHours + wedHours + thuHours + friHours + satHours + sunHours))
                {
                    // Here all nineteen parameters follow column order, from Servername to
                    // Day7time.
                    string SQL = "INSERT INTO tsysAdsischedule(Servername,Scantarget,Scantype,Netbiosdomain,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19)";

                    int id;
                    DB.ExecuteInsert(SQL, out id,
                        DB.NewDBParameter("@p1", servername),
                        DB.NewDBParameter("@p2", scantarget),
                        DB.NewDBParameter("@p3", scantype),
                        DB.NewDBParameter("@p4", domain),
                        DB.NewDBParameter("@p5", enabled),
                        DB.NewDBParameter("@p6", mon),
                        DB.NewDBParameter("@p7", tue),
                        DB.NewDBParameter("@p8", wed),
                        DB.NewDBParameter("@p9", thu),
                        DB.NewDBParameter("@p10", fri),
                        DB.NewDBParameter("@p11", sat),
                        DB.NewDBParameter("@p12", sun),
                        DB.NewDBParameter("@p13", monHours),
                        DB.NewDBParameter("@p14", tueHours),
                        DB.NewDBParameter("@p15", wedHours),
                        DB.NewDBParameter("@p16", thuHours),
                        DB.NewDBParameter("@p17", friHours),
                        DB.NewDBParameter("@p18", satHours),
                        DB.NewDBParameter("@p19", sunHours)
                        );

                    UpdateCacheAdSchedule();

                    string scanTypeText = scantype.ToString(CultureInfo.InvariantCulture) == "1" ? "Computer" : "ADSI path";
                    // Eight cells: the enabled checkbox, the type label, target, domain, a Show
                    // schedule link with type=Adsischedule and the new id as IprangeID, the id, an
                    // empty last-scan span, and a hidden queue label with a Scan now link to
                    // scanschedulenow.
                    returnObject.AddedRows.Add(new string[] { 
                        "<input type='checkbox' " + enabledChecked(enabled) + " title='Enabled'/>",
                        scanTypeText,
                        scantarget,
                        domain,
                        "<a href='ShowSchedule.aspx?type=Adsischedule&amp;servername="+ HttpUtility.HtmlAttributeEncode(servername)+"&amp;IprangeID="+ id+"' class='ShowIPSchedule showdetails'><img width='9' height='9' src='"+General.PathPrefix()+"images/expand.gif'>Show schedule</a>",
                        id.ToString(),
                        "<span class=\"lastScan\"></span>",
                        "<span class=\"lastScan\" style=\"display: none;\" id=\"adsipathscan"+id.ToString()+"\">In scanning queue</span><a href='"+General.PathPrefix()+"configuration/ScanningMethods/ScanningServerActions.aspx?action=scanschedulenow&amp;id="+id+"' class='btn scannow'><img width='10' height='10' src='"+General.PathPrefix()+"images/scannow.png'> Scan now</a>"
                    });
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Stamps ScheduledComputerScanning with the current time on every tsysUpdate row, with no
        /// WHERE clause. It is called after every change to tsysAdsischedule in this class.
        /// </summary>
        private static void UpdateCacheAdSchedule()
        {
            DB.ExecuteNonQuery("UPDATE tsysUpdate SET ScheduledComputerScanning = GETDATE()");
        }

        /// <summary>
        /// Stamps DomainUserScanning on every tsysUpdate row. It is called after user schedule
        /// changes and also by actDomainadd.
        /// </summary>
        private static void UpdateCacheUserSchedule()
        {
            DB.ExecuteNonQuery("UPDATE tsysUpdate SET DomainUserScanning = GETDATE()");
        }

        /// <summary>
        /// Deletes an AD schedule matched on both servername and ScheduleID and stamps
        /// ScheduledComputerScanning; no response is written.
        /// </summary>
        private static void actdelScheduledscan()
        {
            HttpContext Context = HttpContext.Current;

            string servername = Context.Request["servername"];
            int scheduleID = int.Parse(Context.Request["ScheduleID"]);

            // Remove schedule
            DB.ExecuteNonQuery("DELETE FROM tsysAdsischedule WHERE Servername=@p1 AND ScheduleID=@p2"
                , DB.NewDBParameter("@p1", servername)
                , DB.NewDBParameter("@p2", scheduleID));

            UpdateCacheAdSchedule();
        }

        /// <summary>
        /// Inline edit of the target or domain of an AD schedule, with the row matched on
        /// servername plus ScheduleID.
        /// </summary>
        private static void acteditScheduledscan()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = Context.Request["servername"];
                int scheduleID = int.Parse(Context.Request["ScheduleID"]);

                // The unedited column must be posted under its own name; the missing one takes
                // value. For example, editing the target with Netbiosdomain=CORP posted stores
                // value as the target and CORP as the domain.
                string scantarget = Context.Request["Scantarget"] ?? Context.Request["value"];
                string domain = Context.Request["Netbiosdomain"] ?? Context.Request["value"];

                DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Scantarget=@p3,Netbiosdomain=@p5 WHERE Servername=@p1 AND ScheduleID=@p2"
                    , DB.NewDBParameter("@p1", servername)
                    , DB.NewDBParameter("@p2", scheduleID)
                    , DB.NewDBParameter("@p3", scantarget)
                    , DB.NewDBParameter("@p5", domain));

                UpdateCacheAdSchedule();

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes an excluded address by exact text match, so Ipaddress has to be posted in the
        /// stored form, which ipexcludeadd writes without leading zeros.
        /// </summary>
        private static void actdelIpexclude()
        {
            HttpContext Context = HttpContext.Current;
            string servername = Context.Request["servername"];
            string ipaddress = Context.Request["Ipaddress"];

            DB.ExecuteNonQuery("DELETE FROM tsysIPExclude WHERE Servername=@p1 AND IPaddress=@p2"
                , DB.NewDBParameter("@p1", servername)
                , DB.NewDBParameter("@p2", ipaddress));

            // Stamps IpExcluxions on every tsysUpdate row; there is no WHERE clause.
            DB.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");
        }

        private static void ipexcludeadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = Context.Request["servername"];
                // '0*([0-9]+)' keeps at least one digit of each run: '000' becomes '0', because
                // the greedy 0* gives back its last zero to the required [0-9]+.
                string ipaddress = Regex.Replace(Context.Request["IPaddress"], "0*([0-9]+)", "${1}");

                if (General.ValidChecksum(Context.Request["chksm"], Context.Request["IPaddress"]))
                {
                    string SQL = "INSERT INTO tsysIPExclude(Servername, IPaddress) VALUES(@p1,@p2)";

                    DB.ExecuteNonQuery(SQL
                        , DB.NewDBParameter("@p1", servername)
                        , DB.NewDBParameter("@p2", ipaddress));
                    DB.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");
                    returnObject.AddedRows.Add(new string[] { ipaddress });
                }
            }
            catch (SqlException sqlexc)
            {
                // SQL Server reports a unique index violation as 2601 and a primary key or unique
                // constraint violation as 2627, and both are shown as a duplicate address. Only
                // the first error in the collection is inspected. Unlike the general catch, this
                // branch adds no originalvalue row.
                returnObject.Error = true;
                if (sqlexc.Errors[0].Number == 2601 || sqlexc.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                }
                else
                {
                    returnObject.Emsg = sqlexc.ErrorCode + ": " + sqlexc.Message;
                }
            }
            catch (SqlCeException sqlceexc)
            {
                // SQL Server Compact path: native error 25016 is handled as the duplicate case, in
                // the same way as the SQL Server numbers above.
                returnObject.Error = true;
                if (sqlceexc.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                }
                else
                {
                    returnObject.Emsg = sqlceexc.ErrorCode + ": " + sqlceexc.Message;
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Inline edit of an excluded address. The row is found by the old text in originalvalue.
        /// </summary>
        private static void acteditIpexclude()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = Context.Request["servername"];
                string ipAddressOriginal = Context.Request["originalvalue"];

                string ipAddressNew = Regex.Replace(Context.Request["value"], "0*([0-9]+)", "${1}");

                string sql = "UPDATE tsysIPExclude SET IPaddress=@p3 WHERE Servername=@p1 AND IPaddress=@p2";

                DB.ExecuteNonQuery(sql
                    , DB.NewDBParameter("@p1", servername)
                    , DB.NewDBParameter("@p2", ipAddressOriginal)
                    , DB.NewDBParameter("@p3", ipAddressNew));
                DB.ExecuteNonQuery("UPDATE TsysUpdate SET IpExcluxions = GETDATE()");
                returnObject.AddedRows.Add(new string[] { ipAddressNew });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Add form for an IP scan range with its ping, SSH and SIP settings, its per-day schedule
        /// and an optional recurrence. A duplicate range is recognised from the database error, and
        /// the raw error text is appended to the message.
        /// </summary>
        private static void iprangeadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
                // Start and end have leading zeros removed before storage, using the same regex as
                // the IP exclusions.
                string ipstart = Regex.Replace(Context.Request["txtIpstart"], "0*([0-9]+)", "${1}");
                string ipend = Regex.Replace(Context.Request["txtIpend"], "0*([0-9]+)", "${1}");
                string description = Context.Request["description"];
                int enabled = Context.Request["chScan"] == "on" ? 1 : 0;
                // txtPingTimeout, SSHport and SIPPort are parsed to integers; any of them failing
                // lands in the general catch with the originalvalue row.
                int pingtimeout = int.Parse(Context.Request["txtPingTimeout"]);
                int newwindowsonly = Context.Request["chNewWindowsOnly"] == "on" ? 1 : 0;

                int ignoreWindows = Context.Request["chWindows"] == "on" ? 1 : 0;
                int noSSH = Context.Request["chNoSSH"] == "on" ? 1 : 0;
                int saveIP = Context.Request["savePingedId"] == "on" ? 1 : 0;
                int donotping = Context.Request["chPing"] == "on" ? 1 : 0;

                int mon = (Context.Request["chMon"] == "on") ? 1 : 0;
                int tue = (Context.Request["chTue"] == "on") ? 1 : 0;
                int wed = (Context.Request["chWed"] == "on") ? 1 : 0;
                int thu = (Context.Request["chThu"] == "on") ? 1 : 0;
                int fri = (Context.Request["chFri"] == "on") ? 1 : 0;
                int sat = (Context.Request["chSat"] == "on") ? 1 : 0;
                int sun = (Context.Request["chSun"] == "on") ? 1 : 0;
                int recurring = (Context.Request["chRecurringip"] ?? "") == "on" ? 1 : 0;

                string monHours = Context.Request["txtMon"];
                string tueHours = Context.Request["txtTue"];
                string wedHours = Context.Request["txtWed"];
                string thuHours = Context.Request["txtThu"];
                string friHours = Context.Request["txtFri"];
                string satHours = Context.Request["txtSat"];
                string sunHours = Context.Request["txtSun"];
                // waitTime becomes an empty string rather than null when the recurrence field is
                // not posted.
                string waitTime = Context.Request["txtRecurringip"] ?? "";

                // The recurrence unit: exactly 'Minutes' stores 1; anything else, including no
                // value, stores 0.
                int minhour = (Context.Request["minhourip"] ?? "") == "Minutes" ? 1 : 0;
                int sshPort = int.Parse(Context.Request["SSHport"]);
                int sipPort = int.Parse(Context.Request["SIPPort"]);

                string checksum = Context.Request["chksm"];

                // Prevent sql injection for the iprange
                if (General.ValidChecksum(checksum, Context.Request["txtIpstart"] + Context.Request["txtIpend"] + pingtimeout + sshPort + monHours + tueHours + wedHours + thuHours + friHours + satHours + sunHours + waitTime + sipPort))
                {
                    // Runs only when the checksum passes for the unstripped start and end, the
                    // three integers turned into text, and the day and wait times. The VALUES list
                    // runs @p26, @p30, @p27, @p28, @p29 so that SIPPort, SavePingedIP, Description
                    // and IPIgnoreKnownWindows line up with the column list. The numbers are only
                    // names, so a new column has to go at the same position in both lists.
                    string SQL = "INSERT INTO tsysIPScanRanges(Servername,Ipstart,Ipend,Enabled,PingTimeout,IPIgnoreWindows,DontPing,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,NoSSH,Recurring,Minutes,Waittime,SSHport,SIPPort,SavePingedIP,Description,IPIgnoreKnownWindows) " +
                        "VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23,@p24,@p25,@p26,@p30,@p27,@p28,@p29)";

                    int IprangeID;
                    DB.ExecuteInsert(SQL, out IprangeID,
                        DB.NewDBParameter("@p1", servername),
                        DB.NewDBParameter("@p2", ipstart),
                        DB.NewDBParameter("@p3", ipend),
                        DB.NewDBParameter("@p4", enabled),
                        DB.NewDBParameter("@p5", pingtimeout),
                        DB.NewDBParameter("@p6", ignoreWindows),
                        DB.NewDBParameter("@p7", donotping),
                        DB.NewDBParameter("@p8", mon),
                        DB.NewDBParameter("@p9", tue),
                        DB.NewDBParameter("@p10", wed),
                        DB.NewDBParameter("@p11", thu),
                        DB.NewDBParameter("@p12", fri),
                        DB.NewDBParameter("@p13", sat),
                        DB.NewDBParameter("@p14", sun),
                        DB.NewDBParameter("@p15", monHours),
                        DB.NewDBParameter("@p16", tueHours),
                        DB.NewDBParameter("@p17", wedHours),
                        DB.NewDBParameter("@p18", thuHours),
                        DB.NewDBParameter("@p19", friHours),
                        DB.NewDBParameter("@p20", satHours),
                        DB.NewDBParameter("@p21", sunHours),
                        DB.NewDBParameter("@p22", noSSH),
                        DB.NewDBParameter("@p23", recurring),
                        DB.NewDBParameter("@p24", minhour),
                        DB.NewDBParameter("@p25", waitTime),
                        DB.NewDBParameter("@p26", sshPort),
                        DB.NewDBParameter("@p27", saveIP),
                        DB.NewDBParameter("@p28", description),
                        DB.NewDBParameter("@p29", newwindowsonly),
                        DB.NewDBParameter("@p30", sipPort));

                    // IpScanRanges is the stamp used by every IP range handler in this class.
                    DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");

                    // Thirteen cells in table order: enabled, start, end, description and timeout;
                    // then checkboxes for DontPing, IPIgnoreWindows, NoSSH, SavePingedIP and
                    // NewWindowsOnly; then the SSH port, the SIP port and the new IprangeID.
                    // Recurrence and day settings are not returned.
                    returnObject.AddedRows.Add(new string[] { 
                        "<input type='checkbox' " + enabledChecked(enabled) + " title='Enabled'/>",
                        ipstart,
                        ipend,
                        description,
                        pingtimeout.ToString(),
                        "<input type='checkbox' " + enabledChecked(donotping) + " title='DontPing'/>",
                        "<input type='checkbox' " + enabledChecked(ignoreWindows) + " title='IPIgnoreWindows'/>",
                        "<input type='checkbox' " + enabledChecked(noSSH) + " title='NoSSH'/>",
                        "<input type='checkbox' " + enabledChecked(saveIP) + " title='SavePingedIP'/>",
                        "<input type='checkbox' " + enabledChecked(newwindowsonly) + " title='NewWindowsOnly'/>",
                        sshPort.ToString(),
                        sipPort.ToString(),
                        IprangeID.ToString()
                    });
                }
            }
            catch (SqlException sqlexc)
            {
                returnObject.Error = true;
                if (sqlexc.Errors[0].Number == 2601 || sqlexc.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This IP range already exists! \n Please enter a unique IP range. <br /> (" + sqlexc.ErrorCode + ": " + sqlexc.Message + ")";
                }
                else
                {
                    returnObject.Emsg = sqlexc.ErrorCode + ": " + sqlexc.Message;
                }
            }
            catch (SqlCeException sqlceexc)
            {
                returnObject.Error = true;
                if (sqlceexc.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This IP range already exists! \n Please enter a unique IP range. <br /> (" + sqlceexc.ErrorCode + ": " + sqlceexc.Message + ")";
                }
                else
                {
                    returnObject.Emsg = sqlceexc.ErrorCode + ": " + sqlceexc.Message;
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Turns a 0/1 flag into the checked attribute for the checkbox HTML in the add replies.
        /// Only 1 gives checked='checked'; any other value gives an empty string.
        /// </summary>
        private static string enabledChecked(int i) {
            return i == 1 ? "checked='checked'" : "";
        }

        /// <summary>
        /// Deletes an IP range by server, start and end text rather than by IprangeID, so start and
        /// end must be posted exactly as stored.
        /// </summary>
        private static void delIprange()
        {
            HttpContext Context = HttpContext.Current;

            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
            string ipend = Context.Request["Ipend"];
            string ipstart = Context.Request["Ipstart"];

            DB.ExecuteNonQuery("DELETE FROM tsysIPScanRanges WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3",
                DB.NewDBParameter("@p1", servername),
                DB.NewDBParameter("@p2", ipstart),
                DB.NewDBParameter("@p3", ipend));

            DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Inline edit of one text cell in the IP range table. The client posts every other column
        /// under its own name; the edited column is the one missing, and it takes value as its new
        /// text. For start and end, originalvalue supplies the old text.
        /// </summary>
        private static void ipRangeTable()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
                string ipend = Context.Request["Ipend"] ?? Regex.Replace(Context.Request["originalvalue"], "0*([0-9]+)", "${1}");
                string ipstart = Context.Request["Ipstart"] ?? Regex.Replace(Context.Request["originalvalue"], "0*([0-9]+)", "${1}");
                // Both branches compute the same text: value with leading zeros removed. That text
                // is what the reply returns for the cell.
                string changedVal;
                if (Context.Request["Ipend"] == null || Context.Request["Ipstart"] == null)
                    changedVal = Regex.Replace(Context.Request["value"], "0*([0-9]+)", "${1}");
                else
                    changedVal = Regex.Replace(Context.Request["value"], "0*([0-9]+)", "${1}");

                string newipend = Context.Request["Ipend"] ?? Regex.Replace(Context.Request["value"], "0*([0-9]+)", "${1}");
                string newipstart = Context.Request["Ipstart"] ?? Regex.Replace(Context.Request["value"], "0*([0-9]+)", "${1}");

                // Whichever of these four columns is missing from the request takes value; the
                // posted ones keep their current text.
                string pingtimeout = Context.Request["PingTimeout"] ?? Context.Request["value"];
                string sshport = Context.Request["SSHport"] ?? Context.Request["value"];
                string sipport = Context.Request["SIPport"] ?? Context.Request["value"];
                string description = Context.Request["Description"] ?? Context.Request["value"];
                
                // PingTimeout and SSHport are parsed here, so a non-numeric edit of either throws
                // inside the try and gets an error reply; the SIP port is passed as the posted
                // string.
                DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Ipstart=@p4,Ipend=@p5,PingTimeout=@p6,SSHport=@p7,SIPport=@p9,Description=@p8 WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3",
                    DB.NewDBParameter("@p1", servername),
                    DB.NewDBParameter("@p2", ipstart),
                    DB.NewDBParameter("@p3", ipend),
                    DB.NewDBParameter("@p4", newipstart),
                    DB.NewDBParameter("@p5", newipend),
                    DB.NewDBParameter("@p6", int.Parse(pingtimeout)),
                    DB.NewDBParameter("@p7", int.Parse(sshport)),
                    DB.NewDBParameter("@p8", description),
                    DB.NewDBParameter("@p9", sipport));

                DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { changedVal });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }
            
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Checkbox toggle on an IP range row identified by iprangeid and servername. The first
        /// flag present in the request decides the column, tested in the order IPIgnoreWindows,
        /// Enabled, DontPing, NoSSH, SavedPing, NewWindowsOnly.
        /// </summary>
        private static void CHKipRangeTable()
        {
            HttpContext Context = HttpContext.Current;
            string SQL;
            int toggleValue;

            string ipRangeID = Context.Request["iprangeid"];
            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);

            SQL = "";
            toggleValue = 0;

            if (Context.Request["IPIgnoreWindows"] != null)
            {
                SQL = "UPDATE tsysIPScanRanges SET IPIgnoreWindows=@p1 WHERE IprangeID=@p2 AND servername=@p4";
                // The stored value is 1 only for '1'; any other text stores 0.
                toggleValue = Context.Request["IPIgnoreWindows"] == "1" ? 1 : 0;
            }
            else if (Context.Request["Enabled"] != null)
            {
                SQL = "UPDATE tsysIPScanRanges SET Enabled=@p1 WHERE IprangeID=@p2 AND servername=@p4";
                toggleValue = Context.Request["Enabled"] == "1" ? 1 : 0;
            }
            else if (Context.Request["DontPing"] != null)
            {
                SQL = "UPDATE tsysIPScanRanges SET DontPing=@p1 WHERE IprangeID=@p2 AND servername=@p4";
                toggleValue = Context.Request["DontPing"] == "1" ? 1 : 0;
            }
            else if (Context.Request["NoSSH"] != null)
            {
                SQL = "UPDATE tsysIPScanRanges SET NoSSH=@p1 WHERE IprangeID=@p2 AND servername=@p4";
                toggleValue = Context.Request["NoSSH"] == "1" ? 1 : 0;
            }
            else if (Context.Request["SavedPing"] != null)
            {
                // The request name SavedPing maps to the SavePingedIP column.
                SQL = "UPDATE tsysIPScanRanges SET SavePingedIP=@p1 WHERE IprangeID=@p2 AND servername=@p4";
                toggleValue = Context.Request["SavedPing"] == "1" ? 1 : 0;
            }
            else if (Context.Request["NewWindowsOnly"] != null)
            {
                // The request name NewWindowsOnly maps to the IPIgnoreKnownWindows column, the
                // same column iprangeadd fills from chNewWindowsOnly.
                SQL = "UPDATE tsysIPScanRanges SET IPIgnoreKnownWindows=@p1 WHERE IprangeID=@p2 AND servername=@p4";
                toggleValue = Context.Request["NewWindowsOnly"] == "1" ? 1 : 0;
            }

            DB.ExecuteNonQuery(SQL, 
                DB.NewDBParameter("@p1", toggleValue),
                DB.NewDBParameter("@p2", ipRangeID),
                DB.NewDBParameter("@p4", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Scanning server has been clicked
        /// Then enable or disable scanning
        /// </summary>
        private static void toggleScan()
        {
            HttpContext Context = HttpContext.Current;
            string SQL = "";
            // Only the exact text 'true' enables; anything else, including no value, stores 0.
            int toggleValue = Context.Request["scan"] == "true" ? 1 : 0;
            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
            string sortscan = Context.Request["sortscan"];

            // sortscan chooses which server flag changes: activescanning or workgroupscanning.
            if (sortscan == "activescanning")
            {
                SQL = "UPDATE tsysASServers SET activescanning=@p2 WHERE Servername=@p1";
            }
            else if (sortscan == "workgroupscanning")
            {
                SQL = "UPDATE tsysASServers SET workgroupscanning=@p2 WHERE Servername=@p1";
            }

            DB.ExecuteNonQuery(SQL, 
                DB.NewDBParameter("@p1", servername),
                DB.NewDBParameter("@p2", toggleValue));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

        }

        /// <summary>
        /// Adds a workgroup for one scanning server once the checksum over the workgroup name
        /// passes. A duplicate is reported from the database error with a fixed message.
        /// </summary>
        private static void workgroupadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
            string workgroup = Context.Request["Workgroup"];

            try
            {
                // Prevent sql injection
                if (General.ValidChecksum(Context.Request["chksm"], workgroup))
                {
                    // The reply row is the workgroup name, and AsWorkgroups is stamped.
                    DB.ExecuteNonQuery("INSERT INTO tsysASWorkgroups(Servername, Workgroup) VALUES(@p1,@p2)"
                    , DB.NewDBParameter("@p1", servername)
                    , DB.NewDBParameter("@p2", workgroup));

                    DB.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

                    returnObject.AddedRows.Add(new string[] { workgroup });
                }
            }
            catch (SqlException sqlexc)
            {
                returnObject.Error = true;
                if (sqlexc.Errors[0].Number == 2601 || sqlexc.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
                }
                else { returnObject.Emsg = sqlexc.ErrorCode + ": " + sqlexc.Message; }
            }
            catch (SqlCeException sqlceexc)
            {
                returnObject.Error = true;
                if (sqlceexc.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
                }
                else { returnObject.Emsg = sqlceexc.ErrorCode + ": " + sqlceexc.Message; }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }   

        /// <summary>
        /// Adds an AD site with its NetBIOS domain for one server. The checksum covers the site
        /// plus the NetBIOS name, and the reply row has both values as two cells.
        /// </summary>
        private static void actSiteadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string sitename = Context.Request["Sitename"];
                string netbios = Context.Request["sNetbiosname"];

                if (General.ValidChecksum(Context.Request["chksm"], sitename + netbios))
                {
                    DB.ExecuteNonQuery("INSERT INTO tsysASSites(Servername, Sitename, NetbiosName) VALUES(@p1,@p2,@p3)"
                    , DB.NewDBParameter("@p1", servername)
                    , DB.NewDBParameter("@p2", sitename)
                    , DB.NewDBParameter("@p3", netbios));

                    DB.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");

                    returnObject.AddedRows.Add(new string[] { sitename, netbios });
                }
            }
            catch (SqlException sqlexc)
            {
                returnObject.Error = true;
                if (sqlexc.Errors[0].Number == 2601 || sqlexc.Errors[0].Number == 2627)
                {
                    // The duplicate message names the pair, since site and NetBIOS name are
                    // inserted together.
                    returnObject.Emsg = "This Sitename and domain combination already exists! \n Please enter a unique Sitename/domain combination.";
                }
                else { returnObject.Emsg = sqlexc.ErrorCode + ": " + sqlexc.Message; }
            }
            catch (SqlCeException sqlceexc)
            {
                returnObject.Error = true;
                if (sqlceexc.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This Sitename and domain combination already exists! \n Please enter a unique Sitename/domain combination.";
                }
                else { returnObject.Emsg = sqlceexc.ErrorCode + ": " + sqlceexc.Message; }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Adds an OU path for a server and stamps AsOU. The reply row is the OU path.
        /// </summary>
        private static void actOUadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string ou = Context.Request["OU"];

                if (General.ValidChecksum(Context.Request["chksm"], ou))
                {
                    // The INSERT lists OU before Servername, so @p1 is the OU and @p2 the server
                    // here.
                    DB.ExecuteNonQuery("INSERT INTO tsysASOU(OU, Servername) VALUES(@p1,@p2)"
                    , DB.NewDBParameter("@p1", ou)
                    , DB.NewDBParameter("@p2", servername));

                    DB.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");

                    returnObject.AddedRows.Add(new string[] { ou });
                }
            }
            catch (SqlException sqlexc)
            {
                returnObject.Error = true;
                if (sqlexc.Errors[0].Number == 2601 || sqlexc.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This OU path already exists! \n Please enter a unique OU path.";
                }
                else { returnObject.Emsg = sqlexc.ErrorCode + ": " + sqlexc.Message; }
            }
            catch (SqlCeException sqlceexc)
            {
                returnObject.Error = true;
                if (sqlceexc.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This OU path already exists! \n Please enter a unique OU path.";
                }
                else { returnObject.Emsg = sqlceexc.ErrorCode + ": " + sqlceexc.Message; }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Adds a domain, as a DNS name plus a NetBIOS name, for a server.
        /// </summary>
        private static void actDomainadd()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string domainname = Context.Request["Domainname"];
                string netbiosname = Context.Request["Netbiosname"];

                if (General.ValidChecksum(Context.Request["chksm"], domainname + netbiosname))
                {
                    // The checksum covers the DNS and NetBIOS names together; nothing is inserted
                    // when it is refused.
                    DB.ExecuteNonQuery("INSERT INTO tsysASDomains(Servername, Domainname, Netbiosname) VALUES(@p1,@p2,@p3)"
                        , DB.NewDBParameter("@p1", servername)
                        , DB.NewDBParameter("@p2", domainname)
                        , DB.NewDBParameter("@p3", netbiosname));

                    DB.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
                    // Besides AsDomains, this also stamps DomainUserScanning, the only handler
                    // outside the user schedule ones that calls UpdateCacheUserSchedule.
                    UpdateCacheUserSchedule();

                    returnObject.AddedRows.Add(new string[] { domainname, netbiosname });
                }
            }
            catch (SqlException sqlexc)
            {
                returnObject.Error = true;
                if (sqlexc.Errors[0].Number == 2601 || sqlexc.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This DNS name already exists! \n Please enter a unique DNS name.";
                }
                else { returnObject.Emsg = sqlexc.ErrorCode + ": " + sqlexc.Message; }
            }
            catch (SqlCeException sqlceexc)
            {
                returnObject.Error = true;
                if (sqlceexc.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This DNS name already exists! \n Please enter a unique DNS name.";
                }
                else { returnObject.Emsg = sqlceexc.ErrorCode + ": " + sqlceexc.Message; }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes one workgroup of a server and stamps AsWorkgroups; nothing is written to the
        /// response.
        /// </summary>
        private static void actdelWorkgroup()
        {
            HttpContext Context = HttpContext.Current;

            string workgroup = Context.Request["Workgroup"];
            string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);

            DB.ExecuteNonQuery("DELETE FROM tsysASWorkgroups WHERE Servername=@p1 AND Workgroup=@p2",
                DB.NewDBParameter("@p1", servername),
                DB.NewDBParameter("@p2", workgroup));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

        }

        /// <summary>
        /// Renames a workgroup. value is the new name and originalvalue the old one used as the
        /// key.
        /// </summary>
        private static void acteditWorkgroup()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();
            try
            {
                string workgroup = Context.Request["value"];
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string originalvalue = Context.Request["originalvalue"];

                // Servername is set to itself, so only Workgroup changes.
                DB.ExecuteNonQuery("UPDATE tsysASWorkgroups SET Servername=@p1, Workgroup=@p2 WHERE Servername=@p1 AND Workgroup=@p3",
                DB.NewDBParameter("@p1", servername),
                DB.NewDBParameter("@p2", workgroup),
                DB.NewDBParameter("@p3", originalvalue));

                DB.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Inline edit of a site row, where either the site name or the NetBIOS name is edited.
        /// </summary>
        private static void acteditSite()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
                string sitename = Context.Request["Sitename"] ?? Context.Request["value"];
                string netbios = Context.Request["Netbiosname"] ?? Context.Request["value"];
                // The posted unedited column serves as both its new and its old value, while the
                // edited column takes value as new and originalvalue as old. For example, editing
                // the NetBIOS cell from CORP to SALES with Sitename=HQ updates the HQ/CORP row to
                // HQ/SALES.
                string origSite = Context.Request["Sitename"] ?? Context.Request["originalvalue"];
                string origNetBios = Context.Request["Netbiosname"] ?? Context.Request["originalvalue"];

                DB.ExecuteNonQuery("UPDATE tsysASSites SET Sitename=@p1,Netbiosname=@p2 WHERE Servername=@p3 AND Sitename=@p4 AND NetbiosName=@p5"
                , DB.NewDBParameter("@p1", sitename)
                , DB.NewDBParameter("@p2", netbios)
                , DB.NewDBParameter("@p3", servername)
                , DB.NewDBParameter("@p4", origSite)
                , DB.NewDBParameter("@p5", origNetBios)
                );

                DB.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Renames an OU path of a server, keyed by the old path in originalvalue, and stamps AsOU.
        /// </summary>
        private static void acteditOU()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
                string originalvalue = Context.Request["originalvalue"];
                string newValue = Context.Request["value"];

                DB.ExecuteNonQuery("UPDATE tsysASOU SET OU=@p3 WHERE Servername=@p1 AND OU=@p2"
                , DB.NewDBParameter("@p1", servername)
                , DB.NewDBParameter("@p2", originalvalue)
                , DB.NewDBParameter("@p3", newValue)
                );

                DB.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");
                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Domain counterpart of FrmAddExclusion. After the checksum over the domain passes, it
        /// adds the domain to tsysDomainExclude for the posted server, or for every server in
        /// tsysASServers when isGlobal is 'true'. The rules for the already-excluded messages are
        /// the same.
        /// </summary>
        private static void AddDomainExclusion()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string domain = Context.Request["domainToExclude"];
                bool isGlobal = Context.Request["isGlobal"] == "true";

                string exist = "";

                if (General.ValidChecksum(Context.Request["chksm"], domain))
                {
                    object obj = DB.ExecuteScalar("SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName",
                    DB.NewDBParameter("@ServerName", servername),
                    DB.NewDBParameter("@DomainName", domain));
                    // exists refers to the posted server only. It decides the single-server insert
                    // and, at the end, whether a row is returned.
                    bool exists = (obj != null);

                    if (isGlobal)
                    {
                        DataTable dt = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                        int existingRows = 0;
                        foreach (DataRow row in dt.Rows)
                        {
                            // Each server is checked on its own, so servers that already have the
                            // domain are skipped and counted rather than inserted twice.
                            object objB = DB.ExecuteScalar("SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName",
                                DB.NewDBParameter("@ServerName", row["ServerName"].ToString()),
                                DB.NewDBParameter("@DomainName", domain));
                            bool existsAll = (objB != null);

                            if (!existsAll)
                            {
                                DB.ExecuteNonQuery("INSERT INTO tsysDomainExclude(ServerName, DomainName) VALUES(@p1, @p2)"
                                , DB.NewDBParameter("@p1", row["ServerName"])
                                , DB.NewDBParameter("@p2", domain));
                            }
                            else
                            {
                                existingRows++;
                            }
                        }

                        if (existingRows > 0)
                        {
                            if (dt.Rows.Count == 1)
                            {
                                exist = "This domain is already excluded.";
                            }
                            else if (dt.Rows.Count > 1 && dt.Rows.Count == existingRows)
                            {
                                exist = "This domain is already exluded in all scanservers.";
                            }
                        }
                    }
                    else if (!exists)
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysDomainExclude(ServerName, DomainName) VALUES(@p1, @p2)"
                                 , DB.NewDBParameter("@p1", servername)
                                 , DB.NewDBParameter("@p2", domain));
                    }
                    else
                    {
                        // if exists display message
                        exist = "This domain is already excluded.";
                    }

                    // DomainExclusions is stamped once, and only when no message was set. A
                    // message means nothing was inserted: in the single-server case, or in global
                    // mode because every server already had the domain.
                    if (String.IsNullOrEmpty(exist))
                    {
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");

                        // When the posted server already had the domain but other servers got it
                        // now, the reply is a success with no new row.
                        if (!exists)
                        {
                            returnObject.AddedRows.Add(new string[] {
                                domain
                            });
                        }
                    }
                    else
                    {
                        returnObject.Error = true;
                        returnObject.Emsg = exist;
                    }
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Removes one domain exclusion of a server and stamps DomainExclusions. Unlike most
        /// handlers it is public, but it likewise reads only request fields and writes no response.
        /// </summary>
        public static void DelExcludedDomain()
        {
            HttpContext Context = HttpContext.Current;
            string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
            string domain = Context.Request["Domain"];

            DB.ExecuteNonQuery("DELETE FROM tsysDomainExclude WHERE DomainName = @p1 and ServerName = @p2",
                DB.NewDBParameter("@p1", domain),
                DB.NewDBParameter("@p2", servername));

            DB.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Renames an excluded domain of one server, found by originalvalue. The reply holds the
        /// new value, or the original one on failure.
        /// </summary>
        public static void EditExcludedDomain()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername = HttpUtility.UrlDecode(Context.Request["Servername"]);
                string newDomain = Context.Request["value"];
                string originalvalue = Context.Request["originalvalue"];

                DB.ExecuteNonQuery("UPDATE tsysDomainExclude SET DomainName = @p1 WHERE DomainName = @p2 and ServerName = @p3",
                    DB.NewDBParameter("@p1", newDomain),
                    DB.NewDBParameter("@p2", originalvalue),
                    DB.NewDBParameter("@p3", servername));

                DB.ExecuteNonQuery("UPDATE tsysupdate SET DomainExclusions=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Inline edit of a domain row, where the DNS name or the NetBIOS name is edited; the row
        /// is matched on servername plus the old DNS name.
        /// </summary>
        private static void acteditDomain()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string domainname = Context.Request["Domainname"] ?? Context.Request["value"];
                // When the DNS name is edited, the key is originalvalue and the new name is value;
                // the NetBIOS name must then be posted, because otherwise it also falls back to
                // value. When the NetBIOS name is edited, Domainname is both the key and the new
                // value.
                string origdomain = Context.Request["Domainname"] ?? Context.Request["originalvalue"];
                string netbios = Context.Request["Netbiosname"] ?? Context.Request["value"];
                string servername = HttpUtility.UrlDecode(Context.Request["servername"]);

                DB.ExecuteNonQuery("UPDATE tsysASDomains SET Domainname=@p3,Netbiosname=@p4 WHERE Servername=@p1 AND Domainname=@p2"
                , DB.NewDBParameter("@p1", servername)
                , DB.NewDBParameter("@p2", origdomain)
                , DB.NewDBParameter("@p3", domainname)
                , DB.NewDBParameter("@p4", netbios)
                );

                DB.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { Context.Request["value"] });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes a domain by DNS name and server. Only AsDomains is stamped here, while
        /// actDomainadd stamps DomainUserScanning as well.
        /// </summary>
        private static void actdelDomain()
        {
            HttpContext Context = HttpContext.Current;
            string domain = Context.Request["Domainname"];
            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);

            DB.ExecuteNonQuery("DELETE FROM tsysASDomains WHERE Domainname=@p1 AND Servername=@p2",
                DB.NewDBParameter("@p1", domain),
                DB.NewDBParameter("@p2", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Deletes a site row matched on server, site name and NetBIOS name together, then stamps
        /// ASSites.
        /// </summary>
        private static void actdelSite()
        {
            HttpContext Context = HttpContext.Current;

            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
            string netbios = Context.Request["Netbiosname"];
            string sitename = Context.Request["Sitename"];

            DB.ExecuteNonQuery("DELETE FROM tsysASSites WHERE Servername=@p1 AND Sitename=@p2 AND Netbiosname=@p3",
                DB.NewDBParameter("@p1", servername),
                DB.NewDBParameter("@p2", sitename),
                DB.NewDBParameter("@p3", netbios));

            DB.ExecuteDataset("UPDATE tsysupdate SET ASSites=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Deletes one OU path of a server and stamps AsOU.
        /// </summary>
        private static void actdelOU()
        {
            HttpContext Context = HttpContext.Current;
            string servername = HttpUtility.UrlDecode(Context.Request["servername"]);
            string ou = Context.Request["OU"];

            DB.ExecuteNonQuery("DELETE FROM tsysASOU WHERE OU=@p1 AND Servername=@p2"
                , DB.NewDBParameter("@p1", ou)
                , DB.NewDBParameter("@p2", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsOU=getdate() WHERE Config=1");
        }

        #region Scan.ascx
        /// <summary>
        /// Page load handler of the schedule editor. On a first request it loads the one record
        /// named by type and its id, then fills the day checkboxes and times, plus the recurrence
        /// fields for IP ranges and asset groups. The hidden fields it sets (ttype, ipstart, ipend,
        /// ScheduleID, assetgroupscanid, servername) are posted back and read by Save, which runs
        /// on postback.
        /// </summary>
        public static void LoadSchedule(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            page = (Page)HttpContext.Current.Handler;
            Context = HttpContext.Current;

            DataTable dt = new DataTable();
            string type;

            if (!page.IsPostBack)
            {
                type = Context.Request["type"];

                // ttype keeps the requested type so that Save can choose the table to update.
                HiddenField ttype = (HiddenField)page.FindControl("ttype");
                ttype.Value = Context.Request["type"];
                // att keeps its existing value unless one of the four types matches; it becomes -1
                // for IP ranges, AD and user schedules, and the at value for asset groups.
                HiddenField att = (HiddenField)page.FindControl("att");

                if (type == "IPrange")
                {
                    // IprangeID carries the record id for IP ranges, AD schedules and user
                    // schedules alike, as the Show schedule links in the add replies build it.
                    int ID = int.Parse(Context.Request["IprangeID"]);

                    dt = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID=@p1",
                        DB.NewDBParameter("@p1", ID));

                    HiddenField ipstart = (HiddenField)page.FindControl("ipstart");
                    HiddenField ipend = (HiddenField)page.FindControl("ipend");
                    // dt.Rows[0] assumes the id matched a row; with no row an
                    // IndexOutOfRangeException is thrown, and nothing here catches it.
                    ipstart.Value = dt.Rows[0]["Ipstart"].ToString();
                    ipend.Value = dt.Rows[0]["Ipend"].ToString();

                    HtmlInputText txtRecurring = (HtmlInputText)page.FindControl("txtRecurringg");
                    txtRecurring.Value = dt.Rows[0]["Waittime"].ToString();

                    HtmlInputCheckBox recurringIpRangeCheck = (HtmlInputCheckBox)page.FindControl("chRecurring");
                    // bool.Parse works on the DataRow text because a Boolean's ToString gives True
                    // or False.
                    recurringIpRangeCheck.Checked = bool.Parse(dt.Rows[0]["Recurring"].ToString());

                    HtmlSelect minhourselect = (HtmlSelect)page.FindControl("minhour");
                    // The stored Minutes flag picks the unit option, true giving Minutes and false
                    // Hour; Save turns Minutes back into 1.
                    minhourselect.Value = bool.Parse(dt.Rows[0]["Minutes"].ToString()) ? "Minutes" : "Hour";
                    att.Value = "-1";
                }
                else if (type == "Adsischedule")
                {
                    int id = int.Parse(Context.Request["IprangeID"]);

                    dt = DB.ExecuteDataset("SELECT * FROM tsysAdsischedule WHERE ScheduleID=@p1",
                        DB.NewDBParameter("@p1", id));

                    HiddenField scheduleID = (HiddenField)page.FindControl("ScheduleID");
                    scheduleID.Value = id.ToString();
                    att.Value = "-1";
                }
                else if (type == "userschedule")
                {
                    int id = int.Parse(Context.Request["IprangeID"]);

                    dt = DB.ExecuteDataset("SELECT * FROM tsysUserSchedule WHERE ScheduleID=@p1",
                        DB.NewDBParameter("@p1", id));

                    HiddenField scheduleID = (HiddenField)page.FindControl("ScheduleID");
                    scheduleID.Value = id.ToString();

                    att.Value = "-1";
                }
                else if (type == "AssetGroup")
                {
                    string assetgroupscanid = Context.Request["AssetGroupScanID"];
                    string assetgroupid = Context.Request["AssetGroupID"];
                    // at is the numeric group type, parsed here and stored as text in att.
                    int attype = int.Parse(Context.Request["at"]);

                    // AssetGroupScanID is passed to the query as the raw request string, and the
                    // hidden field keeps it for Save.
                    dt = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID = @p1",
                        DB.NewDBParameter("@p1", assetgroupscanid));

                    HiddenField assetgrpid = (HiddenField)page.FindControl("assetgroupid");
                    assetgrpid.Value = assetgroupid;
                    HiddenField scanid = (HiddenField)page.FindControl("assetgroupscanid");
                    scanid.Value = assetgroupscanid;

                    HtmlInputText txtRecurring = (HtmlInputText)page.FindControl("txtRecurringg");
                    txtRecurring.Value = dt.Rows[0]["Waittime"].ToString();

                    HtmlInputCheckBox recurringCheck = (HtmlInputCheckBox)page.FindControl("chRecurring");
                    recurringCheck.Checked = bool.Parse(dt.Rows[0]["Recurring"].ToString());

                    HtmlSelect minhourselect = (HtmlSelect)page.FindControl("minhour");
                    minhourselect.Value = bool.Parse(dt.Rows[0]["Minutes"].ToString()) ? "Minutes" : "Hour";
                    att.Value = attype.ToString();
                }

                if (Context.Request["AssetGroupID"] == null)
                {
                    // The form's control ID gets a suffix: the IprangeID for schedules, or the
                    // AssetGroupID followed by 'ag' for asset groups, for example
                    // frmEditIpRangeSchedule12ag.
                    page.FindControl("frmEditIpRangeSchedule").ID += Context.Request["IprangeID"];
                }
                else
                {
                    Control frm = page.FindControl("frmEditIpRangeSchedule");
                    frm.ID += Context.Request["AssetGroupID"] + "ag";
                }

                HtmlInputText txtMon = (HtmlInputText)page.FindControl("txtMon");
                // Day1 is Monday through Day7 Sunday, matching the chMon to chSun controls. Times
                // are shown with ToShortTimeString, so the format follows the thread's culture,
                // for example 14:30 or 2:30 PM.
                txtMon.Value = ((DateTime)dt.Rows[0]["Day1time"]).ToShortTimeString();
                CheckBox chMon = (CheckBox)page.FindControl("chMon");
                chMon.Checked = bool.Parse(dt.Rows[0]["Day1"].ToString());

                HtmlInputText txtTue = (HtmlInputText)page.FindControl("txtTue");
                txtTue.Value = ((DateTime)dt.Rows[0]["Day2time"]).ToShortTimeString();
                CheckBox ChTue = (CheckBox)page.FindControl("chTue");
                ChTue.Checked = bool.Parse(dt.Rows[0]["Day2"].ToString());

                HtmlInputText txtWed = (HtmlInputText)page.FindControl("txtWed");
                txtWed.Value = ((DateTime)dt.Rows[0]["Day3time"]).ToShortTimeString();
                CheckBox ChWed = (CheckBox)page.FindControl("chWed");
                ChWed.Checked = bool.Parse(dt.Rows[0]["Day3"].ToString());

                HtmlInputText txtThu = (HtmlInputText)page.FindControl("txtThu");
                txtThu.Value = ((DateTime)dt.Rows[0]["Day4time"]).ToShortTimeString();
                CheckBox ChThu = (CheckBox)page.FindControl("chThu");
                ChThu.Checked = bool.Parse(dt.Rows[0]["Day4"].ToString());

                HtmlInputText txtFri = (HtmlInputText)page.FindControl("txtFri");
                txtFri.Value = ((DateTime)dt.Rows[0]["Day5time"]).ToShortTimeString();
                CheckBox ChFri = (CheckBox)page.FindControl("chFri");
                ChFri.Checked = bool.Parse(dt.Rows[0]["Day5"].ToString());

                HtmlInputText txtSat = (HtmlInputText)page.FindControl("txtSat");
                txtSat.Value = ((DateTime)dt.Rows[0]["Day6time"]).ToShortTimeString();
                CheckBox ChSat = (CheckBox)page.FindControl("chSat");
                ChSat.Checked = bool.Parse(dt.Rows[0]["Day6"].ToString());

                HtmlInputText txtSun = (HtmlInputText)page.FindControl("txtSun");
                txtSun.Value = ((DateTime)dt.Rows[0]["Day7time"]).ToShortTimeString();
                CheckBox chSun = (CheckBox)page.FindControl("chSun");
                chSun.Checked = bool.Parse(dt.Rows[0]["Day7"].ToString());

                HiddenField Servername = (HiddenField)page.FindControl("servername");
                // The server name goes back into the page decoded; Save runs UrlDecode on it once
                // more.
                Servername.Value = HttpUtility.UrlDecode(Context.Request["servername"]);
            } else
            {
                Save();
            }
        }

        /// <summary>
        /// Postback half of the schedule editor. It reads the day checkboxes, times and recurrence
        /// fields posted by the form LoadSchedule filled, then updates the table chosen by the
        /// hidden ttype: IP ranges by server plus start and end, AD and user schedules by
        /// ScheduleID, asset groups by AssetGroupScanID. An unknown ttype writes nothing.
        /// </summary>
        private static void Save()
        {
            var context = HttpContext.Current;

            string servername;
            int mon;
            int tue;
            int wed;
            int thu;
            int fri;
            int sat;
            int sun;
            int recurring;
            
            string monHours;
            string tueHours;
            string wedHours;
            string thuHours;
            string friHours;
            string satHours;
            string sunHours;
            string waitTime;

            int minhour;

            servername = HttpUtility.UrlDecode(context.Request["servername"]);
            mon = (context.Request["chMon"] == "on") ? 1 : 0;
            tue = (context.Request["chTue"] == "on") ? 1 : 0;
            wed = (context.Request["chWed"] == "on") ? 1 : 0;
            thu = (context.Request["chThu"] == "on") ? 1 : 0;
            fri = (context.Request["chFri"] == "on") ? 1 : 0;
            sat = (context.Request["chSat"] == "on") ? 1 : 0;
            sun = (context.Request["chSun"] == "on") ? 1 : 0;
            // Recurring and the unit are 1 only for 'on' and 'Minutes'. txtRecurringg, with its
            // double g, is the control LoadSchedule fills.
            recurring = (context.Request["chRecurring"] ?? "") == "on" ? 1 : 0;

            monHours = context.Request["txtMon"];
            tueHours = context.Request["txtTue"];
            wedHours = context.Request["txtWed"];
            thuHours = context.Request["txtThu"];
            friHours = context.Request["txtFri"];
            satHours = context.Request["txtSat"];
            sunHours = context.Request["txtSun"];
            waitTime = context.Request["txtRecurringg"] ?? "";
            
            minhour = (context.Request["minhour"] ?? "") == "Minutes" ? 1 : 0;

            // IP range rows are keyed by the hidden ipstart and ipend that LoadSchedule copied
            // from the row, not by IprangeID.
            if (context.Request["ttype"] == "IPrange")
            {
                string ipstart = context.Request["ipstart"];
                string ipend = context.Request["ipend"];

                // Only the IP range and asset group branches save Minutes, Recurring and Waittime;
                // the AD and user schedule updates leave out those columns.
                DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17, Minutes=@minutes, Recurring=@recurring, Waittime=@waittime WHERE Servername=@p1 AND Ipstart=@p2 AND Ipend=@p3",
                    DB.NewDBParameter("@p1", servername),
                    DB.NewDBParameter("@p2", ipstart),
                    DB.NewDBParameter("@p3", ipend),
                    DB.NewDBParameter("@p4", mon),
                    DB.NewDBParameter("@p5", tue),
                    DB.NewDBParameter("@p6", wed),
                    DB.NewDBParameter("@p7", thu),
                    DB.NewDBParameter("@p8", fri),
                    DB.NewDBParameter("@p9", sat),
                    DB.NewDBParameter("@p10", sun),
                    DB.NewDBParameter("@p11", monHours),
                    DB.NewDBParameter("@p12", tueHours),
                    DB.NewDBParameter("@p13", wedHours),
                    DB.NewDBParameter("@p14", thuHours),
                    DB.NewDBParameter("@p15", friHours),
                    DB.NewDBParameter("@p16", satHours),
                    DB.NewDBParameter("@p17", sunHours),
                    DB.NewDBParameter("@minutes", minhour),
                    DB.NewDBParameter("@recurring", recurring),
                    DB.NewDBParameter("@waittime", waitTime));

                DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");
            }
            else if (context.Request["ttype"] == "Adsischedule")
            {
                // A missing or non-numeric ScheduleID throws here; Save has no catch.
                int scheduleID = int.Parse(context.Request["ScheduleID"]);

                DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17 WHERE ScheduleID=@p1",
                    DB.NewDBParameter("@p1", scheduleID),
                    DB.NewDBParameter("@p4", mon),
                    DB.NewDBParameter("@p5", tue),
                    DB.NewDBParameter("@p6", wed),
                    DB.NewDBParameter("@p7", thu),
                    DB.NewDBParameter("@p8", fri),
                    DB.NewDBParameter("@p9", sat),
                    DB.NewDBParameter("@p10", sun),
                    DB.NewDBParameter("@p11", monHours),
                    DB.NewDBParameter("@p12", tueHours),
                    DB.NewDBParameter("@p13", wedHours),
                    DB.NewDBParameter("@p14", thuHours),
                    DB.NewDBParameter("@p15", friHours),
                    DB.NewDBParameter("@p16", satHours),
                    DB.NewDBParameter("@p17", sunHours));

                UpdateCacheAdSchedule();
            }
            else if (context.Request["ttype"] == "userschedule")
            {
                int scheduleID = int.Parse(context.Request["ScheduleID"]);

                DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17 WHERE ScheduleID=@p1",
                    DB.NewDBParameter("@p1", scheduleID),
                    DB.NewDBParameter("@p4", mon),
                    DB.NewDBParameter("@p5", tue),
                    DB.NewDBParameter("@p6", wed),
                    DB.NewDBParameter("@p7", thu),
                    DB.NewDBParameter("@p8", fri),
                    DB.NewDBParameter("@p9", sat),
                    DB.NewDBParameter("@p10", sun),
                    DB.NewDBParameter("@p11", monHours),
                    DB.NewDBParameter("@p12", tueHours),
                    DB.NewDBParameter("@p13", wedHours),
                    DB.NewDBParameter("@p14", thuHours),
                    DB.NewDBParameter("@p15", friHours),
                    DB.NewDBParameter("@p16", satHours),
                    DB.NewDBParameter("@p17", sunHours));

                UpdateCacheUserSchedule();
            }
            else if (context.Request["ttype"] == "AssetGroup")
            {
                string groupscanid = context.Request["AssetGroupScanID"];

                DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Day1=@p4,Day2=@p5,Day3=@p6,Day4=@p7,Day5=@p8,Day6=@p9,Day7=@p10,Day1time=@p11,Day2time=@p12,Day3time=@p13,Day4time=@p14,Day5time=@p15,Day6time=@p16,Day7time=@p17, Minutes=@minutes, Recurring=@recurring, Waittime=@waittime WHERE AssetGroupScanID=@p2",
                    DB.NewDBParameter("@p2", groupscanid),
                    DB.NewDBParameter("@p4", mon),
                    DB.NewDBParameter("@p5", tue),
                    DB.NewDBParameter("@p6", wed),
                    DB.NewDBParameter("@p7", thu),
                    DB.NewDBParameter("@p8", fri),
                    DB.NewDBParameter("@p9", sat),
                    DB.NewDBParameter("@p10", sun),
                    DB.NewDBParameter("@p11", monHours),
                    DB.NewDBParameter("@p12", tueHours),
                    DB.NewDBParameter("@p13", wedHours),
                    DB.NewDBParameter("@p14", thuHours),
                    DB.NewDBParameter("@p15", friHours),
                    DB.NewDBParameter("@p16", satHours),
                    DB.NewDBParameter("@p17", sunHours),
                    DB.NewDBParameter("@minutes", minhour),
                    DB.NewDBParameter("@recurring", recurring),
                    DB.NewDBParameter("@waittime", waitTime));

                // Asset group schedule edits stamp AssetGroupScan, the same column the other asset
                // group handlers use.
                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
        }
        #endregion

        #region Add
        /// <summary>
        /// Queues ad hoc scan targets typed into a text box for one scanning server. Each failing
        /// line adds a '- message' line to the reply, and the reply always ends with the 'Added to
        /// the scanning queue' line, even after failures.
        /// </summary>
        private static void exectext()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;

            string[] lines;
            string message = "";
            string text = Context.Request["scanningtext"];
            // Environment.NewLine is first in the separator list, so on Windows a CR LF pair is
            // consumed as one separator. For example, 'pc1,pc2;' followed by a line break and
            // 'pc3' splits into pc1, pc2, an empty piece and pc3. No trimming is done, so ' pc2'
            // would keep its space.
            lines = text.Split(new string[] { Environment.NewLine, "\n", ",", ";" }, StringSplitOptions.None);

            message = "";
            string servername = Context.Request["scanningserver"];

            // ping must be an integer; a bad value throws before any line is queued, and this
            // method has no outer catch.
            int pingchecked = int.Parse(Context.Request["ping"]);

            foreach (string line in lines)
            {
                try
                {
                    // Empty pieces, such as the one between a semicolon and a line break, are
                    // skipped rather than queued.
                    if (line != "")
                    {
                        string SQL = "INSERT INTO tsysscanqueue (Servername, Type, Scantarget) VALUES (@servername, @ping, @target)";

                        // Each target is queued with Type 3 when ping is 1 and 4 for any other
                        // number.
                        DB.ExecuteDataset(SQL
                            , DB.NewDBParameter("@servername", servername)
                            , DB.NewDBParameter("@target", line)
                            , DB.NewDBParameter("@ping", (pingchecked == 1) ? 3 : 4));
                    }
                }
                catch (Exception e)
                {
                    // Messages are joined with line breaks, so several failing targets give one
                    // line each.
                    if (message != "")
                    { message += Environment.NewLine; }
                    message += "- " + e.Message;
                }
            }

            if (message != "")
            { message += Environment.NewLine; }
            message += "<span>- Added to the scanning queue</span>";
            page.Response.Write(message);
        }

        /// <summary>
        /// Reads targets from an uploaded .txt or .csv file and hands them back to the parent page
        /// rather than queueing them. Errors, and a missing or empty file, redirect back to this
        /// action with the message in the error parameter.
        /// </summary>
        private static void add_scanning_text()
        {
            string message;
            HttpContext Context = HttpContext.Current;

            Page page = (Page)HttpContext.Current.Handler;
            FileUpload fileText = (FileUpload)page.FindControl("FileText");
            message = "";
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();
            // The response is cleared first, so the script block written below is the only output
            // on success.
            Context.Response.Clear();

            // capturing filetext 
            if (fileText.PostedFile != null && fileText.PostedFile.ContentLength > 0)
            {

                // The extension check is case-insensitive because of ToLower, so 'LIST.TXT' is
                // accepted.
                string ext = System.IO.Path.GetExtension(fileText.FileName).ToLower();

                try
                {
                    if (ext != ".txt" && ext != ".csv")
                    {
                        message += "Only file extensions .csv and .txt are allowed.";
                        throw new System.Exception(message);
                    }
                    // The using block disposes the upload stream after reading, for both file
                    // types.
                    using (Stream fs = fileText.PostedFile.InputStream)
                    {
                        if (ext == ".txt")
                        {
                            using (var sr = new System.IO.StreamReader(fs))
                            {
                                string line;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    // Each text line becomes one row, split on commas and
                                    // semicolons as in exectext; ReadLine has already removed the
                                    // line end, so the newline separators cannot match. Empty
                                    // pieces are kept here.
                                    string[] lines = line.Split(new string[] { Environment.NewLine, "\n", ",", ";" }, StringSplitOptions.None);
                                    returnObject.AddedRows.Add(lines);
                                }
                            }
                        }
                        else
                        {
                            // CSV files go through General.ParseCSV, and each parsed record is
                            // added unchanged as a row.
                            List<string[]> tb = General.ParseCSV(fs);

                            if (tb.Count > 0)
                            {
                                foreach (string[] row in tb)
                                {
                                    returnObject.AddedRows.Add(row);
                                }
                            }
                        }
                    }

                    Context.Response.Write("<script>window.parent.closeIframe(" + returnObject.GetJson().Replace("<", "\\u003c") + ");</script>");
                }
                catch (System.Exception ex)
                {
                    Context.Response.Write(ex.Message);
                    // Response.Redirect ends the request; the message goes back in the error query
                    // parameter of the same action.
                    Context.Response.Redirect("ScanningServerActions.aspx?action=addscanningtext&error=" + ex.Message);
                }

            }
            else
            {
                // Reached when no file was posted or the posted file has length 0.
                message += " Filesize has to be between 0Mb and 50MB.";
                Context.Response.Write(message);
                Context.Response.Redirect("ScanningServerActions.aspx?action=addscanningtext&error=" + message);
            }
        }

        /// <summary>
        /// Saves the Add Asset group dialog. groupType chooses whether the scan targets an asset
        /// group (1), an asset type (2) or a report (3). Each case rejects an item already
        /// scheduled on this server and looks up its display name, and then a single INSERT into
        /// tsysAssetGroupScan stores the choice with the schedule and DNS flag.
        /// </summary>
        private static void add_assetgroup()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string servername;
                int enabled;
                int dns;
                int mon;
                int tue;
                int wed;
                int thu;
                int fri;
                int sat;
                int sun;
                int recurring;

                string monHours;
                string tueHours;
                string wedHours;
                string thuHours;
                string friHours;
                string satHours;
                string sunHours;
                string waitTime;

                int minhour;
                int type;

                servername = Context.Request["servername"];
                // chScang and chDNSg are the dialog's enable and DNS checkboxes, each 1 only when
                // 'on' was posted.
                enabled = Context.Request["chScang"] == "on" ? 1 : 0;
                dns = Context.Request["chDNSg"] == "on" ? 1 : 0;
                mon = (Context.Request["chMon"] == "on") ? 1 : 0;
                tue = (Context.Request["chTue"] == "on") ? 1 : 0;
                wed = (Context.Request["chWed"] == "on") ? 1 : 0;
                thu = (Context.Request["chThu"] == "on") ? 1 : 0;
                fri = (Context.Request["chFri"] == "on") ? 1 : 0;
                sat = (Context.Request["chSat"] == "on") ? 1 : 0;
                sun = (Context.Request["chSun"] == "on") ? 1 : 0;
                recurring = (Context.Request["chRecurring"] ?? "") == "on" ? 1 : 0;

                monHours = Context.Request["txtMon"];
                tueHours = Context.Request["txtTue"];
                wedHours = Context.Request["txtWed"];
                thuHours = Context.Request["txtThu"];
                friHours = Context.Request["txtFri"];
                satHours = Context.Request["txtSat"];
                sunHours = Context.Request["txtSun"];
                // The recurrence field here is txtRecur, not the txtRecurringg that the schedule
                // editor uses.
                waitTime = Context.Request["txtRecur"] ?? "";

                minhour = (Context.Request["minhour"] ?? "") == "Minutes" ? 1 : 0;
                // groupType must be numeric; a bad value throws into the catch before the checksum
                // check.
                type = int.Parse(Context.Request["groupType"]);

                string checksum = Context.Request["chksm"];

                // Prevent sql injection for workstations group
                if (General.ValidChecksum(checksum, monHours + tueHours + wedHours + thuHours + friHours + satHours + sunHours + waitTime))
                {
                    string typeText = "";
                    string typeName = "";
                    string typedb = "";
                    string icon16 = "";
                    bool dynamic = false;

                    string val;

                    // typedb receives one of three literals, AssetGroupID, AssetType or Report,
                    // and is concatenated into the INSERT column list; it never comes from the
                    // request.
                    switch (type)
                    {
                        case 1:
                            #region Add Assetgroup
                            val = Context.Request["assetGroup"];

                            // If asset group already exists, then show error
                            bool groupexist = DB.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@p1 AND AssetGroupID=@p2",
                                DB.NewDBParameter("@p1", servername),
                                DB.NewDBParameter("@p2", val)).Rows.Count > 0;
                            // Any existing row for this server and group counts as used; the throw
                            // sends the message back through the catch as Emsg.
                            if (groupexist)
                                throw new System.Exception("This Asset group is already used!");
                            typeText = "Asset Group";

                            typedb = "AssetGroupID";
                            icon16 = "";

                            // select asset group
                            DataRow assetgroupnames = DB.ExecuteDataset("SELECT AssetGroup, Dynamic FROM tblAssetGroups WHERE AssetGroupID=@gr",
                                DB.NewDBParameter("@gr", val)).Rows[0];

                            // Rows[0] assumes the group exists. dynamic comes from its Dynamic
                            // flag and is returned as the last cell in lower case; it stays false
                            // for types and reports.
                            typeName = assetgroupnames["AssetGroup"].ToString();
                            dynamic = (bool)assetgroupnames["Dynamic"];

                            #endregion
                            break;
                        case 2:
                            #region Add Assettype
                            val = Context.Request["assetType"];

                            // If asset type already exists, then show error
                            bool typeexist = DB.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@p1 AND AssetType=@p2"
                                , DB.NewDBParameter("@p1", servername)
                                , DB.NewDBParameter("@p2", val)).Rows.Count > 0;
                            if (typeexist)
                                throw new System.Exception("This Asset type is already used!");
                            typeText = "Asset Type";

                            typedb = "AssetType";

                            // The type's 16-pixel icon name and its display name come from
                            // tsysAssetTypes in two separate lookups.
                            icon16 = DB.ExecuteDataset("SELECT AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetType=@type",
                                DB.NewDBParameter("@type", val)).Rows[0][0].ToString();

                            typeName = DB.ExecuteDataset("SELECT AssetTypename FROM tsysAssetTypes WHERE AssetType=@gr",
                                DB.NewDBParameter("@gr", val)).Rows[0][0].ToString();

                            #endregion
                            break;
                        case 3:
                            #region Add report
                            val = Context.Request["report"];

                            // If report already exists, then show error
                            bool reportexist = DB.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@p1 AND Report=@p2"
                                , DB.NewDBParameter("@p1", servername)
                                , DB.NewDBParameter("@p2", val)).Rows.Count > 0;
                            if (reportexist)
                                throw new System.Exception("This report is already used!");
                            typeText = "Report";

                            typedb = "Report";

                            // select report
                            icon16 = "";
                            // Reports are identified by their Reportquery text, which is the value
                            // posted as report; the display name is the report title.
                            typeName = DB.ExecuteDataset("SELECT r.Reporttitle AS ReportName FROM tsysreports AS r WHERE Reportquery = @report",
                                DB.NewDBParameter("@report", val)).Rows[0][0].ToString();

                            #endregion
                            break;
                        default:
                            typeName = "";
                            val = "";
                            typeText = "";
                            icon16 = "";
                            break;
                    }

                    // Insert Asset selection
                    DataTable dt;
                    int id;

                    // Insert all data into query
                    string SQL = @"INSERT INTO tsysAssetGroupScan (Servername," + typedb + @",Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,
                        Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,DNS,Type,Minutes,Recurring,Waittime) 
                        VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@minutes,@recurring,@waittime)";

                    // @p2 fills whichever column typedb named, and @p19 stores the numeric group
                    // type.
                    DB.ExecuteInsert(SQL, out id
                        , DB.NewDBParameter("@p1", servername)
                        , DB.NewDBParameter("@p2", val)
                        , DB.NewDBParameter("@p3", enabled)
                        , DB.NewDBParameter("@p4", mon)
                        , DB.NewDBParameter("@p5", tue)
                        , DB.NewDBParameter("@p6", wed)
                        , DB.NewDBParameter("@p7", thu)
                        , DB.NewDBParameter("@p8", fri)
                        , DB.NewDBParameter("@p9", sat)
                        , DB.NewDBParameter("@p10", sun)
                        , DB.NewDBParameter("@p11", monHours)
                        , DB.NewDBParameter("@p12", tueHours)
                        , DB.NewDBParameter("@p13", wedHours)
                        , DB.NewDBParameter("@p14", thuHours)
                        , DB.NewDBParameter("@p15", friHours)
                        , DB.NewDBParameter("@p16", satHours)
                        , DB.NewDBParameter("@p17", sunHours)
                        , DB.NewDBParameter("@p18", dns)
                        , DB.NewDBParameter("@p19", type)
                        , DB.NewDBParameter("@minutes", minhour)
                        , DB.NewDBParameter("@recurring", recurring)
                        , DB.NewDBParameter("@waittime", waitTime)
                    );

                    DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");

                    // Eleven cells: the enabled checkbox; the selected value; the display name;
                    // the new AssetGroupScanID; the DNS checkbox and its 0/1 text; the type label;
                    // the icon name; an empty last-scan span; a hidden queue label with a Scan now
                    // link to scanagnow; and the dynamic flag.
                    returnObject.AddedRows.Add(new string[] { 
                            "<input type='checkbox' " + enabledChecked(enabled) + " title='Enabled'/>",
                            val,
                            typeName,
                            id.ToString(),
                            "<input class='agDNS' type='checkbox' " + enabledChecked(dns) + " title='agDNS'/>",
                            dns.ToString(),
                            typeText,
                            icon16,
                            "<span class=\"lastScan\"></span>",
                            "<span class=\"lastScan\" style=\"display: none;\" id=\"groupscanitem"+id+"\">In scanning queue</span><a class=\"btn scannow scanbtn\" href=\"" + General.PathPrefix() + "configuration/ScanningMethods/ScanningServerActions.aspx?action=scanagnow&AssetGroupScanID=" + id + "\"><img rel=\"" + val + "\" src=\"../../images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>",
                            dynamic.ToString().ToLower()
                        });
                }
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());

        }
        #endregion

        /// <summary>
        /// Deletes one asset group scan by its id and stamps AssetGroupScan. On any failure,
        /// including a non-numeric id, it answers with status 500 and a fixed text instead of JSON.
        /// </summary>
        private static void delAssetGroup()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;

            try
            {
                int id = int.Parse(Context.Request["assetGroupScanID"]);

                DB.ExecuteNonQuery("DELETE FROM tsysAssetGroupScan WHERE AssetGroupScanID=@p1",
                    DB.NewDBParameter("@p1", id));

                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
            catch (Exception)
            {
                page.Response.StatusCode = 500;
                page.Response.Write("Error during deleting from table tsysAssetGroupScan");
            }
        }

        /// <summary>
        /// Checkbox toggle on an asset group scan row. When agDNS is posted it sets DNS, otherwise
        /// Enabled, and either value must be an integer string.
        /// </summary>
        private static void CHKassetGroupsTable()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                // The parse sits inside the try, so a bad id produces an error reply; on success
                // the JSON has no rows and no error.
                int assetGroupScanID = int.Parse(Context.Request["assetGroupScanid"]);

                if (Context.Request["agDNS"] != null)
                {
                    int DNS = int.Parse(Context.Request["agDNS"]);
                    // Enable or disable scanschedule
                    DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET DNS=@p1 WHERE AssetGroupScanID=@p2",
                        DB.NewDBParameter("@p1", DNS),
                        DB.NewDBParameter("@p2", assetGroupScanID));
                }
                else
                {
                    int enabled = int.Parse(Context.Request["Enabled"]);

                    // Enable or disable scanschedule
                    DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@p1 WHERE AssetGroupScanID=@p2",
                        DB.NewDBParameter("@p1", enabled),
                        DB.NewDBParameter("@p2", assetGroupScanID));
                }

                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
                returnObject.AddedRows.Add(new string[] { Context.Request["originalvalue"] });
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Sets AssetGroupsScannow on the server row, asking for all its asset group scans, then
        /// stamps AsServers and replies with plain text.
        /// </summary>
        private static void scanAllAssetGroups()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;

            string servername = Context.Request["servername"];

            DB.ExecuteNonQuery("UPDATE tsysASServers SET AssetGroupsScannow=1 WHERE Servername=@p1"
                , DB.NewDBParameter("@p1", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

            page.Response.Clear();
            page.Response.Write("Asset collections will be scanned.");
        }

        /// <summary>
        /// Marks a single asset group scan with ScanNow and stamps AssetGroupScan. The id is parsed
        /// outside the try, so a bad id throws out of the handler.
        /// </summary>
        private static void scanagnow()
        {
            Page page = (Page)HttpContext.Current.Handler;

            HttpContext Context = HttpContext.Current;
            int assetGroupScanID = int.Parse(Context.Request["AssetGroupScanID"]);

            try
            {
                DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow = 1 WHERE AssetGroupScanID = @p1",
                    DB.NewDBParameter("@p1", assetGroupScanID));

                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
            }
            catch (Exception ex)
            {
                page.Response.Write(ex.Message);
            }
            
            // Written even after an error message above, so a failed database call shows both
            // texts one after the other.
            page.Response.Write("Group is added to the scanning queue.");
        }

        /// <summary>
        /// Returns the scan now state and last scan time of the schedules of a scanning server
        /// </summary>
        public static void ScanMethodsStatus()
        {
            GARTATRO.WS.Exclude.JsReturnObject returnObject = new GARTATRO.WS.Exclude.JsReturnObject();
            DataTable dt;
            string[] master_userscan, master_scanschedule, master_schedulescan;
            var page = (Page)HttpContext.Current.Handler;
            string schedule, scantype, resultwmi, server;

           // server is used as the Servername filter for all three queries below; only that
           // server's schedules are reported.
           server = HttpContext.Current.Request["server"];

            try
            {
                // Get updates
                dt = DB.ExecuteDataset("SELECT ScheduleID, ScanNow, LastScanned FROM tsysUserSchedule WHERE Servername = @p1",
                    DB.NewDBParameter("@p1", server));

                // Rows are tagged by source: '1' for user schedules, '2' for AD schedules, '3' for
                // asset group scans. Each row is [tag, id, '1' or '0' for ScanNow, last scan
                // text], and the text stays empty when the record was never scanned.
                foreach (DataRow dr in dt.Rows)
                {
                    schedule = "";

                    if (dr["LastScanned"] != DBNull.Value)
                    {
                        // The date part follows the current user's DateFormat, and the time part
                        // is always 24-hour HH:mm, for example 14:07.
                        schedule = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");
                    }

                    returnObject.AddedRows.Add(master_userscan = new string[] { 
                        "1",
                        dr["ScheduleID"].ToString(),
                        (bool.Parse(dr["ScanNow"].ToString())) ? "1" : "0",
                        schedule
                    });
                }

                // Get updates
                dt = DB.ExecuteDataset("SELECT ScheduleID, ScanNow, LastScanned FROM tsysAdsischedule WHERE Servername = @p1",
                    DB.NewDBParameter("@p1", server));

                foreach (DataRow dr in dt.Rows)
                {
                    scantype = "";

                    if (dr["LastScanned"] != DBNull.Value)
                    {
                        scantype = ((DateTime)dr["LastScanned"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastScanned"]).ToString("HH:mm");
                    }

                    returnObject.AddedRows.Add(master_scanschedule = new string[] { 
                        "2",
                        dr["ScheduleID"].ToString(),
                        (bool.Parse(dr["ScanNow"].ToString())) ? "1" : "0",
                        scantype
                    });
                }

                // get summary for assetgroup
                dt = DB.ExecuteDataset("SELECT AssetGroupScanID, ScanNow, LastAssetTypescan FROM tsysAssetGroupScan WHERE Servername = @p1",
                    DB.NewDBParameter("@p1", server));

                // Asset group scans take their time from LastAssetTypescan instead of LastScanned.
                foreach (DataRow dr in dt.Rows)
                {
                    resultwmi = "";

                    if (dr["LastAssetTypescan"] != DBNull.Value)
                    {
                        resultwmi = ((DateTime)dr["LastAssetTypescan"]).ToString(User.Current().DateFormat) + " " + ((DateTime)dr["LastAssetTypescan"]).ToString("HH:mm");
                    }

                    returnObject.AddedRows.Add(master_schedulescan = new string[] { 
                        "3",
                        dr["AssetGroupScanID"].ToString(),
                        (bool.Parse(dr["ScanNow"].ToString())) ? "1" : "0",
                        resultwmi
                    });
                }
            }
            catch (Exception ex)
            {
                // On failure, the rows gathered before the failing query stay in the reply
                // alongside Error and Emsg.
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }

            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Saves the asset type exclusion dialog for the posted server, or for every server in
        /// tsysASServers when isGlobal is 'true'. Existing rows are not checked and there is no
        /// catch, so a failing insert ends the request before the remaining types and the JSON
        /// reply. For each saved type, its icon and name are returned as a row.
        /// </summary>
        private static void add_excluded_types()
        {
            int i;

            string[] returnlist;
            HttpContext Context = HttpContext.Current;

            // excludedTypes is a comma-separated list of AssetType values. For example, '1,,5,'
            // splits into '1', '', '5' and '', and only 1 and 5 are processed.
            string[] sortedTypeList = Context.Request["excludedTypes"].Split(',');
            var page = (Page)HttpContext.Current.Handler;
            var returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            // Add each exlcuded Type
            for (i = 0; i < sortedTypeList.Length; i++)
            {
                if (!sortedTypeList[i].Equals(""))
                {

                    string servername = Context.Request["Servername"];
                    bool isGlobal = Context.Request["isGlobal"] == "true";

                    if (isGlobal)
                    {
                        DataTable dt = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                        // In global mode the type is inserted once for each listed server, so the
                        // number of inserts is the number of types times the number of servers.
                        foreach (DataRow row in dt.Rows)
                        {
                            DB.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName) VALUES(@assettype,@ScanServer)",
                                DB.NewDBParameter("@assettype", sortedTypeList[i]), DB.NewDBParameter("@ScanServer", row["ServerName"]));
                        }
                    }
                    else
                    {
                         DB.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName) VALUES(@assettype,@ScanServer)",
                            DB.NewDBParameter("@assettype", sortedTypeList[i]), DB.NewDBParameter("@ScanServer", servername));
                    }

                    // AssetTypeExclusions is stamped once per type, not once per request.
                    DB.ExecuteNonQuery("UPDATE tsysupdate SET AssetTypeExclusions=getdate() WHERE Config=1");

                    DataTable dt2 = DB.ExecuteDataset("select AssetTypename, AssetTypeIcon16 from tsysAssetTypes where AssetType = @assettype",
                        DB.NewDBParameter("@assettype", sortedTypeList[i]));
                    foreach (DataRow r in dt2.Rows)
                    {
                        // The icon path is built under the site root /images/, while the asset
                        // group reply returns only the bare icon name.
                        string icon16 = "/images/" + r["AssetTypeIcon16"];
                        returnObject.AddedRows.Add(returnlist = new string[] {
                            "<img src='" + icon16 + "' width='16' height='16' >",
                            r["AssetTypename"].ToString()
                        });
                    }
                }
            }
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Removes an exclusion by the type's display name, which is posted as Type.
        /// </summary>
        private static void delExcludedType()
        {
            HttpContext Context = HttpContext.Current;

            string exclude = Context.Request["Type"];
            string servername = Context.Request["ServerName"];

            // The name is first turned into its AssetType; if the lookup returns null, ToString
            // throws before the delete runs.
            object tmpObj = DB.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename",
                DB.NewDBParameter("@assettypename",exclude));
            string tmp = tmpObj.ToString();

            // Only the row for the posted ServerName is removed; exclusions of the same type on
            // other servers stay.
            DB.ExecuteNonQuery("delete from tsysAssetTypeExclude where AssetType = @assettype AND ServerName = @ServerName",
                DB.NewDBParameter("@assettype", tmp),
                DB.NewDBParameter("@ServerName", servername));

            DB.ExecuteNonQuery("UPDATE tsysupdate SET AssetTypeExclusions=getdate() WHERE Config=1");
        }
        //Gets the assettypes that is not in the excluded list.
        private static void add_group(ref DataTable assettype)
        {
            // The NOT IN subquery is filtered on this server only, so a type excluded on another
            // server still appears in the list.
            HttpContext Context = HttpContext.Current;
            string servername = Context.Request["Servername"];

            assettype = DB.ExecuteDataset("SELECT a.AssetType, AssetTypename, AssetTypeIcon16 FROM tsysAssetTypes a where a.AssetType not in (select b.AssetType from tsysAssetTypeExclude b WHERE b.servername = @servername) order by AssetTypename",
                DB.NewDBParameter("@servername", servername));
        }

        /// <summary>
        /// Fills the three lists of the Add Asset group dialog, each leaving out items already
        /// scheduled on the posted server. The IS NOT NULL filters matter: add_assetgroup sets only
        /// one of AssetGroupID, AssetType and Report per row, and a NULL inside a NOT IN list would
        /// make the test match no rows at all.
        /// </summary>
        private static void add_group(ref DataTable assettype, ref DataTable assetgroup, ref DataTable report)
        {
            string servername;
            HttpContext Context = HttpContext.Current;

            servername = Context.Request["Servername"];

            // Selects the asset group for the Add Asset group dialog
            assetgroup = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE AssetGroupID NOT IN (SELECT AssetGroupID FROM tsysAssetGroupScan WHERE servername = @servername AND AssetGroupID IS NOT NULL) ORDER BY AssetGroup",
                DB.NewDBParameter("@servername", servername));

            // Selects the asset types for the Add Asset group dialog
            assettype = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes WHERE AssetType NOT IN (SELECT AssetType FROM tsysAssetGroupScan WHERE servername = @servername AND AssetType IS NOT NULL) ORDER BY AssetTypename",
                DB.NewDBParameter("@servername", servername));

            // Selects the Report for the Add Asset group dialog
            if ((bool) HttpContext.Current.Application["IsSqlServer"]) {
                // On SQL Server, a report qualifies when its Reportquery names a view (sysobjects
                // type 'v') that has a column whose name contains AssetID.
                // Application["IsSqlServer"] must hold a bool, since unboxing null throws.
                report = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r 
                                                JOIN sysobjects v ON v.name = r.Reportquery 
                                                JOIN syscolumns c ON c.id = v.id 
                                                WHERE c.name LIKE '%AssetID%' AND v.type='v' 
                                                AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE servername = @servername AND report IS NOT NULL)
                                                ORDER BY r.Reporttitle", DB.NewDBParameter("@servername", servername));
            } else {
                // The other database path matches on the view's stored definition text in
                // tsysDBobjects, so any mention of AssetID in the query text qualifies.
                report = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE o.Query LIKE '%AssetID%'
                                            AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE servername = @servername AND report IS NOT NULL)
                                            ORDER BY r.Reporttitle", DB.NewDBParameter("@servername", servername));
            }
        }

        /// <summary>
        /// Switches Enabled on every asset group scan of a server and stamps AssetGroupScan.
        /// </summary>
        private static void enableallassetgroups()
        {
            HttpContext Context = HttpContext.Current;

            string servername = Context.Request["servername"];
            // disable holds the value written to Enabled: true when no disable parameter is
            // posted, false when it is present with any value, even an empty one.
            bool disable = Context.Request["disable"] == null;

            DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@disabled WHERE Servername=@servername",
                DB.NewDBParameter("@disabled", disable),
                DB.NewDBParameter("@servername", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroupScan=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Updates one active-scanning timing setting of a server and stamps AsServers. changed
        /// selects the column (minTime, maxTime or interval), and value is written as posted
        /// through a string parameter.
        /// </summary>
        private static void editASsettings()
        {
            HttpContext Context = HttpContext.Current;
            string clm = "";
            string changed = Context.Request["changed"];
            string value = Context.Request["value"];
            string servername = Context.Request["servername"];

            switch (changed)
            {
                case "minTime": { clm = "ActiveScanningMinRescanTime=@value"; break; }
                case "maxTime": { clm = "ActiveScanningMaxRescanTime=@value"; break; }
                case "interval": { clm = "ActiveScanningInterval=@value"; break; }
                default: break;
            }

            // The column text comes only from the three case literals, never from the request.
            DB.ExecuteNonQuery("UPDATE tsysASServers SET " + clm + " WHERE Servername=@servername",
                DB.NewDBParameter("@value", value),
                DB.NewDBParameter("@servername", servername));

            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Estimates how long an IP range scan takes from the entered start, end and timeout on one
        /// server. The reply is 'D days H hours M minutes S second(s),color', with the color red
        /// when the estimate exceeds 4 hours. The estimate is the address count times the timeout,
        /// divided by the server's IPscanThreads.
        /// </summary>
        private static void get_scantime()
        {
            int scantime_threads;
            int exceedingTime;
            string[] ippart, enddevicePart;
            string message;
            long scantime;
            long i_start;
            long i_end;
            long i_total;

            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;

            string ipstart = Context.Request["ipstart"];
            string ipend = Context.Request["ipend"];
            string timeout = Context.Request["timeout"];
            string servername = Context.Request["servername"];

            GARTATRO.WS.Exclude.JsReturnObject returnObject = new GARTATRO.WS.Exclude.JsReturnObject();

            scantime_threads = 0;
            scantime = 0;
            i_total = 0;

            try
            {
                IPAddress ip1 = IPAddress.Parse(System.Text.RegularExpressions.Regex.Replace(ipstart, "0*([0-9]+)", "${1}"));
                IPAddress ip2 = IPAddress.Parse(System.Text.RegularExpressions.Regex.Replace(ipend, "0*([0-9]+)", "${1}"));

                i_start = Convert.ToInt64(IPtoIPnumeric(ip1.ToString()));
                i_end = Convert.ToInt64(IPtoIPnumeric(ip2.ToString()));

                // The octet split uses the raw input; int.Parse accepts leading zeros, so '010'
                // reads as 10.
                ippart = ipstart.Split('.');
                enddevicePart = ipend.Split('.');

                if (ippart[0] != enddevicePart[0])
                {
                    int intIPpart = int.Parse(ippart[0]);
                    int intEndDevice = int.Parse(enddevicePart[0]);
                    i_total += (long)(intEndDevice - intIPpart) * 16777216;
                }

                if (ippart[1] != enddevicePart[1])
                {
                    int intIPp = int.Parse(ippart[1]);
                    int intEndD = int.Parse(enddevicePart[1]);
                    i_total += (long)(intEndD - intIPp) * 65536;
                }

                if (ippart[2] != enddevicePart[2])
                {
                    int intip = int.Parse(ippart[2]);
                    int inten = int.Parse(enddevicePart[2]);
                    i_total += (long)(inten - intip) * 256;
                }

                if (ippart[3] != enddevicePart[3])
                {
                    int intIp = int.Parse(ippart[3]);
                    int intEnd = int.Parse(enddevicePart[3]);
                    i_total += intEnd - intIp;
                }

                // Both ends are counted: x.x.x.1 to x.x.x.254 gives 253 + 1 = 254 addresses, and a
                // single address gives 1.
                i_total += 1;
            }
            catch (Exception)
            {
            }

            // get scantime_threads
            DataTable dt = DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername",
                DB.NewDBParameter("@servername", servername));

            // If several rows match, the last row's thread count is used.
            foreach (DataRow dr in dt.Rows)
            {
                scantime_threads = int.Parse(dr["IPscanThreads"].ToString());
            }

            // Integer arithmetic truncates. For example, 254 addresses, timeout 1000 and 10
            // threads give 254*1000/10 = 25400, read below as seconds, which is 7 hours 3 minutes
            // 20 seconds. A non-numeric timeout throws here, outside the try.
            scantime = i_total * int.Parse(timeout) / scantime_threads;
            exceedingTime = 86400; // More then 1 day (24*60*60 = 86400)

            string color = "#000";
            // The threshold is a sixth of a day, 86400 / 6 = 14400 seconds, or 4 hours; 25400 from
            // the example above is red.
            if (scantime > (exceedingTime / 6))
            {
                color = "#FF0000";
            }

            TimeSpan time = TimeSpan.FromSeconds(scantime);
            // TimeSpan splits the seconds into parts, for example 25400 gives 0 days 7 hours 3
            // minutes 20 second(s).
            message = String.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);
            page.Response.Write(message+","+color);
        }

        public static object IPtoIPnumeric(string ipAddress)
        {
            object ipnumeric = DBNull.Value;
            if (ipAddress != "")
            {
                try
                {
                    // Add leading 0 where needed for sorting
                    string[] splittedip = ipAddress.Split(Convert.ToChar(".").ToString().ToCharArray());
                    ipnumeric = splittedip[0];
                    for (int i = 1; i <= 3; i++)
                    {
                        // A part of any other length, such as an empty part or '0123', is skipped
                        // by continue and adds nothing to the result.
                        switch (splittedip[i].Length)
                        {
                            case 1: ipnumeric = ipnumeric + "00" + splittedip[i]; break;
                            case 2: ipnumeric = ipnumeric + "0" + splittedip[i]; break;
                            case 3: ipnumeric = ipnumeric + splittedip[i]; break;
                            default: continue;
                        }
                    }
                }
                catch (Exception)
                {
                    ipnumeric = DBNull.Value;
                }
            }
            // The result is always returned as text; DBNull's ToString gives an empty string for
            // unusable input.
            return ipnumeric.ToString();
        }
    }
}
