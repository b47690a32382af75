using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

using MonitorAgent.Monitor.Types;
using MonitorAgent.Monitor.Configuration;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Service.Configuration.Management;
using MonitorAgent.Framework.Utils;
using MonitorAgent.Monitor.Manager;

public sealed partial class MonitorSettingsForm : Form
{
    #region Ports

    private void AddPortItem(PortStatus status, bool selectAdded)
    {
        ListViewItem li=this.cpuList.Items.Add(status.Name,8);
        li.SubItems.Add(status.Number.ToString());
        li.SubItems.Add(status.ProtocolType==PortProtocolType.Tcp?"TCP":"UDP");
        li.SubItems.Add(status.LocalComputer ? "Yes" : status.RemoteComputer);
        li.Tag = status;
        
        if (selectAdded)
        {
            cpuList.SelectedItems.Clear();
            li.Selected = true;
            li.Focused = true;
            UpdatePortButtons();
        }
    }

    private void UpdatePortButtons()
    {
        this.btnEditPortStatus.Enabled = this.cpuList.SelectedItems.Count == 1;
        this.btnRemovePortStatus.Enabled = this.cpuList.SelectedItems.Count > 0;
        this.btnMovePortStatusUp.Enabled = cpuList.SelectedItems.Count == 1 && cpuList.SelectedItems[0].Index > 0;
        this.btnMovePortStatusDown.Enabled = cpuList.SelectedItems.Count == 1 && cpuList.SelectedItems[0].Index < cpuList.Items.Count - 1;
    }

    private void OnRemovePortClick(object sender, EventArgs e)
    {
        foreach (ListViewItem li in this.cpuList.SelectedItems)
            this.cpuList.Items.Remove(li);

        MarkChanged();
        UpdatePortButtons();
    }

    private void OnEditPortClick(object sender, EventArgs e)
    {
        EditSelectedPort();
    }

    private void EditSelectedPort()
    {
        if (this.cpuList.SelectedItems.Count != 1)
            return;

        ListViewItem li=this.cpuList.SelectedItems[0];

        using (PortStatusForm f=new PortStatusForm((PortStatus)li.Tag))
            if (f.ShowDialog() == DialogResult.OK)
            {
                li.Text = f.GetPortStatus().Name;
                li.SubItems[1].Text = f.GetPortStatus().Number.ToString();
                li.SubItems[2].Text=f.GetPortStatus().ProtocolType==PortProtocolType.Tcp?"TCP":"UDP";
                li.SubItems[3].Text = f.GetPortStatus().LocalComputer ? "Yes" : f.GetPortStatus().RemoteComputer;
                li.Tag = f.GetPortStatus();
                MarkChanged();
            }
    }

    private void OnPortItemActivated(object sender, EventArgs e)
    {
        EditSelectedPort();
    }

    private void OnPortSelectionChanged(object sender, EventArgs e)
    {
        UpdatePortButtons();
    }

    private void OnAdsCheckedChanged(object sender, EventArgs e)
    {
        numMonitorEntriesNum.Enabled = cbMonitorEntriesNum.Checked;
        numMonitorEntriesNum.ReadOnly = !cbMonitorEntriesNum.Checked;
        MarkChanged();
    }

    private void OnSettingChanged(object sender, EventArgs e)
    {
        MarkChanged();
    }

    #endregion

    #region Event Logs

    private void OnEventFilterOptionChanged(object sender, EventArgs e)
    {
        MarkChanged();
        UpdateEventFilterButtons();
    }

    private void UpdateEventFilterButtons()
    {
        eventLogFilterListView.Enabled = btnAddEventLog.Enabled = cbCustomEventLogs.Checked;
        btnEditEvents.Enabled = cbCustomEventLogs.Checked && eventLogFilterListView.SelectedItems.Count == 1;
        btnRemoveEvents.Enabled = cbCustomEventLogs.Checked && !(eventLogFilterListView.SelectedItems.Count < 1);
    }

    private void OnEventFilterListChanged(object sender, EventArgs e)
    {
        UpdateEventFilterButtons();
    }

    private bool AddEventFilter(EventLogFilter filter)
    {
        return AddEventFilter(filter, false);
    }

