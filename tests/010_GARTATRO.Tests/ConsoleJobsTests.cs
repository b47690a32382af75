using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GARTATRO.Tests
{
    [Collection("Site")]
    public class ConsoleJobsTests
    {
        [Fact]
        public void AssetList_ComesFromTheGridSource_AndASecondNewAssetOfTheSameNameIsRefused()
        {
            var session = ConfigurationTests.Session();
            SiteFixture.Sql("UPDATE tblAssets SET IPNumeric = 127000000001 WHERE AssetID = 1");
            string url = Regex.Match(SiteFixture.Send("assets.aspx", null, session).Body, "data-json=\"([^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
            string json = SiteFixture.Send(url + string.Concat(Enumerable.Range(1, 52).Where(i => i != 51).Select(i => "&s" + i + "=")), null, session).Body;
            Assert.Contains("\"SRV01\",\"Windows\",\"LAB\"", json);
            string asset = "__VIEWSTATE=&AssetName=DUP01&Assettype=-1&domain=LAB&IPAddress=127.0.0.8&macaddress=&state=1&chksm=" + ConfigurationTests.Sum("LAB\\DUP01\\1");
            Assert.StartsWith("/asset.aspx?AssetID=", SiteFixture.Send("editasset.aspx?new=1", asset, session).Location);
            Assert.Contains("AssetUnique already exists!", SiteFixture.Send("editasset.aspx?new=1", asset, session).Body);
        }

        [Fact]
        public void AssetList_SortsByTheLastCustomField_AndAnAssetWithAnUnknownRelationIsShown()
        {
            var session = ConfigurationTests.Session();
            string url = "AssetActions.aspx?action=getallassets&top=100&page=1&orderby=50&order=asc&s51=-1";
            Assert.Contains("\"SRV01\"", SiteFixture.Send(url + string.Concat(Enumerable.Range(1, 52).Where(i => i != 51).Select(i => "&s" + i + "=")), null, session).Body);
            Assert.Contains("<h1 id=\"assetname\">SRV01</h1>", SiteFixture.Send("asset.aspx?AssetID=1&rid=999", null, session).Body);
        }

        [Fact]
        public void DynamicGroup_ListsTheAssetsOfItsFilter()
        {
            var session = ConfigurationTests.Session();
            string added = SiteFixture.Send("Configuration/AssetGroups/AssetgroupsActions.aspx?action=adddynamicgroup", "__VIEWSTATE=&groupname=Active&chksm=" + ConfigurationTests.Sum("Active"), session).Body;
            string id = Regex.Match(added, "\"Active\",\"(\\d+)\"").Groups[1].Value;
            string json = SiteFixture.Send("reportjson.aspx?det=dynamicGroup&@assetgroupid=" + id + "&top=10&page=1&cache=0", null, session).Body;
            SiteFixture.Sql("DELETE FROM tblAssetGroups WHERE AssetGroupID = " + id + "; DELETE FROM tsysAssetGroupFilter WHERE AssetGroupID = " + id);
            Assert.Contains(">SRV01</a>", json);
        }

        [Fact]
        public void OneReportWidget_ShowsTheRowsOfItsReport()
        {
            SiteFixture.Sql("INSERT INTO tsysWebTabControls (TabControlID, TabID, ControlID, State) VALUES (90, 99, 20, " +
                "'<state><report>web40repallservers</report><reporttitle>Server: All servers</reporttitle><height>300</height><top>10</top></state>')");
            string widget = SiteFixture.Send("Widgets/OneReport.aspx?TabControlID=90", null, ConfigurationTests.Session()).Body;
            Assert.Contains("Server: All servers (1)", widget);
            Assert.Contains("<td>SRV01</td>", widget);
        }

        [Fact]
        public void EventWidgets_ShowTheEventsOfTheLastDaysOnly()
        {
            SiteFixture.Sql("INSERT INTO tblNtlogSource (SourcenameID, Sourcename) VALUES (71, 'RecentSource'), (72, 'OldSource'); INSERT INTO tblNtlogMessage (MessageID, Message) VALUES (71, 'now'), (72, 'then');" +
                "INSERT INTO tblNtlog (AssetID, MessageID, SourcenameID, Eventcode, Eventtype, TimeGenerated) VALUES (1, 71, 71, 7, 1, datetime('now', 'localtime', '-1 days')), (1, 72, 72, 9, 2, datetime('now', 'localtime', '-30 days'));" +
                "INSERT INTO tsysWebTabControls (TabControlID, TabID, ControlID, State) VALUES (93, 99, 15, '<state><domain /><domainrole>0</domainrole><days>7</days></state>'), (94, 99, 25, NULL)");
            var session = ConfigurationTests.Session();
            foreach (string widget in new[] { "EventSummary.aspx?TabControlID=93", "EventFilter.aspx?TabControlID=94" })
            {
                string body = SiteFixture.Send("Widgets/" + widget, null, session).Body;
                Assert.Contains("RecentSource", body);
                Assert.DoesNotContain("OldSource", body);
            }
        }

        [Fact]
        public void IframeWidget_IsSaved()
        {
            SiteFixture.Sql("INSERT INTO tsysWebTabControls (TabControlID, TabID, ControlID) VALUES (92, 99, 11)");
            var session = ConfigurationTests.Session();
            SiteFixture.Send("Widgets/Iframe.aspx?TabControlID=92&SaveState=1", "siteURL=http://127.0.0.1:9205/assets.aspx&siteHeight=200&siteTitle=Assets&monURL=http://127.0.0.1:9205/", session);
            string widget = SiteFixture.Send("Widgets/Iframe.aspx?TabControlID=92", null, session).Body;
            Assert.Contains("<iframe src=\"http://127.0.0.1:9205/assets.aspx\" height=\"200\"", widget);
            Assert.Contains("name=\"monURL\" placeholder=\"Monday\" value=\"http://127.0.0.1:9205/\"", widget);
        }

        [Fact]
        public void MassEdit_SetsACustomField()
        {
            var session = ConfigurationTests.Session();
            SiteFixture.Send("AssetActions.aspx?action=assetfieldschange", "__VIEWSTATE=&fieldselect=Custom01&xxCustom01=rack+4&ChangeField(s)=" + WebUtility.UrlEncode("{\"3\":\"3\"}"), session);
            Assert.Equal("rack 4", SiteFixture.Sql("SELECT Custom1 FROM tblAssetCustom WHERE AssetID = 3"));
        }

        [Fact]
        public void Duplicates_AreRefused()
        {
            var session = ConfigurationTests.Session();
            string range = "servername=localhost&txtIpstart=10.8.0.1&txtIpend=10.8.0.9&txtPingTimeout=500&SSHport=22&SIPPort=5060&txtMon=&txtTue=&txtWed=&txtThu=&txtFri=&txtSat=&txtSun=&chksm=";
            foreach (string[] add in new[] {
                new[] { "ScanningMethods/ScanningServerActions.aspx?action=actDomainadd", "Servername=localhost&Domainname=dup.example&Netbiosname=DUP&chksm=" + ConfigurationTests.Sum("dup.exampleDUP"), "This DNS name already exists!" },
                new[] { "Credentials/Credentialsactions.aspx?action=addcred", "login=x&name=dupcred&password=pw&type=3", "This Credential name already exists!" },
                new[] { "EmailAlerts/Emailactions.aspx?action=addmailgroup", "Mailgroup=dup&Members=d@lab.example&chksm=" + ConfigurationTests.Sum("dupd@lab.example"), "This Groupname already exists!" },
                new[] { "Scanner/AntivirusActions.aspx?action=frmaddantivirus", "name=DupAV&chksm=" + ConfigurationTests.Sum("DupAV"), "This Anti-Virus already exists!" },
                new[] { "ScanningMethods/ScanningServerActions.aspx?action=iprangeadd", range + ConfigurationTests.Sum("10.8.0.110.8.0.9500225060"), "This IP range already exists!" } })
            {
                Assert.Contains("\"Error\":false", SiteFixture.Send("Configuration/" + add[0], "__VIEWSTATE=&" + add[1], session).Body);
                Assert.Contains(add[2], SiteFixture.Send("Configuration/" + add[0], "__VIEWSTATE=&" + add[1], session).Body);
            }
        }
    }
}
