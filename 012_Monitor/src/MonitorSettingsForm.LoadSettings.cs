/*
 * Copies settings between RuntimeSettings and the form's controls and fills several list views
 * with local system data. PopulateControls writes stored values into the controls with
 * suppressEvents raised, so MarkChanged ignores changes made by the code itself. The Save methods
 * copy control state back into RuntimeSettings. The list views are reused under unrelated names:
 * eventLogList holds services, diskList scheduled tasks, processList network interfaces,
 * serviceList hard drive limits and cpuList ports. CheckServices and CheckScheduledTasks only tick
 * items that are already in their lists, so LoadServices and LoadScheduledTasks must fill those
 * lists first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.ServiceProcess;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Monitor.Types;
using ELLEDEX.Monitor.Service.Configuration;
using System.Net.NetworkInformation;

public sealed partial class MonitorSettingsForm : Form
{
    /// <summary>
    /// Writes each feature's check state into its matching Display flag. Only features that appear
    /// as items in selectableDeviceListView are written, and Display flags with no item keep their
    /// previous values.
    /// </summary>
    private void SaveDisplayFeatures()
    {
        foreach (ListViewItem item in selectableDeviceListView.Items)
        {
            // Each item's Tag must hold a boxed ComputerFeature. Any other type throws
            // InvalidCastException, and a null Tag throws NullReferenceException when unboxed.
            ComputerFeature feature = (ComputerFeature)item.Tag;

            // A feature with no case here is skipped silently. An unchecked item stores false
            // rather than leaving the flag unchanged.
            switch (feature)
            {
                case ComputerFeature.CPU:
                    RuntimeSettings.DisplayCPU = item.Checked;
                    break;
                case ComputerFeature.Memory:
                    RuntimeSettings.DisplayMemory = item.Checked;
                    break;
                case ComputerFeature.IPAddress:
                    RuntimeSettings.DisplayIPAddress = item.Checked;
                    break;
                case ComputerFeature.Ping:
                    RuntimeSettings.DisplayPing = item.Checked;
                    break;
                case ComputerFeature.Notes:
                    RuntimeSettings.DisplayNotes = item.Checked;
                    break;
                case ComputerFeature.Hardware:
                    RuntimeSettings.DisplayHardwareInformation = item.Checked;
                    break;
                case ComputerFeature.Network:
                    RuntimeSettings.DisplayNetwork = item.Checked;
                    break;
                case ComputerFeature.Ports:
                    RuntimeSettings.DisplayPorts = item.Checked;
                    break;
                case ComputerFeature.PingResponses:
                    RuntimeSettings.DisplayPingResponses = item.Checked;
                    break;
                case ComputerFeature.HardDisks:
                    RuntimeSettings.DisplayHardDisks = item.Checked;
                    break;
                case ComputerFeature.Printers:
                    RuntimeSettings.DisplayPrinters = item.Checked;
                    break;
                case ComputerFeature.Services:
                    RuntimeSettings.DisplayServices = item.Checked;
                    break;
                case ComputerFeature.Processes:
                    RuntimeSettings.DisplayProcesses = item.Checked;
                    break;
                case ComputerFeature.Certificates:
                    RuntimeSettings.DisplayCertificates = item.Checked;
                    break;
                case ComputerFeature.WebSites:
                    RuntimeSettings.DisplayWebSites = item.Checked;
                    break;
                case ComputerFeature.ScheduledTasks:
                    RuntimeSettings.DisplayScheduledTasks = item.Checked;
                    break;
                case ComputerFeature.PerformanceCounters:
                    RuntimeSettings.DisplayPerformanceCounters = item.Checked;
                    break;
                case ComputerFeature.Users:
                    RuntimeSettings.DisplayUsers = item.Checked;
                    break;
                case ComputerFeature.UserChats:
                    RuntimeSettings.DisplayUserChats = item.Checked;
                    break;
                case ComputerFeature.EventLog:
                    RuntimeSettings.DisplayEventLog = item.Checked;
                    break;
                case ComputerFeature.Terminal:
                    RuntimeSettings.DisplayTerminal = item.Checked;
                    break;
                case ComputerFeature.PowerShell:
                    RuntimeSettings.DisplayPowerShell = item.Checked;
                    break;
                case ComputerFeature.IIS:
                    RuntimeSettings.DisplayIIS = item.Checked;
                    break;
                case ComputerFeature.ActiveDirectory:
                    RuntimeSettings.DisplayActiveDirectory = item.Checked;
                    break;
                case ComputerFeature.Exchange:
                    RuntimeSettings.DisplayExchange = item.Checked;
                    break;
                case ComputerFeature.HyperV:
                    RuntimeSettings.DisplayHyperV = item.Checked;
                    break;
                case ComputerFeature.VMware:
                    RuntimeSettings.DisplayVMware = item.Checked;
                    break;
                case ComputerFeature.SqlServer:
                    RuntimeSettings.DisplaySqlServer = item.Checked;
                    break;
                case ComputerFeature.XenServer:
                    RuntimeSettings.DisplayXenServer = item.Checked;
                    break;
                case ComputerFeature.Amazon:
                    RuntimeSettings.DisplayAmazon = item.Checked;
                    break;
                case ComputerFeature.Azure:
                    RuntimeSettings.DisplayAzure = item.Checked;
                    break;
                case ComputerFeature.WindowsUpdates:
                    RuntimeSettings.DisplayWindowsUpdates = item.Checked;
                    break;
                // The setting name differs from the enum member here, as it also does for
                // PCMonitor and Maintenance below.
                case ComputerFeature.InstalledPrograms:
                    RuntimeSettings.DisplayInstalledApplications = item.Checked;
                    break;
                case ComputerFeature.PCMonitor:
                    RuntimeSettings.DisplayPCMonitorVersion = item.Checked;
                    break;
                case ComputerFeature.Lock:
                    RuntimeSettings.DisplayLock = item.Checked;
                    break;
                case ComputerFeature.Logoff:
                    RuntimeSettings.DisplayLogoff = item.Checked;
                    break;
                case ComputerFeature.Restart:
                    RuntimeSettings.DisplayRestart = item.Checked;
                    break;
                case ComputerFeature.ShutDown:
                    RuntimeSettings.DisplayShutDown = item.Checked;
                    break;
                case ComputerFeature.PowerOff:
                    RuntimeSettings.DisplayPowerOff = item.Checked;
                    break;
                case ComputerFeature.Suspend:
                    RuntimeSettings.DisplaySuspend = item.Checked;
                    break;
                case ComputerFeature.Hibernate:
                    RuntimeSettings.DisplayHibernate = item.Checked;
                    break;
                case ComputerFeature.WakeUp:
                    RuntimeSettings.DisplayWakeUp = item.Checked;
                    break;
                case ComputerFeature.LiveScreen:
                    RuntimeSettings.DisplayLiveScreen = item.Checked;
                    break;
                case ComputerFeature.WebCam:
                    RuntimeSettings.DisplayWebCam = item.Checked;
                    break;
                case ComputerFeature.Maintenance:
                    RuntimeSettings.DisplayMaintenanceMode = item.Checked;
                    break;
            }

        }
    }

    /// <summary>
    /// The VMware monitoring flag is shown through showOptionsCheckBox. The stored password goes
    /// through SecureTextBox.SetSecureString before it is put in the secure text box.
    /// </summary>
    private void LoadVMwareSettings()
    {
        showOptionsCheckBox.Checked = RuntimeSettings.MonitorVMware;
        txtVMwareServer.Text = RuntimeSettings.VMwareServerName;
        txtVMwareUsername.Text = RuntimeSettings.VMwareServerUsername;
        txtVMwarePassword.SecureText = SecureTextBox.SetSecureString(RuntimeSettings.VMwareServerPassword);
    }

    /// <summary>
    /// Mirrors LoadVMwareSettings and reads the same four controls. GetSecureText turns the secure
    /// text back into the stored password form.
    /// </summary>
    private void SaveVMwareSettings()
    {
        RuntimeSettings.MonitorVMware = showOptionsCheckBox.Checked;
        RuntimeSettings.VMwareServerName = txtVMwareServer.Text;
        RuntimeSettings.VMwareServerUsername = txtVMwareUsername.Text;
        RuntimeSettings.VMwareServerPassword = SecureTextBox.GetSecureText(txtVMwarePassword.SecureText);
    }

    private void LoadExchangeSettings()
    {
        chkMonitorExchange.Checked = RuntimeSettings.MonitorExchange;
        txtExchangeServer.Text = RuntimeSettings.ExchangeServerName;
        txtExchangeUsername.Text = RuntimeSettings.ExchangeServerUsername;
        txtExchangePassword.SecureText = SecureTextBox.SetSecureString(RuntimeSettings.ExchangeServerPassword);

        // Each radio button is set from its own comparison. If the stored version matches none of
        // the three, all three end up unchecked.
        rdbExchange2010.Checked = (RuntimeSettings.ExchangeServerVersion == ExchangeServerVersion.Exchange2010);
        rdbExchange2013.Checked = (RuntimeSettings.ExchangeServerVersion == ExchangeServerVersion.Exchange2013);
        rdbExchange2016.Checked = (RuntimeSettings.ExchangeServerVersion == ExchangeServerVersion.Exchange2016);

        // Runs after the values are assigned so that control states reflect the loaded settings.
        UpdateExchangeControls();
    }

    private void SaveExchangeSettings()
    {
        RuntimeSettings.MonitorExchange = chkMonitorExchange.Checked;
        RuntimeSettings.ExchangeServerName = txtExchangeServer.Text;
        RuntimeSettings.ExchangeServerUsername = txtExchangeUsername.Text;
        RuntimeSettings.ExchangeServerPassword = SecureTextBox.GetSecureText(txtExchangePassword.SecureText);
        // If no radio button is checked, ExchangeServerVersion keeps whatever value it had before.
        if (rdbExchange2010.Checked)
        {
            RuntimeSettings.ExchangeServerVersion = ExchangeServerVersion.Exchange2010;
        }
        else if (rdbExchange2013.Checked)
        {
            RuntimeSettings.ExchangeServerVersion = ExchangeServerVersion.Exchange2013;
        }
        // This test stands apart from the chain above. When rdbExchange2016 is checked, it assigns
        // last and overrides any earlier assignment in this method.
        if (rdbExchange2016.Checked)
        {
            RuntimeSettings.ExchangeServerVersion = ExchangeServerVersion.Exchange2016;
        }
    }

    private void LoadSqlServerSettings()
    {
        chkMonitorSqlServer.Checked = RuntimeSettings.MonitorSqlServer;
        txtSqlServerName.Text = RuntimeSettings.SqlServerServerName;

        // A blank or whitespace-only instance name means the default instance.
        // SqlServerInstanceName must not be null, because Trim is called on it directly.
        if (RuntimeSettings.SqlServerInstanceName.Trim().Length == 0)
        {
            rdbDefaultInstance.Checked = true;
        }
        else
        {
            rdbInstance.Checked = true;
        }

        // The text box gets the stored name even when the default instance radio is chosen, so
        // whitespace from the stored value shows up there.
        txtSqlServerInstanceName.Text = RuntimeSettings.SqlServerInstanceName;
        chkSqlServerWindowsAuthentication.Checked = RuntimeSettings.SqlServerUseWindowsAuthentication;
        txtSqlServerUsername.Text = RuntimeSettings.SqlServerUsername;
        txtSqlServerPassword.SecureText = SecureTextBox.SetSecureString(RuntimeSettings.SqlServerPassword);
        chkSqlServerShowSystemDatabases.Checked = RuntimeSettings.SqlServerShowSystemDatabases;
    }

    private void SaveSqlServerSettings()
    {
        RuntimeSettings.MonitorSqlServer = chkMonitorSqlServer.Checked;
        RuntimeSettings.SqlServerServerName = txtSqlServerName.Text;
        // With the default instance selected, the typed instance name is dropped and an empty
        // string is stored. LoadSqlServerSettings reads an empty string back as the default
        // instance, so the choice survives a save and reload.
        RuntimeSettings.SqlServerInstanceName = (rdbDefaultInstance.Checked ? String.Empty : txtSqlServerInstanceName.Text);
        RuntimeSettings.SqlServerUseWindowsAuthentication = chkSqlServerWindowsAuthentication.Checked;
        RuntimeSettings.SqlServerUsername = txtSqlServerUsername.Text;
        RuntimeSettings.SqlServerPassword = SecureTextBox.GetSecureText(txtSqlServerPassword.SecureText);
        RuntimeSettings.SqlServerShowSystemDatabases = chkSqlServerShowSystemDatabases.Checked;
    }

    /// <summary>
    /// Does nothing while suppressEvents is true, which PopulateControls sets while it fills the
    /// controls. This method only ever sets _wasModified to true and never clears it.
    /// </summary>
    private void MarkChanged()
    {
        if (!suppressEvents)
        {
            _wasModified = true;
            btnSave.Enabled = true;
            RefreshModifiedState();
        }
    }

    private void LoadServices()
    {
        // Clearing first keeps repeated loads from duplicating rows. The fetched services are also
        // kept in _services.
        eventLogList.Items.Clear();
        _services = GetLocalServices();
        foreach (ServiceController service in _services)
        {
            AddServiceItem(service);
        }
    }

    private void LoadScheduledTasks()
    {
        diskList.Items.Clear();
        // Only ExistingTasks from the DataFactory result are listed.
        Tasks tasks = DataFactory.GetAllTasks();
        foreach (Task task in tasks.ExistingTasks)
        {
            AddTaskItem(task);
        }
    }

    private void LoadNetworkInterfaces()
    {
        // Interfaces come from System.Net.NetworkInformation, which lists every adapter the OS
        // reports, including loopback and disconnected ones.
        processList.Items.Clear();
        NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface networkInterface in networkInterfaces)
        {
            AddInterfaceItem(networkInterface);
        }
    }

    /// <summary>
    /// Displays a network connection as a list item.
    /// </summary>
    /// <param name="networkInterface">A NetworkInterface object</param>
    private void AddInterfaceItem(NetworkInterface networkInterface)
    {
        // The interface name is the first column and its description the second. Tag keeps the
        // NetworkInterface object itself.
        ListViewItem item = processList.Items.Add(networkInterface.Name, 5); //image index = 5 ~ Network Interface
        item.SubItems.Add(networkInterface.Description);
        item.Tag = networkInterface;
        // Every interface starts checked when listed.
        item.Checked = true;
    }

    /// <summary>
    /// Displays a task as a list item.
    /// </summary>
    /// <param name="task">A task object</param>
    private void AddTaskItem(Task task)
    {
        // The item is left unchecked here. CheckScheduledTasks ticks it later by matching
        // Task.Path against the saved list, which is why Tag must hold the Task.
        ListViewItem item = diskList.Items.Add(task.Name, 4); //image index = 4 ~ Task
        item.SubItems.Add(task.Description);
        item.Tag = task;
    }

    /// <summary>
    /// Displays a service as a list item.
    /// </summary>
    /// <param name="service">A ServiceController object</param>
    private void AddServiceItem(ServiceController service)
    {
        // Columns are display name, service name, then startup type. CheckServices casts Tag back
        // to ServiceController and compares ServiceName.
        ListViewItem item = eventLogList.Items.Add(service.DisplayName, 6); //image index = 6 ~ Service
        item.SubItems.Add(service.ServiceName);
        // The startup type is looked up by service name once for each service added.
        var mode = DataFactory.GetServiceStartupType(service.ServiceName);
        item.SubItems.Add(mode.Name);
        item.Tag = service;
    }

    /// <summary>
    /// Repopulates every control from RuntimeSettings in non-silent mode.
    /// </summary>
    private void ReloadSettings()
    {
        PopulateControls(false);
    }

    /// <summary>
    /// The silent flag is passed only to LoadHardwareParameters. Every other step runs the same in
    /// both modes.
    /// </summary>
    private void PopulateControls(bool silent)
    {
        // Raised for the whole population so that MarkChanged ignores control changes made here
        // and the form does not count as modified after loading.
        suppressEvents = true;

        serverTextBox.Text = RuntimeSettings.AccountUsername;
        serverPasswordBox.SecureText = SecureTextBox.SetSecureString(RuntimeSettings.AccountPassword);
        txtComputerName.Text = RuntimeSettings.ComputerName;
        txtGroup.Text = RuntimeSettings.GroupName;

        chkEnableLock.Checked = RuntimeSettings.EnableLock;
        chkEnableLogoff.Checked = RuntimeSettings.EnableLogoff;
        chkEnableRestart.Checked = RuntimeSettings.EnableRestart;
        chkEnableShutDown.Checked = RuntimeSettings.EnableShutDown;
        chkEnablePowerOff.Checked = RuntimeSettings.EnablePowerOff;
        chkEnableSuspend.Checked = RuntimeSettings.EnableSuspend;
        chkEnableHibernate.Checked = RuntimeSettings.EnableHibernate;

        //send notification options
        chkSendNotificationOnSuspend.Checked = RuntimeSettings.SendNotificationOnSuspend;
        chkSendNotificationOnWakeUp.Checked = RuntimeSettings.SendNotificationOnWakeUp;
        chkSendNotificationOnLowBattery.Checked = RuntimeSettings.SendNotificationOnLowBattery;

        //force states
        chkForceLogoff.Checked = RuntimeSettings.ForceLogoff;
        chkForceRestart.Checked = RuntimeSettings.ForceRestart;
        chkForceShutDown.Checked = RuntimeSettings.ForceShutDown;
        chkForcePowerOff.Checked = RuntimeSettings.ForcePowerOff;
        chkForceSuspend.Checked = RuntimeSettings.ForceSuspend;
        chkForceHibernate.Checked = RuntimeSettings.ForceHibernate;

        //custom server
        secureConnectionCheckBox.Checked = RuntimeSettings.UseCustomServer;
        agentTextBox.Text = RuntimeSettings.CustomServerAddress;

        // exclude known system processes
        chkExcludeKnownSystemProcesses.Checked = RuntimeSettings.ExcludeKnownSystemProcesses;

        // Assigning a NumericUpDown Value outside its Minimum and Maximum throws
        // ArgumentOutOfRangeException. So every stored number loaded into a nud control must fit
        // that control's range.
        nudEventsPerPage.Value = RuntimeSettings.EventsPerPage;

        //send notification on service start and shut down
        chkSendNotificationOnStartUp.Checked = RuntimeSettings.SendNotificationOnStartUp;
        chkSendNotificationOnShutDown.Checked = RuntimeSettings.SendNotificationOnShutDown;

        //on service stop
        chkSendNotificationOnServiceStop.Checked = RuntimeSettings.SendNotificationOnServiceStop;
        nudNotificationOnServiceStopMinutes.Value = RuntimeSettings.NotificationOnServiceStopMinutes;

        //send notification on low memory
        chkSendNotificationOnLowMemory.Checked = RuntimeSettings.SendNotificationOnLowMemory;
        nudLowMemoryPercentage.Value = RuntimeSettings.LowMemoryPercentage;

        //send notification on CPU usage
        chkSendNotificationOnCPUUsage.Checked = RuntimeSettings.SendNotificationOnCPUUsage;
        nudCPUUsagePercentage.Value = RuntimeSettings.CPUUsagePercentage;
        nudCPUUsageTimeInterval.Value = RuntimeSettings.CPUUsageTimeInterval;

        //send notification on low CPU usage
        chkSendNotificationOnBelowCPUUsage.Checked = RuntimeSettings.SendNotificationOnBelowCPUUsage;
        nudBelowCPUUsagePercentage.Value = RuntimeSettings.BelowCPUUsagePercentage;
        nudBelowCPUUsageTimeInterval.Value = RuntimeSettings.BelowCPUUsageTimeInterval;

        //send notification on low disk space
        chkSendNotificationOnLowHDDSpace.Checked = RuntimeSettings.SendNotificationOnLowHDDSpace;

        //send notification when offline
        chkSendNotificationWhenOffline.Checked = RuntimeSettings.SendNotificationWhenOffline;

        //send notification when IP changed
        chkSendNotificationWhenIPChanged.Checked = RuntimeSettings.SendNotificationWhenIPChanged;

        //send notification on user login/logout
        chkSendNotificationOnUserLogin.Checked = RuntimeSettings.SendNotificationOnUserLogin;
        chkSendNotificationOnUserLogout.Checked = RuntimeSettings.SendNotificationOnUserLogout;

        //units of measurments
        chkMetric.Checked = (RuntimeSettings.UnitOfMeasure == UnitOfMeasure.Metric);
        chkFahrenheit.Checked = (RuntimeSettings.UnitOfMeasure == UnitOfMeasure.Fahrenheit);

        //ping
        chkMonitorPing.Checked = RuntimeSettings.MonitorPing;
        txtPingServer.Text = RuntimeSettings.PingServer;

        //ports
        chkSendNotificationOnPortNotAccessible.Checked = RuntimeSettings.SendNotificationOnPortNotAccessible;
        nudPortInterval.Value = RuntimeSettings.PortInterval;

        //certificate
        chkSendNotificationOnSSLCertificateExpiration.Checked = RuntimeSettings.SendNotificationOnSSLCertificateExpiration;
        nudNotificationOnSSLCertificateExpirationDays.Value = RuntimeSettings.NotificationOnSSLCertificateExpirationDays;

        //web sites
        chkSendNotificationOnWebSiteNotAvailable.Checked = RuntimeSettings.SendNotificationOnWebSiteNotAvailable;
        nudNotificationOnWebSiteNotAvailableMinutes.Value = RuntimeSettings.NotificationOnWebSiteNotAvailableMinutes;

        //memory trim
        rdbOptimizeMemory.Checked = RuntimeSettings.OptimizeMemory;
        rdbIncreaseMemory.Checked = !RuntimeSettings.OptimizeMemory;

        //wake on lan over internet
        rdbWakeOnWANOverInternet.Checked = RuntimeSettings.WakeOnWANOverInternet;
        nudWakeOnWANOverInternetPort.Value = RuntimeSettings.WakeOnWANOverInternetPort;

        ucMaintenanceSchedule.SetValue(RuntimeSettings.MaintenanceSchedule);

        // CheckServices and CheckScheduledTasks tick items that are already listed. They rely on
        // LoadServices and LoadScheduledTasks having filled eventLogList and diskList, and neither
        // loader is called here.
        LoadHardDriveLimits();
        CheckServices();
        CheckScheduledTasks();
        LoadNetworkInterfaces2();
        LoadPortLimits();
        LoadProxySettings();
        LoadAllowedDevices();
        LoadEventLogFilters();
        LoadHardwareParameters(silent);
        LoadPingResponses();
        LoadSslCertificates();
        LoadWebUrls();
        LoadAdSettings();
        DisplayHyperVSettings();
        // LoadExchangeSettings already calls UpdateExchangeControls after setting its values.
        LoadExchangeSettings();
        LoadVMwareSettings();
        DisplayXenServerSettings();
        DisplayAzureSettings();
        DisplayAmazonSettings();
        LoadPerformanceCounters();
        LoadPerformanceCounterConditions();
        LoadProcessSettings();
        LoadSqlServerSettings();
        rulesControl.SetRules(RuntimeSettings.Rules);

        chkMonitorHyperV.Checked = RuntimeSettings.MonitorHyperV;

        chkKeepHardwareHistory.Checked = RuntimeSettings.KeepHardwareHistory;
        chkSendNotificationOnHardwareChange.Checked = RuntimeSettings.SendNotificationOnHardware;
        // Runs after the two hardware checkboxes above are set, so the buttons follow the loaded
        // values.
        UpdateHardwareButtons();

        chkSendNotificationOnPingResponse.Checked = RuntimeSettings.SendNotificationOnDevicesPingResponses;
        UpdatePingButtons();

        // Checked only when both stored username and password are at least 6 characters long. For
        // example, a 5-character username leaves it unchecked however long the password is.
        existingAccountRadio.Checked = RuntimeSettings.AccountUsername.Length >= 6 && RuntimeSettings.AccountPassword.Length >= 6;
        chkSendNotificationOnEventLogFilters.Checked = RuntimeSettings.SendNotificationOnEventLogFilters;

        //server > misc
        chkAutoUpdate.Checked = RuntimeSettings.AutoUpdate;
        parentOptionCheckBox.Checked = RuntimeSettings.IncreaseProcessPriority;
        childOptionCheckBox.Checked = RuntimeSettings.UseHighPriority;
        // The two error reporting boxes are given opposite values from the same setting.
        chkErrorReporting.Checked = RuntimeSettings.ErrorReporting;
        chkErrorReportingOff.Checked = !RuntimeSettings.ErrorReporting;
        chkPluginsDebugLog.Checked = RuntimeSettings.PluginDebugLog;

        chkSendNotificationOnWindowsUpdates.Checked = RuntimeSettings.SendNotificationOnWindowsUpdates;

        chkFileBrowsingEnabled.Checked = RuntimeSettings.FileBrowsingEnabled;
        chkFileBrowsingIncludeHiddenFolders.Checked = RuntimeSettings.FileBrowsingIncludeHiddenFolders;
        chkFileBrowsingIncludeHiddenFiles.Checked = RuntimeSettings.FileBrowsingIncludeHiddenFiles;
        chkPreviewEnabled.Checked = RuntimeSettings.FilePreviewEnabled;

        chkEmailFilesEnabled.Checked = RuntimeSettings.EmailFilesEnabled;
        chkZipEmailedFilesEnabled.Checked = RuntimeSettings.ZipEmailedFile;

        chkDeleteFilesEnabled.Checked = RuntimeSettings.FileDeleteEnabled;

        txtEmailServerAddress.Text = RuntimeSettings.EmailServerAddress;
        nudEmailServerPort.Value = RuntimeSettings.EmailServerPort;
        chkEmailUseSSL.Checked = RuntimeSettings.EmailUseSSL;

        txtEmailAccountUsername.Text = RuntimeSettings.EmailAccountUsername;
        txtEmailAccountPassword.SecureText = SecureTextBox.SetSecureString(RuntimeSettings.EmailAccountPassword);

        txtEmailFromEmailAddress.Text = RuntimeSettings.EmailFromEmailAddress;
        txtEmailFromName.Text = RuntimeSettings.EmailFromName;

        chkSendNotificationOnApplicationInstall.Checked = RuntimeSettings.SendNotificationOnApplicationInstall;
        chkSendNotificationOnApplicationUninstall.Checked = RuntimeSettings.SendNotificationOnApplicationUninstall;

        chkSendNotificationOnUSBDeviceInsert.Checked = RuntimeSettings.SendNotificationOnUSBDeviceInsert;
        chkSendNotificationOnUSBDeviceRemove.Checked = RuntimeSettings.SendNotificationOnUSBDeviceRemove;

        chkLiveScreenEnabled.Checked = RuntimeSettings.EnableLiveScreen;
        chkWebCamEnabled.Checked = RuntimeSettings.EnableWebCam;
        chkUserChatEnabled.Checked = RuntimeSettings.EnableUserChat;
        chkUserSupportRequestEnabled.Checked = RuntimeSettings.EnableUserSupportRequest;
        chkDisableUserSessionTask.Checked = RuntimeSettings.DisableUserSessionTask;

        chkPowerShellWebServiceUserImpersonation.Checked = RuntimeSettings.PowerShellUserImpersonation;
        txtPowerShellWebServiceUserImpersonationUsername.Text = RuntimeSettings.PowerShellUserImpersonationUsername;
        txtPowerShellWebServiceUserImpersonationPassword.SecureText = SecureTextBox.SetSecureString(RuntimeSettings.PowerShellUserImpersonationPassword);
        txtPowerShellWebServiceUserImpersonationDomain.Text = RuntimeSettings.PowerShellUserImpersonationDomain;

        // Runs after chkEnableLock was loaded above, so it can override the stored lock state.
        ApplyDefaultLockSetting();

        DisplayAzureMessage();

        LoadPlugins();

        // Syslog
        chkSyslogEnabled.Checked = RuntimeSettings.EnableSyslog;
        txtSyslogServer.Text = RuntimeSettings.SyslogServer;
        nudSyslogPort.Value = RuntimeSettings.SyslogPort;
        chkSyslogReportEnabled.Checked = RuntimeSettings.EnableSyslogReport;
        nudSyslogReportIntervalMinutes.Value = RuntimeSettings.SyslogReportIntervalMinutes;
        chkSyslogProcessorReportEnabled.Checked = RuntimeSettings.EnableSyslogProcessorReport;
        chkSyslogMemoryReportEnabled.Checked = RuntimeSettings.EnableSyslogMemoryReport;
        chkSyslogDiskReportEnabled.Checked = RuntimeSettings.EnableSyslogDiskReport;
        chkSyslogUsersReportEnabled.Checked = RuntimeSettings.EnableSyslogUsersReport;
        chkSyslogNetworkReportEnabled.Checked = RuntimeSettings.EnableSyslogNetworkReport;
        chkSyslogPingReportEnabled.Checked = RuntimeSettings.EnableSyslogPingReport;
        chkSyslogPingResponseReportEnabled.Checked = RuntimeSettings.EnableSyslogPingResponseReport;

        // PagerDuty
        chkPagerDutyEnabled.Checked = RuntimeSettings.EnablePagerDuty;
        txtPagerDutyServiceKey.Text = RuntimeSettings.PagerDutyServiceKey;

        chkPagerDutyCriticalEnabled.Checked = RuntimeSettings.PagerDutyCriticalNotifications;
        chkPagerDutyElevatedEnabled.Checked = RuntimeSettings.PagerDutyElevatedNotifications;
        chkPagerDutyInformationalEnabled.Checked = RuntimeSettings.PagerDutyNormalNotifications;
        chkPagerDutyLowEnabled.Checked = RuntimeSettings.PagerDutyLowNotifications;

        // Placed after all values are loaded so that dependent control states use the final
        // values, while suppressEvents is still true.
        UpdateControlStates();

        // Cleared only at the end. From here on, control changes reach MarkChanged and mark the
        // form as modified.
        suppressEvents = false;
    }

    /// <summary>
    /// Switches lock on only when no lock setting has been stored and DataFactory does not report a
    /// pre-Vista OS. It writes RuntimeSettings directly as well as the checkbox, so the in-memory
    /// value changes even before a save.
    /// </summary>
    private void ApplyDefaultLockSetting()
    {
        if (!RuntimeSettings.HasLockSetting && !DataFactory.IsPreVistaOS())
        {
            chkEnableLock.Checked = true;
            RuntimeSettings.EnableLock = true;
        }
    }

    /// <summary>
    /// Displays the hard drive limits in the manager's hard disks limit box
    /// </summary>
    private void LoadHardDriveLimits()
    {
        // serviceList holds the hard drive limit rows. It is cleared first so that reloading does
        // not duplicate them.
        serviceList.Items.Clear();

        foreach (HDDLimit hddlimit in RuntimeSettings.HDDList)
        {
            // Each stored limit is matched by id against the drives present now. A limit whose
            // drive is not found is left out of the list without error.
            HardDrive drive = FindHardDriveById(hddlimit.Id);
            if (drive != null)
            {
                AddHardDriveLimit(drive, hddlimit.Percentage, false);
            }
        }
        //refresh
        UpdateHardDriveButtons();
    }

    /// <summary>
    /// Displays a list of ports in the manager's ports box
    /// </summary>
    private void LoadPortLimits()
    {
        cpuList.Items.Clear();

        // A null PortList is treated as an empty list.
        List<PortStatus> portList = RuntimeSettings.PortList;
        if (portList != null)
        {
            foreach (PortStatus port in portList)
            {
                AddPortItem(port, false);
            }
        }
        //refresh
        UpdatePortButtons();
    }

    /// <summary>
    /// Linear search that returns the first drive with an exactly equal Id, or null when none
    /// matches. The drive list is fetched again on every call, so loading n limits fetches it n
    /// times.
    /// </summary>
    private HardDrive FindHardDriveById(String id)
    {
        List<HardDrive> drives = ComputerDetails.GetHardDrives();
        foreach (HardDrive drive in drives)
        {
            if (drive.Id == id)
            {
                return drive;
            }

        }
        return null;
    }

    /// <summary>
    /// Checks the monitored scheduled tasks.
    /// </summary>
    private void CheckScheduledTasks()
    {
        //scheduled tasks
        diskList.BeginUpdate();
        // For each saved task path, the first listed task with an identical Path is ticked. Saved
        // paths with no listed task are ignored, and items not in the saved list keep their
        // current state. For example, with saved paths A and B and listed tasks A and C, only A
        // becomes checked and C is untouched.
        string[] tasks = RuntimeSettings.ScheduledTasks;
        if (tasks != null)
        {
            foreach (string task in tasks)
            {
                foreach (ListViewItem item in diskList.Items)
                {
                    // Every diskList item's Tag must hold a Task, as AddTaskItem sets it.
                    Task t = (Task)item.Tag;
                    // Plain string equality, so the comparison is case-sensitive and exact.
                    if (t.Path == task)
                    {
                        item.Checked = true;
                        break;
                    }
                }
            }
        }
        else
        {
            // Only a null saved list clears every check. A non-null empty array leaves the
            // existing checks unchanged.
            foreach (ListViewItem item in diskList.Items)
            {
                item.Checked = false;
            }
        }
        // Pairs with BeginUpdate above so that the list redraws once after all changes instead of
        // once for each item.
        diskList.EndUpdate();

        UpdateTaskCountLabel();
    }

    /// <summary>
    /// Checks the monitored services.
    /// </summary>
    private void CheckServices()
    {
        //services
        eventLogList.BeginUpdate();
        // Works like CheckScheduledTasks but matches ServiceController.ServiceName,
        // case-sensitively, against the saved service names. A non-null list only adds checks and
        // never removes them.
        string[] services = RuntimeSettings.Services;
        if (services != null)
        {
            foreach (string service in services)
            {
                foreach (ListViewItem item in eventLogList.Items)
                {
                    ServiceController s = (ServiceController)item.Tag;
                    if (s.ServiceName == service)
                    {
                        item.Checked = true;
                        break;
                    }
                }
            }
        }
        else
        {
            // A null Services setting unchecks every listed service.
            foreach (ListViewItem item in eventLogList.Items)
            {
                item.Checked = false;
            }
        }
        eventLogList.EndUpdate();

        UpdateCheckedCountLabel();
    }
}
