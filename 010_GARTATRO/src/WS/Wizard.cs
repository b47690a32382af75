/*
 * Runs the first-run setup wizard page, working against the current page and HTTP context. On
 * every request it reads the first row of the server table into the ref parameters, so the caller
 * gets the server, domain and user values on both the first view and the postback. On the first
 * view it fills the form from stored values, selects a date format and may register a client-side
 * update call, then returns. On postback it stores the posted credentials, creates domain or
 * workgroup and IP-range scan entries, saves the chosen date format, and clears the first-run
 * flag. Each table change is followed by stamping the matching column of tsysupdate with the
 * current time.
 */
using System;
using System.Data;
using System.Web;
using System.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARTATRO.WS
{
   public static class Wizard
    {
       /// <summary>
       /// The sender and e arguments are not read; only the current context, the controls passed in
       /// and the ref outputs are used.
       /// </summary>
       public static void Load(object sender, EventArgs e, ref string ServerName, ref string DNSDomainName, ref string NetbiosName, ref bool IsDomain, ref string Currentuser, TextBox IPstart, TextBox IPend, Label lblDomain, CheckBox ScanIP, CheckBox ScanDom)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext Context = HttpContext.Current;

            // Only the first row is used, and an empty result makes Rows[0] throw before anything
            // else runs.
            DataTable dt = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysASServers");

            //here we read the old values for the scanning settings
            ServerName = dt.Rows[0]["Servername"].ToString();
            DNSDomainName = dt.Rows[0]["DNSName"].ToString();
            NetbiosName = dt.Rows[0]["DomainName"].ToString();
            // The direct cast needs a non-null bit in IsDomain; a DBNull value throws here.
            IsDomain = (bool)dt.Rows[0]["IsDomain"];
            Currentuser = dt.Rows[0]["Currentuser"].ToString();

            string startip = dt.Rows[0]["startIP"].ToString();
            string endip = dt.Rows[0]["endIP"].ToString();
            
            // The first view only fills the form and returns, and the saving code below runs only
            // on postback.
            if (!page.IsPostBack)
            {
                bool firstrun = true;
                DataTable dtfirstrun = DB.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig");
                // bool.TryParse sets firstrun to false whenever it fails, so the initial true
                // never survives; only "True" in any case parses as true, while "1" gives false.
                bool.TryParse(dtfirstrun.Rows[0]["Firstrun"].ToString(), out firstrun);

                if (firstrun)
                {
                    string isdom = "0";
                    if (IsDomain)
                        isdom = "1";

                    // The query string carries id=1 for a domain and id=0 for a workgroup, and the
                    // request is sent as JSONP.
                    string jsonCall = "$.ajax( { type:'Get', dataType: 'jsonp', jsonpCallback: 'callback',url:'https://update.ralvorix.com/updatejson.aspx?id=" + isdom + "&callback=?' })";
                    page.ClientScript.RegisterStartupScript(page.GetType(), "script", jsonCall, true);
                }

                IPstart.Text = startip;
                IPend.Text = endip;

                if (IsDomain)
                    lblDomain.Text = "Enable scanning for <strong>" + DNSDomainName + "</strong>? (recommended)";
                else
                    lblDomain.Text = "Enable Workgroup scanning? (recommended)";


				
				// Stored format strings map to radio values 1 to 3, and any other stored value
				// selects 1.
				RadioButtonList datefmt = (RadioButtonList)page.FindControl("dateformat");
                switch (User.Current().DateFormat)
                {
                    case "dd'/'MM'/'yyyy":
                        datefmt.SelectedValue = "1";
                        break;
                    case "MM'/'dd'/'yyyy":
                        datefmt.SelectedValue = "2";
                        break;
                    case "yyyy'-'MM'-'dd":
                        datefmt.SelectedValue = "3";
                        break;
                    default:
                        datefmt.SelectedValue = "1";
                        break;
                }
                Telemetry.Record("Inno Setup CodeFile: WI", "1");
                return;

            }

            // A missing field becomes an empty string, so the Split and Contains calls below never
            // see null.
            string WinUsername = Context.Request["WinUsername"] ?? "";
            if (WinUsername.Split('\\').Length < 2 && !WinUsername.Contains("@"))
                WinUsername = (IsDomain ? DNSDomainName : ".") + @"\" + WinUsername;

            string WinPass = "";
            // A blank password is stored as an empty string rather than encrypted.
            if ((Context.Request["WinPass"] ?? "") != "")
                WinPass = Password.Encrypt(Context.Request["WinPass"]);

            // A checked box posts "on"; an unchecked one posts nothing, which gives false.
            bool UseLSW = (Context.Request["chkWinskip"] == "on");

            string SNMPcom = Password.Encrypt(Context.Request["SNMPcom"]);

            string SSHUsername = Context.Request["SSHUsername"];
            string SSHPass = "";
            if (Context.Request["SSHPass"] != "" && Context.Request["SSHPass"] != null)
                SSHPass = Password.Encrypt(Context.Request["SSHPass"]);

            string VMwareUsername = Context.Request["VMwareUsername"];
            string VMwarePass = "";
            if (Context.Request["VMwarePass"] != "" && Context.Request["VMwarePass"] != null)
                VMwarePass = Password.Encrypt(Context.Request["VMwarePass"]);

            // These two flags come from the server-side checkboxes, unlike the other values, which
            // are read from raw request fields.
            bool EnableDomain = ScanDom.Checked;

            bool EnableIPscan = ScanIP.Checked;

            string RangeStart = Context.Request["IPstart"];
            string RangeEnd = Context.Request["IPend"];
            
            bool EnableWarrantyScanning = true;

            // Both statements update existing global credential rows, types 1 and 2. Any exception
            // is swallowed, so if the first update fails the SNMP update is skipped and the method
            // carries on.
            try
            {
                // With the skip box checked, a fixed local account name replaces the typed user
                // name, but the typed password is still stored.
                DB.ExecuteDataset("UPDATE TsysCredentials SET Username=@q2, Password=@q3 WHERE GlobalKey=1 AND Credtype = 1",
                    DB.NewDBParameter("@q2", UseLSW ? @".\lansweeperuser" : WinUsername),
                    DB.NewDBParameter("@q3", WinPass));
                
                if (SNMPcom != null)
                    DB.ExecuteDataset("UPDATE TsysCredentials SET Password=@q3 WHERE GlobalKey=1 AND Credtype=2 ",
                        DB.NewDBParameter("@q3", SNMPcom));
            }
            catch (Exception)
            {
            }
            
            // The SSH row changes only when a user name was posted; otherwise the stored SSH
            // credentials stay as they were.
            if (!string.IsNullOrEmpty(SSHUsername))
            {
                try
                {
                    DB.ExecuteDataset("UPDATE TsysCredentials SET Username=@q2, Password=@q3 WHERE GlobalKey = 1 AND CredType = 3",
                        DB.NewDBParameter("@q2", SSHUsername),
                        DB.NewDBParameter("@q3", SSHPass));
                }
                catch (Exception)
                {
                }
            }

            // The VMware row follows the same rule: it is updated only when a user name was
            // posted.
            if (!string.IsNullOrEmpty(VMwareUsername))
            {
                try
                {
                    DB.ExecuteDataset("UPDATE TsysCredentials SET Username=@q2, Password=@q3 WHERE GlobalKey = 1 AND CredType = 4",
                        DB.NewDBParameter("@q2", VMwareUsername),
                        DB.NewDBParameter("@q3", VMwarePass));
                }
                catch (Exception)
                {
                }
            }

            if (EnableDomain)
            {
                if (IsDomain)
                {
                    // This insert has no try, so a failure throws out of the method after the
                    // credential updates have already run and before Firstrun is cleared.
                    DB.ExecuteDataset("INSERT INTO tsysUserSchedule(Servername,Scantarget,Netbiosdomain,Enabled,ScanNow, Day1, Day2, Day3, Day4, Day5, Day6, Day7) VALUES(@server,@target,@netbios,1,1,1,1,1,1,1,1,1)",
                        DB.NewDBParameter("@server", ServerName),
                        DB.NewDBParameter("@target", General.ConvertDNSToADSI(DNSDomainName)),
                        DB.NewDBParameter("@netbios", NetbiosName));
                    DB.ExecuteDataset("UPDATE tsysupdate SET DomainUserScanning=getdate() WHERE Config=1");
                }
            }

            //insert into the AsDomains table
            if (EnableDomain)
            {
                if (IsDomain)
                {
                    try
                    {
                        DB.ExecuteDataset("INSERT INTO tsysASDomains(Servername,Domainname,Netbiosname) VALUES(@q1,@q2,@q3)",
                            DB.NewDBParameter("@q1", ServerName),
                            DB.NewDBParameter("@q2", DNSDomainName),
                            DB.NewDBParameter("@q3", NetbiosName));

                        DB.ExecuteDataset("UPDATE tsysupdate SET AsDomains=getdate() WHERE Config=1");
                    }
                    catch (Exception)
                    {
                    }

                    // These lines sit outside the try, so active scanning is switched on even when
                    // the domain insert above fails.
                    DB.ExecuteNonQuery("UPDATE tsysASServers SET activescanning=1 WHERE Servername=@p1", DB.NewDBParameter("@p1", ServerName));
                    DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
                }
            }

            //insert into workgroup table
            if (EnableDomain && !IsDomain)
            {
                try
                {
                    // The NetBIOS name read from the server row serves as the workgroup name.
                    DB.ExecuteDataset("INSERT INTO tsysASWorkgroups(Servername, Workgroup) VALUES(@q1,@q2)",
                        DB.NewDBParameter("@q1", ServerName),
                        DB.NewDBParameter("@q2", NetbiosName));

                    DB.ExecuteDataset("UPDATE tsysupdate SET AsWorkgroups=getdate() WHERE Config=1");

                    DB.ExecuteNonQuery("UPDATE tsysASServers SET workgroupscanning=1 WHERE Servername=@p1", DB.NewDBParameter("@p1", ServerName));
                    DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
                }
                catch (Exception)
                {
                }
                // These statements sit outside the try, so the workgroup flag is set even when the
                // insert fails.
                DB.ExecuteNonQuery("UPDATE tsysASServers SET workgroupscanning=1 WHERE Servername=@p1", DB.NewDBParameter("@p1", ServerName));
                DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
            }

            //update IPscanning settings
            if (EnableIPscan)
            {
                try
                {
                    // The posted range and all seven day-repeat flags are written to this server's
                    // row.
                    DB.ExecuteDataset("UPDATE tsysASServers SET StartIP=@q2, EndIP=@q3, Day1rep=1, Day2rep=1, Day3rep=1, Day4rep=1, Day5rep=1, Day6rep=1, Day7rep=1 WHERE Servername=@q1",
                        DB.NewDBParameter("@q1", ServerName),
                        DB.NewDBParameter("@q2", RangeStart),
                        DB.NewDBParameter("@q3", RangeEnd));
                    DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
                }
                catch (Exception)
                {
                }

                // A blank start or end field skips adding a scheduled range row, although the
                // server row above still gets the values.
                if (RangeStart != "" && RangeEnd != "")
                {
                    try
                    {
                        // The range is enabled for all seven days, and each day's time column gets
                        // the same 12:00 value on the 1900-01-01 base date.
                        DB.ExecuteDataset(@"INSERT INTO tsysIPScanRanges(Servername,Ipstart,Ipend,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time) 
                                                VALUES(@q1,@q2,@q3,1,1,1,1,1,1,1,1,'1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000')",
                            DB.NewDBParameter("@q1", ServerName),
                            DB.NewDBParameter("@q2", RangeStart),
                            DB.NewDBParameter("@q3", RangeEnd));
                        DB.ExecuteDataset("UPDATE tsysupdate SET IpScanRanges=getdate() WHERE Config=1");

                    }
                    catch (Exception)
                    {
                    }
                }
                // An immediate IP scan is requested whether or not a range row was added.
                DB.ExecuteDataset("UPDATE tsysASServers SET IPscannow=1 WHERE Servername=@q1", DB.NewDBParameter("@q1", ServerName));
                DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");
            }

            DB.ExecuteDataset("UPDATE TsysConfig SET updatecheck=1");
            DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
            // This statement has no WHERE clause, so the Credentials stamp is set on every
            // tsysupdate row.
            DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate()");

            // This runs even when IP scanning is off, so every saved wizard sets IPscannow;
            // EnableWarrantyScanning is always true here.
            DB.ExecuteDataset("UPDATE tsysASServers SET IPscannow=1, enableWarrantyScanning=@war WHERE Servername=@q1",
                DB.NewDBParameter("@q1", ServerName), DB.NewDBParameter("@war", EnableWarrantyScanning));
            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1");

            string dateformatsel = Context.Request["dateformat"];
            // Values 1 to 3 become format strings; any other posted value, including null, is
            // saved unchanged.
            switch (dateformatsel)
            {
                case "1": 
                    dateformatsel = "dd/MM/yyyy";
                    break;
                case "2":
                    dateformatsel = "MM/dd/yyyy";
                    break;
                case "3":
                    dateformatsel = "yyyy-MM-dd";
                    break;
            }

            // The session user and its database row, keyed by PageID, are both updated, and the
            // user object is stored in the session again.
            WebUser thisuser = User.Current();
            thisuser.DateFormat = dateformatsel;
            DB.ExecuteNonQuery("UPDATE tsysWebUsers SET DateFormat=@format WHERE PageID=@pid",
                DB.NewDBParameter("@format", dateformatsel),
                DB.NewDBParameter("@pid", thisuser.PageID));
            Context.Session["Webuser"] = thisuser;
            
            // Clearing Firstrun stops the next first view from registering the update script, and
            // removing the session updatecheck entry drops any cached update-check state.
            DB.ExecuteDataset("UPDATE TsysConfig SET Firstrun=0");
            Context.Session["updatecheck"] = null;

            // In SQL Server, getdate()-10 means ten days before now, so LastUpdateCheck is set ten
            // days in the past.
            DB.ExecuteDataset("UPDATE tsysconfig SET LastUpdateCheck=getdate()-10");
            DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
        }
    }
}
