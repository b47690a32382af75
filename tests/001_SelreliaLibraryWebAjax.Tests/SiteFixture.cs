using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Selrelia.Library.Web.Ajax.Tests
{
    /// <summary>
    /// Serves examples/001_AjaxSite with its start.sh unless the site already answers on port 9123.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public const string Url = "http://127.0.0.1:9123/";
        private const string RunDir = "/tmp/001_AjaxSite.9123/";
        private readonly bool started;

        public SiteFixture()
        {
            if (Send("AjaxTool.axd", null).Status != 0) return;
            string start = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/001_AjaxSite/start.sh"));
            Process.Start(new ProcessStartInfo("sh", "\"" + start + "\" 9123 9124") { UseShellExecute = false }).WaitForExit();
            started = true;
            for (int i = 0; i < 60 && Send("AjaxTool.axd", null).Status != 200; i++) Thread.Sleep(500);
        }

        /// <summary>
        /// GET when form is null, else POST of the form; Status 0 when nothing answers.
        /// </summary>
        public static (int Status, string Body, WebHeaderCollection Headers) Send(string path, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + path);
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(form);
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            catch (WebException) { return (0, null, null); }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return ((int)response.StatusCode, reader.ReadToEnd(), response.Headers);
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
