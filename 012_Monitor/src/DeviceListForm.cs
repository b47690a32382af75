/*
 * Modal window that lists the mobile devices known to a server and lets the user enable, disable,
 * delete, edit or create them. Connection settings given to the constructor are kept in fields and
 * passed to ComputerQuery.Connect anew for each server call, and to AccessPolicyForm for editing
 * and creation. The list is filled when the form is first shown and on Refresh. Each row's Tag
 * holds its MobileDevice, which SetControlStatus and the action handlers read back to set button
 * state and choose what to send. Enable, disable and delete update the affected row in place after
 * a successful call instead of reloading the list.
 */
using MonitorAgent.Framework.Utils.Net;
using MonitorAgent.Framework.Utils.UI;
using MonitorAgent.Monitor.Types;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Web;
using System.Windows.Forms;

public sealed class DeviceListForm : Form
{
    private Button btnClose;
    private Button btnRefresh;
    private Button btnDisableEnable;
    private Button btnDelete;
    private Button btnCreate;
    private ColumnHeader colId;
    private IContainer components;
    private ListView lstDevices;
    private ColumnHeader colName;
    private ColumnHeader colDescription;
    private ColumnHeader colDateAdded;
    private ColumnHeader colPushNotifications;
    private ImageList imageList;
    private Button btnEdit;
    /// <summary>
    /// Credentials and connection settings stay fixed for the form's lifetime and are passed
    /// unchanged to every Connect call and every AccessPolicyForm.
    /// </summary>
    private string username;
    private SecureString password;
    private bool useProxySettings;
    private MonitorAgent.Framework.Utils.Net.ProxySettings proxySettings;
    private bool useCustomSettings;
    private string serverAddress;
    private MonitorAgent.Framework.Utils.UI.ListViewAutoSize listViewAutoSize = new MonitorAgent.Framework.Utils.UI.ListViewAutoSize();