    private bool AddEventFilter(EventLogFilter filter, bool selectAdded)
    {
        if (IsDuplicateEventFilter(filter))
            return false;

        ListViewItem li = this.eventLogFilterListView.Items.Add(filter.Name, 9);
        li.SubItems.Add(GetSourceNames(filter));
        li.SubItems.Add(GetEventTypeNames(filter));
        li.SubItems.Add(GetKeywordText(filter));
        li.Tag = filter;

        if (selectAdded)
        {
            eventLogFilterListView.SelectedItems.Clear();
            li.Selected = true;
            li.Focused = true;
            li.EnsureVisible();
            MarkChanged();
        }

        return true;
    }

    private bool IsDuplicateEventFilter(EventLogFilter filter)
    {
        if (filter == null)
            return false;

        foreach (ListViewItem li in eventLogFilterListView.Items)
        {
            EventLogFilter f = (EventLogFilter)li.Tag;
            if (f.UniqueHash() == filter.UniqueHash())
                return true;
        }

        return false;
    }

    private string GetSourceNames(EventLogFilter filter)
    {
        string sourcesString = string.Empty;
        string name;

        // for sources, recreate the source name
        foreach (string sourceGuid in filter.SourceIdentifiers)
        {
            name = GetSourceName(sourceGuid);
            if (name.Trim().Length > 0)
            {
                if (sourcesString.Trim().Length > 0)
                    sourcesString += ", ";
                sourcesString += GetSourceName(sourceGuid);
            }
        }

        return sourcesString;
    }

    private static string GetEventTypeNames(EventLogFilter filter)
    {
        // for event types, recreate the values
        string eventTypes = string.Empty;
        foreach (System.Diagnostics.EventLogEntryType elet in filter.EventTypes)
        {
            if (eventTypes.Length > 0)
                eventTypes += ", ";

            if (elet == System.Diagnostics.EventLogEntryType.Error)
                eventTypes += "Error";
            else if (elet == System.Diagnostics.EventLogEntryType.Warning)
                eventTypes += "Warning";
            else if (elet == System.Diagnostics.EventLogEntryType.Information)
                eventTypes += "Information";
            else if (elet == System.Diagnostics.EventLogEntryType.SuccessAudit)
                eventTypes += "Success Audit";
            else if (elet == System.Diagnostics.EventLogEntryType.FailureAudit)
                eventTypes += "Failure Audit";
        }

        return eventTypes;
    }

    private static string GetKeywordText(EventLogFilter filter)
    {
        string keywords = string.Empty;
        foreach (string keyword in filter.Keywords)
        {
            if (keywords.Length > 0)
                keywords += ", ";
            keywords += keyword;
        }

        return keywords;
    }

    private string GetSourceName(string sourceGuid)
    {
        foreach (EventLogSource source in eventLogSources)
        {
            if (source.Identifier == sourceGuid)
                return source.Name;
        }

        return string.Empty;
    }

    private void OnAddEventFilterClick(object sender, EventArgs e)
    {
        using (EventLogFilterForm f = new EventLogFilterForm(this.eventLogSources, GetEventLogFilters()))
            if (f.ShowDialog() == DialogResult.OK)
                this.AddEventFilter(f.BuildFilter(), true);
    }

    private void EditSelectedEventFilter()
    {
        if (eventLogFilterListView.SelectedItems.Count != 1)
            return;

        ListViewItem li = eventLogFilterListView.SelectedItems[0];

        using (EventLogFilterForm f = new EventLogFilterForm(this.eventLogSources,(EventLogFilter)li.Tag, GetEventLogFilters()))
            if (f.ShowDialog() == DialogResult.OK)
            {
                li.Text = f.BuildFilter().Name;
                li.SubItems[1].Text = GetSourceNames(f.BuildFilter());
                li.SubItems[2].Text = GetEventTypeNames(f.BuildFilter());
                li.SubItems[3].Text = GetKeywordText(f.BuildFilter());
                li.Tag = f.BuildFilter();
                MarkChanged();
            }
    }

