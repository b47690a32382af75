using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace GARTATRO.Tests
{
    [Collection("Site")]
    public class ConfigurationTests
    {
        internal static CookieContainer Session()
        {
            SiteFixture.Sql("UPDATE TsysConfig SET Firstrun = 0, Trialmode = 1, Trialdateto = date('now', '+30 days')");
            var session = new CookieContainer();
            SiteFixture.Send("default.aspx", null, session);
            return session;
        }

        internal static string Sum(string text)
        {
            return text.Sum(c => (int)c).ToString();
        }

        [Fact]
        public void Credential_IsStoredWithXTea_AndShownForEditing()
        {
            var session = Session();
            string added = SiteFixture.Send("Configuration/Credentials/Credentialsactions.aspx?action=addcred", "__VIEWSTATE=&login=root&name=linuxroot&password=s3cret&type=3", session).Body;
            Assert.StartsWith("{\"ErrorType\":\"\",\"Error\":false", added);
            string stored = (string)SiteFixture.Sql("SELECT Password FROM tsysCredentials WHERE Credname = 'linuxroot'");
            Assert.Equal("s3cret", Password.DecryptPassword(stored));
            object id = SiteFixture.Sql("SELECT CredID FROM tsysCredentials WHERE Credname = 'linuxroot'");
            string edit = SiteFixture.Send("configuration/Credentials/EditCredentials.aspx?CredID=" + id, null, session).Body;
            Assert.Contains(">Type: SSH</span>", edit);
            Assert.Contains("value=\"root\"", edit);
        }

        [Fact]
        public void Credential_WithABlankPassword_IsNoLongerBlankOnceGivenOne()
        {
            var session = Session();
            const string url = "Configuration/Credentials/Credentialsactions.aspx?action=";
            SiteFixture.Send(url + "addcred", "__VIEWSTATE=&login=backup&name=nopass&password=&type=3", session);
            object id = SiteFixture.Sql("SELECT CredID FROM tsysCredentials WHERE Credname = 'nopass'");
            SiteFixture.Send(url + "editcred&id=" + id, "__VIEWSTATE=&login=backup&name=nopass&password=pw&credtype=3", session);
            Assert.False((bool)SiteFixture.Sql("SELECT Blank FROM tsysCredentials WHERE CredID = " + id));
        }

        [Fact]
        public void LicenceKey_IsRefused_AndTheTrialStays()
        {
            var session = Session();
            string reply = SiteFixture.Send("Configuration/License/LicenseSaveKey.aspx", "__VIEWSTATE=&licensekey=ABCD-1234-EFGH", session).Body;
            Assert.StartsWith("{\"ErrorType\":\"\",\"Error\":true,\"Emsg\":\"invalid key\"", reply);
            Assert.Equal("", SiteFixture.Sql("SELECT Licensekey FROM TsysConfig"));
            Assert.Contains("<span id=\"licenseEdition\">Trial</span>", SiteFixture.Send("Configuration/default.aspx", null, session).Body);
        }

        [Fact]
        public void TestMail_ReachesTheSmtpServer()
        {
            var session = Session();
            SiteFixture.Sql("UPDATE tsysASServers SET SMTPserver = '127.0.0.1', SMTPport = 9207, SMTPFROM = 'ralvorix@lab.example', SMTPAuthenticate = 0, SMTPUseSSL = 0");
            var listener = new TcpListener(IPAddress.Loopback, 9207);
            listener.Start();
            Task<string> mail = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    string text = "", line;
                    writer.WriteLine("220 sink");
                    while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                    {
                        text += line + "\n";
                        writer.WriteLine(line.StartsWith("DATA") ? "354 go" : "250 ok");
                        if (line.StartsWith("DATA"))
                            while ((line = reader.ReadLine()) != "." ) text += line + "\n";
                        if (line == ".") writer.WriteLine("250 queued");
                    }
                    writer.WriteLine("221 bye");
                    return text;
                }
            });
            string reply = SiteFixture.Send("Configuration/EmailAlerts/Emailactions.aspx?action=testemail&servername=localhost&testemail=admin@lab.example", null, session).Body;
            listener.Stop();
            Assert.StartsWith("{\"ErrorType\":\"\",\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"0\"]]", reply);
            Assert.Contains("RCPT TO:<admin@lab.example>", mail.Result);
            Assert.Contains("Subject: test", mail.Result);
        }

        [Fact]
        public void Workgroup_IsAddedOnlyWithItsChecksum()
        {
            var session = Session();
            const string url = "Configuration/ScanningMethods/ScanningServerActions.aspx?action=workgroupadd";
            SiteFixture.Send(url, "__VIEWSTATE=&Servername=localhost&Workgroup=BADWG&chksm=1", session);
            Assert.Null(SiteFixture.Sql("SELECT Workgroup FROM tsysASWorkgroups WHERE Workgroup = 'BADWG'"));
            Assert.Contains("[[\"LABWG\"]]", SiteFixture.Send(url, "__VIEWSTATE=&Servername=localhost&Workgroup=LABWG&chksm=" + Sum("LABWG"), session).Body);
            Assert.Equal("localhost", SiteFixture.Sql("SELECT Servername FROM tsysASWorkgroups WHERE Workgroup = 'LABWG'"));
        }

        [Fact]
        public void DatabaseOptions_RunAnSqlScript()
        {
            var session = Session();
            string output = SiteFixture.Send("Configuration/Database/databaseoptions.aspx?action=execsql", "__VIEWSTATE=&sqltext=" + WebUtility.UrlEncode("UPDATE tblAssets SET Description = 'scripted' WHERE AssetID = 3\nGO\nSELEC nonsense"), session).Body;
            Assert.StartsWith("<span>- Command completed successfully</span><span class='rred'>- SQLite error", output);
            Assert.Equal("scripted", SiteFixture.Sql("SELECT Description FROM tblAssets WHERE AssetID = 3"));
        }

        [Fact]
        public void AssetGroup_IsAdded_ButNotWithoutAName()
        {
            var session = Session();
            const string url = "Configuration/AssetGroups/AssetgroupsActions.aspx?action=frmaddgroup";
            Assert.DoesNotContain("AddedRows", SiteFixture.Send(url, "__VIEWSTATE=&groupname=&chksm=0", session).Body);
            Assert.Contains("\"AddedRows\":[[\"Lab\",\"0\",\"3\"]]", SiteFixture.Send(url, "__VIEWSTATE=&groupname=Lab&chksm=" + Sum("Lab"), session).Body);
            Assert.Contains("This Asset group already exists!", SiteFixture.Send(url, "__VIEWSTATE=&groupname=Lab&chksm=" + Sum("Lab"), session).Body);
            Assert.Equal(3L, SiteFixture.Sql("SELECT COUNT(*) FROM tblAssetGroups"));
        }
    

        [Fact]
        public void DeploymentPackage_IsAdded_ButNotWithoutAName()
        {
            var session = Session();
            const string url = "Configuration/Deployment/DeploymentActions.aspx?action=addpackage";
            const string form = "__VIEWSTATE=&description=installs&timeOutMins=5&timeOutHours=0&runMode=0&packageName=";
            Assert.Contains("\"Emsg\":\"Name must be filled in!\"", SiteFixture.Send(url, form, session).Body);
            Assert.Contains("\"Error\":false", SiteFixture.Send(url, form + "7zip", session).Body);
            Assert.Equal("installs", SiteFixture.Sql("SELECT Description FROM tsysPackages WHERE PackageName = '7zip'"));
        }
    }
}
