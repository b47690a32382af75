using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Monitor.Types;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public partial class SettingsWindowTests
{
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
    public void Ping_hosts_and_process_conditions_added_through_their_dialogs_are_saved()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddPingClick"), ping =>
            {
                ping.Controls[0].Controls[0].Controls[1].Text = "127.0.0.1";
                ((Button)ping.AcceptButton).PerformClick();
            });
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddProcessClick"), process =>
            {
                process.Controls[0].Controls[0].Text = "sshd";
                ((Button)process.AcceptButton).PerformClick();
            });
            Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
            Invoke(form, "OnSettingsChanged");
        }
        Assert.Equal("127.0.0.1", Assert.Single(RuntimeSettings.DevicesPingResponses).Address);
        Assert.Equal("sshd is not running", Assert.Single(RuntimeSettings.ProcessConditions).ToString());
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

    /// <summary>
    /// Runs the action on the UI thread once ready; a timer, as the dialogs pump events while they load.
    /// </summary>
    static void WhenReady(Func<bool> ready, Action action)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) => { if (ready()) { timer.Stop(); action(); } };
        timer.Start();
    }

    static ServiceHost StartServer(int port)
    {
        ServiceHost host = new ServiceHost(new Account("alice1", "secret1"), new Uri("http://127.0.0.1:" + port + "/Server.svc"));
        host.AddServiceEndpoint(typeof(IServer), new BasicHttpBinding(), string.Empty);
        host.Open();
        return host;
    }

    static List<string> AddMobileDevices(string password, params Action<Form>[] moreDialogs)
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Field<TextBox>(form, "agentTextBox").Text = "http://127.0.0.1:9183/Server.svc";
            List<Action<Form>> dialogs = new List<Action<Form>> { login =>
            {
                Field<TextBox>(login, "tbxUsername").Text = "alice1";
                Field<TextBox>(login, "tbxPassword").Text = password;
                Field<Button>(login, "btnOk").PerformClick();
            } };
            dialogs.AddRange(moreDialogs);
            List<string> shown = AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddMobileDeviceClick"), dialogs.ToArray());
            foreach (ListViewItem item in Field<ListView>(form, "deviceListView").Items) shown.Add("device " + item.Text);
            shown.Add(form.Enabled ? "window enabled" : "window disabled");
            return shown;
        }
    }

    [Fact]
    public void Mobile_devices_of_the_account_are_authorised_for_this_agent()
    {
        ServiceHost host = StartServer(9183);
        try
        {
            List<string> shown = AddMobileDevices("secret1", assign =>
            {
                ((CheckedListBox)assign.Controls[0].Controls[0]).SetItemChecked(1, true);
                ((Button)assign.AcceptButton).PerformClick();
            });
            Assert.Equal(new[] { "device Tablet" }, shown.Where(t => t.StartsWith("device ")));
            List<string> refused = AddMobileDevices("wrong1");
            Assert.Contains("Invalid username or password.", refused);
            Assert.Contains("window enabled", refused);
        }
        finally
        {
            host.Close();
        }
    }

    [Fact]
    public void Login_is_refused_with_a_wrong_password_and_accepted_with_the_right_one()
    {
        ServiceHost host = StartServer(9184);
        RuntimeSettings.UseCustomServer = true;
        RuntimeSettings.CustomServerAddress = "http://127.0.0.1:9184/Server.svc";
        RuntimeSettings.AccountUsername = "alice1";
        try
        {
            using (MonitorSettingsForm form = new MonitorSettingsForm(null))
            {
                List<string> shown = AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnConnectClick"), login => login.BeginInvoke((Action)(() =>
                {
                    foreach (string password in new[] { "wrong1", "secret1" })
                    {
                        login.Controls[0].Controls[0].Controls[3].Text = password;
                        ((Button)login.AcceptButton).PerformClick();
                    }
                })));
                Assert.Contains("Invalid username or password.", shown);
                Assert.Equal("alice1", Field<string>(form, "filterText"));
            }
        }
        finally
        {
            host.Close();
        }
    }

    static void UseAccount(MonitorSettingsForm form, int port)
    {
        Field<TextBox>(form, "serverTextBox").Text = "alice1";
        Field<SecureTextBox>(form, "serverPasswordBox").Text = "secret1";
        Field<CheckBox>(form, "secureConnectionCheckBox").Checked = true;
        Field<TextBox>(form, "agentTextBox").Text = "http://127.0.0.1:" + port + "/Server.svc";
    }

    [Fact]
    public void This_computers_remote_configuration_is_read_edited_and_saved()
    {
        ServiceHost host = StartServer(9186);
        try
        {
            using (MonitorSettingsForm form = new MonitorSettingsForm(null))
            {
                UseAccount(form, 9186);
                AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnRemoteConfigurationClick"), config => config.BeginInvoke((Action)(() =>
                {
                    Field<PCConfigurationControl>(config, "m_configurationControl").Controls.OfType<DataGridView>().Single().Rows.Add("SyslogServer", "logs.local");
                    Field<Button>(config, "m_buttonOK").PerformClick();
                })));
            }
            string xml = ((Account)host.SingletonInstance).GetPCConfigurationXml("alice1", "secret1", RuntimeSettings.ComputerIdentifier);
            Assert.Equal("logs.local", PCConfiguration.ConfigurationFromXml(xml).Settings.Single(x => x.Name == "SyslogServer").Value);
        }
        finally
        {
            host.Close();
        }
    }

    [Fact]
    public void The_group_policy_of_this_computers_group_is_read_edited_and_saved()
    {
        ServiceHost host = StartServer(9187);
        try
        {
            using (MonitorSettingsForm form = new MonitorSettingsForm(null))
            {
                UseAccount(form, 9187);
                Field<TextBox>(form, "txtGroup").Text = "Servers";
                AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnGroupPolicyClick"), policy => policy.BeginInvoke((Action)(() =>
                {
                    Field<GroupPolicyControl>(policy, "m_groupPolicyControl").Controls.OfType<DataGridView>().Single().Rows.Add("EnableLock", "true");
                    Field<Button>(policy, "m_btnOK").PerformClick();
                })));
            }
            string xml = ((Account)host.SingletonInstance).GetGroupPolicyXml("alice1", "secret1", "Servers");
            Assert.Equal("true", XmlText.FromXml<GroupPolicy>(xml).Settings.Single().Value);
        }
        finally
        {
            host.Close();
        }
    }

    [Fact]
    public void The_accounts_mobile_devices_are_listed_disabled_given_an_access_policy_and_deleted()
    {
        ServiceHost host = StartServer(9185);
        try
        {
            using (MonitorSettingsForm form = new MonitorSettingsForm(null))
            {
                UseAccount(form, 9185);
                List<string> listed = new List<string>();
                AnswerMessageBoxes(DialogResult.Yes, () => Invoke(form, "OnMobileDevicesClick"), devices => WhenReady(() => devices.Enabled && Field<ListView>(devices, "lstDevices").Items.Count > 0 && Field<ListView>(devices, "lstDevices").Items[0].Tag != null, () =>
                {
                    ListView list = Field<ListView>(devices, "lstDevices");
                    foreach (ListViewItem item in list.Items) listed.Add(item.Text);
                    list.Items[0].Selected = true;
                    Field<Button>(devices, "btnDisableEnable").PerformClick();
                    // Edit opens the per-computer access policy, ready once the device's policy is read.
                    Func<Form> find = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is AccessPolicyForm && Field<bool>(f, "_aclRetrieved"));
                    WhenReady(() => find() != null, () =>
                    {
                        Form policy = find();
                        ListView computers = Field<ListView>(policy, "lstvComputerInformation");
                        computers.Items[0].Selected = true;
                        Field<RadioButton>(policy, "radAllow").Checked = true;
                        computers.Items[0].Selected = false;
                        computers.Items[1].Selected = true;
                        Field<RadioButton>(policy, "radBlock").Checked = true;
                        Field<ComboBox>(policy, "cmbDefPolicy").SelectedIndex = 0;
                        Field<Button>(policy, "btnOK").PerformClick();
                    });
                    Field<Button>(devices, "btnEdit").PerformClick();
                    list.Items[1].Selected = true;
                    list.Items[0].Selected = false;
                    Field<Button>(devices, "btnDelete").PerformClick();
                    devices.Close();
                }));
                Assert.Equal(new[] { "Phone", "Tablet" }, listed);
            }
            MonitorAgent.Monitor.Types.MobileDevice phone = Assert.Single(((Account)host.SingletonInstance).GetRegisteredMobileDevices("alice1", "secret1"));
            Assert.False(phone.Active);
            // The third computer keeps BlockLogin, which a device without a policy has everywhere; the default entry comes last.
            Assert.Equal(new[] { AccessType.Allow, AccessType.BlockLogin, AccessType.BlockLogin, AccessType.Inherit }, ((Account)host.SingletonInstance).GetMobileDeviceAccessPolicy("alice1", "secret1", null).ComputerAccessPolicy.Select(p => p.AccessType).ToArray());
        }
        finally
        {
            host.Close();
        }
    }

    [Fact]
    public void A_list_that_cannot_be_fetched_keeps_no_placeholder_row_to_select()
    {
        string unreachable = "http://127.0.0.1:1/Server.svc";
        using (DeviceListForm devices = new DeviceListForm("alice1", null, false, null, true, unreachable))
        using (AccessPolicyForm policy = new AccessPolicyForm(new MobileDevice { Name = "Phone", Identifier = "p1" }, "alice1", null, false, null, true, unreachable))
        {
            // Selection needs the lists' window handles.
            Assert.True(Field<ListView>(devices, "lstDevices").Handle != IntPtr.Zero && Field<ListView>(policy, "lstvComputerInformation").Handle != IntPtr.Zero);
            Assert.NotEmpty(AnswerMessageBoxes(DialogResult.OK, () => { Invoke(devices, "OnFormShown"); Invoke(policy, "AccessListForm_Shown"); }));
            foreach (ListViewItem item in Field<ListView>(devices, "lstDevices").Items) item.Selected = true;
            Invoke(policy, "selectAllToolStripMenuItem_Click");
        }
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

    [Fact]
    public void An_event_log_filter_is_added_through_its_dialog()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddEventFilterClick"), dialog =>
            {
                Field<TextBox>(dialog, "m_nameTB").Text = "Disk errors";
                Field<ListView>(dialog, "m_eventSourcesLV").Items[0].Checked = true;
                Field<CheckBox>(dialog, "m_errorsChkBox").Checked = true;
                Field<TextBox>(dialog, "m_keywordsTB").Text = "disk";
                Field<Button>(dialog, "m_okButton").PerformClick();
            });
            ListViewItem item = Assert.Single(Field<ListView>(form, "eventLogFilterListView").Items.Cast<ListViewItem>());
            EventLogFilter filter = (EventLogFilter)item.Tag;
            Assert.Equal(new[] { "disk" }, filter.Keywords);
            Assert.Equal(new[] { "Application" }, filter.SourceIdentifiers);
            // Mono's list view keeps no selection before its window exists; the page was never shown.
            Assert.NotEqual(IntPtr.Zero, item.ListView.Handle);
            item.Selected = true;
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnEditEventFilterClick"), dialog =>
            {
                Field<TextBox>(dialog, "m_nameTB").Text = "Disk faults";
                Field<Button>(dialog, "m_okButton").PerformClick();
            });
            Assert.Equal("Disk faults", item.Text);
            Assert.Equal(new[] { "disk" }, ((EventLogFilter)item.Tag).Keywords);
        }
    }

    [Fact]
    public void Port_check_and_drive_limit_added_from_the_window_are_saved()
    {
        List<Form> dialogs = new List<Form>();
        string driveShown = null;
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddPortClick"), port =>
            {
                dialogs.Add(port);
                Field<NumericUpDown>(port, "m_numberPort").Value = 9240;
                Field<RadioButton>(port, "m_radioRemoteComputer").Checked = true;
                Field<TextBox>(port, "m_textRemoteComputer").Text = "127.0.0.1";
                Field<Button>(port, "m_buttonOK").PerformClick();
            });
            Field<CheckBox>(form, "chkSendNotificationOnLowHDDSpace").Checked = true;
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddHardDriveClick"), drive =>
            {
                dialogs.Add(drive);
                Field<ComboBox>(drive, "m_cbxHardDrive").SelectedIndex = 0;
                driveShown = Field<ComboBox>(drive, "m_cbxHardDrive").Text;
                Field<NumericUpDown>(drive, "m_nudThreshold").Value = 20;
                Field<Button>(drive, "m_btnOK").PerformClick();
            });
            Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
            Invoke(form, "OnSettingsChanged");
        }
        PortStatus saved = Assert.Single(RuntimeSettings.PortList);
        Assert.Equal("Listening Port 9240", saved.Name);
        Assert.Equal(PortProtocolType.TCP, saved.ProtocolType);
        Assert.Equal("127.0.0.1", saved.RemoteComputer);
        Assert.Equal(20, Assert.Single(RuntimeSettings.HDDList).Percentage);
        Assert.Equal(RuntimeSettings.HDDList[0].Id, driveShown);
        Assert.All(dialogs, d => Assert.True(d.IsDisposed));
    }

    [Fact]
    public void Cancel_closes_the_port_dialog_and_every_ok_checks_the_remote_computer()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            List<string> shown = AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddPortClick"), port => port.BeginInvoke((Action)(() =>
            {
                Field<RadioButton>(port, "m_radioRemoteComputer").Checked = true;
                Field<Button>(port, "m_buttonOK").PerformClick();
                Field<Button>(port, "m_buttonCancel").PerformClick();
                WhenReady(() => true, () => { if (port.Visible) Field<Button>(port, "m_buttonOK").PerformClick(); });
            })));
            Assert.Single(shown, Resource1.String_PCPortList_RemoteCmputerNameCannotBeEmpty);
            Assert.Empty(Field<ListView>(form, "cpuList").Items);
        }
    }

    [Fact]
    public void A_new_rule_is_numbered_and_saved()
    {
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Invoke(form, "OnAddRuleClick");
            Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
            Invoke(form, "OnSettingsChanged");
        }
        Assert.Equal("Rule 1", Assert.Single(RuntimeSettings.Rules).Name);
    }

    [Fact]
    public void This_computers_sensors_are_offered_and_a_temperature_threshold_is_saved_in_the_windows_unit()
    {
        // A monitoring chip as the kernel lists it: a labelled temperature and a fan.
        string chip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "hwmon0");
        Directory.CreateDirectory(chip);
        File.WriteAllText(Path.Combine(chip, "name"), "k10temp\n");
        File.WriteAllText(Path.Combine(chip, "temp1_input"), "45000\n");
        File.WriteAllText(Path.Combine(chip, "temp1_label"), "Tctl\n");
        File.WriteAllText(Path.Combine(chip, "fan1_input"), "1200\n");
        DataFactory.HardwareMonitorFolder = Path.GetDirectoryName(chip);
        List<string> offered = new List<string>();
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddHardwareClick"), hw =>
            {
                ComboBox devices = Field<ComboBox>(hw, "m_cbHardwareDevice"), values = Field<ComboBox>(hw, "m_cbParameter");
                for (int i = 0; i < devices.Items.Count; i++)
                {
                    devices.SelectedIndex = i;
                    offered.AddRange(values.Items.Cast<HardwareValue>().Select(v => devices.Text + ": " + v + " " + v.Type));
                }
                values.SelectedItem = values.Items.Cast<HardwareValue>().Single(v => v.Name == "Tctl");
                Field<ComboBox>(hw, "m_cbValueComparison").SelectedIndex = 0;
                Field<NumericUpDown>(hw, "m_nudValue").Value = 70;
                Field<Button>(hw, "m_btnOK").PerformClick();
            });
            ListViewItem added = Field<ListView>(form, "networkList").Items[0];
            Assert.Equal("k10temp - Tctl: > 70 \u00b0C", added.Text + ": " + added.SubItems[1].Text);
            Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
            Invoke(form, "OnSettingsChanged");
        }
        Assert.Contains("k10temp: fan1 Fan", offered);
        Assert.Contains("Memory: Memory Percentage", offered);
        Assert.Equal(Environment.ProcessorCount, offered.Count(o => o.Contains(": CPU Core #") && o.EndsWith(" Percentage")));
        Assert.Single(offered, o => o.EndsWith(": CPU Total Percentage"));
        HardwareParameter saved = Assert.Single(RuntimeSettings.HardwareParameters);
        Assert.Equal(chip + " temp1 70", saved.DeviceIdentifier + " " + saved.ValueIdentifier + " " + saved.Value);
        Assert.Equal(UnitOfMeasure.Metric, RuntimeSettings.UnitOfMeasure);
    }

    [Fact]
    public void Every_button_shown_acts_and_no_caption_is_a_field_name()
    {
        object click = typeof(Control).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        PropertyInfo events = typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<Control, IEnumerable<Control>> all = null;
        all = c => c.Controls.Cast<Control>().SelectMany(x => all(x).Concat(new[] { x }));
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            List<Control> shown = all(form).ToList();
            Assert.Empty(shown.OfType<Button>().Where(b => ((System.ComponentModel.EventHandlerList)events.GetValue(b))[click] == null).Select(b => b.Text));
            Assert.Empty(shown.Select(c => c.Text).Where(t => Regex.IsMatch(t, @"Box$|Radio|Numeric|Button|Label|Link$|List$|Control$|^(Stb|Rcb|Gpg|Num) ")));
        }
    }
}
