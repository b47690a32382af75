using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace GARTATRO.Tests
{
    /// <summary>
    /// The test classes share one site (one database) and run one after the other.
    /// </summary>
    [Xunit.CollectionDefinition("Site")]
    public class SiteCollection : Xunit.ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// Serves 010_GARTATRO/site with its start.sh on a new database holding three assets, unless the
    /// site already answers on port 9205.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public const string Url = "http://127.0.0.1:9205/";
        private const string RunDir = "/tmp/010_GARTATRO.9205/";
        private static readonly string Part = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../010_GARTATRO/"));
        private readonly bool started;

        public SiteFixture()
        {
            if (Send("goto.aspx", null, null).Status != 0) return;
            if (File.Exists(Part + "SQLDATA/ralvorix.sdf")) File.Delete(Part + "SQLDATA/ralvorix.sdf");
            Process.Start(new ProcessStartInfo("sh", "\"" + Part + "start.sh\" 9205 9206") { UseShellExecute = false }).WaitForExit();
            started = true;
            Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, IPAddress, Lastseen) VALUES " +
                "(1, 'SRV01', 'LAB\\SRV01\\1', -1, 'LAB', '127.0.0.1', datetime('now')), (2, 'WS02', 'LAB\\WS02\\1', -1, 'LAB', '127.0.0.2', NULL), " +
                "(3, 'printer1', '127.0.0.3\\1', 16, 'LAB', '127.0.0.3', datetime('now'));" +
                "INSERT INTO tblAssetCustom (AssetID, State, Manufacturer) VALUES (1, 1, 'Dell'), (2, 1, 'HP'), (3, 1, 'HP');" +
                "INSERT INTO tblComputersystem (AssetID, Domainrole) VALUES (1, 3), (2, 1);");
            for (int i = 0; i < 120 && Send("goto.aspx", null, null).Status != 302; i++) Thread.Sleep(500);
        }

        public static object Sql(string sql)
        {
            using (var conn = new SqliteConnection("Data Source=" + Part + "SQLDATA/ralvorix.sdf"))
            {
                conn.Open();
                return new SqliteCommand(sql, conn).ExecuteScalar();
            }
        }

        /// <summary>
        /// GET when form is null, else POST of the form, in the session of cookies; redirects are
        /// not followed. Status 0 when nothing answers.
        /// </summary>
        public static (int Status, string Body, string Location) Send(string path, string form, CookieContainer cookies, string contentType = "application/x-www-form-urlencoded")
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + path);
            request.AllowAutoRedirect = false;
            request.CookieContainer = cookies ?? new CookieContainer();
            request.Timeout = 300000;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                byte[] body = Encoding.UTF8.GetBytes(form);
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            catch (WebException) { return (0, null, null); }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return ((int)response.StatusCode, reader.ReadToEnd(), response.Headers["Location"]);
        }

        /// <summary>
        /// Posts a file (as text/xml) as the page's file field, with an empty view state (a postback) unless told not.
        /// </summary>
        public static (int Status, string Body, string Location) Upload(string path, string field, string fileName, string content, CookieContainer cookies, bool postBack = true)
        {
            const string part = "--k2part\r\nContent-Disposition: form-data; name=\"";
            return Send(path, (postBack ? part + "__VIEWSTATE\"\r\n\r\n\r\n" : "") + part + field + "\"; filename=\"" + fileName + "\"\r\nContent-Type: text/xml\r\n\r\n" + content + "\r\n--k2part--\r\n",
                cookies, "multipart/form-data; boundary=k2part");
        }

        /// <summary>
        /// Posts the page back as a browser does: its hidden fields (view state) and the given fields.
        /// </summary>
        public static (int Status, string Body, string Location) PostBack(string path, string fields, CookieContainer cookies)
        {
            string page = Send(path, null, cookies).Body;
            var form = new StringBuilder(fields);
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form.Append("&" + m.Groups[1].Value + "=" + Uri.EscapeDataString(m.Groups[2].Value));
            return Send(path, form.ToString(), cookies);
        }

        public void Dispose()
        {
            if (!started) return;
            foreach (string pidFile in new[] { "nginx.pid", "fastcgi.pid" })
                if (File.Exists(RunDir + pidFile))
                    Process.Start("kill", File.ReadAllText(RunDir + pidFile).Trim()).WaitForExit();
        }
    }
}
