using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Monitor.Types;
using MonitorAgent.Monitor.Manager;

/// <summary>
/// The members the logic files call that the first commit does not define.
/// </summary>
public sealed partial class MonitorSettingsForm : Form
{
    /// <summary>
    /// The name of the agent's Windows service.
    /// </summary>
    private const string MonitorServiceName = "PC Monitor";

    /// <summary>
    /// Lists the features the dashboard can show, each checked as stored (SaveDisplayFeatures
    /// writes them back), and from then on tracks item checks.
    /// </summary>
    private void FinishInitialization()
    {
        selectableDeviceListView.BeginUpdate();
        selectableDeviceListView.Items.Clear();
        AddFeatureItem(ComputerFeature.CPU, RuntimeSettings.DisplayCPU);
        AddFeatureItem(ComputerFeature.Memory, RuntimeSettings.DisplayMemory);
        AddFeatureItem(ComputerFeature.IPAddress, RuntimeSettings.DisplayIPAddress);
        AddFeatureItem(ComputerFeature.Ping, RuntimeSettings.DisplayPing);
        AddFeatureItem(ComputerFeature.Notes, RuntimeSettings.DisplayNotes);
        AddFeatureItem(ComputerFeature.Hardware, RuntimeSettings.DisplayHardwareInformation);
        AddFeatureItem(ComputerFeature.Network, RuntimeSettings.DisplayNetwork);
        AddFeatureItem(ComputerFeature.Ports, RuntimeSettings.DisplayPorts);
        AddFeatureItem(ComputerFeature.PingResponses, RuntimeSettings.DisplayPingResponses);
        AddFeatureItem(ComputerFeature.HardDisks, RuntimeSettings.DisplayHardDisks);
        AddFeatureItem(ComputerFeature.Printers, RuntimeSettings.DisplayPrinters);
        AddFeatureItem(ComputerFeature.Services, RuntimeSettings.DisplayServices);
        AddFeatureItem(ComputerFeature.Processes, RuntimeSettings.DisplayProcesses);
        AddFeatureItem(ComputerFeature.Certificates, RuntimeSettings.DisplayCertificates);
        AddFeatureItem(ComputerFeature.WebSites, RuntimeSettings.DisplayWebSites);
        AddFeatureItem(ComputerFeature.ScheduledTasks, RuntimeSettings.DisplayScheduledTasks);
        AddFeatureItem(ComputerFeature.PerformanceCounters, RuntimeSettings.DisplayPerformanceCounters);
        AddFeatureItem(ComputerFeature.Users, RuntimeSettings.DisplayUsers);
        AddFeatureItem(ComputerFeature.UserChats, RuntimeSettings.DisplayUserChats);
        AddFeatureItem(ComputerFeature.EventLog, RuntimeSettings.DisplayEventLog);
        AddFeatureItem(ComputerFeature.Terminal, RuntimeSettings.DisplayTerminal);
        AddFeatureItem(ComputerFeature.PowerShell, RuntimeSettings.DisplayPowerShell);
        AddFeatureItem(ComputerFeature.IIS, RuntimeSettings.DisplayIIS);
        AddFeatureItem(ComputerFeature.ActiveDirectory, RuntimeSettings.DisplayActiveDirectory);
        AddFeatureItem(ComputerFeature.Exchange, RuntimeSettings.DisplayExchange);
        AddFeatureItem(ComputerFeature.HyperV, RuntimeSettings.DisplayHyperV);
        AddFeatureItem(ComputerFeature.VMware, RuntimeSettings.DisplayVMware);
        AddFeatureItem(ComputerFeature.SqlServer, RuntimeSettings.DisplaySqlServer);
        AddFeatureItem(ComputerFeature.XenServer, RuntimeSettings.DisplayXenServer);
        AddFeatureItem(ComputerFeature.Amazon, RuntimeSettings.DisplayAmazon);
        AddFeatureItem(ComputerFeature.Azure, RuntimeSettings.DisplayAzure);
        AddFeatureItem(ComputerFeature.WindowsUpdates, RuntimeSettings.DisplayWindowsUpdates);
        AddFeatureItem(ComputerFeature.InstalledPrograms, RuntimeSettings.DisplayInstalledApplications);
        AddFeatureItem(ComputerFeature.PCMonitor, RuntimeSettings.DisplayPCMonitorVersion);
        AddFeatureItem(ComputerFeature.Lock, RuntimeSettings.DisplayLock);
        AddFeatureItem(ComputerFeature.Logoff, RuntimeSettings.DisplayLogoff);
        AddFeatureItem(ComputerFeature.Restart, RuntimeSettings.DisplayRestart);
        AddFeatureItem(ComputerFeature.ShutDown, RuntimeSettings.DisplayShutDown);
        AddFeatureItem(ComputerFeature.PowerOff, RuntimeSettings.DisplayPowerOff);
        AddFeatureItem(ComputerFeature.Suspend, RuntimeSettings.DisplaySuspend);
        AddFeatureItem(ComputerFeature.Hibernate, RuntimeSettings.DisplayHibernate);
        AddFeatureItem(ComputerFeature.WakeUp, RuntimeSettings.DisplayWakeUp);
        AddFeatureItem(ComputerFeature.LiveScreen, RuntimeSettings.DisplayLiveScreen);
        AddFeatureItem(ComputerFeature.WebCam, RuntimeSettings.DisplayWebCam);
        AddFeatureItem(ComputerFeature.Maintenance, RuntimeSettings.DisplayMaintenanceMode);
        selectableDeviceListView.EndUpdate();
        trackItemChecks = true;
    }

