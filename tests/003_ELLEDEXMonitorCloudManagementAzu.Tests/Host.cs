using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using ELLEDEX.Monitor.CloudManagement.Azure;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Tests
{
    /// <summary>
    /// The stand-in Azure Service Management server on 127.0.0.1:9131 (AZURE_MANAGEMENT_URL points the part at it),
    /// with its own server certificate and the uploaded management certificates in a folder.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const string Subscription = "0a1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c4d";
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "azure-sm-test");
        private readonly Process process;

        static StandIn()
        {
            Environment.SetEnvironmentVariable("AZURE_MANAGEMENT_URL", "https://127.0.0.1:9131");
            Directory.CreateDirectory(Path.Combine(Dir, "certs"));
            // Mono's file dialogs open in the folder kept in ~/.mono/mwf_config; one as full as /tmp lists wider
            // than X can draw (BadAlloc) and the dialog closes at once, so they open here.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Dir });
        }

        public StandIn()
        {
            if (!File.Exists(Path.Combine(Dir, "server.crt")))
                Run("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout server.key -out server.crt -days 30 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1");
            var server = new X509Certificate2(Path.Combine(Dir, "server.crt"));
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c.GetCertHashString() == server.Thumbprint;
            var script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/AzureServiceManagement/azure_sm_stub.py"));
            process = Run("python3", $"-u {script} --port 9131 --certfile server.crt --keyfile server.key --certs-dir certs --subscription {Subscription}", false);
            process.StandardOutput.ReadLine();
        }

        /// <summary>Uploads the certificate, as a user does in the management portal.</summary>
        public static void Upload(X509Certificate2 cert) =>
            File.WriteAllBytes(Path.Combine(Dir, "certs", cert.Thumbprint + ".cer"), cert.Export(X509ContentType.Cert));

        private static Process Run(string file, string args, bool wait = true)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = !wait, RedirectStandardError = !wait });
            if (wait) p.WaitForExit();
            else p.BeginErrorReadLine(); // the request log, read so that the server never blocks on it
            return p;
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// The AzureConfiguration control shown in a form, answering its file dialogs and message boxes.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        private readonly SynchronizationContext previous = SynchronizationContext.Current;
        public readonly AzureConfiguration Control = new AzureConfiguration();
        private readonly Form form = new Form();

        public Ui()
        {
            form.Controls.Add(Control);
            form.Show();
        }

        public T Get<T>(string name) where T : Control => (T)Control.Controls.Find(name, true)[0];

        /// <summary>Clicks a button; a file dialog it opens is given the path, a message box is closed.</summary>
        public void Click(string button, string path = null)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
                {
                    var name = f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).LastOrDefault();
                    if (name != null) name.Text = path;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK").PerformClick();
                }
            };
            timer.Start();
            Get<Button>(button).PerformClick();
            timer.Dispose();
        }

        /// <summary>
        /// Runs the action with a new Ui on a thread of its own, as a program's UI thread (on xunit's worker
        /// thread Mono's WCF client never completes).
        /// </summary>
        public static void Run(Action<Ui> action)
        {
            var thread = new Thread(() => { using (var ui = new Ui()) action(ui); });
            thread.Start();
            thread.Join();
        }

        /// <summary>Generates a certificate through the control and returns it with its saved .cer path.</summary>
        public static (X509Certificate2 cert, string path) Generate()
        {
            using (var ui = new Ui())
            {
                var path = Path.Combine(StandIn.Dir, Guid.NewGuid() + ".cer");
                ui.Click("generateCertificateButton", path);
                Xunit.Assert.True(File.Exists(path), "No certificate saved."); // else loading it would wait on Mono's "file not found"
                return (ui.Control.GetSettings().ClientCertificate, path);
            }
        }

        public void Dispose()
        {
            form.Dispose();
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }
}