    private void OnRemoveEventFilterClick(object sender, EventArgs e)
    {
        if (eventLogFilterListView.SelectedItems.Count >= 1)
        {
            foreach (ListViewItem li in eventLogFilterListView.SelectedItems)
                eventLogFilterListView.Items.Remove(li);

            UpdateEventFilterButtons();

            this.MarkChanged();
        }
    }

    private void OnEventFilterDoubleClick(object sender, EventArgs e)
    {
        EditSelectedEventFilter();
    }

    private void OnEditEventFilterClick(object sender, EventArgs e)
    {
        EditSelectedEventFilter();
    }

    #endregion

    #region Hardware

    private void OnHardwareListChanged(object sender, EventArgs e)
    {
        MarkChanged();
        UpdateHardwareButtons();
    }

    private void UpdateHardwareButtons()
    {
        btnAddHWAlert.Enabled = this.networkList.Enabled = this.cbCustomHardwareStatus.Checked;
        btnEditHWAlert.Enabled = this.cbCustomHardwareStatus.Checked && this.networkList.SelectedItems.Count == 1;
        btnRemoveHWAlert.Enabled = this.cbCustomHardwareStatus.Checked && !(this.networkList.SelectedItems.Count < 1);
    }

    private void AddHardwareItem(HardwareParameter param, bool selectAdded)
    {
        string text = GetDeviceName(param) + " - " + GetValueText(param);
        ListViewItem lvi = this.networkList.Items.Add(text, 11);
        lvi.SubItems.Add( param.Comparator + " " + param.Value.ToString() + " " + GetValueUnitText(param));
        lvi.Tag = param;
        if (selectAdded)
        {
            networkList.SelectedItems.Clear();
            lvi.Selected = true;
            lvi.Focused = true;
            lvi.EnsureVisible();
            MarkChanged();
        }
    }
    
    private void EditSelectedHardwareParameter()
    {
        if (networkList.SelectedItems.Count == 1)
        {
            ListViewItem lvi = networkList.SelectedItems[0];

            using (HardwareParameterForm f = new HardwareParameterForm((HardwareParameter)lvi.Tag,this.GetHardwareInfo(),this.GetUnitOfMeasure()))
                if (f.ShowDialog() == DialogResult.OK)
                {
                    string text = GetDeviceName(f.BuildParameter()) + " - " + GetValueText(f.BuildParameter());
                    lvi.Text = text;
                    lvi.SubItems[1].Text = f.BuildParameter().Comparator + " " + f.BuildParameter().Value.ToString() + " " + GetValueUnitText(f.BuildParameter());
                    lvi.Tag = f.BuildParameter();
                    MarkChanged();
                }
        }
    }

    private UnitOfMeasure GetUnitOfMeasure()
    {
        if (this.rbC.Checked)
            return UnitOfMeasure.Metric;
        
        return UnitOfMeasure.Imperial;
    }

    private string GetValueUnitText(HardwareParameter param)
    {
        HardwareInfo hwInfo = GetHardwareInfo();
        if (hwInfo == null)
            return string.Empty;

        foreach (HardwareDevice dev in hwInfo.HardwareDevices)
        {
            if (dev.Identifier == param.DeviceIdentifier)
            {
                foreach (HardwareValue val in dev.Values)
                {
                    if (val.Identifier == param.ValueIdentifier)
                    {
                        if (val.Type == HardwareValueType.Temperature)
                        {
                            if (this.GetUnitOfMeasure() == UnitOfMeasure.Metric)
                                return "" + (char)176 + "C";
                            return "" + (char)176 + "F";
                        }
                        if (val.Type == HardwareValueType.Percentage)
                        {
                            return "" + (char)37;
                        }
                        return string.Empty;
                    }
                }
            }
        }

        return string.Empty;
    }

    private string GetValueText(HardwareParameter param)
    {
        HardwareValue val = FindHardwareValue(param);
        if (val != null)
            return val.ToString();
        else
            return "Unknown";
    }

    private HardwareValue FindHardwareValue(HardwareParameter param)
    {
        HardwareInfo hwInfo = GetHardwareInfo();
        if (hwInfo == null)
            return null;

        foreach (HardwareDevice dev in hwInfo.HardwareDevices)
        {
            if (dev != null && dev.Identifier == param.DeviceIdentifier)
            {
                foreach (HardwareValue val in dev.Values)
                {

                    if (val != null && val.Identifier == param.ValueIdentifier)
                        return val;
                }
            }
        }

        return null;
    }

