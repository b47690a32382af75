/*
 * Loads and saves the settings of one scanning server, kept in tsysASServers. Load reads the
 * server list and picks the server named by the "Server" request value, falling back to the first
 * one. On postback it writes the posted form values to that server's row; on first load it fills
 * the page controls from the row. It also sets validation CSS classes on the thread-count boxes,
 * with smaller limits when the database is not SQL Server. All controls are found under a
 * MainContent placeholder nested inside two master pages.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Data;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// Summary description for DatabaseServer
    /// </summary>
    public static class DatabaseServer
    {
        /// <summary>
        /// Loads the servers.
        /// </summary>
        /// <param name="servername">The servername.</param>
        /// <param name="scanserver">The scanserver.</param>
        /// <param name="servers">The servers.</param>
        /// <exception cref="System.ArgumentNullException">servers</exception>
        public static void Load(ref string servername, ref string scanserver, ref DataTable servers)
        {
            // The current handler must be a Page with two levels of master pages, or the casts and
            // lookups below fail.
            var Page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");

            scanserver = context.Request["Server"];
            if (scanserver != null)
            {
                // DataTable.Select takes a filter expression, so single quotes are doubled to keep
                // the name a literal. A name not in the list becomes null and then falls back to
                // the first server.
                var matches = servers.Select("Servername='" + scanserver.Replace("'", "''") + "'");
                scanserver = matches.Length > 0 ? matches[0]["Servername"].ToString() : null;

            }
            // Rows[0] throws when tsysASServers has no rows.
            if (scanserver == null)
                scanserver = servers.Rows[0]["Servername"].ToString();
            if (servers == null)
                throw new System.ArgumentNullException("servers");

            // On postback, servername receives the chosen server and the posted values are saved;
            // the controls are not refilled from the database here. On first load, the server's
            // row fills the controls.
            if (Page.IsPostBack)
                DataBaseServerNames(ref servername, ref scanserver);
            else
                DataBaseServerNames(ref scanserver);

            
            // The CSS class tokens carry the client-side limits for the three thread boxes. Each
            // branch does the same control lookups; only the limits differ between the
            // non-SQL-Server and SQL Server cases.
            if (!(bool)HttpContext.Current.Application["IsSqlServer"])
            {
                var contentplaceholder = (ContentPlaceHolder)Page.Master.Master.FindControl("MainContent").FindControl("MainContent");
                var lcent = (TextBox)contentplaceholder.FindControl("IPscanThreads");
                var tbcomp = (TextBox)contentplaceholder.FindControl("ConcurrentThreads");
                var tbdeployment = (TextBox)contentplaceholder.FindControl("MaxDeploymentThreads");
                lcent.CssClass = "digits max8 required";
                tbcomp.CssClass = "digits max8 required";
                tbdeployment.CssClass = "digits max10 required";
            }
            else
            {
                var contentplaceholder = (ContentPlaceHolder)Page.Master.Master.FindControl("MainContent").FindControl("MainContent");
                var lcent = (TextBox)contentplaceholder.FindControl("IPscanThreads");
                var tbcomp = (TextBox)contentplaceholder.FindControl("ConcurrentThreads");
                var tbdeployment = (TextBox)contentplaceholder.FindControl("MaxDeploymentThreads");
                lcent.CssClass = "digits max99 required";
                tbcomp.CssClass = "digits max99  required";
                tbdeployment.CssClass = "digits max50 required";
            }
        }
        /// <summary>
        /// Databases the server names.
        /// </summary>
        /// <param name="servername">The servername.</param>
        /// <param name="scanserver">The scanserver.</param>
        private static void DataBaseServerNames(ref string servername, ref string scanserver)
        {
            var context = HttpContext.Current;
            var scanservername = context.Request["chksm"];
            var scanserverid = context.Request["chkr"];

            // Nothing is saved unless the chksm/chkr pair passes General.ValidChecksum. A failed
            // check returns without any message.
            if (General.ValidChecksum(scanservername, scanserverid))
            {
                int intDELHIST;
                int intREFRADUSERS;
                int intDELCOMP;
                int intNACOMP;
                int intRMADUSER;
                int intRMDIUSER;
                int intRMADCOMP;
                int intNAADCOMP;
                int intRMDICOMP;
                int intNADICOMP;
                int intmakeActive;
                int intREFRADCOMP;
                int intEVwarning;
                int intEVinfo;
                int intEVsuccess;
                int intEVfailure;
                int intenableProxy;
                int intenableProxyAuth;
                int intScanHistoryDays;
                int intRenamedComputerDetection;
                int proxyPort;
                // Posted values are read by their full nested-master-page names. A missing field
                // takes the default shown. These values stay strings and go to the database
                // parameters unparsed.
                object delhistday = context.Request["ctl00$ctl00$MainContent$MainContent$DELHISTDAYS"] ?? "60";
                object eventday = context.Request["ctl00$ctl00$MainContent$MainContent$DELEVENTDAYS"] ?? "60";
                object syslogday = context.Request["ctl00$ctl00$MainContent$MainContent$DELSYSLOGDAYS"] ?? "30";
                object seslogon = context.Request["ctl00$ctl00$MainContent$MainContent$DELLOGONINFO"] ?? "240";
                object deplday = context.Request["ctl00$ctl00$MainContent$MainContent$DELDEPLOYMENTLOGDAYS"] ?? "60";
                object compday = context.Request["ctl00$ctl00$MainContent$MainContent$DELCOMPDAYS"] ?? "180";
                object napcompday = context.Request["ctl00$ctl00$MainContent$MainContent$NACOMPDAYS"] ?? "180";
                object DELUptimeDays = context.Request["ctl00$ctl00$MainContent$MainContent$DELUptimeDays"] ?? "";

                // A ticked checkbox posts "on"; an unticked or disabled one posts nothing, which
                // gives 0 in each of these flags.
                if (context.Request["ctl00$ctl00$MainContent$MainContent$DELHIST"] == "on")
                    intDELHIST = 1;
                else
                    intDELHIST = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$REFRADCOMP"] == "on")
                    intREFRADCOMP = 1;
                else
                    intREFRADCOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$REFRADUSERS"] == "on")
                    intREFRADUSERS = 1;
                else
                    intREFRADUSERS = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$RMADUSER"] == "on")
                    intRMADUSER = 1;
                else
                    intRMADUSER = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$RMDIUSER"] == "on")
                    intRMDIUSER = 1;
                else
                    intRMDIUSER = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$MAKEACTIVE"] == "on")
                    intmakeActive = 1;
                else
                    intmakeActive = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$renamedComputerDetection"] == "on")
                    intRenamedComputerDetection = 1;
                else
                    intRenamedComputerDetection = 0;
                // ScanHistoryDays packs two checkboxes and a number into one value. It is -1 when
                // logs are not kept, 0 when they are kept but not deleted, otherwise the posted
                // day count. For example, both boxes ticked with "30" stores 30. int.Parse throws
                // if that day field is empty or not a number. The load method decodes the same
                // values.
                if (context.Request["ctl00$ctl00$MainContent$MainContent$KEEPSCANLOGS"] == "on")
                {
                    if (context.Request["ctl00$ctl00$MainContent$MainContent$DELETESCANLOGS"] == "on")
                        intScanHistoryDays = int.Parse(context.Request["ctl00$ctl00$MainContent$MainContent$KEEPSCANLOGSDAYS"]);
                    else
                        intScanHistoryDays = 0;
                }
                else
                {
                    intScanHistoryDays = -1;
                }
                // TryParse leaves proxyPort at 0 when the field is missing or not numeric.
                int.TryParse(context.Request["ctl00$ctl00$MainContent$MainContent$proxyPort"], out proxyPort);
                var proxyserver = context.Request["ctl00$ctl00$MainContent$MainContent$proxyName"] ?? "";
                var proxyusername = context.Request["ctl00$ctl00$MainContent$MainContent$proxyLogin"] ?? "";
                var proxydomain = context.Request["ctl00$ctl00$MainContent$MainContent$proxyDomain"] ?? "";

                if (context.Request["ctl00$ctl00$MainContent$MainContent$NACOMP"] == "on")
                    intNACOMP = 1;
                else
                    intNACOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$DELCOMP"] == "on")
                    intDELCOMP = 1;
                else
                    intDELCOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$RMADCOMP"] == "on")
                    intRMADCOMP = 1;
                else
                    intRMADCOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$NAADCOMP"] == "on")
                    intNAADCOMP = 1;
                else
                    intNAADCOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$RMDICOMP"] == "on")
                    intRMDICOMP = 1;
                else
                    intRMDICOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$NADICOMP"] == "on")
                    intNADICOMP = 1;
                else
                    intNADICOMP = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$chkscanevwarning"] == "on")
                    intEVwarning = 1;
                else
                    intEVwarning = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$chkscanevinformation"] == "on")
                    intEVinfo = 1;
                else
                    intEVinfo = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$chkscanevsuccess"] == "on")
                    intEVsuccess = 1;
                else
                    intEVsuccess = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$chkscanevfailure"] == "on")
                    intEVfailure = 1;
                else
                    intEVfailure = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$enableProxy"] == "on")
                    intenableProxy = 1;
                else
                    intenableProxy = 0;

                if (context.Request["ctl00$ctl00$MainContent$MainContent$enableProxyAuth"] == "on")
                    intenableProxyAuth = 1;
                else
                    intenableProxyAuth = 0;
                var proxyPassword = context.Request["ctl00$ctl00$MainContent$MainContent$proxyPassword"] ?? "";

                object intListenport = context.Request["ctl00$ctl00$MainContent$MainContent$Listenport"] ?? "9524";
                object intConcurrentThreads = context.Request["ctl00$ctl00$MainContent$MainContent$ConcurrentThreads"] ?? "6";
                object intIPscanThreads = context.Request["ctl00$ctl00$MainContent$MainContent$IPscanThreads"] ?? "6";
                object MaxDeploymentThreads = context.Request["ctl00$ctl00$MainContent$MainContent$MaxDeploymentThreads"] ?? "12";

                // The WHERE clause targets the server resolved in Load, not a posted name.
                servername = scanserver;
                // The SET list always writes these columns. The proxy columns below are added only
                // when their checkbox is on.
                string updatetable = "enableWarrantyScanning=@enableWarrantyScanning,EVfailure=@EVfailure,EVsuccess=@EVsuccess,EVinfo=@EVinfo,EVwarning=@EVwarning,Listenport=@p50,ConcurrentThreads=@p51,IPscanThreads=@p52,MaxDeploymentThreads=@MaxDeploymentThreads,DELHIST=@p2,REFRADCOMP=@p7,REFRADUSERS=@p8,DELCOMP=@p9,NACOMP=@p10,RMADUSER=@p11,RMDIUSER=@p12,MAKEACTIVE=@p13,DELHISTDAYS=@p33,DELEVENTDAYS=@p34,DELSYSLOGDAYS=@p35,DELLOGONINFO=@p36,DELCOMPDAYS=@p37,NACOMPDAYS=@p38,DELDEPLOYMENTLOGDAYS=@p39,RMADCOMP=@p46,NAADCOMP=@p47,RMDICOMP=@p48,NADICOMP=@p49,DELUptimeDays=@DELUptimeDays,renamedComputerDetection=@comprename, ScanHistoryDays=@scanlogdelete";
                updatetable = updatetable + ",enableProxy=@enableProxy,enableProxyAuth=@enableProxyAuth";
                // With proxy authentication off, proxyLogin and proxyDomain are left out of the
                // SET list, so their stored values stay. The same holds for proxyPort and
                // proxyName when the proxy is off.
                if (intenableProxyAuth == 1)
                {
                    updatetable += ",proxyLogin=@proxyLogin,proxyDomain=@proxyDomain";
                }
                if (intenableProxy == 1)
                {
                    updatetable += ",proxyPort=@proxyPort,proxyName=@proxyName";
                }

                // "*****" means the password was not changed, so the column is left alone. An
                // empty value is written as empty, clearing it. Any other value is passed through
                // Password.Encrypt before it is stored.
                if ((proxyPassword != "*****")) {
                    updatetable += ",proxyPassword=@proxyPassword";
                }
                if (proxyPassword != "" && proxyPassword != "*****") {
                    proxyPassword = Password.Encrypt(proxyPassword);
                }           

                // When the checkbox was disabled on load because another server has warranty
                // scanning on, the browser does not post it. This row then stores 0.
                var enableWarrantyScanning = context.Request["ctl00$ctl00$MainContent$MainContent$enableWarrantyScanning"] == "on" ? 1 : 0;

                var sql = "UPDATE tsysASServers SET " + updatetable + " WHERE Servername=@p1";
                // The parameter array always holds every parameter, including the proxy ones that
                // the SET list may leave out.
                var pars = new[]
                               {
                                   DB.NewDBParameter("@p1", servername),
                                   DB.NewDBParameter("@p2", intDELHIST),
                                    DB.NewDBParameter("@p7", intREFRADCOMP),
                                   DB.NewDBParameter("@p8", intREFRADUSERS),
                                   DB.NewDBParameter("@p9", intDELCOMP),
                                   DB.NewDBParameter("@p10", intNACOMP),
                                   DB.NewDBParameter("@p11", intRMADUSER),
                                   DB.NewDBParameter("@p12", intRMDIUSER),
                                   DB.NewDBParameter("@p13", intmakeActive),
                                   DB.NewDBParameter("@p33", delhistday),
                                   DB.NewDBParameter("@p34", eventday),
                                   DB.NewDBParameter("@p35", syslogday),
                                   DB.NewDBParameter("@p36", seslogon),
                                   DB.NewDBParameter("@p37", compday),
                                   DB.NewDBParameter("@p38", napcompday),
                                   DB.NewDBParameter("@p39", deplday),
                                   DB.NewDBParameter("@p46", intRMADCOMP),
                                   DB.NewDBParameter("@p47", intNAADCOMP),
                                   DB.NewDBParameter("@p48", intRMDICOMP),
                                   DB.NewDBParameter("@p49", intNADICOMP),
                                   DB.NewDBParameter("@p50", intListenport),
                                   DB.NewDBParameter("@p51", intConcurrentThreads),
                                   DB.NewDBParameter("@p52", intIPscanThreads),
                                   DB.NewDBParameter("@MaxDeploymentThreads", MaxDeploymentThreads),
                                   DB.NewDBParameter("@EVwarning", intEVwarning),
                                   DB.NewDBParameter("@EVinfo", intEVinfo),
                                   DB.NewDBParameter("@EVsuccess", intEVsuccess),
                                   DB.NewDBParameter("@EVfailure", intEVfailure),
                                   DB.NewDBParameter("@enableProxy", intenableProxy),
                                   DB.NewDBParameter("@enableProxyAuth", intenableProxyAuth),
                                    DB.NewDBParameter("@proxyPort", proxyPort), 
                                   DB.NewDBParameter("@proxyName", proxyserver),
                                   DB.NewDBParameter("@proxyLogin", proxyusername),
                                    DB.NewDBParameter("@proxyPassword", proxyPassword),
                                    DB.NewDBParameter("@proxyDomain", proxydomain),
                                    DB.NewDBParameter("@enableWarrantyScanning", enableWarrantyScanning),
                                    DB.NewDBParameter("@DELUptimeDays", DELUptimeDays),
                                     DB.NewDBParameter("@comprename", intRenamedComputerDetection),
                                      DB.NewDBParameter("@scanlogdelete", intScanHistoryDays)
                               };

                DB.ExecuteNonQuery(sql, pars);

              
                // Stamps the current time in the AsServers column of the tsysupdate row with
                // Config=1, recording that server settings changed.
                DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
            }
        }
        /// <summary>
        /// Databases the server names.
        /// </summary>
        /// <param name="scanserver">The scanserver.</param>
        private static void DataBaseServerNames(ref string scanserver)
        {
            // Fills every control from the selected server's row. Bit columns are read either
            // through bool.Parse of their "True"/"False" text or by a direct cast. At the end,
            // ScanHistoryDays is decoded: -1 leaves both scan-log boxes unticked, 0 ticks only the
            // keep box, and any other value ticks both and shows the number. The day box shows 60
            // when there is no custom number.
            var Page = (Page)HttpContext.Current.Handler;
            const string query = "SELECT * FROM tsysASServers WHERE Servername=@p1";
            object[] par =
                {
                    DB.NewDBParameter("@p1", scanserver)
                };
            // Rows[0] below throws if no row matches. Load passes a name taken from the server
            // list, so a row is expected.
            var dsasservers = DB.ExecuteDataset(query, par);
            var contentplaceholder = (ContentPlaceHolder)Page.Master.Master.FindControl("MainContent").FindControl("MainContent");
            ((TextBox)contentplaceholder.FindControl("DELHISTDAYS")).Text = dsasservers.Rows[0]["DELHISTDAYS"].ToString();
            ((TextBox)contentplaceholder.FindControl("DELEVENTDAYS")).Text = dsasservers.Rows[0]["DELEVENTDAYS"].ToString();
            ((TextBox)contentplaceholder.FindControl("DELSYSLOGDAYS")).Text = dsasservers.Rows[0]["DELSYSLOGDAYS"].ToString();
            ((TextBox)contentplaceholder.FindControl("DELLOGONINFO")).Text = dsasservers.Rows[0]["DELLOGONINFO"].ToString();
            ((TextBox)contentplaceholder.FindControl("DELDEPLOYMENTLOGDAYS")).Text = dsasservers.Rows[0]["DELDEPLOYMENTLOGDAYS"].ToString();
            ((TextBox)contentplaceholder.FindControl("DELCOMPDAYS")).Text = dsasservers.Rows[0]["DELCOMPDAYS"].ToString();
            ((TextBox)contentplaceholder.FindControl("NACOMPDAYS")).Text = dsasservers.Rows[0]["NACOMPDAYS"].ToString();
            ((TextBox)contentplaceholder.FindControl("DELUptimeDays")).Text = dsasservers.Rows[0]["DELUptimeDays"].ToString();
            ((CheckBox)contentplaceholder.FindControl("DELHIST")).Checked = bool.Parse(dsasservers.Rows[0]["DELHIST"].ToString());
            ((CheckBox)contentplaceholder.FindControl("REFRADCOMP")).Checked = bool.Parse(dsasservers.Rows[0]["REFRADCOMP"].ToString());
            ((CheckBox)contentplaceholder.FindControl("REFRADUSERS")).Checked = bool.Parse(dsasservers.Rows[0]["REFRADUSERS"].ToString());
            ((CheckBox)contentplaceholder.FindControl("DELCOMP")).Checked = bool.Parse(dsasservers.Rows[0]["DELCOMP"].ToString());
            ((CheckBox)contentplaceholder.FindControl("NACOMP")).Checked = bool.Parse(dsasservers.Rows[0]["NACOMP"].ToString());
            ((CheckBox)contentplaceholder.FindControl("RMADUSER")).Checked = bool.Parse(dsasservers.Rows[0]["RMADUSER"].ToString());
            ((CheckBox)contentplaceholder.FindControl("RMDIUSER")).Checked = bool.Parse(dsasservers.Rows[0]["RMDIUSER"].ToString());
            ((CheckBox)contentplaceholder.FindControl("MAKEACTIVE")).Checked = bool.Parse(dsasservers.Rows[0]["MAKEACTIVE"].ToString());

            ((CheckBox)contentplaceholder.FindControl("chkscanevwarning")).Checked = bool.Parse(dsasservers.Rows[0]["EVwarning"].ToString());
            ((CheckBox)contentplaceholder.FindControl("chkscanevinformation")).Checked = bool.Parse(dsasservers.Rows[0]["EVinfo"].ToString());
            ((CheckBox)contentplaceholder.FindControl("chkscanevsuccess")).Checked = bool.Parse(dsasservers.Rows[0]["EVsuccess"].ToString());
            ((CheckBox)contentplaceholder.FindControl("chkscanevfailure")).Checked = bool.Parse(dsasservers.Rows[0]["EVfailure"].ToString());

            ((CheckBox)contentplaceholder.FindControl("enableProxy")).Checked = bool.Parse(dsasservers.Rows[0]["enableProxy"].ToString());
            ((CheckBox)contentplaceholder.FindControl("enableProxyAuth")).Checked = bool.Parse(dsasservers.Rows[0]["enableProxyAuth"].ToString());
            ((CheckBox)contentplaceholder.FindControl("enableWarrantyScanning")).Checked = bool.Parse(dsasservers.Rows[0]["enableWarrantyScanning"].ToString());

            ((CheckBox)contentplaceholder.FindControl("NACOMP")).Checked = (bool)dsasservers.Rows[0]["NACOMP"];
            ((CheckBox)contentplaceholder.FindControl("DELCOMP")).Checked = (bool)dsasservers.Rows[0]["DELCOMP"];
            ((CheckBox)contentplaceholder.FindControl("RMADCOMP")).Checked = (bool)dsasservers.Rows[0]["RMADCOMP"];
            ((CheckBox)contentplaceholder.FindControl("NAADCOMP")).Checked = (bool)dsasservers.Rows[0]["NAADCOMP"];
            ((CheckBox)contentplaceholder.FindControl("RMDICOMP")).Checked = (bool)dsasservers.Rows[0]["RMDICOMP"];
            ((CheckBox)contentplaceholder.FindControl("NADICOMP")).Checked = (bool)dsasservers.Rows[0]["NADICOMP"];
            ((TextBox)contentplaceholder.FindControl("Listenport")).Text = dsasservers.Rows[0]["Listenport"].ToString();
            ((TextBox)contentplaceholder.FindControl("ConcurrentThreads")).Text = dsasservers.Rows[0]["ConcurrentThreads"].ToString();
            ((TextBox)contentplaceholder.FindControl("IPscanThreads")).Text = dsasservers.Rows[0]["IPscanThreads"].ToString();
            ((TextBox)contentplaceholder.FindControl("MaxDeploymentThreads")).Text = dsasservers.Rows[0]["MaxDeploymentThreads"].ToString();
            ((TextBox)contentplaceholder.FindControl("proxyName")).Text = dsasservers.Rows[0]["proxyName"].ToString();
            ((TextBox)contentplaceholder.FindControl("proxyPort")).Text = dsasservers.Rows[0]["proxyPort"].ToString();
            ((TextBox)contentplaceholder.FindControl("proxyLogin")).Text = dsasservers.Rows[0]["proxyLogin"].ToString();
            ((TextBox)contentplaceholder.FindControl("proxyDomain")).Text = dsasservers.Rows[0]["proxyDomain"].ToString();

            //warranty scanning can only be enabled on one server, so here we disable the control if its already enabled on another server
            //otherwise loading this page will automatically cause the enableWarrantyScanning field to be falsed on other servers
            var sql = "SELECT count(Servername) FROM tsysASServers WHERE enableWarrantyScanning=1 AND Servername<>@s";
            // The count leaves out the current server, so its own warranty setting stays editable
            // even when it is the one server with the feature on.
            object[] par2 = { DB.NewDBParameter("@s", scanserver) };
            // The cast to int assumes the database returns COUNT as an int.
            var tmp = (int)DB.ExecuteScalar(sql, par2);
            if (tmp != 0)
            {
                ((CheckBox)contentplaceholder.FindControl("enableWarrantyScanning")).Enabled = false;
            }

            ((CheckBox)contentplaceholder.FindControl("renamedComputerDetection")).Checked = (bool)dsasservers.Rows[0]["renamedComputerDetection"];
            ((CheckBox)contentplaceholder.FindControl("KEEPSCANLOGS")).Checked = (int)dsasservers.Rows[0]["ScanHistoryDays"] != -1;
            ((CheckBox)contentplaceholder.FindControl("DELETESCANLOGS")).Checked = (int)dsasservers.Rows[0]["ScanHistoryDays"] != 0 && (int)dsasservers.Rows[0]["ScanHistoryDays"] != -1;
            ((TextBox)contentplaceholder.FindControl("KEEPSCANLOGSDAYS")).Text = (int)dsasservers.Rows[0]["ScanHistoryDays"] != -1 && (int)dsasservers.Rows[0]["ScanHistoryDays"] != 0 ? dsasservers.Rows[0]["ScanHistoryDays"].ToString() : "60";
        }
    }

}
