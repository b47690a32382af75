/*
 * Moves settings in both directions between the form's controls and the static RuntimeSettings
 * store. Load methods clear a view, read a setting and rebuild items whose Tag holds the setting
 * object, then refresh dependent buttons or labels. The matching Save methods walk the same view
 * and write the Tag objects back, or, for checked lists, only the identifiers of checked rows.
 * SaveRuntimeSettings is the commit point, reached from OnSettingsChanged and OnOkClicked: it
 * copies control values, calls each section's Save method, adds or removes the per-user task, and
 * then clears the pending-change state. UpdateControlStates derives enabled, visible and text
 * states from control values and a few settings, and forces some checkboxes off.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Web;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using ELLEDEX.Monitor;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Framework;

public sealed partial class MonitorSettingsForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Syncs check marks in processList with the stored network interface ids by matching each
    /// item's NetworkInterface Tag on Id. A null setting checks every item, so no stored selection
    /// means all interfaces. A non-null array, even an empty one, first unchecks everything and
    /// then checks only the matches. Example: stored ["A"] with items whose Ids are A and B leaves
    /// A checked and B unchecked. Stored ids with no matching item are ignored.
    /// </summary>
    private void LoadNetworkInterfaces2()
    {
        // BeginUpdate and EndUpdate suspend repainting while many Checked flags change.
        processList.BeginUpdate();
        string[] networkInterfaces = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.NetworkInterfaces;
        if (networkInterfaces != null)
        {
            // All marks are cleared first so that items not named in the stored array end up
            // unchecked.
            foreach (ListViewItem lvi in processList.Items)
            {
                lvi.Checked = false;
            }
            foreach (string networkInterface in networkInterfaces)
            {
                foreach (ListViewItem lvi in processList.Items)
                {
                    NetworkInterface ni = (NetworkInterface)lvi.Tag;
                    // Ids are compared by exact string equality.
                    if (ni.Id == networkInterface)
                    {
                        lvi.Checked = true;
                        // The search stops at the first item with this Id, so any later item with
                        // the same Id stays unchecked. A duplicated stored id just checks the same
                        // item again.
                        break;
                    }
                }
            }
        }
        else
        {
            foreach (ListViewItem lvi in processList.Items)
            {
                lvi.Checked = true;
            }
        }
        processList.EndUpdate();
        // Both refreshes run after EndUpdate so they read the final check states.
        UpdateNetworkCountLabel();
        UpdateHardDriveLimitEditor();
    }

    /// <summary>
    /// Mirrors the proxy settings into the controls. SaveProxySettings writes the same fields back,
    /// so the two must stay in step.
    /// </summary>
    private void LoadProxySettings()
    {
        // noProxy is checked only when neither flag is set. The other two radio buttons follow
        // their own flags directly.
        noProxyRadioButton.Checked = !ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseProxyServer 
            && !ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseDefaultSystemProxySettings;
        useProxyRadioButton.Checked = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseProxyServer;
        directConnectRadioButton.Checked = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseDefaultSystemProxySettings;
        proxyHostTextBox.Text = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerName;
        // Assigning a NumericUpDown Value outside its Minimum..Maximum throws
        // ArgumentOutOfRangeException, so the stored port must lie within the control's range.
        proxyPortNumeric.Value = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerPort;
        proxyUserTextBox.Text = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerUsername;
        // The stored password is wrapped for the secure box. Saving reads it back through
        // GetSecureText.
        proxyPasswordBox.SecureText = MonitorAgent.Monitor.Configuration.SecureTextBox.SetSecureString(ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerPassword);
    }

    /// <summary>
    /// Rebuilds deviceListView. When no exception escapes, it sets devicesLoaded, the flag
    /// SaveMobileDevices checks before writing devices back. On an exception it shows the message
    /// in an error box and returns false without setting the flag.
    /// </summary>
    private bool LoadMobileDevices()
    {
        deviceListView.Items.Clear();
        try
        {
            MonitorAgent.Monitor.Types.MobileDevice[] mobileDevices = null;
            if (mobileDevices != null)
            {
                foreach (MonitorAgent.Monitor.Types.MobileDevice mobileDevice in mobileDevices)
                {
                    AddMobileDeviceItem(mobileDevice);
                }
            }
        }
        catch (Exception ex)
        {
            // The caption comes from a resource string, and the exception's own message is shown
            // as the text.
            MessageBox.Show(ex.Message, StringResources.GetString(-1342536369), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        devicesLoaded = true;
        return true;
    }

    /// <summary>
    /// Fills deviceListView from the stored MobileDevices and sets the authorized-only checkbox
    /// from its setting. A null device list leaves the view empty. Unlike LoadMobileDevices, this
    /// does not set devicesLoaded.
    /// </summary>
    private void LoadAllowedDevices()
    {
        deviceListView.Items.Clear();
        authorizedDevicesOnlyCheckBox.Checked = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.AllowOnlyAutorizedDevices;
        eventLogList.BeginUpdate();
        List<MonitorAgent.Monitor.Types.MobileDevice> mobileDevices = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.MobileDevices;
        if (mobileDevices != null)
        {
            foreach (MonitorAgent.Monitor.Types.MobileDevice mobileDevice in mobileDevices)
            {
                AddMobileDeviceItem(mobileDevice);
            }
        }
        eventLogList.EndUpdate();
    }

    /// <summary>
    /// Adds one row with the decoded name, a description subitem and image index 0. The Tag holds
    /// the device object, which is what SaveMobileDevices collects.
    /// </summary>
    private void AddMobileDeviceItem(MonitorAgent.Monitor.Types.MobileDevice mobileDevice)
    {
        // HTML entities in the stored name are decoded only for display, e.g. "A&amp;B" shows as
        // "A&B". The Tag keeps the original object, so saving writes the undecoded name back.
        string d = HttpUtility.HtmlDecode(mobileDevice.Name);
        string e = mobileDevice.Description;
        ListViewItem i = new ListViewItem(d, 0);
        i.SubItems.Add(e);
        i.Tag = mobileDevice;
        deviceListView.Items.Add(i);
    }

    /// <summary>
    /// Rebuilds the filter list from settings, calling AddEventFilter with false as its second
    /// argument, then refreshes the filter buttons. It expects a non-null list because it
    /// enumerates the setting directly.
    /// </summary>
    public void LoadEventLogFilters()
    {
        eventLogFilterListView.Items.Clear();
        List<MonitorAgent.Monitor.Types.EventLogFilter> eventLogFilters = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EventLogFilters;
        foreach (MonitorAgent.Monitor.Types.EventLogFilter eventLogFilter in eventLogFilters)
        {
            AddEventFilter(eventLogFilter, false);
        }
        UpdateEventFilterButtons();
    }

    /// <summary>
    /// Writes back a new list built from each row's Tag in view order. Every Tag must be an
    /// EventLogFilter or the cast throws InvalidCastException. An empty view stores an empty list,
    /// not null.
    /// </summary>
    public void SaveEventLogFilters()
    {
        List<MonitorAgent.Monitor.Types.EventLogFilter> eventLogFilters = new List<MonitorAgent.Monitor.Types.EventLogFilter>();
        foreach (ListViewItem lvi in eventLogFilterListView.Items)
        {
            eventLogFilters.Add((MonitorAgent.Monitor.Types.EventLogFilter)lvi.Tag);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EventLogFilters = eventLogFilters;
    }

    /// <summary>
    /// Shows stored hardware parameters in networkList. With intancesDropList false, every
    /// parameter is shown. With true, only those that HasHardwareValue finds in the current
    /// hardware info are shown. Filtered-out parameters are not in the view, and
    /// SaveHardwareParameters stores only the rows the view holds.
    /// </summary>
    public void LoadHardwareParameters(bool intancesDropList)
    {
        networkList.Items.Clear();
        List<MonitorAgent.Monitor.Types.HardwareParameter> hardwareParameters = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.HardwareParameters;
        foreach (MonitorAgent.Monitor.Types.HardwareParameter hardwareParameter in hardwareParameters)
        {
            bool display = true;
            if (intancesDropList)
            {
                display = HasHardwareValue(hardwareParameter);
            }
            if (display)
            {
                AddHardwareItem(hardwareParameter, false);
            }
        }
        UpdateHardwareButtons();
    }

    /// <summary>
    /// Returns true only when the hardware info has a device whose Identifier equals the
    /// parameter's DeviceIdentifier, and that device has a value with the matching ValueIdentifier.
    /// Example: parameter (device X, value T) matches device X with values [T, U], but device X
    /// with only [U] gives false.
    /// </summary>
    private bool HasHardwareValue(MonitorAgent.Monitor.Types.HardwareParameter hardwareParameter)
    {
        // GetHardwareInfo is called afresh for every parameter checked, so filtered loading calls
        // it once per stored parameter. Null info gives false, which hides every parameter.
        MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo = GetHardwareInfo();
        if (hardwareInfo == null)
        {
            return false;
        }
        foreach (MonitorAgent.Monitor.Types.HardwareDevice device in hardwareInfo.HardwareDevices)
        {
            // Several devices may share an identifier, so the search goes on through all of them
            // until some value matches.
            if (device.Identifier == hardwareParameter.DeviceIdentifier)
            {
                foreach (MonitorAgent.Monitor.Types.HardwareValue value in device.Values)
                {
                    if (value.Identifier == hardwareParameter.ValueIdentifier)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the hardware parameter setting from every networkList row's Tag, in view order.
    /// Each Tag must be a HardwareParameter.
    /// </summary>
    public void SaveHardwareParameters()
    {
        List<MonitorAgent.Monitor.Types.HardwareParameter> hardwareParameters = new List<MonitorAgent.Monitor.Types.HardwareParameter>();
        foreach (ListViewItem lvi in networkList.Items)
        {
            hardwareParameters.Add((MonitorAgent.Monitor.Types.HardwareParameter)lvi.Tag);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.HardwareParameters = hardwareParameters;
    }

    /// <summary>
    /// Rebuilds sharesList from the stored ping responses, then refreshes the ping buttons. It
    /// expects a non-null list.
    /// </summary>
    public void LoadPingResponses()
    {
        sharesList.Items.Clear();
        List<MonitorAgent.Monitor.Types.PingResponse> devicesPingResponses = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.DevicesPingResponses;
        foreach (MonitorAgent.Monitor.Types.PingResponse devicePingResponse in devicesPingResponses)
        {
            AddPingItem(devicePingResponse, false);
        }
        UpdatePingButtons();
    }

    /// <summary>
    /// Stores every sharesList row's PingResponse Tag, in view order, as a new list.
    /// </summary>
    public void SavePingResponses()
    {
        List<MonitorAgent.Monitor.Types.PingResponse> devicesPingResponses = new List<MonitorAgent.Monitor.Types.PingResponse>();
        foreach (ListViewItem lvi in sharesList.Items)
        {
            devicesPingResponses.Add((MonitorAgent.Monitor.Types.PingResponse)lvi.Tag);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.DevicesPingResponses = devicesPingResponses;
    }

    /// <summary>
    /// Rebuilds sqlList from the stored certificates and refreshes its buttons. It expects a
    /// non-null list.
    /// </summary>
    public void LoadSslCertificates()
    {
        sqlList.Items.Clear();
        List<MonitorAgent.Monitor.Types.SSLCertificate> certificates = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SSLCertificates;
        foreach (MonitorAgent.Monitor.Types.SSLCertificate certificate in certificates)
        {
            AddSslCertificate(certificate);
        }
        UpdateSslCertificateButtons();
    }

    /// <summary>
    /// Stores every sqlList row's SSLCertificate Tag as a new list.
    /// </summary>
    public void SaveSslCertificates()
    {
        List<MonitorAgent.Monitor.Types.SSLCertificate> certificates = new List<MonitorAgent.Monitor.Types.SSLCertificate>();
        foreach (ListViewItem lvi in sqlList.Items)
        {
            certificates.Add((MonitorAgent.Monitor.Types.SSLCertificate)lvi.Tag);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SSLCertificates = certificates;
    }

    /// <summary>
    /// Rebuilds performanceList from the stored URLs and refreshes its buttons. It expects a
    /// non-null list.
    /// </summary>
    public void LoadWebUrls()
    {
        performanceList.Items.Clear();
        List<MonitorAgent.Monitor.Types.WebUrl> urls = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.Urls;
        foreach (MonitorAgent.Monitor.Types.WebUrl url in urls)
        {
            AddWebUrl(url);
        }
        UpdateWebUrlButtons();
    }

    /// <summary>
    /// Stores every performanceList row's WebUrl Tag as a new list.
    /// </summary>
    public void SaveWebUrls()
    {
        List<MonitorAgent.Monitor.Types.WebUrl> urls = new List<MonitorAgent.Monitor.Types.WebUrl>();
        foreach (ListViewItem lvi in performanceList.Items)
        {
            urls.Add((MonitorAgent.Monitor.Types.WebUrl)lvi.Tag);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.Urls = urls;
    }

    /// <summary>
    /// Any control wired to this handler commits all settings at once instead of waiting for Apply
    /// or OK.
    /// </summary>
    private void OnSettingsChanged(object sender, EventArgs e)
    {
        SaveRuntimeSettings();
    }

    /// <summary>
    /// Copies the control values into RuntimeSettings, then calls each section's Save method,
    /// updates the per-user task and clears the pending-change state. Numeric values are cast from
    /// decimal to int, which truncates toward zero; for example, 2.9 becomes 2.
    /// </summary>
    private void SaveRuntimeSettings()
    {
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.AccountUsername = serverTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.AccountPassword = MonitorAgent.Monitor.Configuration.SecureTextBox.GetSecureText(serverPasswordBox.SecureText);
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ComputerName = computerNameTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.GroupName = groupNameTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableLock = enableLockCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableLogoff = enableLogoffCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableRestart = enableRestartCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableShutDown = enableShutDownCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnablePowerOff = enablePowerOffCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSuspend = enableSuspendCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableHibernate = enableHibernateCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ForceLogoff = forceLogoffCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ForceRestart = forceRestartCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ForceShutDown = forceShutDownCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ForcePowerOff = forcePowerOffCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ForceSuspend = forceSuspendCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ForceHibernate = forceHibernateCheckBox.Checked;
        // The computer name is read back right after it is stored, so the text box shows whatever
        // the ComputerName property returns, including any change its setter makes.
        computerNameTextBox.Text = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ComputerName;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseCustomServer = secureConnectionCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.CustomServerAddress = agentTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ExcludeKnownSystemProcesses = excludeSystemProcessesCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EventsPerPage = (int)eventsPerPageNumeric.Value;
        // A checked metric radio button maps to ISQ. Any other state, including neither radio
        // button being checked, stores US.
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UnitOfMeasure = metricUnitsRadioButton.Checked ? MonitorAgent.Monitor.Types.UnitOfMeasure.ISQ : MonitorAgent.Monitor.Types.UnitOfMeasure.US;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationWhenOffline = offlineNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationWhenIPChanged = ipChangedNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnStartUp = startUpNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnShutDown = shutDownNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnSuspend = suspendNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnWakeUp = wakeUpNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnLowBattery = lowBatteryNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnServiceStop = serviceStopNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.NotificationOnServiceStopMinutes = (int)serviceStopMinutesNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnLowMemory = lowMemoryNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.LowMemoryPercentage = (int)lowMemoryPercentageNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnCPUUsage = cpuUsageNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.CPUUsagePercentage = (int)cpuUsagePercentageNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.CPUUsageTimeInterval = (int)cpuUsageIntervalNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnBelowCPUUsage = belowCpuUsageNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.BelowCPUUsagePercentage = (int)belowCpuUsagePercentageNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.BelowCPUUsageTimeInterval = (int)belowCpuUsageIntervalNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnLowHDDSpace = lowDiskSpaceNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnUserLogin = userLoginNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnUserLogout = userLogoutNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.MonitorPing = monitorPingCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PingServer = pingServerTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnSSLCertificateExpiration = sslExpirationNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.NotificationOnSSLCertificateExpirationDays = (int)sslExpirationDaysNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnWebSiteNotAvailable = webSiteNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.NotificationOnWebSiteNotAvailableMinutes = (int)webSiteMinutesNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnPortNotAccessible = portNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PortInterval = (int)portIntervalNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.AutoUpdate = autoUpdateCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.IncreaseProcessPriority = parentOptionCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseHighPriority = childOptionCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ErrorReporting = errorReportingCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PluginDebugLog = pluginDebugLogCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.MonitorHyperV = monitorHyperVCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.KeepHardwareHistory = keepHardwareHistoryCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnEventLogFilters = eventLogNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnHardware = hardwareNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnDevicesPingResponses = pingResponseNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnWindowsUpdates = windowsUpdatesNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnApplicationInstall = appInstallNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnApplicationUninstall = appUninstallNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnUSBDeviceInsert = usbInsertNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnUSBDeviceRemove = usbRemoveNotificationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.OptimizeMemory = optimizeMemoryCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.WakeOnWANOverInternet = wakeOnWanCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.WakeOnWANOverInternetPort = (int)wakeOnWanPortNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.MaintenanceSchedule = maintenanceScheduleControl.GetValue();
        
        // Section savers run in this order. Each overwrites its RuntimeSettings entry from the
        // current view, except SaveMobileDevices, which writes only after the devices were loaded.
        SaveHddList();
        SaveServices();
        SaveNetworkInterfaces();
        SavePortList();
        SaveScheduledTasks();
        SaveProxySettings();
        SaveMobileDevices();
        SaveEventLogFilters();
        SaveHardwareParameters();
        SavePingResponses();
        SaveSslCertificates();
        SaveWebUrls();
        SaveGeneralOptions();
        SaveAdSettings();
        SaveExchangeSettings();
        SaveVMwareSettings();
        SaveFolderSettings();
        SaveTaskSettings();
        SaveFilterSettings();
        SavePerformanceCounters();
        SavePerformanceCounterConditions();
        SaveProcessSettings();
        SaveSqlServerSettings();
        // Rules come as a whole from the rules control, not from a list view.
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.Rules = rulesControl.GetRules();
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.FileBrowsingEnabled = fileBrowsingCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.FileBrowsingIncludeHiddenFolders = hiddenFoldersCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.FileBrowsingIncludeHiddenFiles = hiddenFilesCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.FilePreviewEnabled = filePreviewCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailFilesEnabled = emailFilesCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ZipEmailedFile = zipEmailedFileCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.FileDeleteEnabled = fileDeleteCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailServerAddress = emailServerTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailServerPort = (int)emailPortNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailUseSSL = emailSslCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailAccountUsername = emailUsernameTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailAccountPassword = MonitorAgent.Monitor.Configuration.SecureTextBox.GetSecureText(emailPasswordBox.SecureText);
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailFromEmailAddress = emailFromAddressTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EmailFromName = emailFromNameTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableLiveScreen = liveScreenCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableWebCam = webCamCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableUserChat = userChatCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableUserSupportRequest = supportRequestCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.DisableUserSessionTask = disableUserSessionCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PowerShellUserImpersonation = impersonationCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PowerShellUserImpersonationUsername = impersonationUserTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PowerShellUserImpersonationPassword = MonitorAgent.Monitor.Configuration.SecureTextBox.GetSecureText(impersonationPasswordBox.SecureText);
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PowerShellUserImpersonationDomain = impersonationDomainTextBox.Text;
        // Display features are saved before the task step below, so they are already stored if the
        // task update throws.
        SaveDisplayFeatures();

        // With user sessions disabled, the task is removed for all users. Otherwise it is added
        // for all users, and the task view is refreshed to show the result.
        if (disableUserSessionCheckBox.Checked)
        {
            ELLEDEX.Monitor.Service.Configuration.DataFactory.RemovePCMonitorTaskToAllUsers(true);
        }
        else
        {
            // The command is a resource prefix, then the corrected directory of the entry
            // executable's location, then a resource suffix.
            string pcMonitorApplication = StringResources.GetString(-1342557154) + MonitorAgent.Framework.Utils.IOOperations.CorrectPath(MonitorAgent.Framework.Utils.IOOperations.ExtractPath(Assembly.GetEntryAssembly().Location)) + StringResources.GetString(-1342557178);
            ELLEDEX.Monitor.Service.Configuration.DataFactory.AddPCMonitorTaskToAllUsers(pcMonitorApplication);
            RefreshUserTasks();
        }

        // Plugins are saved after the task step and before the syslog and PagerDuty fields.
        SavePlugins();
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslog = syslogCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SyslogServer = syslogServerTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SyslogPort = (int)syslogPortNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogReport = syslogReportCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SyslogReportIntervalMinutes = (int)syslogIntervalNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogProcessorReport = syslogProcessorCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogMemoryReport = syslogMemoryCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogDiskReport = syslogDiskCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogUsersReport = syslogUsersCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogNetworkReport = syslogNetworkCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogPingReport = syslogPingCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnableSyslogPingResponseReport = syslogPingResponseCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.EnablePagerDuty = pagerDutyCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PagerDutyServiceKey = pagerDutyKeyTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PagerDutyCriticalNotifications = pagerDutyCriticalCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PagerDutyElevatedNotifications = pagerDutyElevatedCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PagerDutyNormalNotifications = pagerDutyNormalCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PagerDutyLowNotifications = pagerDutyLowCheckBox.Checked;

        // These flags are cleared last, so a failure in any earlier step leaves Apply enabled and
        // settingsChanged true, and the changes stay pending.
        applyButton.Enabled = false;
        settingsChanged = false;
    }

    /// <summary>
    /// Counters come from the tree's leaf level through GetCounters, and the history flag comes
    /// from its checkbox.
    /// </summary>
    private void SavePerformanceCounters()
    {
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PerformanceCounters = GetCounters();
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.KeepPerformanceCountersHistory = keepCountersHistoryCheckBox.Checked;
    }

    /// <summary>
    /// Rebuilds conditionTree from the stored counters through AddCounters. GetCounters later
    /// expects the category, instance and counter levels it builds.
    /// </summary>
    private void LoadPerformanceCounters()
    {
        conditionTree.Nodes.Clear();
        AddCounters(ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PerformanceCounters);
        keepCountersHistoryCheckBox.Checked = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.KeepPerformanceCountersHistory;
    }

    /// <summary>
    /// Collects Tags from third-level nodes only, walking category, then instance, then counter in
    /// tree order. A category with no instances, or an instance with no counters, adds nothing, and
    /// deeper nodes are ignored. Each third-level Tag must be a Counter.
    /// </summary>
    private List<MonitorAgent.Monitor.Types.Counter> GetCounters()
    {
        List<MonitorAgent.Monitor.Types.Counter> counters = new List<MonitorAgent.Monitor.Types.Counter>();
        foreach (TreeNode categoryNode in conditionTree.Nodes)
        {
            foreach (TreeNode instanceNode in categoryNode.Nodes)
            {
                foreach (TreeNode counterNode in instanceNode.Nodes)
                {
                    counters.Add((MonitorAgent.Monitor.Types.Counter)counterNode.Tag);
                }
            }
        }
        return counters;
    }

    /// <summary>
    /// Stores the enable flag and the conditions taken from the alertsList rows.
    /// </summary>
    private void SavePerformanceCounterConditions()
    {
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnPerformanceCounters = counterEnabledCheckBox.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PerformanceCounterConditions = GetCounterConditions();
    }

    /// <summary>
    /// Rebuilds alertsList from the stored conditions, sets the enable checkbox and refreshes the
    /// counter buttons. It expects a non-null list.
    /// </summary>
    private void LoadPerformanceCounterConditions()
    {
        alertsList.Items.Clear();
        foreach (MonitorAgent.Monitor.Types.CounterCondition counterCondition in ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PerformanceCounterConditions)
        {
            AddCounterCondition(counterCondition);
        }
        counterEnabledCheckBox.Checked = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.SendNotificationOnPerformanceCounters;
        UpdateCounterButtons();
    }

    /// <summary>
    /// Returns the CounterCondition Tag of every alertsList row, in view order.
    /// </summary>
    private List<MonitorAgent.Monitor.Types.CounterCondition> GetCounterConditions()
    {
        List<MonitorAgent.Monitor.Types.CounterCondition> performanceCounterConditions = new List<MonitorAgent.Monitor.Types.CounterCondition>();
        foreach (ListViewItem lvi in alertsList.Items)
        {
            performanceCounterConditions.Add((MonitorAgent.Monitor.Types.CounterCondition)lvi.Tag);
        }
        return performanceCounterConditions;
    }

    /// <summary>
    /// Saves every cpuList row as a PortStatus, whether or not it is checked.
    /// </summary>
    private void SavePortList()
    {
        List<MonitorAgent.Monitor.Types.PortStatus> portList = new List<MonitorAgent.Monitor.Types.PortStatus>();
        foreach (ListViewItem lvi in cpuList.Items)
        {
            MonitorAgent.Monitor.Types.PortStatus portStatus = (MonitorAgent.Monitor.Types.PortStatus)lvi.Tag;
            portList.Add(portStatus);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.PortList = portList;
    }

    /// <summary>
    /// Saves every serviceList row's Tag as an HDDLimit.
    /// </summary>
    private void SaveHddList()
    {
        List<MonitorAgent.Monitor.Types.HDDLimit> hddList = new List<MonitorAgent.Monitor.Types.HDDLimit>();
        foreach (ListViewItem lvi in serviceList.Items)
        {
            hddList.Add((MonitorAgent.Monitor.Types.HDDLimit)lvi.Tag);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.HDDList = hddList;
    }

    /// <summary>
    /// Unlike the savers above, this counts only checked rows and stores only their ServiceName
    /// strings as an array. Example: three services with two checked stores a two-element array,
    /// and none checked stores an empty array.
    /// </summary>
    private void SaveServices()
    {
        List<string> services = new List<string>();
        foreach (ListViewItem lvi in eventLogList.CheckedItems)
        {
            ServiceController serviceController = (ServiceController)lvi.Tag;
            services.Add(serviceController.ServiceName);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.Services = services.ToArray();
    }

    /// <summary>
    /// Stores the Ids of checked interfaces as an array, never null. After a save,
    /// LoadNetworkInterfaces2 therefore takes its matching branch instead of its all-checked
    /// branch, even when every item was checked.
    /// </summary>
    private void SaveNetworkInterfaces()
    {
        List<string> networkInterfaces = new List<string>();
        foreach (ListViewItem lvi in processList.CheckedItems)
        {
            NetworkInterface networkInterface = (NetworkInterface)lvi.Tag;
            networkInterfaces.Add(networkInterface.Id);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.NetworkInterfaces = networkInterfaces.ToArray();
    }

    /// <summary>
    /// Checked diskList rows are stored by their Task.Path.
    /// </summary>
    private void SaveScheduledTasks()
    {
        List<string> scheduledTasks = new List<string>();
        foreach (ListViewItem lvi in diskList.CheckedItems)
        {
            MonitorAgent.Monitor.Types.Task task = (MonitorAgent.Monitor.Types.Task)lvi.Tag;
            scheduledTasks.Add(task.Path);
        }
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ScheduledTasks = scheduledTasks.ToArray();
    }

    /// <summary>
    /// Three radio buttons reduce to two flags. noProxy checked stores both as false, which
    /// LoadProxySettings maps back to noProxy.
    /// </summary>
    private void SaveProxySettings()
    {
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseProxyServer = useProxyRadioButton.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.UseDefaultSystemProxySettings = directConnectRadioButton.Checked;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerName = proxyHostTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerPort = (int)proxyPortNumeric.Value;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerUsername = proxyUserTextBox.Text;
        ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.ProxyServerPassword = MonitorAgent.Monitor.Configuration.SecureTextBox.GetSecureText(proxyPasswordBox.SecureText);
    }

    /// <summary>
    /// Guarded by devicesLoaded. Until LoadMobileDevices succeeds, neither the authorized-only flag
    /// nor the device list is written, so the stored devices are kept rather than replaced by the
    /// view's contents.
    /// </summary>
    private void SaveMobileDevices()
    {
        if (devicesLoaded)
        {
            ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.AllowOnlyAutorizedDevices = authorizedDevicesOnlyCheckBox.Checked;
            List<MonitorAgent.Monitor.Types.MobileDevice> mobileDevices = new List<MonitorAgent.Monitor.Types.MobileDevice>();
            foreach (ListViewItem lvi in deviceListView.Items)
            {
                mobileDevices.Add((MonitorAgent.Monitor.Types.MobileDevice)lvi.Tag);
            }
            ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.MobileDevices = mobileDevices;
        }
    }

    /// <summary>
    /// Checks every row in eventLogList.
    /// </summary>
    private void OnSelectAllClicked(object sender, EventArgs e)
    {
        SetServiceItemsChecked(true);
    }

    /// <summary>
    /// Sets every row in eventLogList to c. MarkChanged is called only for rows whose state
    /// actually flips, so if all rows already match, nothing is marked changed. The count label is
    /// refreshed either way.
    /// </summary>
    private void SetServiceItemsChecked(bool c)
    {
        foreach (ListViewItem lvi in eventLogList.Items)
        {
            if (lvi.Checked != c)
            {
                lvi.Checked = c;
                MarkChanged();
            }
        }
        UpdateCheckedCountLabel();
    }

    /// <summary>
    /// Unchecks every row in eventLogList through the same path.
    /// </summary>
    private void OnClearServicesClicked(object sender, EventArgs e)
    {
        SetServiceItemsChecked(false);
    }

    /// <summary>
    /// Marks a change and then recomputes every dependent control state.
    /// </summary>
    private void OnServiceItemChanged(object sender, EventArgs e)
    {
        MarkChanged();
        UpdateControlStates();
    }

    private void OnNotificationChanged(object sender, EventArgs e)
    {
        MarkChanged();
        UpdateControlStates();
    }

    /// <summary>
    /// Recomputes enabled, visible and text states from current control values and from the
    /// DebugLog and read-only settings. It is safe to call repeatedly because it only assigns
    /// states.
    /// </summary>
    private void UpdateControlStates()
    {
        // The account buttons and configFileButton are enabled only when both the trimmed username
        // and the trimmed password have at least 6 characters. For example, "user1" (5 characters)
        // keeps them disabled even with a long password. The password length is read through the
        // secure box's Control.Text.
        configFileButton.Enabled = accountButton1.Enabled = accountButton2.Enabled = accountButton3.Enabled = accountButton4.Enabled = accountButton5.Enabled = (serverTextBox.Text.Trim().Length >= 6) && (((Control)serverPasswordBox).Text.Trim().Length >= 6);
        proxySettingsPanel.Enabled = useProxyRadioButton.Checked;
        authorizedDevicesPanel.Enabled = authorizedDevicesOnlyCheckBox.Checked;
        agentTextBox.Enabled = secureConnectionCheckBox.Checked;
        existingAccountPanel.Enabled = existingAccountRadio.Checked;
        newAccountPanel.Enabled = newAccountRadio.Checked;
        // The note shows only when both file browsing and authorized-only devices are checked.
        fileBrowsingNoteLabel.Visible = fileBrowsingCheckBox.Checked && authorizedDevicesOnlyCheckBox.Checked;
        UpdateServiceStatusView();
        UpdateTreeButtonState();
        // Button and status texts are built from resource strings chosen by the DebugLog setting.
        debugLogButton.Text = (ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.DebugLog ? StringResources.GetString(-1342557152) : StringResources.GetString(-1342557133)) + StringResources.GetString(-1342557098);
        debugLogStatusLabel.Text = StringResources.GetString(-1342557112) + (ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.DebugLog ? StringResources.GetString(-1342557291) : StringResources.GetString(-1342557085));
        // The plugin debug option can be changed only while DebugLog is on.
        pluginDebugLogCheckBox.Enabled = ELLEDEX.Monitor.Service.Configuration.RuntimeSettings.DebugLog;
        // IsConfigurationReadOnly is evaluated again for each control. When it returns true, the
        // notice shows and the editable controls are hidden.
        configFileNoticeLabel.Visible = IsConfigurationReadOnly();
        editableControl1.Visible = !IsConfigurationReadOnly();
        editableControl2.Visible = !IsConfigurationReadOnly();
        editableControl3.Visible = !IsConfigurationReadOnly();
        editableControl4.Visible = !IsConfigurationReadOnly();
        editableControl5.Visible = !IsConfigurationReadOnly();
        editableControl6.Visible = !IsConfigurationReadOnly();
        editableControl7.Visible = !IsConfigurationReadOnly();
        editableControl8.Visible = !IsConfigurationReadOnly();
        editableControl9.Visible = !IsConfigurationReadOnly();
        editableControl10.Visible = !IsConfigurationReadOnly();
        editableControl11.Visible = !IsConfigurationReadOnly();
        editableControl12.Visible = !IsConfigurationReadOnly();
        editableControl13.Visible = !IsConfigurationReadOnly();
        configFileButton.Text = IsConfigurationReadOnly() ? StringResources.GetString(-1342557282) : StringResources.GetString(-1342517529);
        // Disabling user sessions forces the four session features off as well as disabling them.
        // Re-enabling sessions re-enables those features but leaves them unchecked.
        if (disableUserSessionCheckBox.Checked)
        {
            enableLockCheckBox.Checked = false;
            liveScreenCheckBox.Checked = false;
            userChatCheckBox.Checked = false;
            supportRequestCheckBox.Checked = false;
        }
        enableLockCheckBox.Enabled = !disableUserSessionCheckBox.Checked;
        liveScreenCheckBox.Enabled = !disableUserSessionCheckBox.Checked;
        userChatCheckBox.Enabled = !disableUserSessionCheckBox.Checked;
        supportRequestCheckBox.Enabled = !disableUserSessionCheckBox.Checked;
        // The syslog server and port follow syslogCheckBox. The port is switched through both
        // ReadOnly and Enabled.
        syslogServerTextBox.Enabled = syslogCheckBox.Checked;
        syslogPortNumeric.ReadOnly = !syslogCheckBox.Checked;
        syslogPortNumeric.Enabled = syslogCheckBox.Checked;
        syslogReportCheckBox.Enabled = syslogCheckBox.Checked;
        // The report interval and the seven report checkboxes need both syslog and reporting
        // checked. For example, syslog on with reporting off leaves them all disabled.
        syslogIntervalNumeric.ReadOnly = !syslogCheckBox.Checked || !syslogReportCheckBox.Checked;
        syslogIntervalNumeric.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogProcessorCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogMemoryCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogDiskCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogUsersCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogNetworkCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogPingCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        syslogPingResponseCheckBox.Enabled = syslogCheckBox.Checked && syslogReportCheckBox.Checked;
        // The PagerDuty key and severity checkboxes follow pagerDutyCheckBox.
        pagerDutyKeyTextBox.Enabled = pagerDutyCheckBox.Checked;
        pagerDutyCriticalCheckBox.Enabled = pagerDutyCheckBox.Checked;
        pagerDutyElevatedCheckBox.Enabled = pagerDutyCheckBox.Checked;
        pagerDutyNormalCheckBox.Enabled = pagerDutyCheckBox.Checked;
        pagerDutyLowCheckBox.Enabled = pagerDutyCheckBox.Checked;
    }

    /// <summary>
    /// Remove is enabled only while a tree node is selected.
    /// </summary>
    private void UpdateTreeButtonState()
    {
        removeCounterButton.Enabled = (conditionTree.SelectedNode != null);
    }

    /// <summary>
    /// Sets okClicked before saving, then commits the settings, runs PromptStartService and closes
    /// the form. If SaveRuntimeSettings throws, the form stays open.
    /// </summary>
    private void OnOkClicked(object sender, EventArgs e)
    {
        okClicked = true;
        SaveRuntimeSettings();
        PromptStartService();
        Close();
    }
}