    private string GetDeviceName(HardwareParameter param)
    {
        HardwareInfo hwInfo = GetHardwareInfo();
        if (hwInfo == null)
            return "Unknown";

        foreach (HardwareDevice dev in hwInfo.HardwareDevices)
        {
            if (dev != null && dev.Identifier == param.DeviceIdentifier)
            {
                return dev.ToString();
            }
        }

        return "Unknown";
    }

    private HardwareInfo GetHardwareInfo()
    {
        if (this.serverHardwareInfo != null)
            return serverHardwareInfo;

        bool hide = this.splash.Visible == false;
        this.splash.SetDescription("Getting information from server");
        this.splash.Show();
        System.Windows.Forms.Application.DoEvents();

        this.serverHardwareInfo = DataFactory.GetHardwareInfo();
        DataFactory.CloseHardwareInfo();

        if (hide)
            this.splash.Hide();

        return this.serverHardwareInfo;
    }

    private void OnAddHardwareClick(object sender, EventArgs e)
    {
        using (HardwareParameterForm f = new HardwareParameterForm(this.GetHardwareInfo(),this.GetUnitOfMeasure()))
            if (f.ShowDialog() == DialogResult.OK)
                this.AddHardwareItem(f.BuildParameter(), true);
    }

    private void OnEditHardwareClick(object sender, EventArgs e)
    {
        EditSelectedHardwareParameter();
    }

    private void OnRemoveHardwareClick(object sender, EventArgs e)
    {
        if (networkList.SelectedItems.Count >= 1)
        {
            foreach (ListViewItem li in networkList.SelectedItems)
                networkList.Items.Remove(li);

            UpdateHardwareButtons();
            MarkChanged();
        }
    }

    private void OnHardwareItemSelectionChanged(object sender, EventArgs e)
    {
        UpdateHardwareButtons();
    }

    private void OnHardwareDoubleClick(object sender, EventArgs e)
    {
        EditSelectedHardwareParameter();
    }

    private void ConvertHardwareTemperatures()
    {
        HardwareParameter param;
        foreach (ListViewItem li in this.networkList.Items)
        {
            param = (HardwareParameter)li.Tag;
            HardwareValue hwValue = FindHardwareValue(param);
            if (hwValue != null && hwValue.Type == HardwareValueType.Temperature)
            {
                if (this.GetUnitOfMeasure() == UnitOfMeasure.Imperial)
                    param.Value = (int)DataFactory.ConvertCelsiusToFahrenheit(param.Value);
                else if (this.GetUnitOfMeasure() == UnitOfMeasure.Metric)
                    param.Value = (int)DataFactory.ConvertFahrenheitToCelsius(param.Value);

                li.SubItems[1].Text = param.Comparator + " " + param.Value.ToString() + " " + GetValueUnitText(param);
                li.Tag = param;
            }
        }
    }

    #endregion

    #region Ping Hosts

    private void OnAddPingClick(object sender, EventArgs e)
    {
        using (PingResponseForm f = new PingResponseForm())
            if (f.ShowDialog() == DialogResult.OK)
                this.AddPingItem(f.ToPingResponse(), true);
    }

    private void AddPingItem(PingResponse response, bool selectAdded)
    {
        ListViewItem li=this.sharesList.Items.Add(response.Address, 12);
        li.SubItems.Add(response.UseAlias ? response.AliasName : string.Empty);
        li.SubItems.Add(response.GetRuleText());
        li.Tag = response;

        if (selectAdded)
        {
            sharesList.SelectedItems.Clear();
            li.Selected = true;
            li.Focused = true;
            li.EnsureVisible();
            this.MarkChanged();
        }
    }

