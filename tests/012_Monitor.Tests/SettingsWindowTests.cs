using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Monitor.Types;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SettingsWindowTests
{
    public SettingsWindowTests()
    {
        RuntimeSettings.SettingsFile = Path.GetTempFileName();
        File.Delete(RuntimeSettings.SettingsFile);
    }

    static T Field<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Invoke(object form, string method)
    {
        form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    /// <summary>
    /// Runs the action while answering each message box it opens with the given result; returns
    /// the message boxes' texts.
    /// </summary>
    static List<string> AnswerMessageBoxes(DialogResult answer, Action action)
    {
        List<string> texts = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open.GetType().Name.Contains("MessageBox") && open.Visible)
                {
                    foreach (FieldInfo f in open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                        if (f.FieldType == typeof(string) && f.GetValue(open) != null) texts.Add((string)f.GetValue(open));
                    open.DialogResult = answer;
                    return;
                }
            }
        };
        timer.Start();
        try { action(); } finally { timer.Stop(); }
        return texts;
    }

    [Fact]
    public void Opens_with_product_title_and_reg_topmost()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(new[] { " /REG " }))
        {
            Assert.Equal("PC Monitor - " + ReleaseVersion.CurrentVersionText, form.Text);
            Assert.True(form.TopMost);
            Assert.True(Field<Form>(form, "splash").TopMost == false);
        }
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
            Assert.False(form.TopMost);
    }

    [Fact]
    public void Edited_settings_are_saved_and_read_back_by_a_new_window()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Field<ListView>(form, "selectableDeviceListView").Items[0].Checked = false;
            Field<ListView>(form, "selectableDeviceListView").Items[1].Checked = true;
            Field<ListView>(form, "processList").Items[0].Checked = true;
            Field<TextBox>(form, "txtVMwareServer").Text = "esx.example";
            Field<CheckBox>(form, "chkMonitorExchange").Checked = true;
            Field<RadioButton>(form, "rdbExchange2013").Checked = true;
            Field<TextBox>(form, "txtSqlServerName").Text = "sql01";
            Field<SecureTextBox>(form, "txtEmailAccountPassword").Text = "p@ss";
            Field<CheckBox>(form, "cpuUsageNotificationCheckBox").Checked = true;
            Field<NumericUpDown>(form, "cpuUsagePercentageNumeric").Value = 85;
            Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
            Invoke(form, "OnSettingsChanged");
        }
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Assert.False(Field<ListView>(form, "selectableDeviceListView").Items[0].Checked);
            Assert.True(Field<ListView>(form, "selectableDeviceListView").Items[1].Checked);
            Assert.True(Field<ListView>(form, "processList").Items[0].Checked);
            Assert.Equal("esx.example", Field<TextBox>(form, "txtVMwareServer").Text);
            Assert.True(Field<CheckBox>(form, "chkMonitorExchange").Checked);
            Assert.True(Field<RadioButton>(form, "rdbExchange2013").Checked);
            Assert.Equal("sql01", Field<TextBox>(form, "txtSqlServerName").Text);
            Assert.Equal("p@ss", SecureTextBox.GetSecureText(Field<SecureTextBox>(form, "emailPasswordBox").SecureText));
            Assert.True(Field<CheckBox>(form, "chkSendNotificationOnCPUUsage").Checked);
            Assert.Equal(85, Field<NumericUpDown>(form, "nudCPUUsagePercentage").Value);
        }
    }

    [Fact]
    public void Test_mail_to_a_malformed_address_is_refused()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Field<TextBox>(form, "txtSenderEmail").Text = "agent@example.org";
            Field<TextBox>(form, "txtDestinationEmail").Text = "not an address";
            List<string> shown = AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnSendTestMailClick"));
            Assert.Contains(shown, t => t.StartsWith("System.FormatException"));
        }
    }

    [Fact]
    public void Test_mail_arrives_at_the_smtp_server()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 9181);
        listener.Start();
        string received = null;
        Thread sink = new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 sink");
                for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT");)
                {
                    if (line == "DATA") { writer.WriteLine("354 go"); for (string d; (d = reader.ReadLine()) != "."; ) received += d + "\n"; }
                    writer.WriteLine("250 ok");
                }
                writer.WriteLine("221 bye");
            }
        });
        sink.Start();
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Field<TextBox>(form, "txtHost").Text = "127.0.0.1";
            Field<NumericUpDown>(form, "numPort").Value = 9181;
            Field<TextBox>(form, "txtSenderEmail").Text = "agent@example.org";
            Field<TextBox>(form, "txtDestinationEmail").Text = "admin@example.org";
            List<string> shown = AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnSendTestMailClick"));
            Assert.Contains(MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_TestSuccessful, shown);
        }
        sink.Join(5000);
        listener.Stop();
        Assert.Contains("Subject: " + MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_PCMonitorEmailTest, received);
    }

    [Fact]
    public void Exported_settings_import_back_without_the_account_unless_chosen()
    {
        RuntimeSettings.SyslogServer = "10.0.0.9";
        RuntimeSettings.AccountUsername = "alice";
        string xml = PCConfiguration.ConfigurationToXml(RuntimeSettings.GetActiveConfiguration(new MonitorAgent.Monitor.Types.ImportSettings()));
        RuntimeSettings.SyslogServer = "other";
        RuntimeSettings.AccountUsername = "bob";
        RuntimeSettings.SetActiveConfiguration(PCConfiguration.ConfigurationFromXml(xml), new MonitorAgent.Monitor.Types.ImportSettings { IncludeAccount = true });
        Assert.Equal("10.0.0.9", RuntimeSettings.SyslogServer);
        Assert.Equal("bob", RuntimeSettings.AccountUsername);
        Assert.False(PCConfiguration.ConfigurationFromXml(xml).HasExtraOptionsExported());
    }

    [Fact]
    public void Ok_saves_then_offers_the_service_which_cannot_be_started()
    {
        MonitorSettingsForm form = new MonitorSettingsForm(null);
        Field<TextBox>(form, "txtSyslogServer").Text = "syslog.local";
        Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
        List<string> shown = AnswerMessageBoxes(DialogResult.Yes, () => Invoke(form, "OnOkClicked"));
        Assert.Equal("syslog.local", RuntimeSettings.SyslogServer);
        Assert.Contains(shown, t => t.StartsWith("The PC Monitor service could not be started"));
    }

    public class SamplePlugin : MonitorAgent.Monitor.Client.ClientPlugin
    {
        public override string Name { get { return "Sample"; } }
        public override string Description { get { return "test plugin"; } }
    }

    [Fact]
    public void Plugins_are_found_in_a_dll_and_a_dll_without_one_is_refused()
    {
        PluginInfo plugin = Assert.Single(PluginLoader.LoadFromFile(GetType().Assembly.Location));
        Assert.Equal("Sample", PluginLoader.ValidatePlugin(plugin).Name);
        Exception refused = Assert.ThrowsAny<Exception>(() => PluginLoader.LoadFromFile(typeof(RuntimeSettings).Assembly.Location));
        Assert.EndsWith("is not a plugin: it holds no plugin class.", refused.Message);
    }
}
