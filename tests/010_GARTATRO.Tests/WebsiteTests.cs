using System.Linq;
using System.Net;
using Xunit;

namespace GARTATRO.Tests
{
    [Collection("Site")]
    public class WebsiteTests
    {
        private static CookieContainer Session()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 0, Trialmode = 1, Trialdateto = date('now', '+30 days')");
            var session = new CookieContainer();
            SiteFixture.Send("default.aspx", null, session);
            return session;
        }

        private static string Sum(string text)
        {
            return text.Sum(c => (int)c).ToString();
        }

        [Fact]
        public void AssetList_AndAssetView()
        {
            var session = Session();
            Assert.Contains(">Printer</option>", SiteFixture.Send("assets.aspx", null, session).Body);
            string asset = SiteFixture.Send("asset.aspx?AssetID=1", null, session).Body;
            Assert.Contains("<h1 id=\"assetname\">SRV01</h1>", asset);
            Assert.Contains("IP 127.0.0.1, domain LAB", asset);
        }

        [Fact]
        public void NewAsset_IsSaved_ButRefusedWithoutName()
        {
            var session = Session();
            var refused = SiteFixture.Send("editasset.aspx?new=1", "__VIEWSTATE=&AssetName=&Assettype=-1&domain=LAB&IPAddress=&macaddress=&chksm=" + Sum("LAB\\\\1"), session);
            Assert.Equal(500, refused.Status);
            Assert.Contains("error while saving", refused.Body);
            var saved = SiteFixture.Send("editasset.aspx?new=1", "__VIEWSTATE=&AssetName=NEW01&Assettype=-1&domain=LAB&IPAddress=&macaddress=&chksm=" + Sum("LAB\\NEW01\\1"), session);
            Assert.StartsWith("/asset.aspx?AssetID=", saved.Location);
            Assert.Equal("NEW01", SiteFixture.Sql("SELECT AssetName FROM tblAssets WHERE AssetUnique = 'LAB\\NEW01\\1'"));
        }

