using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Disk_Monitor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs stubs/EsxServer (the ESX stand-in) on a port while a test needs it.</summary>
public class EsxStandIn : IDisposable
{
    private readonly Process server;

    public EsxStandIn(int port)
    {
        string dir = Path.GetDirectoryName(typeof(EsxStandIn).Assembly.Location);
        while (!File.Exists(Path.Combine(dir, "stubs/EsxServer/start.sh"))) dir = Path.GetDirectoryName(dir);
        server = Process.Start(new ProcessStartInfo("sh", "stubs/EsxServer/start.sh " + port) { WorkingDirectory = dir, UseShellExecute = false });
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return; }
            catch (SocketException) { Thread.Sleep(200); }
        }
    }

    public void Dispose()
    {
        server.Kill();
    }
}

public class DiskMonitorTests : IDisposable
{
    private readonly List<string> messages = new List<string>();
    private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
    private DiskMonitor form;

    public DiskMonitorTests()
    {
        File.Delete(Path.Combine(Application.StartupPath, "sd.sdf"));
        File.Delete(Path.Combine(Application.StartupPath, "mail.sdf"));
        // Every message box the program opens is noted and closed with OK.
        closer.Tick += (s, e) =>
        {
            foreach (customMessageBox box in Application.OpenForms.OfType<customMessageBox>().ToList())
            {
                messages.Add(string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                box.DialogResult = DialogResult.OK;
            }
        };
        closer.Start();
    }

    public void Dispose()
    {
        closer.Stop();
        if (form != null) form.Dispose();
        File.Delete(Path.Combine(Application.StartupPath, "sd.sdf"));
    }

    private static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
    }

    private static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    private static bool Pump(Func<bool> until, int ms = 30000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!until() && sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return until();
    }

    /// <summary>Opens the window and lets its localhost check (WMI) fail and finish.</summary>
    private void Open()
    {
        form = new DiskMonitor();
        form.Show();
        Pump(() => Get<Hashtable>(form, "connectionDetailsHash").Count == 0);
        Pump(() => false, 500);
    }

    [Fact]
    public void LocalDisksFailOnWmiAndTheWindowSaysSo()
    {
        Open();
        Assert.True(Pump(() => messages.Any()));
        Assert.Equal("localhost: The method or operation is not implemented.", messages[0].Trim());
        Assert.True(form.Visible);
        Assert.Empty(Get<TreeView>(form, "serverNamesTree").Nodes);
    }

    /// <summary>Fills the Add Server form and submits it, as the user does.</summary>
    private void AddServer(string name, string user, string password, string port)
    {
        Call(form, "addServerLabel_Click", form, EventArgs.Empty);
        Get<TextBox>(form, "ServerNameTextBox").Text = name;
        Get<TextBox>(form, "UserNameTextBox").Text = user;
        Get<TextBox>(form, "PasswordTextBox").Text = password;
        Get<TextBox>(form, "PortTextBox").Text = port;
        Call(form, "addServerSubmitButton_Click", form, EventArgs.Empty);
    }

    /// <summary>Opens the window and adds the ESX stand-in as a server, as the user does.</summary>
    private TreeView OpenWithVMwareServer()
    {
        Open();
        AddServer("127.0.0.1", "root", "vmware", "9211");
        TreeView tree = Get<TreeView>(form, "serverNamesTree");
        Assert.True(Pump(() => tree.Nodes.Count == 1));
        return tree;
    }

    /// <summary>True when no fetch thread of the server is running (refresh is refused until then).</summary>
    private bool Idle()
    {
        return new[] { "diskInfoThreadHash", "hyperVThreadHash", "vmWareThreadHash" }.All(h => !(Get<Hashtable>(form, h)["127.0.0.1"] is Thread t && t.IsAlive));
    }

    private VMWareClass VMware()
    {
        return (VMWareClass)Get<Hashtable>(form, "vmWareObjHash")["127.0.0.1"];
    }