    private void OnPingListChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
        UpdatePingButtons();
    }

    private void UpdatePingButtons()
    {
        this.sharesList.Enabled=this.btnAddIPAddress.Enabled = this.cbCustomIPAddresses.Checked;
        this.btnEditIPAddress.Enabled = this.cbCustomIPAddresses.Checked && this.sharesList.SelectedItems.Count == 1;
        this.btnRemoveIPAddress.Enabled = this.cbCustomIPAddresses.Checked && !(this.sharesList.SelectedItems.Count < 1);
        this.btnMovePingHostUp.Enabled = cbCustomIPAddresses.Checked && sharesList.SelectedItems.Count == 1 && sharesList.SelectedItems[0].Index > 0;
        this.btnMovePingHostDown.Enabled = cbCustomIPAddresses.Checked && sharesList.SelectedItems.Count == 1 && sharesList.SelectedItems[0].Index < sharesList.Items.Count - 1;
    }

    private void OnPingSelectionChanged(object sender, EventArgs e)
    {
        UpdatePingButtons();
    }

    private void OnRemovePingClick(object sender, EventArgs e)
    {
        if (sharesList.SelectedItems.Count >= 1)
        {
            foreach (ListViewItem li in sharesList.SelectedItems)
                sharesList.Items.Remove(li);

            UpdatePingButtons();

            MarkChanged();
        }
    }

    private void OnEditPingClick(object sender, EventArgs e)
    {
        EditSelectedPing();
    }

    private void EditSelectedPing()
    {
        if (sharesList.SelectedItems.Count == 1)
        {
            ListViewItem li = sharesList.SelectedItems[0];
            using (PingResponseForm f = new PingResponseForm((PingResponse)li.Tag))
                if (f.ShowDialog() == DialogResult.OK)
                {
                    li.Text = f.ToPingResponse().Address;
                    li.SubItems[1].Text = f.ToPingResponse().UseAlias ? f.ToPingResponse().AliasName : string.Empty;
                    li.SubItems[2].Text = f.ToPingResponse().GetRuleText();
                    li.Tag = f.ToPingResponse();
                    MarkChanged();
                }
        }
    }

    private void OnPingDoubleClick(object sender, EventArgs e)
    {
        EditSelectedPing();
    }

    #endregion

    #region IIS

    private void OnIisCheckedChanged(object sender, EventArgs e)
    {
        if (cbMonitorIis.Checked)
        {
            bool ok = this.LoadIisSites(!suppressEvents);
            if (!ok)
                cbMonitorIis.Checked = false;
        }

        UpdateIisOptions();
        this.MarkChanged();
    }

    private void UpdateIisOptions()
    {
        grpIisWebSites.Visible = grpIisAppPools.Visible = cbMonitorIis.Checked;

        if (cbMonitorIis.Checked)
        {
            cbIisAppPoolStop.Enabled = true;
            cbIisWebSiteStop.Enabled = true;
            cbIisWebSiteStop.Checked = RuntimeSettings.SendNotificationOnIISWebSiteStop;
            cbIisAppPoolStop.Checked = RuntimeSettings.SendNotificationOnIISAppPoolStop;
            return;
        }

        cbIisAppPoolStop.Enabled = false;
        cbIisWebSiteStop.Enabled = false;
        cbIisAppPoolStop.Checked = false;
        cbIisWebSiteStop.Checked = false;
    }

    private void OnEmptyEvent(object sender, EventArgs e)
    {
    }

    private void OnWebSiteOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnAppPoolOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnIisNotificationChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnIisLogOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnIisReportOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    #endregion

    #region Active Directory

    private void OnAdMonitorChanged(object sender, EventArgs e)
    {
        if (cbCustomActiveDirectory.Checked)
        {
            bool ok = this.LoadAdDomains(!suppressEvents);
            if (!ok)
                cbCustomActiveDirectory.Checked = false;
        }

        UpdateAdButtons();
        this.MarkChanged();
    }

    private void LoadAdSettings()
    {
        string dn = Factory.GetADInfo();
        if (dn == null)
        {
            cbCustomActiveDirectory.Checked = false;
            this.cbCustomActiveDirectory.Enabled = false;
            RuntimeSettings.MonitorAD = false;
            cbADUserLocked.Checked = false;
            this.cbADRequireChangePasswordOnReset.Checked = RuntimeSettings.ADRequireChangePasswordOnReset;
        }
        else
        {
            this.cbCustomActiveDirectory.Checked = RuntimeSettings.MonitorAD;
            this.cbADRequireChangePasswordOnReset.Checked = RuntimeSettings.ADRequireChangePasswordOnReset;
            this.cbADUserLocked.Checked = RuntimeSettings.SendNotificationOnADUserLocked;
            lblActiveDirectoryDN.Text = "DN of server " + dn + ELLEDEX.Monitor.Service.Configuration.Resources.ActiveDirectory_DnSuffix;
        }

        this.UpdateAdButtons();
    }

    private void SaveAdSettings()
    {
        RuntimeSettings.MonitorAD = cbCustomActiveDirectory.Checked;
        RuntimeSettings.SendNotificationOnADUserLocked = cbADUserLocked.Checked;
        RuntimeSettings.ADRequireChangePasswordOnReset = cbADRequireChangePasswordOnReset.Checked;
    }

    private bool EnsureAdManager()
    {
        return LoadAdDomains(false);
    }

    private bool LoadAdDomains(bool showMessageBox)
    {
        if (this.ldapManager != null)
            return true;

        bool success = true;

        bool hide = this.splash.Visible == false;
        this.splash.SetDescription(ELLEDEX.Monitor.Service.Configuration.Resources.PingMgrForm_CreateLdapManager_GettingActiveDirectory);
        this.splash.Show();
        System.Windows.Forms.Application.DoEvents();

        try
        {
            this.ldapManager = Factory.GetADManager();
            if (this.ldapManager == null)
                throw new Exception(ELLEDEX.Monitor.Service.Configuration.Resources.NotInDomainException);

            this.summaryList.Items.Clear();
            if (this.ldapManager.Domains != null)
            {
                ListViewItem li;
                foreach (ADDomain domain in this.ldapManager.Domains)
                {
                    if (domain != null)
                    {
                        li = this.summaryList.Items.Add(domain.Name + " (" + domain.Mode + ELLEDEX.Monitor.Service.Configuration.Resources.PingMgrForm_CreateLdapManager_Mode, 13);
                        li.Tag = domain;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if(showMessageBox)
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            success = false;
        }

        if (hide)
            this.splash.Hide();

        return success;
    }

    private void UpdateAdButtons()
    {
        rcbMonitorADUser.Visible = cbCustomActiveDirectory.Checked;
        this.gpgRequireChangePasswordOnReset.Visible = cbCustomActiveDirectory.Checked;

        if (cbCustomActiveDirectory.Checked)
        {
            this.cbADUserLocked.Enabled = true;
        }
        else
        {
            this.cbADUserLocked.Enabled = false;
            this.cbADUserLocked.Checked = false;
        }
    }

    private void OnAdOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnAdReportOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnAdEmptyEvent(object sender, EventArgs e)
    {
    }

    #endregion

    #region Import/Export

    private void OnImportSettingsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        importOpenDialog.Title = ELLEDEX.Monitor.Service.Configuration.Resources.Import_Title;
        importOpenDialog.Filter = ELLEDEX.Monitor.Service.Configuration.Resources.Import_Filter;
        importOpenDialog.AutoUpgradeEnabled = false;
        if (importOpenDialog.ShowDialog() == DialogResult.OK)
        {
            try
            {
                this.splash.SetDescription(ELLEDEX.Monitor.Service.Configuration.Resources.Import_ReadingPanda);
                this.splash.Show();
                this.Enabled = false;
                System.Windows.Forms.Application.DoEvents();

                string xml = IOOperations.Read(this.importOpenDialog.FileName);
                PCConfiguration config = PCConfiguration.ConfigurationFromXml(xml);
                
                MonitorAgent.Monitor.Types.ImportSettings ImportSettings = new MonitorAgent.Monitor.Types.ImportSettings();
                if(config.HasExtraOptionsExported())
                {
                    // see if user wants to restore the extra options
                    using (MonitorAgent.Monitor.Configuration.ImportSettings dlg = new MonitorAgent.Monitor.Configuration.ImportSettings(config))
                    {
                        if (dlg.ShowDialog() != DialogResult.OK)
                            return;
                        ImportSettings = dlg.Settings;
                    }
                }

                this.suppressEvents = true;
                RuntimeSettings.SetActiveConfiguration(config, ImportSettings); // set locally
                this.PopulateControls(true); // read data
                this.suppressEvents = false;

                MessageBox.Show(ELLEDEX.Monitor.Service.Configuration.Resources.Import_Success + this.importOpenDialog.FileName, ELLEDEX.Monitor.Service.Configuration.Resources.Export_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Enabled = true;
                this.splash.Hide();
            }
        }
    }

    private void OnExportSettingsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        if (this.isMonitorService && MessageBox.Show(ELLEDEX.Monitor.Service.Configuration.Resources.Export_SaveConfigurationConfirm, ELLEDEX.Monitor.Service.Configuration.Resources.Export_SaveConfigurationTitle,MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            SaveRuntimeSettings();
        }

        using (MonitorAgent.Monitor.Configuration.ExportSettings exportSettings = new MonitorAgent.Monitor.Configuration.ExportSettings())
        {
            if (exportSettings.ShowDialog() != DialogResult.OK) // let user choose what to export
                return;

            this.exportSaveDialog.Title = ELLEDEX.Monitor.Service.Configuration.Resources.Export_Title;
            this.exportSaveDialog.Filter = ELLEDEX.Monitor.Service.Configuration.Resources.Import_Filter;
            this.exportSaveDialog.OverwritePrompt = true;
            this.exportSaveDialog.AutoUpgradeEnabled = false;
            this.exportSaveDialog.FileName = ELLEDEX.Monitor.Service.Configuration.Resources.Export_FileName;

            if (exportSaveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.splash.SetDescription(ELLEDEX.Monitor.Service.Configuration.Resources.Export_ComputingData);
                    this.splash.Show();
                    this.Enabled = false;
                    System.Windows.Forms.Application.DoEvents();

                    PCConfiguration config = RuntimeSettings.GetActiveConfiguration(exportSettings.Settings);
                    string data = PCConfiguration.ConfigurationToXml(config);
                    IOOperations.Write(this.exportSaveDialog.FileName, data);

                    MessageBox.Show(ELLEDEX.Monitor.Service.Configuration.Resources.Export_Success + this.exportSaveDialog.FileName, ELLEDEX.Monitor.Service.Configuration.Resources.Export_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Enabled = true;
                    this.splash.Hide();
                }
            }
        }
    }

    #endregion

    #region Events

    private void OnMailOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailCheckedChanged(object sender, EventArgs e)
    {
        this.numDecimalsLogAbove.ReadOnly = !this.cbDecimalAlerts.Checked;
        this.numDecimalsLogAbove.Enabled = this.cbDecimalAlerts.Checked;
        this.MarkChanged();
    }

    private void OnSmtpCheckedChanged(object sender, EventArgs e)
    {
        this.grpSmtpSettings.Enabled = this.cbUseSmtp.Checked;
        this.UpdateControlStates();
        this.MarkChanged();
    }

    private void OnReportOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnAlertOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnLogOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnAlertCheckedChanged(object sender, EventArgs e)
    {
        this.grpAlertOptions.Enabled = this.cbSendAlerts.Checked;
        this.MarkChanged();
    }

    private void OnGeneralOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailAddressChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailPortChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailSslChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailAuthChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailSubjectChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailBodyChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnSendTestMailClick(object sender, EventArgs e)
    {
        if (this.txtDestinationEmail.Text.Trim().Length == 0)
        {
            MessageBox.Show(MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_AddDestinationEmail);
            return;
        }
        EmailSender emailSender = new EmailSender(txtHost.Text, (int)numPort.Value, cbSSL.Checked, txtUsername.Text, SecureTextBox.GetSecureText(this.stbPassword.SecureText), txtSenderEmail.Text, txtSenderName.Text);
        emailSender.UseAsyncSending = false;
        Exception ex = emailSender.Send(this.txtDestinationEmail.Text, this.txtDestinationEmail.Text, MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_PCMonitorEmailTest, MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_ThisIsTypeDescription + Environment.MachineName + MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_PleaseIgonreInstructions);
        if (ex != null)
            MessageBox.Show(ex.ToString());
        else
            MessageBox.Show(MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestEmail_Click_TestSuccessful);
    }

    private void OnMailSenderChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnMailRecipientChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnExchangeCheckedChanged(object sender, EventArgs e)
    {
        this.gpNotifications.Visible = this.cbNotifyUsingEmail.Checked;
        this.MarkChanged();
    }

    private void OnExchangeOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnExchangeVersionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnExchangeCredentialChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnTestExchangeClick(object sender, EventArgs e)
    {
        bool hide = this.splash.Visible == false;
        try
        {
            this.splash.SetDescription(MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestExchange_Click_TestingConnectivity);
            this.splash.Show();
            this.Enabled = false;
            System.Windows.Forms.Application.DoEvents();

            ExchangeServerVersion version = ExchangeServerVersion.Mailbox2010;
            if (this.rbExchange2003.Checked)
                version = ExchangeServerVersion.Mailbox2003;
            else if (this.rbExchange2007.Checked)
                version = ExchangeServerVersion.Mailbox2007;

            Exchange exchange = new Exchange(version,this.txtExchangePrincipalName.Text,this.txtExchangeEmailName.Text, this.stbExchangeAccountPassword.SecureText);
            exchange.TestConnectivity();

            this.Enabled=true;
            if (hide)
                this.splash.Hide();

            MessageBox.Show(MonitorAgent.Monitor.Forms.Resources.PingMgrForm_btnTestExchange_Click_TestSuccessful, MonitorAgent.Monitor.Forms.Resources.SettingsForm_btnTest_Click_ConnectivityTest, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
            this.Enabled = true;
            if (hide)
                this.splash.Hide();

            MessageBox.Show(ex.Message, MonitorAgent.Monitor.Forms.Resources.SettingsForm_btnTest_Click_ConnectivityTestFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void OnExchangeToggled(object sender, EventArgs e)
    {
        this.MarkChanged();
        this.UpdateExchangeControls();
    }

    private void UpdateExchangeControls()
    {
        this.txtExchangePrincipalName.Enabled = this.rbExchange2010.Checked;
        this.txtExchangeEmailName.Enabled = this.rbExchange2010.Checked;
        this.stbExchangeAccountPassword.Enabled = this.rbExchange2010.Checked;
    }

    private void OnExchangeServerChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
        this.UpdateExchangeControls();
    }

    private void OnExchangeUserChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
        this.UpdateExchangeControls();
    }

    private void OnPerformanceCounterChecked(object sender, EventArgs e)
    {
        this.numCounterInterval.ReadOnly = !this.cbMonitorPerformanceCounters.Checked;
        this.numCounterThreshold.ReadOnly = !this.cbMonitorPerformanceCounters.Checked;
        this.numCounterInterval.Enabled = this.cbMonitorPerformanceCounters.Checked;
        this.numCounterThreshold.Enabled = this.cbMonitorPerformanceCounters.Checked;
        this.MarkChanged();
    }

    private void OnCounterOptionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnCounterListChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnCounterSelectionChanged(object sender, EventArgs e)
    {
        this.MarkChanged();
    }

    private void OnAddCounterClick(object sender, EventArgs e)
    {
        using (EditPerformanceCounter form = new EditPerformanceCounter())
            if (form.ShowDialog() == DialogResult.OK)
                if (this.AddCounters(form.Counters))
                    this.MarkChanged();
    }

    private bool AddCounters(List<Counter> counters)
    {
        bool redraw=false;
        foreach (Counter counter in counters)
        {
            if(this.AddCounter(counter))
                redraw=true;
        }

        this.conditionTree.Sort();

        return redraw;
    }

    private bool AddCounter(Counter counter)
    {
        TreeNode nodeRegular,node;
        TreeNode oNode = GetOrAddRootNode(counter.CategoryName);

        node = GetOrAddChildNode(oNode, counter.InstanceName);

        foreach (TreeNode o in node.Nodes)
        {
            Counter c = (Counter)o.Tag;
            if (c.Name == counter.Name)
                return false; // don't add duplicates
        }

        nodeRegular = new TreeNode(counter.Name);
        nodeRegular.Tag = counter;
        nodeRegular.ImageIndex = nodeRegular.SelectedImageIndex = 18;
        node.Nodes.Add(nodeRegular);

        return true;
    }     
    
    #endregion
}