    /// <summary>
    /// InitializeComponent must run first so the list exists before it is registered for
    /// auto-sizing. SetControlStatus then disables the selection buttons because nothing is
    /// selected. Devices are not loaded until the form is shown.
    /// </summary>
    public DeviceListForm(string username, SecureString password, bool useProxySettings, MonitorAgent.Framework.Utils.Net.ProxySettings proxySettings, bool useCustomSettings, string serverAddress)
    {
        this.username = username;
        this.password = password;
        this.useProxySettings = useProxySettings;
        this.proxySettings = proxySettings;
        this.useCustomSettings = useCustomSettings;
        this.serverAddress = serverAddress;
        this.InitializeComponent();
        this.listViewAutoSize.Add(this.lstDevices);
        this.SetControlStatus();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the list, its columns and the action buttons; the image list is loaded from the
    /// form's resources, and its image at index 0 is the one every row uses.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceListForm));
        this.lstDevices = new ListView();
        this.colName = new ColumnHeader();
        this.colDescription = new ColumnHeader();
        this.colId = new ColumnHeader();
        this.colDateAdded = new ColumnHeader();
        this.colPushNotifications = new ColumnHeader();
        this.imageList = new ImageList(this.components);
        this.btnClose = new Button();
        this.btnRefresh = new Button();
        this.btnEdit = new Button();
        this.btnDisableEnable = new Button();
        this.btnDelete = new Button();
        this.btnCreate = new Button();
        base.SuspendLayout();
        this.lstDevices.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.lstDevices.Columns.AddRange(new ColumnHeader[] { this.colName, this.colDescription, this.colId, this.colDateAdded, this.colPushNotifications });
        this.lstDevices.FullRowSelect = true;
        this.lstDevices.HideSelection = false;
        this.lstDevices.Location = new Point(12, 12);
        this.lstDevices.MultiSelect = false;
        this.lstDevices.Name = "lstDevices";
        this.lstDevices.Size = new Size(0x343, 0x1e0);
        this.lstDevices.SmallImageList = this.imageList;
        this.lstDevices.Sorting = SortOrder.Ascending;
        this.lstDevices.TabIndex = 11;
        this.lstDevices.UseCompatibleStateImageBehavior = false;
        this.lstDevices.View = View.Details;
        this.lstDevices.SelectedIndexChanged += new EventHandler(this.SelectedIndexChangedOnLst);
        this.lstDevices.DoubleClick += new EventHandler(this.DoubleClickOnLst);
        this.colName.Text = "Name";
        this.colName.Width = 170;
        this.colDescription.Text = "Description";
        this.colDescription.Width = 0x14f;
        this.colDateAdded.Text = "Date Added";
        this.colDateAdded.Width = 100;
        this.colPushNotifications.Text = "Push Notifications";
        this.colPushNotifications.Width = 80;
        this.imageList.ImageStream = (ImageListStreamer) resources.GetObject("tvSource.ImageStream");
        this.imageList.TransparentColor = Color.Magenta;
        this.imageList.Images.SetKeyName(0, "arrow_refresh_small.png");
        this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnClose.DialogResult = DialogResult.Cancel;
        this.btnClose.Location = new Point(0x304, 0x1f7);
        this.btnClose.Name = "btnCancel";
        this.btnClose.Size = new Size(0x4b, 0x17);
        this.btnClose.TabIndex = 12;
        this.btnClose.Text = "Close";
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnRefresh.Location = new Point(0x29b, 0x1f7);
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.Size = new Size(0x63, 0x17);
        this.btnRefresh.TabIndex = 13;
        this.btnRefresh.Text = "Refresh";
        this.btnRefresh.UseVisualStyleBackColor = true;
        this.btnRefresh.Click += new EventHandler(this.ClickOnBtnRefresh);
        this.btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.btnEdit.Location = new Point(0xcc, 0x1f7);
        this.btnEdit.Name = "btnEdit";
        this.btnEdit.Size = new Size(0x74, 0x17);
        this.btnEdit.TabIndex = 13;
        this.btnEdit.Text = "Edit Settings";
        this.btnEdit.UseVisualStyleBackColor = true;
        this.btnEdit.Click += new EventHandler(this.ClickOnBtnEdit);
        this.btnDisableEnable.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.btnDisableEnable.Location = new Point(12, 0x1f7);
        this.btnDisableEnable.Name = "btnDisableEnable";
        this.btnDisableEnable.Size = new Size(90, 0x17);
        this.btnDisableEnable.TabIndex = 13;
        this.btnDisableEnable.Text = "Enable/Disable";
        this.btnDisableEnable.UseVisualStyleBackColor = true;
        this.btnDisableEnable.Click += new EventHandler(this.ClickOnBtnDisableEnable);
        this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.btnDelete.Location = new Point(0x6c, 0x1f7);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new Size(90, 0x17);
        this.btnDelete.TabIndex = 13;
        this.btnDelete.Text = "Delete Device";
        this.btnDelete.UseVisualStyleBackColor = true;
        this.btnDelete.Click += new EventHandler(this.ClickOnBtnDelete);
        this.btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCreate.Location = new Point(0x221, 0x1f7);
        this.btnCreate.Name = "btnCreate";
        this.btnCreate.Size = new Size(0x74, 0x17);
        this.btnCreate.TabIndex = 15;
        this.btnCreate.Text = "New Mobile Device";
        this.btnCreate.UseVisualStyleBackColor = true;
        this.btnCreate.Click += new EventHandler(this.ClickOnBtnCreate);
        this.colId.Text = "ID";
        this.colId.Width = 120;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = this.btnClose;
        base.ClientSize = new Size(0x35b, 0x21a);
        base.ControlBox = false;
        base.Controls.Add(this.btnCreate);
        base.Controls.Add(this.btnDelete);
        base.Controls.Add(this.btnDisableEnable);
        base.Controls.Add(this.btnEdit);
        base.Controls.Add(this.btnRefresh);
        base.Controls.Add(this.btnClose);
        base.Controls.Add(this.lstDevices);
        base.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "ctlDevices";
        base.ShowInTaskbar = false;
        base.SizeGripStyle = SizeGripStyle.Hide;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Mobile Devices";
        base.Shown += new EventHandler(this.OnFormShown);
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Loading on Shown rather than in the constructor lets the window appear with its placeholder
    /// row before the server call blocks.
    /// </summary>
    private void OnFormShown(object sender, EventArgs e)
    {
        this.RefreshDevices();
    }

    private void RefreshDevices()
    {
        // Disabling the whole form blocks clicks during the call, and DoEvents lets the
        // placeholder row paint, since the call below runs on the UI thread.
        this.Enabled = false;
        this.lstDevices.Items.Clear();
        this.lstDevices.Items.Add("Retrieving...");
        Application.DoEvents();
        try
        {
            MobileDevice[] mobileDevices;
            ComputerQuery query = ComputerQuery.Connect(this.username, this.password, string.Empty, this.useProxySettings, this.proxySettings, this.useCustomSettings, this.serverAddress);
            mobileDevices = query.GetMobileDevices();
            // The placeholder row is cleared here on success and in the catch after an exception;
            // the form is re-enabled below either way.
            this.lstDevices.Items.Clear();
            // A null result leaves the list empty.
            if (mobileDevices != null)
            {
                foreach (MobileDevice device in mobileDevices)
                {
                    this.AddItemOnLstDevices(device, "arrow_refresh_small.png");
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.lstDevices.Items.Clear();
        }
        // Runs after both success and failure, re-enabling the form and recomputing button state,
        // because clearing the list dropped any selection.
        this.Enabled = true;
        this.SetControlStatus();
    }

    /// <summary>
    /// Adds one row whose sub-items, by index, are: 0 the name, 1 the description with ' [#' and
    /// the identifier appended, 2 the date added or '-', 3 the push status, and 4 the enabled
    /// status. ClickOnBtnDisableEnable rewrites indexes 3 and 4 directly, so the order must stay as
    /// built here. The text is HTML-decoded for display, while the Tag keeps the device as
    /// received.
    /// </summary>
    private void AddItemOnLstDevices(MobileDevice device, string IconKey)
    {
        string name = HttpUtility.HtmlDecode(device.Name);
        string descr = HttpUtility.HtmlDecode(device.Description);
        string id = HttpUtility.HtmlDecode(device.Identifier);

        ListViewItem lvitem = this.lstDevices.Items.Add(name, 0);
        lvitem.SubItems.Add(descr + " [#" + id);
        if (device.DateAdded.HasValue)
        {
            lvitem.SubItems.Add(device.DateAdded.Value.ToShortDateString() + " - " + device.DateAdded.Value.ToShortTimeString());
        }
        else
        {
            lvitem.SubItems.Add("-");
        }
        // Push shows Yes only for an active device with a non-blank token: a token of 'abc' with
        // Active false gives No, and so does a token of '  ' with Active true.
        lvitem.SubItems.Add(device.DevicePushToken != null && device.DevicePushToken.Trim().Length > 0 && device.Active == true ? "Yes" : "No");
        lvitem.SubItems.Add(device.Active == true ? "Enabled" : "Disabled");
        if (!device.Active)
        {
            lvitem.ForeColor = System.Drawing.Color.DarkRed;
        }
        else
        {
            lvitem.ForeColor = System.Drawing.SystemColors.WindowText;
        }
        lvitem.Tag = device;
    }

    private void ClickOnBtnRefresh(object sender, EventArgs e)
    {
        this.RefreshDevices();
    }

    private void SelectedIndexChangedOnLst(object sender, EventArgs e)
    {
        this.SetControlStatus();
    }

    private void SetControlStatus()
    {
        // Exactly one selection is required; MultiSelect is off, so the count is only ever 0 or 1.
        this.btnDisableEnable.Enabled = this.btnDelete.Enabled = this.btnEdit.Enabled = this.lstDevices.SelectedItems.Count == 1;
        bool enableDevice = false;
        MobileDevice device;
        if (this.lstDevices.SelectedItems.Count == 1)
        {
            device = (MobileDevice)this.lstDevices.SelectedItems[0].Tag;
            enableDevice = !device.Active;
        }
        // The label reads Enable only when the selected device is inactive; with no selection it
        // reads 'Disable Device' and the button is disabled.
        this.btnDisableEnable.Text = (enableDevice ? "Enable" : "Disable") + " Device";
    }

    private void ClickOnBtnDisableEnable(object sender, EventArgs e)
    {
        if (this.lstDevices.SelectedItems.Count != 1) return;
        ListViewItem item = this.lstDevices.SelectedItems[0];
        MobileDevice device = (MobileDevice)item.Tag;
        bool enableDevice = !device.Active;
        // Show the confirmation message box
        if (MessageBox.Show("Please confirm that you want to " + (enableDevice ? "enable" : "disable") + " the mobile device: " + HttpUtility.HtmlDecode(device.Name) + ".", (enableDevice ? "Enable" : "Disable") + " Device", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;

        // Passing device.Active as the block flag blocks an active device and unblocks an inactive
        // one, matching enableDevice. On success the cached device and its row are flipped locally
        // by the same rules AddItemOnLstDevices uses, without a reload from the server.
        if (this.EnableDisableDeviceByGuid(device, device.Active))
        {
            device.Active = !device.Active;
            item.Tag = device;
            item.SubItems[3].Text = device.DevicePushToken != null && device.DevicePushToken.Trim().Length > 0 && enableDevice == true ? "Yes" : "No";
            item.SubItems[4].Text = enableDevice == true ? "Enabled" : "Disabled";
            if (!enableDevice)
            {
                item.ForeColor = System.Drawing.Color.DarkRed;
            }
            else
            {
                item.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            this.SetControlStatus();
        }
        else
        {
            // This also appears after an exception that EnableDisableDeviceByGuid has already
            // reported, so a failed connection produces two message boxes.
            MessageBox.Show((enableDevice ? "Enable" : "Disable") + " device failed.", (enableDevice ? "Enable" : "Disable") + " Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Opens a fresh connection for each call; any exception is shown to the user and turned into
    /// false, so callers see only success or failure.
    /// </summary>
    private bool EnableDisableDeviceByGuid(MobileDevice device, bool block)
    {
        try
        {
            ComputerQuery query = ComputerQuery.Connect(this.username, this.password, string.Empty, this.useProxySettings, this.proxySettings, this.useCustomSettings, this.serverAddress);
            return query.BlockUnblockMobileDevice(device.Identifier, block);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    private bool DeleteDeviceByGuid(MobileDevice device)
    {
        try
        {
            ComputerQuery query = ComputerQuery.Connect(this.username, this.password, string.Empty, this.useProxySettings, this.proxySettings, this.useCustomSettings, this.serverAddress);
            return query.DeleteMobileDevice(device.Identifier);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    private void ClickOnBtnDelete(object sender, EventArgs e)
    {
        if (this.lstDevices.SelectedItems.Count != 1) return;
        ListViewItem item = this.lstDevices.SelectedItems[0];
        MobileDevice device = (MobileDevice)item.Tag;

        // Show the confirmation message box
        if (MessageBox.Show("Please confirm that you want to delete the mobile device: " + HttpUtility.HtmlDecode(device.Name) + ".", "Delete Device", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;

        // On success only this row is removed, and the rest of the list stays as last fetched.
        if (this.DeleteDeviceByGuid(device))
        {
            this.lstDevices.Items.Remove(item);
            this.SetControlStatus();
        }
        else
        {
            MessageBox.Show("Failed to delete device.", "Delete Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void ClickOnBtnEdit(object sender, EventArgs e)
    {
        this.EditStep1();
    }

    /// <summary>
    /// Opens the access policy dialog modally for the selected row's Tag device; nothing here
    /// reloads the list after the dialog closes.
    /// </summary>
    private void EditStep1()
    {
        if (this.lstDevices.SelectedItems.Count != 1) return;
        ListViewItem item = this.lstDevices.SelectedItems[0];
        MobileDevice device = (MobileDevice)item.Tag;

        using (AccessPolicyForm addmodifyDevice = new AccessPolicyForm(device, this.username, this.password, this.useProxySettings, this.proxySettings, this.useCustomSettings, this.serverAddress))
            addmodifyDevice.ShowDialog();
    }

    /// <summary>
    /// A double-click edits the current selection the same way the Edit button does.
    /// </summary>
    private void DoubleClickOnLst(object sender, EventArgs e)
    {
        this.EditStep1();
    }

    /// <summary>
    /// Builds an unsaved placeholder device whose identifier is the default access policy constant
    /// and hands it to the same dialog used for editing; as with editing, the list is not reloaded
    /// afterwards.
    /// </summary>
    private void ClickOnBtnCreate(object sender, EventArgs e)
    {
        MobileDevice device = new MobileDevice();
        device.Name = "New Mobile Device";
        device.Description = "I have been created using a mobile device and I am in process to be identified.";
        device.Identifier = MobileDeviceAccessPolicy.DEFAULT_ACCESS_POLICY;

        using (AccessPolicyForm AddMod = new AccessPolicyForm(device, this.username, this.password, this.useProxySettings, this.proxySettings, this.useCustomSettings, this.serverAddress))
            AddMod.ShowDialog();
    }
}
