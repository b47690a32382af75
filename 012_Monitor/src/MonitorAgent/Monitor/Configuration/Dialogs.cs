using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Framework.Utils.Net;
using MonitorAgent.Monitor.Client;
using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Configuration
{
    /// <summary>
    /// Finds the plugins (ClientPlugin classes) in a DLL.
    /// </summary>
    public static class PluginLoader
    {
        public static List<PluginInfo> LoadFromFile(string fileName)
        {
            List<PluginInfo> plugins = new List<PluginInfo>();
            foreach (Type type in Assembly.LoadFrom(fileName).GetExportedTypes())
            {
                if (typeof(ClientPlugin).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    ClientPlugin plugin = (ClientPlugin)Activator.CreateInstance(type);
                    PluginInfo info = new PluginInfo();
                    info.FileName = fileName;
                    info.Name = plugin.Name;
                    info.Description = plugin.Description;
                    info.Version = type.Assembly.GetName().Version.ToString();
                    info.Validated = true;
                    plugins.Add(info);
                }
            }
            if (plugins.Count == 0)
            {
                throw new Exception(fileName + " is not a plugin: it holds no plugin class.");
            }
            return plugins;
        }

        /// <summary>
        /// Loads the plugin's file again and gives back the plugin of the same name found there.
        /// </summary>
        public static PluginInfo ValidatePlugin(PluginInfo plugin)
        {
            foreach (PluginInfo found in LoadFromFile(plugin.FileName))
            {
                if (found.Name == plugin.Name)
                {
                    return found;
                }
            }
            throw new Exception(plugin.Name + " is no longer in " + plugin.FileName + ".");
        }
    }

    /// <summary>
    /// Shows the plugins found in a DLL and lets the user pick the ones to add.
    /// </summary>
    public class PluginDialog : Form
    {
        private readonly CheckedListBox pluginList = new CheckedListBox();

        private readonly List<PluginInfo> plugins;

        public PluginDialog(string fileName, List<PluginInfo> plugins)
        {
            this.plugins = plugins;
            foreach (PluginInfo plugin in plugins)
            {
                this.pluginList.Items.Add(plugin.Name + " " + plugin.Version + " - " + plugin.Description, true);
            }
            this.pluginList.Size = new System.Drawing.Size(360, 160);
            SettingsDialog.Build(this, "Plugins in " + fileName, this.pluginList, string.Empty);
        }

        /// <summary>
        /// The plugins the user picked.
        /// </summary>
        public List<PluginInfo> GetChosenPlugins()
        {
            List<PluginInfo> chosen = new List<PluginInfo>();
            foreach (int index in this.pluginList.CheckedIndices)
            {
                chosen.Add(this.plugins[index]);
            }
            return chosen;
        }
    }

    /// <summary>
    /// Logs in to the monitoring server (the one in the saved settings) with the account's name
    /// and password; a refused login keeps the dialog open with the server's reason.
    /// </summary>
    public class LoginDialog : Form
    {
        private readonly TextBox usernameTextBox = new TextBox();

        private readonly SecureTextBox passwordBox = new SecureTextBox();

        public LoginDialog(SecureString password)
        {
            FlowLayoutPanel fields = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            this.usernameTextBox.Text = RuntimeSettings.AccountUsername;
            this.passwordBox.SecureText = password;
            foreach (Control control in new Control[] { new Label { Text = "Username" }, this.usernameTextBox, new Label { Text = "Password" }, this.passwordBox })
            {
                control.Width = 220;
                fields.Controls.Add(control);
            }
            SettingsDialog.Build(this, "Log in", fields, string.Empty);
            ((Button)this.AcceptButton).DialogResult = DialogResult.None;
            ((Button)this.AcceptButton).Click += OnLoginClick;
        }

        private void OnLoginClick(object sender, EventArgs e)
        {
            string refused;
            try
            {
                refused = ComputerQuery.Connect(this.usernameTextBox.Text, this.passwordBox.SecureText, string.Empty, false, null, RuntimeSettings.UseCustomServer, RuntimeSettings.CustomServerAddress).ValidateAccount();
            }
            catch (Exception ex)
            {
                refused = ex.Message;
            }
            if (refused != null)
            {
                MessageBox.Show(refused, "Log in", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The program's name, version and support addresses.
    /// </summary>
    public class AboutDialog : Form
    {
        public AboutDialog()
        {
            Label text = new Label();
            SettingsDialog.Build(this, "About " + CustomerSettings.ACTIVE_CONFIGURATION.AppName, text,
                CustomerSettings.ACTIVE_CONFIGURATION.AppName + " " + ReleaseVersion.CurrentVersionText + Environment.NewLine
                + CustomerSettings.ACTIVE_CONFIGURATION.WebSite + Environment.NewLine + CustomerSettings.ACTIVE_CONFIGURATION.SupportEmail);
        }
    }

    /// <summary>
    /// Lists the account's mobile devices not yet authorised here, for the user to authorise.
    /// </summary>
    public class DeviceAssignmentDialog : Form
    {
        private readonly CheckedListBox deviceList = new CheckedListBox();

        private readonly List<MobileDevice> offered = new List<MobileDevice>();

        public DeviceAssignmentDialog(List<MobileDevice> assigned, string username, SecureString password, bool useDefaultProxy, ProxySettings proxy, bool useCustomServer, string serverAddress, bool showAll)
        {
            foreach (MobileDevice device in ComputerQuery.Connect(username, password, string.Empty, useDefaultProxy, proxy, useCustomServer, serverAddress).GetMobileDevices())
            {
                if (!assigned.Exists(d => d.Identifier == device.Identifier))
                {
                    this.offered.Add(device);
                    this.deviceList.Items.Add(device.Name + " - " + device.Description);
                }
            }
            this.deviceList.Size = new System.Drawing.Size(360, 160);
            SettingsDialog.Build(this, "Authorise mobile devices", this.deviceList, string.Empty);
        }

        /// <summary>
        /// The devices the user picked.
        /// </summary>
        public List<MobileDevice> GetChosenDevices()
        {
            List<MobileDevice> chosen = new List<MobileDevice>();
            foreach (int index in this.deviceList.CheckedIndices)
            {
                chosen.Add(this.offered[index]);
            }
            return chosen;
        }
    }

    /// <summary>
    /// Edits a process condition: the process name and whether running or not running notifies.
    /// </summary>
    public class EditProcessCondition : Form
    {
        private readonly TextBox nameTextBox = new TextBox();

        private readonly CheckBox runningCheckBox = new CheckBox();

        public EditProcessCondition(bool readOnly) : this(new ProcessCondition(), readOnly)
        {
        }

        public EditProcessCondition(ProcessCondition condition, bool readOnly)
        {
            this.nameTextBox.Text = condition.ProcessName;
            this.nameTextBox.Width = 220;
            this.nameTextBox.ReadOnly = readOnly;
            this.runningCheckBox.Checked = condition.NotifyWhenRunning;
            SettingsDialog.Build(this, "Process condition", this.nameTextBox, string.Empty);
            this.runningCheckBox.Text = "Notify while the process is running";
            this.runningCheckBox.AutoSize = true;
            this.nameTextBox.Parent.Controls.Add(this.runningCheckBox);
            this.nameTextBox.Parent.Controls.SetChildIndex(this.runningCheckBox, 1);
        }

        public ProcessCondition Condition
        {
            get { return new ProcessCondition { ProcessName = this.nameTextBox.Text.Trim(), NotifyWhenRunning = this.runningCheckBox.Checked }; }
        }
    }

    /// <summary>
    /// Picks performance counters of this computer.
    /// </summary>
    public class EditPerformanceCounter : Form
    {
        private readonly CheckedListBox counterList = new CheckedListBox();

        private readonly List<Counter> offered = new List<Counter>();

        public EditPerformanceCounter()
        {
            foreach (PerformanceCounterCategory category in PerformanceCounterCategory.GetCategories())
            {
                foreach (PerformanceCounter counter in category.GetCounters())
                {
                    this.offered.Add(new Counter { CategoryName = category.CategoryName, Name = counter.CounterName });
                    this.counterList.Items.Add(category.CategoryName + "\\" + counter.CounterName);
                }
            }
            this.counterList.Size = new System.Drawing.Size(360, 200);
            SettingsDialog.Build(this, "Performance counters", this.counterList, string.Empty);
        }

        public List<Counter> Counters
        {
            get
            {
                List<Counter> chosen = new List<Counter>();
                foreach (int index in this.counterList.CheckedIndices)
                {
                    chosen.Add(this.offered[index]);
                }
                return chosen;
            }
        }
    }

    /// <summary>
    /// Edits a counter condition: its name, counter path, comparison and value.
    /// </summary>
    public class EditPerformanceCounterCondition : Form
    {
        private readonly TextBox nameTextBox = new TextBox();
        private readonly TextBox counterTextBox = new TextBox();
        private readonly ComboBox comparatorComboBox = new ComboBox();
        private readonly NumericUpDown valueNumeric = new NumericUpDown();

        public EditPerformanceCounterCondition() : this(new CounterCondition())
        {
        }

        public EditPerformanceCounterCondition(CounterCondition condition)
        {
            FlowLayoutPanel fields = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            this.nameTextBox.Text = condition.Name;
            this.counterTextBox.Text = condition.Counter.CategoryName + "\\" + condition.Counter.Name + (string.IsNullOrEmpty(condition.Counter.InstanceName) ? string.Empty : "\\" + condition.Counter.InstanceName);
            this.comparatorComboBox.Items.AddRange(ValueComparator.All);
            this.comparatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comparatorComboBox.SelectedItem = condition.Comparator ?? ValueComparator.All[0];
            this.valueNumeric.Maximum = decimal.MaxValue;
            this.valueNumeric.Value = condition.Value;
            foreach (Control control in new Control[] { new Label { Text = "Name" }, this.nameTextBox, new Label { Text = "Counter (category\\counter\\instance)" }, this.counterTextBox, this.comparatorComboBox, this.valueNumeric })
            {
                control.Width = 260;
                fields.Controls.Add(control);
            }
            SettingsDialog.Build(this, "Counter condition", fields, string.Empty);
        }

        public CounterCondition CounterCondition
        {
            get
            {
                string[] path = this.counterTextBox.Text.Split('\\');
                CounterCondition condition = new CounterCondition();
                condition.Name = this.nameTextBox.Text.Trim();
                condition.Counter.CategoryName = path[0];
                condition.Counter.Name = path.Length > 1 ? path[1] : string.Empty;
                condition.Counter.InstanceName = path.Length > 2 ? path[2] : string.Empty;
                condition.Comparator = (ValueComparator)this.comparatorComboBox.SelectedItem;
                condition.Value = this.valueNumeric.Value;
                return condition;
            }
        }
    }
}

namespace MonitorAgent.Monitor.Client
{
    /// <summary>
    /// The base class of an agent plugin.
    /// </summary>
    public abstract class ClientPlugin
    {
        public abstract string Name { get; }

        public abstract string Description { get; }
    }
}