    private void AddFeatureItem(ComputerFeature feature, bool displayed)
    {
        ListViewItem item = selectableDeviceListView.Items.Add(feature.ToString());
        item.Tag = feature;
        item.Checked = displayed;
    }

    /// <summary>
    /// Notes whether the agent's service is installed here and shows its state.
    /// </summary>
    private void RunStartupChecks()
    {
        isMonitorService = FindMonitorService() != null;
        UpdateServiceStatusView();
    }

    /// <summary>
    /// The services of this computer; none where the system has no Windows service manager
    /// (Mono on Linux reports the call as not implemented).
    /// </summary>
    private static ServiceController[] GetLocalServices()
    {
        try
        {
            return ServiceController.GetServices();
        }
        catch (NotImplementedException)
        {
            return new ServiceController[0];
        }
    }

    private static ServiceController FindMonitorService()
    {
        foreach (ServiceController service in GetLocalServices())
        {
            if (service.ServiceName == MonitorServiceName)
            {
                return service;
            }
        }
        return null;
    }

    private void UpdateServiceStatusView()
    {
        ServiceController service = FindMonitorService();
        serviceStatusLabel.Text = MonitorServiceName + " service: " + (service == null ? "not installed" : service.Status.ToString());
    }

    /// <summary>
    /// Offers to start the agent's service so it runs with the settings just saved.
    /// </summary>
    private void PromptStartService()
    {
        if (MessageBox.Show("The settings were saved. Start the " + MonitorServiceName + " service now?", MonitorServiceName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
            return;
        }
        try
        {
            using (ServiceController service = new ServiceController(MonitorServiceName))
            {
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("The " + MonitorServiceName + " service could not be started: " + ex.Message, MonitorServiceName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        UpdateServiceStatusView();
    }

    /// <summary>
    /// True when the settings file cannot be written (it is marked read-only).
    /// </summary>
    private bool IsConfigurationReadOnly()
    {
        return File.Exists(RuntimeSettings.SettingsFile) && (File.GetAttributes(RuntimeSettings.SettingsFile) & FileAttributes.ReadOnly) != 0;
    }

    /// <summary>
    /// A read-only settings file cannot take changes, so the settings pages are turned off.
    /// </summary>
    private void DisablePreventChanges()
    {
        if (IsConfigurationReadOnly())
        {
            foreach (TabPage page in settingsTabs.TabPages)
            {
                page.Enabled = false;
            }
            applyButton.Enabled = false;
        }
    }

    private void DisableFormDuringWork()
    {
        this.Enabled = false;
        this.Cursor = Cursors.WaitCursor;
        Application.DoEvents();
    }

    private void EnableForm()
    {
        this.Cursor = Cursors.Default;
        this.Enabled = true;
    }

    private void RefreshModifiedState()
    {
        applyButton.Enabled = _wasModified;
        settingsChanged = _wasModified;
    }

    /// <summary>
    /// With changes pending the window title is marked with a star.
    /// </summary>
    private void UpdateTabFlags()
    {
        this.Text = CustomerSettings.ACTIVE_CONFIGURATION.AppName + " - " + ReleaseVersion.CurrentVersionText + (_wasModified ? " *" : string.Empty);
    }

    private void UpdateCheckedCountLabel()
    {
        servicesCountLabel.Text = eventLogList.CheckedItems.Count + " of " + eventLogList.Items.Count + " services monitored";
    }

    private void UpdateTaskCountLabel()
    {
        tasksCountLabel.Text = diskList.CheckedItems.Count + " of " + diskList.Items.Count + " scheduled tasks monitored";
    }

    private void UpdateNetworkCountLabel()
    {
        networkCountLabel.Text = processList.CheckedItems.Count + " of " + processList.Items.Count + " network interfaces monitored";
    }

    /// <summary>
    /// Lists a drive with its free-space limit in percent.
    /// </summary>
    private void AddHardDriveLimit(HardDrive drive, int percentage, bool selectAdded)
    {
        ListViewItem item = serviceList.Items.Add(drive.Id);
        item.SubItems.Add(percentage + "%");
        item.Tag = new HDDLimit { Id = drive.Id, Percentage = percentage };
        if (selectAdded)
        {
            serviceList.SelectedItems.Clear();
            item.Selected = true;
        }
        UpdateHardDriveButtons();
    }

    /// <summary>
    /// Adds a drive limit chosen in the hard-drive dialog.
    /// </summary>
    private void OnAddHardDriveClick(object sender, EventArgs e)
    {
        using (HardDriveSelectionForm f = new HardDriveSelectionForm(ComputerDetails.GetHardDrives()))
            if (f.ShowDialog() == DialogResult.OK)
            {
                AddHardDriveLimit(f.GetSelectedDrive(), f.GetThreshold(), true);
                MarkChanged();
            }
    }

    /// <summary>
    /// Adds a port check set in the port dialog.
    /// </summary>
    private void OnAddPortClick(object sender, EventArgs e)
    {
        using (PortStatusForm f = new PortStatusForm())
            if (f.ShowDialog() == DialogResult.OK)
            {
                AddPortItem(f.GetPortStatus(), true);
                MarkChanged();
            }
    }

    private void UpdateHardDriveButtons()
    {
        UpdateHardDriveLimitEditor();
    }

    /// <summary>
    /// Drive limits are edited only while low-disk-space notifications are on.
    /// </summary>
    private void UpdateHardDriveLimitEditor()
    {
        serviceList.Enabled = chkSendNotificationOnLowHDDSpace.Checked;
    }

    private void AddSslCertificate(SSLCertificate certificate)
    {
        sqlList.Items.Add(certificate.ToString()).Tag = certificate;
    }

    private void UpdateSslCertificateButtons()
    {
        sqlList.Enabled = chkSendNotificationOnSSLCertificateExpiration.Checked;
    }

    private void AddWebUrl(WebUrl url)
    {
        performanceList.Items.Add(url.ToString()).Tag = url;
    }

    private void UpdateWebUrlButtons()
    {
        performanceList.Enabled = chkSendNotificationOnWebSiteNotAvailable.Checked;
    }

    /// <summary>
    /// Whether an event-log filter may repeat its notification: only while event-log
    /// notifications are on.
    /// </summary>
    private bool GetEventLogFilters()
    {
        return chkSendNotificationOnEventLogFilters.Checked;
    }

    /// <summary>
    /// The IIS notification options, which UpdateIisOptions shows and nothing else writes.
    /// </summary>
    private void SaveGeneralOptions()
    {
        RuntimeSettings.SendNotificationOnIISWebSiteStop = cbIisWebSiteStop.Checked;
        RuntimeSettings.SendNotificationOnIISAppPoolStop = cbIisAppPoolStop.Checked;
    }

    /// <summary>
    /// The folder, task and filter options are all written by SaveRuntimeSettings itself; these
    /// steps have nothing of their own left to write.
    /// </summary>
    private void SaveFolderSettings()
    {
    }

    private void SaveTaskSettings()
    {
    }

    private void SaveFilterSettings()
    {
    }

    /// <summary>
    /// Reads the scheduled tasks again, so the list shows the session task just registered.
    /// </summary>
    private void RefreshUserTasks()
    {
        LoadScheduledTasks();
        CheckScheduledTasks();
    }

    private void OpenHelpPage()
    {
        Process.Start(CustomerSettings.ACTIVE_CONFIGURATION.WebSite);
    }

    /// <summary>
    /// Hyper-V is monitored only where its management service (vmms) is installed.
    /// </summary>
    private void DisplayHyperVSettings()
    {
        chkMonitorHyperV.Enabled = Array.Exists(GetLocalServices(), s => s.ServiceName == "vmms");
    }

    /// <summary>
    /// The XenServer, Azure and Amazon options are kept in their own dialogs and the dashboard
    /// feature list; this window has no further controls for them.
    /// </summary>
    private void DisplayXenServerSettings()
    {
    }

    private void DisplayAzureSettings()
    {
    }

    private void DisplayAzureMessage()
    {
    }

    private void DisplayAmazonSettings()
    {
    }

    /// <summary>
    /// IIS is monitored only where its web service (W3SVC) is installed.
    /// </summary>
    private bool LoadIisSites(bool showErrors)
    {
        bool installed = Array.Exists(GetLocalServices(), s => s.ServiceName == "W3SVC");
        if (!installed && showErrors)
        {
            MessageBox.Show("IIS is not installed on this computer.", "IIS", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return installed;
    }

    /// <summary>
    /// Opens the account's mobile devices, reached with the account and connection set here.
    /// </summary>
    private void OnMobileDevicesClick(object sender, EventArgs e)
    {
        using (DeviceListForm f = new DeviceListForm(this.serverTextBox.Text, this.serverPasswordBox.SecureText, this.directConnectRadioButton.Checked,
            this.useProxyRadioButton.Checked ? new MonitorAgent.Framework.Utils.Net.ProxySettings(this.proxyHostTextBox.Text, (int)this.proxyPortNumeric.Value, this.proxyUserTextBox.Text, SecureTextBox.GetSecureText(proxyPasswordBox.SecureText)) : null,
            this.secureConnectionCheckBox.Checked, this.agentTextBox.Text))
            f.ShowDialog();
    }

    /// <summary>
    /// Opens this computer's configuration as the monitoring server keeps it.
    /// </summary>
    private void OnRemoteConfigurationClick(object sender, EventArgs e)
    {
        ComputerInformation computer = new ComputerInformation { Identifier = RuntimeSettings.ComputerIdentifier, Name = this.txtComputerName.Text };
        using (ConfigurationForm f = new ConfigurationForm(computer, this.serverTextBox.Text, this.serverPasswordBox.SecureText, this.directConnectRadioButton.Checked,
            this.useProxyRadioButton.Checked ? new MonitorAgent.Framework.Utils.Net.ProxySettings(this.proxyHostTextBox.Text, (int)this.proxyPortNumeric.Value, this.proxyUserTextBox.Text, SecureTextBox.GetSecureText(proxyPasswordBox.SecureText)) : null,
            this.secureConnectionCheckBox.Checked, this.agentTextBox.Text))
            f.ShowDialog();
    }

    /// <summary>
    /// Opens the group policy of this computer's group.
    /// </summary>
    private void OnGroupPolicyClick(object sender, EventArgs e)
    {
        using (GroupPolicyForm f = new GroupPolicyForm(this.serverTextBox.Text, this.serverPasswordBox.SecureText, this.directConnectRadioButton.Checked,
            this.useProxyRadioButton.Checked ? new MonitorAgent.Framework.Utils.Net.ProxySettings(this.proxyHostTextBox.Text, (int)this.proxyPortNumeric.Value, this.proxyUserTextBox.Text, SecureTextBox.GetSecureText(proxyPasswordBox.SecureText)) : null,
            this.secureConnectionCheckBox.Checked, this.agentTextBox.Text, new GroupPolicyInfo { Name = this.txtGroup.Text, HasPolicyDefined = true }))
            f.ShowDialog();
    }

    /// <summary>
    /// Obfuscated check gating the subscription wizard; its body is not in the code, and it
    /// stays in force: it never passes here.
    /// </summary>
    private bool cba()
    {
        return false;
    }

    /// <summary>
    /// Obfuscated check passed to the subscription wizard; its body is not in the code, and it
    /// never passes here.
    /// </summary>
    private bool avr()
    {
        return false;
    }
}
