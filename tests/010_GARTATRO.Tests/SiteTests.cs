using System.Net;
using Xunit;

namespace GARTATRO.Tests
{
    [Collection("Site")]
    public class SiteTests
    {
        [Fact]
        public void FirstRun_RedirectsToTheWizard_WhichSavesTheScanningSetup()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 1");
            var session = new CookieContainer();
            Assert.Equal("/firstrun.aspx", SiteFixture.Send("default.aspx", null, session).Location);
            Assert.Contains("href=\"wizard.aspx\"", SiteFixture.Send("firstrun.aspx", null, session).Body);
            Assert.Contains("Enable Workgroup scanning? (recommended)", SiteFixture.Send("wizard.aspx", null, session).Body);

            var reply = SiteFixture.PostBack("wizard.aspx", "ScanDom=on&ScanIP=on&IPstart=127.0.0.1&IPend=127.0.0.9&SNMPcom=public&WinUsername=admin&WinPass=secret&dateformat=3", session);
            Assert.Contains("Set-up saved.", reply.Body);
            Assert.Equal("127.0.0.9", SiteFixture.Sql("SELECT Ipend FROM tsysIPScanRanges WHERE Ipstart = '127.0.0.1'"));
            Assert.Equal(".\\admin", SiteFixture.Sql("SELECT Username FROM tsysCredentials WHERE GlobalKey = 1 AND Credtype = 1"));
            Assert.NotEqual("secret", SiteFixture.Sql("SELECT Password FROM tsysCredentials WHERE GlobalKey = 1 AND Credtype = 1"));
            Assert.False((bool)SiteFixture.Sql("SELECT Firstrun FROM TsysConfig"));
        }

        [Fact]
        public void Dashboard_ShowsTheTabsAndEveryWidgetWithItsData()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 0");
            var session = new CookieContainer();
            string main = SiteFixture.Send("default.aspx", null, session).Body;
            Assert.Contains(">Servers</a>", main);
            Assert.Contains("Printer: 1", main);
            Assert.Contains("[[&quot;Printer&quot;,1],[&quot;Windows&quot;,", main);
            Assert.Contains("Assets: Never scanned</a> (0)", main);
            Assert.Contains("Database: 0 of 4090 used, 4090 free", main);
            Assert.DoesNotContain("ERROR:", main);
            Assert.True(main.IndexOf("</form>", main.IndexOf("ctl00_form1")) < main.IndexOf("id=\"WidgetForm\""));
            for (int tab = 2; tab <= 6; tab++)
                Assert.DoesNotContain("ERROR:", SiteFixture.Send("default.aspx?tabID=" + tab, null, session).Body);
        }

        [Fact]
        public void Tab_IsAddedWithItsChecksum_AndRemoved()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 0");
            var session = new CookieContainer();
            SiteFixture.Send("default.aspx", null, session);
            Assert.Contains("this.chksm.value = s", SiteFixture.Send("addtabs.aspx", null, session).Body);
            Assert.StartsWith("0", SiteFixture.PostBack("addtabs.aspx", "txtTabs=Lab&chksm=1", session).Body);
            string id = SiteFixture.PostBack("addtabs.aspx", "txtTabs=Lab&chksm=271", session).Body.Substring(0, 2).Trim();
            Assert.Contains(">Lab</a>", SiteFixture.Send("default.aspx?tabID=" + id, null, session).Body);

            Assert.Equal("saving...saved", SiteFixture.Send("removetab.aspx", "tabID=" + id, session).Body.Trim());
            Assert.DoesNotContain(">Lab</a>", SiteFixture.Send("default.aspx", null, session).Body);
        }

        [Fact]
        public void FirstTab_OfAPageWithoutTabs_IsAdded()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 0");
            var session = new CookieContainer();
            SiteFixture.Send("default.aspx", null, session);
            SiteFixture.Sql("UPDATE tsysWebTabs SET PageID = PageID + 1000");
            try
            {
                SiteFixture.PostBack("addtabs.aspx", "txtTabs=First&chksm=520", session);
                Assert.Equal(0, SiteFixture.Sql("SELECT Sortorder FROM tsysWebTabs WHERE TabName = 'First'"));
            }
            finally
            {
                SiteFixture.Sql("DELETE FROM tsysWebTabs WHERE PageID < 1000; UPDATE tsysWebTabs SET PageID = PageID - 1000");
            }
        }

        [Fact]
        public void MultiPing_AnswersAStatusAlone()
        {
            Assert.Matches("^[012]$", SiteFixture.Send("Widgets/MultiPing.aspx?action=getIPstatus&IP=127.0.0.1&timeout=500", null, new CookieContainer()).Body);
        }

        [Fact]
        public void Goto_SendsASearchToTheAssetFound()
        {
            Assert.Equal("/asset.aspx?AssetID=1", SiteFixture.Send("goto.aspx?t=asset&q=SRV01", null, null).Location);
            Assert.Equal("/assets.aspx?search=nosuch", SiteFixture.Send("goto.aspx?t=asset&q=nosuch", null, null).Location);
        }

        [Fact]
        public void Licence_WithoutKey_IsTheTrial_ThenTheFreeEdition()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 0, Trialmode = 1, Trialdateto = date('now', '+30 days')");
            Assert.Contains("Trial edition, trial until", SiteFixture.Send("default.aspx", null, null).Body);
            SiteFixture.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (60, 'p60', 16), (61, 'p61', 16), (62, 'p62', 16), (63, 'p63', 16)");
            Assert.Contains("The trial maximum of assets is reached.", SiteFixture.Send("default.aspx", null, null).Body);
            SiteFixture.Sql("DELETE FROM tblAssets WHERE AssetID >= 60");
            SiteFixture.Sql("UPDATE TsysConfig SET Trialdateto = date('now', '-1 days')");
            Assert.Contains("Freeware edition", SiteFixture.Send("default.aspx", null, null).Body);
            SiteFixture.Sql("UPDATE TsysConfig SET Trialdateto = date('now', '+30 days')");
        }
    }
}