    [Fact]
    public void AddsAVMwareServerSavesItAndDeletesIt()
    {
        using (new EsxStandIn(9211))
        {
            TreeView tree = OpenWithVMwareServer();
            VMWareHostClass host = VMware().VMDATAOBJ;
            Assert.Equal("esx01.local", host.DnsName);
            VMDataClass web = host.vmList.Single(v => v.VMWARE_VMNAME == "web01");
            Assert.True(web.PowerOn);
            Assert.Equal("Other Linux (64-bit)", web.GuestOSName);
            Assert.Equal("datastore1", web.VMWARE_DISKFILELOCATION);
            Assert.EndsWith(".vmdk", web.VMWARE_DISKFILENAME);
            Assert.False(host.vmList.Single(v => v.VMWARE_VMNAME == "db01").PowerOn);
            Assert.Contains(host.dsList, d => d.DS_NAME == "datastore1" && d.DS_CAPACITY > d.DS_FREESPACE);
            Assert.NotEmpty(Get<TableLayoutPanel>(form, "VMWareVMDetailsTable").Controls);
            string saved = File.ReadAllText(Path.Combine(Application.StartupPath, "sd.sdf"));
            Assert.Contains("Host:127.0.0.1::::root::" + DiskMonitor.Encrypt("vmware") + "::9211", saved);
            Assert.DoesNotContain("vmware", saved);

            TreeNode node = tree.Nodes[0];
            int x = tree.Width - (int)Call(form, "getRelativeWidth", 20) + 2;
            Call(form, "serverNamesTree_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, x, node.Bounds.Y + node.Bounds.Height / 2));
            Assert.True(Pump(() => tree.Nodes.Count == 0));
            Assert.StartsWith("This operation will delete the server 127.0.0.1.", messages.Last());
            Assert.DoesNotContain("Host:", File.ReadAllText(Path.Combine(Application.StartupPath, "sd.sdf")));
        }
    }

    [Fact]
    public void HyperVIsReportedNotFound()
    {
        Open();
        Assert.False((bool)Call(form, "retrieveHyperVData", "localhost", "", "", ""));
        Assert.Equal("Checking Hyper V for localhost...", Get<Label>(form, "statusLabel").Text);
        Assert.False(Get<Hashtable>(form, "hyperVObjHash").ContainsKey("localhost"));
    }

    [Fact]
    public void RefreshByHandAndOnTheTimerFetchesAgain()
    {
        using (new EsxStandIn(9211))
        {
            OpenWithVMwareServer();
            VMWareClass first = VMware();
            Pump(Idle);
            Call(form, "refreshPictBox_Click", form, EventArgs.Empty);
            Assert.True(Pump(() => VMware() != first && VMware() != null));
            Assert.True(((connectionDetails)Get<Hashtable>(form, "connectionDetailsHash")["127.0.0.1"]).REFRESH);
            VMWareClass second = VMware();
            Pump(Idle);
            Call(form, "refreshTimer_Tick", form, EventArgs.Empty);
            Assert.True(Pump(() => VMware() != second && VMware() != null));
            Assert.True(((connectionDetails)Get<Hashtable>(form, "connectionDetailsHash")["127.0.0.1"]).AUTO_REFRESH);
        }
    }

    [Fact]
    public void SettingsAreSavedAndReadBack()
    {
        Open();
        Call(form, "colorButton3_MouseClick", form, null);
        Call(form, "settingsLabel_Click", form, EventArgs.Empty);
        Get<TextBox>(form, "refreshIntervalTextBox").Text = "10";
        Get<TextBox>(form, "warningTextBox").Text = "70";
        Get<TextBox>(form, "criticalTextBox").Text = "50";
        Call(form, "settingsSaveButton_Click", form, EventArgs.Empty);
        Pump(() => messages.Count == 2, 5000);
        Assert.Equal("Critical threshold should be greater than warning threshold", messages[1].Trim());
        Assert.Equal("5", Get<TextBox>(form, "refreshIntervalTextBox").Text);
        Get<TextBox>(form, "refreshIntervalTextBox").Text = "10";
        Get<TextBox>(form, "warningTextBox").Text = "50";
        Get<TextBox>(form, "criticalTextBox").Text = "70";
        Call(form, "settingsSaveButton_Click", form, EventArgs.Empty);
        Assert.StartsWith("Settings:3::600000::50::70", File.ReadAllText(Path.Combine(Application.StartupPath, "sd.sdf")));

        form.Dispose();
        DiskMonitor.colorCode = 5;
        Open();
        Call(form, "settingsLabel_Click", form, EventArgs.Empty);
        Assert.Equal(3, DiskMonitor.colorCode);
        Assert.Equal(new[] { "10", "50", "70" }, new[] { "refreshIntervalTextBox", "warningTextBox", "criticalTextBox" }.Select(n => Get<TextBox>(form, n).Text));
    }

    [Fact]
    public void FolderChartDrillsDownOnASliceAndBackByPath()
    {
        string dir = Path.Combine(Path.GetTempPath(), "dm-folders");
        Directory.CreateDirectory(Path.Combine(dir, "sub1", "deep"));
        Directory.CreateDirectory(Path.Combine(dir, "sub2"));
        File.WriteAllBytes(Path.Combine(dir, "sub1", "deep", "d.bin"), new byte[3000]);
        File.WriteAllBytes(Path.Combine(dir, "sub2", "b.bin"), new byte[500]);
        File.WriteAllBytes(Path.Combine(dir, "a.bin"), new byte[200]);
        diskInfoClass local = ScanLocalFolder(dir);
        FolderChartDataClass top = local.STOREDFOLDERDATA[dir + "\\"];
        Assert.Equal(new[] { "sub1", "sub2" }, top.FOLDERINFO_FOLDERNAMES);
        Assert.Equal(new double[] { 3000, 500 }, top.FOLDERINFO_FOLDERSIZES);
        Assert.Equal(3700, top.PARENT_SIZE);

        ChartDirector.WinChartViewer viewer = Get<Panel>(form, "folderChartPanel").Controls.OfType<ChartDirector.WinChartViewer>().First();
        string[] c = System.Text.RegularExpressions.Regex.Match(viewer.ImageMap, "coords='([^']*)' href='clickable\\?sector=0").Groups[1].Value.Split(',');
        int x = (int.Parse(c[0]) + int.Parse(c[2]) + int.Parse(c[4])) / 3, y = (int.Parse(c[1]) + int.Parse(c[3]) + int.Parse(c[5])) / 3;
        viewer.GetType().GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        Assert.True(Pump(() => local.STOREDFOLDERDATA.ContainsKey(dir + "\\sub1\\")));
        Assert.Equal("deep", local.STOREDFOLDERDATA[dir + "\\sub1\\"].FOLDERINFO_FOLDERNAMES.Single());

        Pump(() => !Get<Thread>(form, "localFolderFileInfoThread").IsAlive && (bool)Get<Panel>(form, "currentPathPanel").Tag);
        Call(form, "folderLabel_Click", local.DISKDATAOBJ.FOLDERINFO_PATHLABELS[0], EventArgs.Empty);
        Assert.Equal(dir + "\\", local.DISKDATAOBJ.CURRENTPATH);
    }

    /// <summary>Opens the window with localhost as a server whose folder view shows dir, as the folder scan leaves it.</summary>
    private diskInfoClass ScanLocalFolder(string dir)
    {
        Open();
        // The state a WMI connection to localhost leaves (WMI itself is not there on Mono).
        Get<Hashtable>(form, "connectionDetailsHash")["localhost"] = new connectionDetails { FIRST_TIME = true, SELECTED_TAB = 5 };
        diskInfoClass local = new diskInfoClass();
        local.DISKDATAOBJ.LOCALHOST = true;
        local.updateStatusEvent += form.updateStatusMethod;
        local.DISKDATAOBJ.DISK_SERVERNAME = "localhost";
        Get<Hashtable>(form, "diskInfoObjHash")["localhost"] = local;
        TreeView tree = Get<TreeView>(form, "serverNamesTree");
        tree.SelectedNode = tree.Nodes.Add("localhost");
        tree.SelectedNode.Tag = "localhost";
        // What getDiskInfo does next for a local server: the first drive's folder scan.
        local.DISKDATAOBJ.SELECTEDDRIVE = dir;
        local.DISKDATAOBJ.CURRENTPATH = dir + "\\";
        Thread scan = new Thread(() => Call(form, "getLocalFolderInfo", "localhost"));
        form.GetType().GetField("localFolderFileInfoThread", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, scan);
        scan.Start();
        Assert.True(Pump(() => local.STOREDFOLDERDATA.ContainsKey(dir + "\\") && !scan.IsAlive && (bool)Get<Panel>(form, "currentPathPanel").Tag));
        return local;
    }

    /// <summary>Clicks the middle of the first table row of a chart viewer of the folder view.</summary>
    private static void ClickFirstRow(ChartDirector.WinChartViewer viewer)
    {
        int[] c = System.Text.RegularExpressions.Regex.Match(viewer.ImageMap, "shape='rect' coords='([^']*)'").Groups[1].Value.Split(',').Select(int.Parse).ToArray();
        viewer.GetType().GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (c[0] + c[2]) / 2, (c[1] + c[3]) / 2, 0) });
    }

    [Fact]
    public void RowsOfNamesWithAnApostropheAreClicked()
    {
        string dir = Path.Combine(Path.GetTempPath(), "dm-apostrophe");
        Directory.CreateDirectory(Path.Combine(dir, "Bob's", "deep"));
        File.WriteAllBytes(Path.Combine(dir, "Bob's", "b.bin"), new byte[500]);
        File.WriteAllBytes(Path.Combine(dir, "it's.bin"), new byte[200]);
        diskInfoClass local = ScanLocalFolder(dir);
        ChartDirector.WinChartViewer[] viewers = Get<Panel>(form, "folderChartPanel").Controls.OfType<ChartDirector.WinChartViewer>().ToArray();

        ClickFirstRow(viewers[1]);
        Assert.Equal(0, Get<int>(form, "explodedFileSector"));
        ClickFirstRow(viewers[0]);
        Assert.True(Pump(() => local.STOREDFOLDERDATA.ContainsKey(dir + "\\Bob's\\")));
        Assert.Equal("deep", local.STOREDFOLDERDATA[dir + "\\Bob's\\"].FOLDERINFO_FOLDERNAMES.Single());
    }

    [Fact]
    public void ReportIsMailedAsPdfToTheSmtpServer()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 9213);
        listener.Start();
        string received = "";
        Thread sink = new Thread(() =>
        {
            for (int n = 0; n < 2; n++)
            using (TcpClient client = listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 sink");
                for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT");)
                {
                    if (line == "DATA") { writer.WriteLine("354 go"); for (string d; (d = reader.ReadLine()) != ".";) received += d + "\n"; }
                    writer.WriteLine("250 ok");
                }
                writer.WriteLine("221 bye");
            }
        });
        sink.Start();
        using (new EsxStandIn(9211))
        {
            OpenWithVMwareServer();
            Pump(Idle);
            Call(form, "reportPictBox_Click", form, EventArgs.Empty);
            ReportForm report = Application.OpenForms.OfType<ReportForm>().Single();
            Assert.Contains(report.Controls.OfType<TableLayoutPanel>().Single().Controls.Cast<Control>(), c => c.Text == "datastore1");
            Call(report, "emailButton_Click", report, EventArgs.Empty);
            pingEmail mail = Application.OpenForms.OfType<pingEmail>().Single();
            mail.serverNameTextBox.Text = "127.0.0.1";
            mail.portTextBox.Text = "9213";
            mail.userTextBox.Text = "monitor";
            mail.passwordTextBox.Text = "secret";
            mail.FromTextBox.Text = "monitor@example.org";
            mail.Send_btn_Click(mail, EventArgs.Empty);
            Assert.Equal("Enter recipent's address", messages.Last().Trim());
            Get<TextBox>(mail, "SendTo_txtFd").Text = "admin@example.org";
            mail.Send_btn_Click(mail, EventArgs.Empty);
            // A second e-mail of the report in the same run, with the saved mail settings.
            Call(report, "emailButton_Click", report, EventArgs.Empty);
            Application.OpenForms.OfType<pingEmail>().Single().Send_btn_Click(null, EventArgs.Empty);
            sink.Join(10000);
            Assert.Equal(2, messages.Count(m => m.Trim() == "Mail sent successfully to admin@example.org"));
            report.Dispose();
        }
        listener.Stop();
        Assert.Contains("Subject: Free Disk Monitor lite- Server Report(s)", received);
        Assert.Contains("name=127.0.0.1_Report.pdf", received);
        string[] saved = File.ReadAllLines(Path.Combine(Application.StartupPath, "mail.sdf"));
        File.Delete(Path.Combine(Application.StartupPath, "mail.sdf"));
        Assert.Equal(new[] { "127.0.0.1", "9213", "monitor", DiskMonitor.Encrypt("secret"), "monitor@example.org", "admin@example.org" }, saved);
    }

    [Fact]
    public void HelpCommunityFeedbackAndSupportCallTheBrowser()
    {
        Open();
        Call(form, "helpButtonPictBox_Click", form, EventArgs.Empty);
        Call(form, "communityLabel_Click", form, EventArgs.Empty);
        Call(form, "feedbackLink_LinkClicked", form, null);
        Call(form, "supportLink_LinkClicked", form, null);
        Pump(() => messages.Count == 5, 5000);
        Assert.Equal(new[] { "Error in launching the browser", "Error in launching the browser on click of community button", "Error in launching the browser",
            "Error in launching the mail client \r\n Please send your support to support@tools.example" }, messages.Skip(1).Select(m => m.Trim()));
    }

    [Fact]
    public void BannerListIsAskedForAndTheBundledBannerStays()
    {
        // Answers as stubs/AdBanner does: an empty banner list.
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:9214/");
        server.Start();
        string request = null;
        server.BeginGetContext(r =>
        {
            HttpListenerContext c = server.EndGetContext(r);
            request = c.Request.RawUrl;
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"code\":3000,\"data\":[]}");
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }, null);
        // The program's setting (DiskMonitor.exe.config) pointed at this server.
        System.Collections.Specialized.NameValueCollection settings = System.Configuration.ConfigurationManager.AppSettings;
        typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false);
        settings["CreatorServer"] = "http://127.0.0.1:9214";
        Open();
        Assert.True(Pump(() => request != null, 10000));
        server.Stop();
        Assert.StartsWith("/publishapi/v2//itom/report/Free_Tools_Banners_Report?privatelink=&criteria=(Product%3d%3d%22Free+Disk+Lite+Monitor%22", request);
        Assert.Null(Get<PictureBox>(form, "pictureBox_OPM").ImageLocation);
        Assert.Empty(Get<List<string>>(form, "OpmAdUrlList"));
    }
}
