using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GARTATRO.Tests
{
    [Collection("Site")]
    public class ConfigurationJobsTests
    {
        private static (int Status, string Body, string Location) Post(string path, string form, CookieContainer session)
        {
            return SiteFixture.Send("Configuration/" + path, "__VIEWSTATE=&" + form, session);
        }

        [Fact]
        public void Deployment_StepScheduleConfigurationAndShare_AreStored()
        {
            SiteFixture.Sql("UPDATE tsyswebusers SET dateformat = 'dd/MM/yyyy'");
            var session = ConfigurationTests.Session();
            Post("Deployment/DeploymentActions.aspx?action=addpackage", "description=&timeOutMins=5&timeOutHours=0&runMode=0&packageName=notepad", session);
            object package = SiteFixture.Sql("SELECT PackageID FROM tsysPackages WHERE PackageName = 'notepad'");
            Assert.Contains("\"wait\",\"Delay\"", Post("Deployment/DeploymentActions.aspx?action=addStep", "stepName=wait&type=2&fail=0&success=1&command=30&succesCodes=0&id=" + package, session).Body);
            const string schedules = "Deployment/DeploymentSchedules.aspx?action=";
            string start = "&startTime=" + DateTime.Today.ToString("dd'/'MM'/'yyyy") + " 22:00:00";
            Assert.Contains("Schedule name must be filled in", Post(schedules + "addschedule", "name=&executionMode=Once" + start, session).Body);
            Assert.Contains("\"Every Mon, Wed\"", Post(schedules + "addschedule", "name=weekly&executionMode=Weekly&repeatWeekDays=2,4&WeekExecuteTimes=once" + start, session).Body);
            object schedule = SiteFixture.Sql("SELECT ScheduleID FROM tsysSchedule WHERE ScheduleName = 'weekly'");
            Post(schedules + "addconfig", "retry=0&runMode=0&assetType=2&assets=1,2&executionPlan=0&package=" + package + "&schedule=" + schedule, session);
            Assert.Equal(2L, SiteFixture.Sql("SELECT COUNT(*) FROM tsysPackageScheduleAsset a JOIN tsysPackageSchedule s ON s.PackageScheduleID = a.ScheduleID WHERE s.PackageID = " + package));
            Post("Deployment/PackageShares2.aspx?action=editshare", "share=" + WebUtility.UrlEncode(@"\\fs\pkgs") + "&name=deploy&password=pw", session);
            Assert.Equal("pw", Password.DecryptPassword((string)SiteFixture.Sql("SELECT DefaultSharePassword FROM tsysConfig")));
        }

        [Fact]
        public void DeploymentAssetList_PagesFromTheStartOffset()
        {
            var session = ConfigurationTests.Session();
            const string url = "Configuration/Deployment/DeploymentSchedules.aspx?action=getassetslist&sEcho=1&iDisplayLength=1&iDisplayStart=";
            string first = Regex.Match(SiteFixture.Send(url + "0", null, session).Body, "asset_\\d+").Value;
            Assert.NotEqual(first, Regex.Match(SiteFixture.Send(url + "1", null, session).Body, "asset_\\d+").Value);
        }

        [Fact]
        public void DeploymentPackage_IsExportedAndImportedWithItsSteps()
        {
            var session = ConfigurationTests.Session();
            const string url = "Configuration/Deployment/DeploymentActions.aspx?action=";
            SiteFixture.Send(url + "addpackage", "__VIEWSTATE=&description=&timeOutMins=5&timeOutHours=0&runMode=0&packageName=msipkg", session);
            object package = SiteFixture.Sql("SELECT PackageID FROM tsysPackages WHERE PackageName = 'msipkg'");
            SiteFixture.Send(url + "addStep", "__VIEWSTATE=&stepName=msi&type=6&fail=0&success=1&succesCodes=0&MSIName=7-Zip&MSIVersion=19&id=" + package, session);
            string xml = SiteFixture.Send(url + "exportpackage&PackageID=" + package, null, session).Body;
            xml = xml.Substring(0, xml.IndexOf("</Package>") + 10).Replace("<Name>msipkg<", "<Name>msicopy<");
            Assert.Contains("\"msicopy\"", SiteFixture.Upload(url + "importpackage", "XML", "p.xml", xml, session, false).Body);
            Assert.Equal("7-Zip", SiteFixture.Sql("SELECT MSIName FROM tsysPackageSteps s JOIN tsysPackages p ON p.PackageID = s.PackageID WHERE p.PackageName = 'msicopy'"));
        }

        [Fact]
        public void WindowsCredential_IsSaved_AndMappedToADomain()
        {
            var session = ConfigurationTests.Session();
            Assert.Contains("\"Error\":false", Post("Credentials/Credentialsactions.aspx?action=addcred", "login=LAB%5Cscan&name=labscan&password=pw&type=1", session).Body);
            object id = SiteFixture.Sql("SELECT CredID FROM tsysCredentials WHERE Credname = 'labscan'");
            const string url = "Credentials/SelectCredentials.aspx?type=Windows&id=LAB";
            Assert.Contains("<td>labscan</td>", SiteFixture.Send("Configuration/" + url, null, session).Body);
            Post(url, "isworkgroup=False&selected=" + WebUtility.UrlEncode("[\"" + id + "\"]"), session);
            Assert.Equal(1L, SiteFixture.Sql("SELECT COUNT(*) FROM tsysDomainCredentials WHERE DomainName = 'LAB' AND CredID = " + id));
        }

        [Fact]
        public void EmailAlerts_ServerOptionsAndReports_AreSaved()
        {
            var session = ConfigurationTests.Session();
            Assert.Contains("\"Server: All servers\"", Post("EmailAlerts/Addreport.aspx", "selected=" + WebUtility.UrlEncode("[\"web40repallservers\"]"), session).Body);
            Assert.Equal(1L, SiteFixture.Sql("SELECT COUNT(*) FROM tsysreports WHERE Sendmail = 1 AND Reportquery = 'web40repallservers'"));
            const string url = "EmailAlerts/ServerMailOptions.aspx?servername=localhost";
            Post(url, "chkr=localhost&chksm=" + ConfigurationTests.Sum("localhost") + "&servername=localhost&SMTPserver=127.0.0.1&SMTPport=2525&SMTPFROM=r@lab.example&SMTPFROMDISPLAY=R" +
                "&SMTPUsername=&SMTPPassword=*****&chMon=on&txtMon=08:00&txtTue=00:00&txtWed=00:00&txtThu=00:00&txtFri=00:00&txtSat=00:00&txtSun=00:00", session);
            Assert.Contains("<option selected=\"selected\" value=\"08:00\">", SiteFixture.Send("Configuration/" + url, null, session).Body);
            Assert.Equal("2525", SiteFixture.Sql("SELECT SMTPport FROM tsysASServers").ToString());
        }

        [Fact]
        public void EmailAlerts_MailGroupsAndEventMessages_AreSentAsText()
        {
            var session = ConfigurationTests.Session();
            const string url = "EmailAlerts/Emailactions.aspx?action=";
            Assert.Contains("[[\"R&amp;D\",\"rd@lab.example\"]]", Post(url + "addmailgroup", "Mailgroup=R%26D&Members=rd@lab.example&chksm=" + ConfigurationTests.Sum("R&Drd@lab.example"), session).Body);
            Post(url + "addmailgroup", "Mailgroup=%22Ops%22+team&Members=ops@lab.example&chksm=" + ConfigurationTests.Sum("\"Ops\" teamops@lab.example"), session);
            Assert.Contains("\"\\\"Ops\\\" team\": \"\\\"Ops\\\" team\"", SiteFixture.Send("Configuration/" + url + "getemailgroups", null, session).Body);
            SiteFixture.Sql("INSERT INTO tsysEventAlerts (Alertname, enabled) VALUES ('Disk - 7', 1); INSERT INTO tblNtlogSource (SourcenameID, Sourcename) VALUES (77, 'Disk');" +
                "INSERT INTO tblNtlogMessage VALUES (77, 'Free space on C: < 5% & falling'); INSERT INTO tblNtlog (AssetID, MessageID, Eventcode, SourcenameID) VALUES (1, 77, 7, 77)");
            string alert = url + "SELECTedittsyseventalerts&Mailgroup=R%26D&AlertID=" + SiteFixture.Sql("SELECT AlertID FROM tsysEventAlerts WHERE Alertname = 'Disk - 7'");
            Assert.StartsWith("R&amp;D\n", SiteFixture.Send("Configuration/" + alert, null, session).Body);
            Assert.StartsWith("Free space on C: &lt; 5% &amp; falling\n", SiteFixture.Send("Configuration/" + url + "geteventdetails&EventID=7&SourcenameID=77", null, session).Body);
        }

        [Fact]
        public void ScanSchedule_OfAnIpRange_IsShownAndSaved()
        {
            var session = ConfigurationTests.Session();
            SiteFixture.Sql("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, Day1, Day1time, Day2, Day2time, Day3, Day3time, Day4, Day4time, Day5, Day5time, Day6, Day6time, Day7, Day7time, Recurring, Minutes, Waittime) " +
                "VALUES ('localhost', '10.9.0.1', '10.9.0.9', 1, '1900-01-01 12:00', 0, '1900-01-01 12:00', 0, '1900-01-01 12:00', 0, '1900-01-01 12:00', 0, '1900-01-01 12:00', 0, '1900-01-01 12:00', 0, '1900-01-01 12:00', 0, 0, 0)");
            string url = "ScanningMethods/EditSchedule.aspx?type=IPrange&servername=localhost&IprangeID=" + SiteFixture.Sql("SELECT IPrangeID FROM tsysIPScanRanges WHERE Ipstart = '10.9.0.1'");
            Assert.Contains("id=\"txtMon\" type=\"text\" value=\"12:00\"", SiteFixture.Send("Configuration/" + url, null, session).Body);
            Post(url, "ttype=IPrange&ipstart=10.9.0.1&ipend=10.9.0.9&servername=localhost&chTue=on&txtMon=12:00&txtTue=18:30&txtWed=&txtThu=&txtFri=&txtSat=&txtSun=&minhour=Hour", session);
            Assert.Equal("0 1 18:30", SiteFixture.Sql("SELECT Day1 || ' ' || Day2 || ' ' || Day2time FROM tsysIPScanRanges WHERE Ipstart = '10.9.0.1'"));
        }

        [Fact]
        public void LicenceTracking_KeepsSoftwareOrdersAndDocuments()
        {
            var session = ConfigurationTests.Session();
            const string url = "LicenseTracking/LicenseActions.aspx?action=";
            Post(url + "addsoftware", "id=0&to=licenses&selected=" + WebUtility.UrlEncode("[[\"WinZip\",\"1.0\"],[\"WinZip\",\"2.0\"]]"), session);
            object id = SiteFixture.Sql("SELECT LicenseidID FROM tblLicenses WHERE softwareName = 'WinZip'");
            Assert.Equal(2L, SiteFixture.Sql("SELECT COUNT(*) FROM tblSublicenses WHERE LicenseidID = " + id));
            Post(url + "addorder", "Comments=&Licensekey=K1&Ordernumber=PO-7&Nrlicenses=10&Priceperlicense=25&id=" + id, session);
            Assert.Contains("<td>PO-7</td>", SiteFixture.Send("Configuration/" + url + "getorders&id=" + id, null, session).Body);
            SiteFixture.Upload("Configuration/" + url + "adddoc&id=" + id, "fileupload", "eula.txt", "licence terms", session);
            object doc = SiteFixture.Sql("SELECT Doclink FROM tblSublicenseDocs WHERE LicenseidID = " + id);
            Assert.StartsWith("licence terms", SiteFixture.Send("Configuration/" + url + "getdocfile&id=" + doc, null, session).Body);
        }

        [Fact]
        public void AssetMapping_AddsTypesOidsAndRelationTypes_ButKeepsTheStandardOnes()
        {
            var session = ConfigurationTests.Session();
            const string url = "AssetMapping/AssetMappingActions.aspx?action=";
            Assert.Contains("\"Scanner\",\"9", Post(url + "addassettype", "name=Scanner&icon10=s.png&icon16=s.png&icon48=s.png&chksm=" + ConfigurationTests.Sum("Scanners.pngs.pngs.png"), session).Body);
            string device = "OID=1.3.6.1.4.1.9&model=C1&assetType=16&chksm=" + ConfigurationTests.Sum("1.3.6.1.4.1.9C1");
            Assert.Contains("\"Error\":false", Post(url + "adddevice", device, session).Body);
            Assert.Contains("This OID already exists!", Post(url + "adddevice", device, session).Body);
            Assert.Contains("This item is locked!!!", SiteFixture.Send("Configuration/" + url + "edittsysassettypes&AssetType=16&value=P", null, session).Body);
            const string relations = "AssetMapping/RelationalMappingActions.aspx?action=";
            Assert.Contains("\"Backs up\",\"Backed up by\",\"200\"", Post(relations + "addrelationtype", "name=Backs+up&reversename=Backed+up+by&icon10=&icon16=&chksm=" + ConfigurationTests.Sum("Backs upBacked up by"), session).Body);
            Assert.Contains("This item is locked!!!", SiteFixture.Send("Configuration/" + relations + "relationtypestable&RelationType=1&value=x", null, session).Body);
            Assert.Contains("'ping.png':'ping.png'", SiteFixture.Send("Configuration/AssetMapping/GetIcons.aspx", null, session).Body);
        }

        [Fact]
        public void InlineEdit_OfAKeyCell_KeepsTheRowsOtherColumns()
        {
            var session = ConfigurationTests.Session();
            SiteFixture.Sql("INSERT INTO tblSafeguids (guid, Remark) VALUES ('{0001}', 'viewer'); INSERT INTO TsysSerials (Product, Regkey, Value) VALUES ('Office', 'HKLM\\Office', 'DigitalProductID')");
            SiteFixture.Send("Configuration/Scanner/ActiveX_ActivexActions.aspx?action=edittblSafeguid&originalvalue=%7B0001%7D&value=%7B0002%7D", null, session);
            Assert.Equal("viewer", SiteFixture.Sql("SELECT Remark FROM tblSafeguids WHERE guid = '{0002}'"));
            SiteFixture.Send("Configuration/LicenseTracking/ProductKeysActions.aspx?action=editTsysSerials&originalvalue=Office&value=Office+2010", null, session);
            Assert.Equal("HKLM\\Office DigitalProductID", SiteFixture.Sql("SELECT Regkey || ' ' || Value FROM TsysSerials WHERE Product = 'Office 2010'"));
        }

        [Fact]
        public void AssetPages_AddActionsLinksAndStates()
        {
            var session = ConfigurationTests.Session();
            const string url = "AssetPages/assetpageactions.aspx?action=";
            Post(url + "addassetaction", "Icon=ping.png&description=Trace&action=tracert+{ipaddress}&sortorder=4&enabled=on&chksm=" + ConfigurationTests.Sum("Tracetracert {ipaddress}4"), session);
            Assert.Equal("tracert {ipaddress}", SiteFixture.Sql("SELECT Action FROM tsysactions WHERE Description = 'Trace'"));
            Post(url + "addtsysassetlinks", "vendor=Dell&assetlink=http://dell.example/{serial}&chksm=" + ConfigurationTests.Sum("Dellhttp://dell.example/{serial}"), session);
            Assert.Equal("http://dell.example/{serial}", SiteFixture.Sql("SELECT Assetlink FROM tsysassetlinks WHERE Vendor = 'Dell'"));
            Assert.Contains("State name is empty.", Post(url + "addassetstate", "statename=&chksm=0", session).Body);
            Assert.Contains("[[\"Repair\",\"", Post(url + "addassetstate", "statename=Repair&chksm=" + ConfigurationTests.Sum("Repair"), session).Body);
        }

        [Fact]
        public void AssetUptime_CountsTheWeekdaysAnAssetWasOn()
        {
            var session = ConfigurationTests.Session();
            SiteFixture.Sql("INSERT INTO tblUptime (AssetId, EventTime, EventType) VALUES (2, datetime('now', '-30 days'), 1);" +
                "INSERT INTO TsysLastscan (AssetID, CFGcode, Lasttime) VALUES (2, 71, datetime('now'))");
            string page = SiteFixture.Send("Configuration/AssetPages/AssetUptime.aspx?AssetID=2&weeksback=1", null, session).Body;
            Assert.Contains("<span id=\"weekdaysontotal\">7200</span>", page);
        }

        [Fact]
        public void WebUsers_RolesActionsAndAdmins_AreKept()
        {
            var session = ConfigurationTests.Session();
            Assert.Contains("[[\"LAB\\\\admins\"]]", SiteFixture.Send("Configuration/WebUsers/WebUserActions.aspx?action=tsysWebroles&AuthID=9&value=LAB%5Cadmins", null, session).Body);
            Assert.Equal("LAB\\admins", SiteFixture.Sql("SELECT AuthMembers FROM tsysWebRoles WHERE AuthDescription = 'Edit configuration'"));
            const string url = "WebUsers/UserpagesActions.aspx?action=";
            Post(url + "adduseraction", "aAction=mailto:{email}&Description=Mail&Icon=ping.png&Enabled=on&Sortorder=3&chksm=" + ConfigurationTests.Sum("Mailmailto:{email}3"), session);
            Assert.Equal("mailto:{email}", SiteFixture.Sql("SELECT Action FROM tsysuseractions WHERE Description = 'Mail'"));
            Post(url + "actallowedadminadd", "AdminName=jdoe&Domain=LAB&chksm=" + ConfigurationTests.Sum("LABjdoe"), session);
            object id = SiteFixture.Sql("SELECT ID FROM tsysadmins WHERE AdminName = 'jdoe'");
            SiteFixture.Send("Configuration/" + url + "deltsysadmin&IDdom=" + id, null, session);
            Assert.Null(SiteFixture.Sql("SELECT ID FROM tsysadmins WHERE AdminName = 'jdoe'"));
        }

        [Fact]
        public void AssetImport_ChecksThenImportsTheCsv()
        {
            var session = ConfigurationTests.Session();
            const string url = "Configuration/Database/databaseoptions.aspx?action=assetimports&type=";
            string header = "Domain,IP,OS,x,Description,Type,Name,FQDN,MAC,Memory,CPUs,x,State" + new string(',', 17) + "\n";
            Assert.Contains("Invalid state. <b>(Lost)</b>", SiteFixture.Upload(url + "validate", "fileCSV", "a.csv", header + "LAB,,,,pc,Windows,PC77,,,,,,Lost" + new string(',', 17), session).Body);
            Assert.Contains("Everything checked out.", SiteFixture.Upload(url + "validate", "fileCSV", "a.csv", header + "LAB,,,,pc,Windows,PC77,,,4096,,,Stock" + new string(',', 16) + "SN-77,", session).Body);
            Assert.Contains("Everything imported.", SiteFixture.Send(url + "import", "__VIEWSTATE=", session).Body);
            Assert.Equal("SN-77", SiteFixture.Sql("SELECT Serialnumber FROM tblAssets a JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE AssetUnique = 'LAB\\PC77\\1'"));
            SiteFixture.Sql("DELETE FROM tblAssetCustom WHERE AssetID = (SELECT AssetID FROM tblAssets WHERE AssetName = 'PC77'); DELETE FROM tblAssets WHERE AssetName = 'PC77'");
        }

        [Fact]
        public void ConfigurationXml_IsImportedInThreeSteps_AndTheLogShrinkSaved()
        {
            var session = ConfigurationTests.Session();
            const string url = "Configuration/ScanningMethods/UpdateConfig.aspx?action=importconfiguration";
            SiteFixture.Upload(url, "FileXML", "c.xml", "<NewDataSet><TsysConfig><Schemaversion>1</Schemaversion></TsysConfig><tsysASServers><Servername>localhost</Servername></tsysASServers>" +
                "<tsysWebRoles><AuthDescription>Deployment</AuthDescription><AuthMembers>LAB\\deployers</AuthMembers></tsysWebRoles></NewDataSet>", session);
            Assert.StartsWith("{\"ErrorType\":\"\",\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"0\",\"0\",\"0\",\"0\",\"0\",\"1\",\"0\"", SiteFixture.Send(url + "2", "__VIEWSTATE=&Checkbox6=on", session).Body);
            string options = "&options=0,0,0,0,0,1" + new string(',', 13).Replace(",", ",0");
            Assert.Contains("<span id=\"multipleServers\">False</span>", SiteFixture.Send(url + "3" + options, null, session).Body);
            SiteFixture.Send(url + "3" + options, "__VIEWSTATE=", session);
            Assert.Equal("LAB\\deployers", SiteFixture.Sql("SELECT AuthMembers FROM tsysWebRoles WHERE AuthID = 16"));
            SiteFixture.Send("Configuration/Database/databaseoptions.aspx?action=shrinkLog&shrink=false", null, session);
            Assert.Equal("1", SiteFixture.Sql("SELECT DoNotShrinkLogFiles FROM tsysConfig").ToString());
        }
    }
}
