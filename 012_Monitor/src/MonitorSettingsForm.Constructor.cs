/*
 * Builds the settings window while a splash progress dialog shows loading status. It first scans
 * the command-line arguments for "/reg", which keeps both the form and the splash top-most while
 * loading. It then creates the controls, registers the list views for column auto-sizing, and
 * fills in the title, version and contact text. Next it loads computer, printer, service, task,
 * network and device data and the saved settings, and finally hides the splash and runs the last
 * setup and startup checks.
 */
using MonitorAgent.Framework.Utils.UI;
using MonitorAgent.Monitor.Configuration;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Service.Configuration.Management;
using MonitorAgent.Monitor.Types;
using System;
using System.Windows.Forms;

public sealed partial class MonitorSettingsForm : Form
{
	public MonitorSettingsForm(string[] e)
	{
		// A null argument array is allowed and leaves the flag unset; blank entries are skipped,
		// and the match ignores case and surrounding spaces, so " /REG " counts.
		if (e != null)
		{
			foreach (string text in e)
			{
				if (!string.IsNullOrWhiteSpace(text) && text.Trim().ToLower() == "/reg")
				{
					this.topMostRequested = true;
				}
			}
		}
		this.splash.SetStatus("Loading ");
		if (this.topMostRequested)
		{
			base.TopMost = true;
			this.splash.TopMost = true;
		}
		this.splash.Show();
		// Lets the splash paint before the long, blocking loads that follow run on the same UI
		// thread.
		Application.DoEvents();
		this.InitializeComponent();
		this.listAutoSizer.Add(this.summaryList);
		this.listAutoSizer.Add(this.updatesList);
		this.listAutoSizer.Add(this.eventLogFilterListView);
		this.listAutoSizer.Add(this.networkList);
		this.listAutoSizer.Add(this.serviceList);
		this.listAutoSizer.Add(this.deviceListView);
		this.listAutoSizer.Add(this.processList);
		this.listAutoSizer.Add(this.sharesList);
		this.listAutoSizer.Add(this.cpuList);
		this.listAutoSizer.Add(this.diskList);
		this.listAutoSizer.Add(this.eventLogList);
		this.listAutoSizer.Add(this.usersList);
		this.listAutoSizer.Add(this.alertsList);
		this.listAutoSizer.Add(this.processListView);
		this.listAutoSizer.Add(this.selectableDeviceListView);
		this.listAutoSizer.Add(this.sqlList);
		this.listAutoSizer.Add(this.performanceList);
		this.listAutoSizer.Add(this.logonList);
		this.rulesControl.OnValueChanged += this.OnRulesChanged;
		this.rulesControl.OnSelection += this.UpdateRuleButtons;
		base.Text = CustomerSettings.ACTIVE_CONFIGURATION.AppName + " - " + ReleaseVersion.CurrentVersionText;
		this.versionLabel.Text = string.Concat(new string[]
		{
			"Version ",
			ReleaseVersion.CurrentVersionText,
			" (",
			global::MonitorAgent.Framework.Utils.Information.Version.Build.ToString(),
			")"
		});
		this.websiteLink.Text = CustomerSettings.ACTIVE_CONFIGURATION.WebSite;
		this.supportEmailLink.Text = CustomerSettings.ACTIVE_CONFIGURATION.SupportEmail;
		this.splash.SetStatus("Loading computer information...");
		this.eventLogSources = ComputerDetails.GetEventLogSources(true);
		this.splash.SetStatus("Loading printer information...");
		this.hasPrinters = PrintersManager.HasPrinters();
		this.LoadServices();
		this.LoadScheduledTasks();
		this.LoadNetworkInterfaces();
		this.LoadMobileDevices();
		this.UpdateServiceStatusView();
		this.ReloadSettings();
		this.DisablePreventChanges();
		// This runs after ReloadSettings, so the forced existing-account choice is the state that
		// remains.
		if (!CustomerSettings.ACTIVE_CONFIGURATION.AllowAccountCreation)
		{
			this.newAccountRadio.Enabled = false;
			this.existingAccountRadio.Checked = true;
			this.UpdateControlStates();
		}
		this.splash.Hide();
		if (this.topMostRequested)
		{
			// Only the splash's top-most flag is cleared here; the form itself stays top-most when
			// "/reg" was given.
			this.splash.TopMost = false;
		}
		this.FinishInitialization();
		this.RunStartupChecks();
	}

	/// <summary>
	/// Designer components are released only when called with true, as in the standard dispose
	/// pattern.
	/// </summary>
	protected override void Dispose(bool e)
	{
		if (e && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(e);
	}

	private string filterText = string.Empty;

	private string sortText = string.Empty;

	private ProgressDialog splash = new ProgressDialog();

	private bool autoSizeColumns = true;

	private ListViewAutoSize listAutoSizer = new ListViewAutoSize();

	private Timer refreshTimer = new Timer();
}