        [Fact]
        public void EditAsset_ShowsTheFieldsItSaves()
        {
            var session = Session();
            SiteFixture.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain) VALUES (51, 'ED51', 'LAB\\ED51\\1', 0, 'LAB'); INSERT INTO tblAssetCustom (AssetID, State, Manufacturer) VALUES (51, 1, 'HP')");
            string page = SiteFixture.Send("editasset.aspx?AssetID=51", null, session).Body;
            Assert.Contains("<input type=\"text\" name=\"manufacturer\" list=\"manufacturers\" value=\"HP\" />", page);
            Assert.Contains("data-assetunique=\"LAB\\ED51\\1\"", page);
            Assert.Contains("<input type=\"submit\" value=\"Save\" />", page);
            SiteFixture.PostBack("editasset.aspx?AssetID=51", "AssetName=ED51&Assettype=0&domain=LAB&IPAddress=&macaddress=&state=1&manufacturer=Acme&chksm=" + Sum("LAB\\ED51\\1"), session);
            Assert.Equal("Acme", SiteFixture.Sql("SELECT Manufacturer FROM tblAssetCustom WHERE AssetID = 51"));
            SiteFixture.Sql("DELETE FROM tblAssets WHERE AssetID = 51; DELETE FROM tblAssetCustom WHERE AssetID = 51");
        }

        [Fact]
        public void AssetDocument_IsDownloadedAsItWasUploaded()
        {
            var session = Session();
            SiteFixture.Upload("AssetActions.aspx?action=addDoc&assetId=1", "fileup", "notes.txt", "hello", session);
            object guid = SiteFixture.Sql("SELECT Docguid FROM tblAssetDocs WHERE AssetID = 1 AND Docname = 'notes.txt'");
            Assert.Equal("hello", SiteFixture.Send("AssetActions.aspx?action=getDoc&assetId=1&docId=" + guid, null, session).Body);
        }

        [Fact]
        public void AssetActions_CommentStateAndDelete()
        {
            var session = Session();
            SiteFixture.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype) VALUES (50, 'GONE', 'LAB\\GONE\\1', -1)");
            string added = SiteFixture.Send("AssetActions.aspx?action=addcomment", "__VIEWSTATE=&txtcomment=see+http://x.example&assetId=50", session).Body;
            Assert.Contains("see <a href='http://x.example' target='_blank'>http://x.example</a>", added);
            object id = SiteFixture.Sql("SELECT CommentID FROM tblAssetComments WHERE AssetID = 50");
            SiteFixture.Send("AssetActions.aspx?action=delcomment&commentId=" + id, null, session);
            Assert.Null(SiteFixture.Sql("SELECT CommentID FROM tblAssetComments WHERE AssetID = 50"));
            SiteFixture.Sql("INSERT INTO tblAssetCustom (AssetID, State) VALUES (50, 1); INSERT INTO tblAssetGroupLink (AssetGroupID, AssetID) VALUES (1, 50)");
            Assert.Equal("[\"2\",\"2\"]", SiteFixture.Send("AssetActions.aspx?action=editcustomfield", "data=" + WebUtility.UrlEncode("{\"assetid\":\"50\",\"data\":\"2\",\"field\":\"State\",\"type\":\"1\"}"), session).Body.Substring(0, 9));
            Assert.Equal(2, SiteFixture.Sql("SELECT State FROM tblAssetCustom WHERE AssetID = 50"));
            SiteFixture.Send("AssetActions.aspx?action=delete&assetid=50", null, session);
            Assert.Null(SiteFixture.Sql("SELECT AssetID FROM tblAssets WHERE AssetID = 50"));
            Assert.Equal(0L, SiteFixture.Sql("SELECT (SELECT COUNT(*) FROM tblAssetCustom WHERE AssetID = 50) + (SELECT COUNT(*) FROM tblAssetGroupLink WHERE AssetID = 50)"));
        }

        [Fact]
        public void Report_RunsAsJson_WithItsTotal()
        {
            var session = Session();
            Assert.Contains("<h1 id=\"reporttitle\">Chart: Assets by type</h1>", SiteFixture.Send("report.aspx?det=web50repchartAssettype", null, session).Body);
            string json = SiteFixture.Send("reportjson.aspx?det=web50repchartAssettype&top=10&page=1&cache=0", null, session).Body;
            Assert.Contains("\"AddedRows\":[[\"Printer\",\"1\"],[\"Windows\",\"2\"]]", json);
            Assert.Equal("{\"Status\":2}", SiteFixture.Send("totalreport.aspx?report=web50repchartAssettype", null, session).Body);
        }

        [Fact]
        public void EditReport_IsBlockedOnTheFreeEdition()
        {
            var session = Session();
            SiteFixture.Sql("UPDATE TsysConfig SET Trialdateto = date('now', '-1 days')");
            var free = new CookieContainer();
            Assert.Equal("/freeware.aspx", SiteFixture.Send("editreport.aspx?det=web50repchartAssettype", null, free).Location);
            SiteFixture.Sql("UPDATE TsysConfig SET Trialdateto = date('now', '+30 days')");
        }

        [Fact]
        public void QueryBuilder_RunsAQueryOverTheTablesItShows()
        {
            var session = Session();
            string page = SiteFixture.Send("QuerybuilderReport.aspx", null, session).Body;
            Assert.Contains("<li>tblAssets</li>", page);
            Assert.DoesNotContain("<li>tsysCredentials</li>", page);
            Assert.Contains("this.chksm.value = s", page);
            string sql = "Select tblAssets.AssetName From tblAssets";
            var save = SiteFixture.PostBack("QuerybuilderReport.aspx", "reporttitle=Saved&chksm=" + Sum("Saved") + "&ctl00%24MainContent%24SQLEditor1=" + WebUtility.UrlEncode(sql) + "&ctl00%24MainContent%24Save=Save", session);
            Assert.Contains("<h1>Saved</h1>", SiteFixture.Send(save.Location.Substring(1), null, session).Body);
            var run = SiteFixture.PostBack("QuerybuilderReport.aspx", "reporttitle=Names&chksm=" + Sum("Names") + "&ctl00%24MainContent%24SQLEditor1=" + WebUtility.UrlEncode(sql) + "&ctl00%24MainContent%24Run=Run", session);
            Assert.StartsWith("/report.aspx?det=web50rep", run.Location);
            Assert.Equal("Names", SiteFixture.Sql("SELECT Reporttitle FROM tsysreports WHERE Reportquery = '" + run.Location.Substring(17) + "'"));
            var unknown = SiteFixture.PostBack("QuerybuilderReport.aspx", "ctl00%24MainContent%24SQLEditor1=" + WebUtility.UrlEncode("Select x From tsysCredentials"), session);
            Assert.Contains("Unknown object: Unexpected token &quot;tsysCredentials&quot; at line 1, column 15", unknown.Body);
        }

        [Fact]
        public void Ping_Rescan_AndScanStatus()
        {
            var session = Session();
            Assert.Equal("{\"Status\":1}", SiteFixture.Send("ping.aspx?AssetID=3", null, session).Body);
            Assert.Contains("\"AddedRows\":[[", SiteFixture.Send("rescan.aspx?scantarget=127.0.0.3&type=3&scanserver=localhost", null, session).Body);
            Assert.Equal("localhost", SiteFixture.Sql("SELECT servername FROM tsysscanqueue WHERE Scantarget = '127.0.0.3'"));
            Assert.Contains("\"Emsg\":\"Scanserver 'nosuch' doesn't exists.\"", SiteFixture.Send("rescan.aspx?scantarget=127.0.0.4&type=3&scanserver=nosuch", null, session).Body);
            Assert.Null(SiteFixture.Sql("SELECT servername FROM tsysscanqueue WHERE Scantarget = '127.0.0.4'"));
            Assert.Contains("The scanning service is down.", SiteFixture.Send("scanstatus.aspx?assettype=16&scanserver=localhost&assetunique=x", null, session).Body);
        }

        [Fact]
        public void UserPage_UserActions_Settings_AndThumbnails()
        {
            var session = Session();
            SiteFixture.Sql("INSERT INTO tblADusers (Username, Userdomain, Name) VALUES ('jdoe', 'LAB', 'John Doe'); INSERT INTO tblCPlogoninfo (AssetID, Domain, Username) VALUES (2, 'LAB', 'jdoe')");
            Assert.Contains("<ul id=\"logons\"><li>WS02</li></ul>", SiteFixture.Send("user.aspx?username=jdoe&userdomain=LAB", null, session).Body);
            SiteFixture.Send("UserActions.aspx?action=deleteuser", "__VIEWSTATE=&username=jdoe&userdomain=LAB", session);
            Assert.Null(SiteFixture.Sql("SELECT Name FROM tblADusers WHERE Username = 'jdoe'"));
            SiteFixture.PostBack("usersettings.aspx", "dateformat=3", session);
            Assert.Contains("<span id=\"dateformat\">yyyy-MM-dd</span>", SiteFixture.Send("usersettings.aspx", null, new CookieContainer()).Body);
            var thumb = (HttpWebRequest)WebRequest.Create(SiteFixture.Url + "ThumbnailGenerator.aspx?assetid=1&size=48");
            thumb.CookieContainer = session;
            using (var response = thumb.GetResponse()) Assert.Equal("image/jpeg", response.ContentType);
        }

        [Fact]
        public void WidgetHandler_AddsSortsAndDeletesAWidget()
        {
            var session = Session();
            SiteFixture.Sql("UPDATE tsysWebControls SET Preload = 0 WHERE ControlID = 21");
            string page = SiteFixture.Send("default.aspx", null, session).Body;
            SiteFixture.Sql("UPDATE tsysWebControls SET Preload = 1 WHERE ControlID = 21");
            Assert.Matches("<script type=\"text/javascript\">\\s+function WidgetLoaded\\(id\\) { }\\s+\\$.get\\('Widgets/Chart.aspx'", page);
            Assert.Contains("action: 'getwidget', ID: $(this).attr('rel')", page);
            Assert.Contains("action: 'deletewidget'", page);
            string added = SiteFixture.Send("WidgetHandler.aspx?action=getwidget&ID=21&tabID=1&column=2", null, session).Body;
            Assert.Contains("|Chart|/images/chart.png|true|/Widgets/Chart.aspx", added);
            string id = added.Split('|')[0];
            SiteFixture.Send("WidgetHandler.aspx?action=sort&ID=" + id + "&row=7&column=3", null, session);
            Assert.Equal(7, SiteFixture.Sql("SELECT RowID FROM tsysWebTabControls WHERE TabControlID = " + id));
            SiteFixture.Send("WidgetHandler.aspx?action=deletewidget&ID=" + id, null, session);
            Assert.Null(SiteFixture.Sql("SELECT RowID FROM tsysWebTabControls WHERE TabControlID = " + id));
        }
    }
}
