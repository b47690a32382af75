/*
 * Lets an operator view and edit which computers one mobile device may log in to. When the form is
 * first shown, it loads every computer from the server into a grouped list. It then fetches the
 * device's access policy and writes each computer's access state into the list's fourth column.
 * Selecting rows and clicking a radio button rewrites that column for the selection, and a combo
 * box holds the fallback policy for computers with no own entry. On OK, the column texts and the
 * combo choice are rebuilt into the policy and sent back; each server call opens its own
 * ComputerQuery with the stored credentials and proxy settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;
using MonitorAgent.Framework.Utils.Net;
using MonitorAgent.Framework.Utils.UI;
using System.Web;
using MonitorAgent.Framework.Utils;
using ELLEDEX.Monitor.Service.Configuration;
using System.Security;

public sealed class AccessPolicyForm : Form
{
    /// <summary>
    /// Device whose policy is edited; its Identifier is used to fetch the policy and decides
    /// whether the ID is shown under the name.
    /// </summary>
    private MobileDevice _mobileDevice = null;
    /// <summary>
    /// Gate for FormClosing: closing is vetoed while this is false, so only a successful save or
    /// Cancel lets the dialog close.
    /// </summary>
    private bool _ok = false;
    private bool _aclRetrieved = false;
    /// <summary>
    /// Guard flag: while true, the three radio CheckedChanged handlers return at once, so
    /// SelectAccessType can set the buttons without rewriting the selected rows.
    /// </summary>
    private bool _valuesChanged = false;
    /// <summary>
    /// Stays null until AccessListForm_RetrieveACLPerMobileDevice gets a policy; while null the OK
    /// button is disabled and AccessListForm_SetPolicy refuses to save.
    /// </summary>
    private MobileDeviceAccessPolicy _mobileDeviceAccessPolicy = null;
    /// <summary>
    /// Connection parameters kept only so every ComputerQuery.Connect call in this form is made
    /// with the same values.
    /// </summary>
    private string _username = null;
    private SecureString _password = null;
    private bool _useDefaultProxy = false;
    private ProxySettings _proxySettings = null;
    private bool _useWebProxy = false;
    private string _serverAddress = String.Empty;
    private ListViewAutoSize autoSize = new ListViewAutoSize();

    /// <summary>
    /// Stores the connection settings and fills the header labels from the device; no server call
    /// happens here, as loading waits for the Shown event.
    /// </summary>
    public AccessPolicyForm(MobileDevice mobileDevice, string username, SecureString password, 
        bool useDefaultProxy, ProxySettings proxySettings, bool useWebProxy, 
        string serverAddress)
    {
        _mobileDevice = mobileDevice;
        _username = username;
        _password = password;
        _useDefaultProxy = useDefaultProxy;
        _proxySettings = proxySettings;
        _useWebProxy = useWebProxy;
        _serverAddress = serverAddress;

        InitializeComponent();
        // Device name and description are HTML-decoded before display, as the computer names are
        // in UpdateItemInList.
        lblMobileDeviceName.Text = HttpUtility.HtmlDecode(mobileDevice.Name);
        lblMobileDeviceDescription.Text = HttpUtility.HtmlDecode(mobileDevice.Description);

        // The shared default-policy entry has no meaningful identifier of its own, so the ID is
        // appended only for a real device.
        if (mobileDevice.Identifier != MobileDeviceAccessPolicy.DEFAULT_ACCESS_POLICY)
        {
            lblMobileDeviceDescription.Text += "LBL_ID" + 
                HttpUtility.HtmlDecode(mobileDevice.Identifier);
        }

        autoSize.Add(lstvComputerInformation);

        // Picks the last combo entry, the block-login choice of the three designer items, until a
        // retrieved policy selects otherwise.
        if (cmbDefPolicy.Items.Count > 0)
        {
            cmbDefPolicy.SelectedIndex = cmbDefPolicy.Items.Count - 1;
        }
    }

    // Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessPolicyForm));
        this.lblMobileDeviceName = new System.Windows.Forms.Label();
        this.lblMobileDeviceDescription = new System.Windows.Forms.Label();
        this.lstvComputerInformation = new System.Windows.Forms.ListView();
        this.hName = new System.Windows.Forms.ColumnHeader();
        this.hDescription = new System.Windows.Forms.ColumnHeader();
        this.hGroup = new System.Windows.Forms.ColumnHeader();
        this.hAccess = new System.Windows.Forms.ColumnHeader();
        this.cmsComputerInformation = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.selectNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.imgTypes = new System.Windows.Forms.ImageList(this.components);
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.grpbxAccess = new System.Windows.Forms.GroupBox();
        this.radUndefined = new System.Windows.Forms.RadioButton();
        this.radBlock = new System.Windows.Forms.RadioButton();
        this.radAllow = new System.Windows.Forms.RadioButton();
        this.radInherit = new System.Windows.Forms.RadioButton();
        this.cmbDefPolicy = new System.Windows.Forms.ComboBox();
        this.lblComputerAccessPolicy = new System.Windows.Forms.Label();
        this.cmsComputerInformation.SuspendLayout();
        this.grpbxAccess.SuspendLayout();
        this.SuspendLayout();
        // 
        // lblMobileDeviceName
        // 
        this.lblMobileDeviceName.AutoSize = true;
        this.lblMobileDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMobileDeviceName.Location = new System.Drawing.Point(9, 10);
        this.lblMobileDeviceName.Name = "lblMobileDeviceName";
        this.lblMobileDeviceName.Size = new System.Drawing.Size(120, 18);
        this.lblMobileDeviceName.TabIndex = 1;
        this.lblMobileDeviceName.Text = "MobileDeviceName";
        // 
        // lblMobileDeviceDescription
        // 
        this.lblMobileDeviceDescription.AutoSize = true;
        this.lblMobileDeviceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMobileDeviceDescription.Location = new System.Drawing.Point(9, 28);
        this.lblMobileDeviceDescription.Name = "lblMobileDeviceDescription";
        this.lblMobileDeviceDescription.Size = new System.Drawing.Size(122, 16);
        this.lblMobileDeviceDescription.TabIndex = 1;
        this.lblMobileDeviceDescription.Text = "MobileDeviceDescription";
        // 
        // lstvComputerInformation
        // 
        this.lstvComputerInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lstvComputerInformation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.hName,
        this.hDescription,
        this.hGroup,
        this.hAccess});
        this.lstvComputerInformation.ContextMenuStrip = this.cmsComputerInformation;
        this.lstvComputerInformation.FullRowSelect = true;
        this.lstvComputerInformation.HideSelection = false;
        this.lstvComputerInformation.Location = new System.Drawing.Point(12, 51);
        this.lstvComputerInformation.Name = "lstvComputerInformation";
        this.lstvComputerInformation.Size = new System.Drawing.Size(799, 472);
        this.lstvComputerInformation.SmallImageList = this.imgTypes;
        this.lstvComputerInformation.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.lstvComputerInformation.TabIndex = 14;
        this.lstvComputerInformation.UseCompatibleStateImageBehavior = false;
        this.lstvComputerInformation.View = System.Windows.Forms.View.Details;
        this.lstvComputerInformation.SelectedIndexChanged += new System.EventHandler(this.lstvComputerInformation_SelectedIndexChanged);
        // 
        // hName
        // 
        this.hName.Text = "LCOL_NAME";
        this.hName.Width = 230;
        // 
        // hDescription
        // 
        this.hDescription.Text = "LCOL_DESCRIPTION";
        this.hDescription.Width = 220;
        // 
        // hGroup
        // 
        this.hGroup.Text = "LCOL_GROUP";
        this.hGroup.Width = 170;
        // 
        // hAccess
        // 
        this.hAccess.Text = "LCOL_ACCESS";
        this.hAccess.Width = 150;
        // 
        // cmsComputerInformation
        // 
        this.cmsComputerInformation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.selectAllToolStripMenuItem,
        this.selectNoneToolStripMenuItem});
        this.cmsComputerInformation.Name = "cmsComputerInformation";
        this.cmsComputerInformation.Size = new System.Drawing.Size(165, 48);
        // 
        // selectAllToolStripMenuItem
        // 
        this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
        this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
        this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
        this.selectAllToolStripMenuItem.Text = "CMS_SELECTALL";
        this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
        // 
        // selectNoneToolStripMenuItem
        // 
        this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
        this.selectNoneToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        this.selectNoneToolStripMenuItem.Text = "CMS_SELECTNONE";
        this.selectNoneToolStripMenuItem.Click += new System.EventHandler(this.selectNoneToolStripMenuItem_Click);
        // 
        // imgTypes
        // 
        this.imgTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTypes.ImageStream")));
        this.imgTypes.TransparentColor = System.Drawing.Color.Magenta;
        this.imgTypes.Images.SetKeyName(0, "smsComputer.ico");
        // 
        // btnOK
        // 
        this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(655, 595);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 19;
        this.btnOK.Text = "BTN_OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(736, 595);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 20;
        this.btnCancel.Text = "BTN_CANCEL";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // grpbxAccess
        // 
        this.grpbxAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.grpbxAccess.Controls.Add(this.radUndefined);
        this.grpbxAccess.Controls.Add(this.radBlock);
        this.grpbxAccess.Controls.Add(this.radAllow);
        this.grpbxAccess.Controls.Add(this.radInherit);
        this.grpbxAccess.Location = new System.Drawing.Point(12, 529);
        this.grpbxAccess.Name = "grpbxAccess";
        this.grpbxAccess.Size = new System.Drawing.Size(799, 55);
        this.grpbxAccess.TabIndex = 21;
        this.grpbxAccess.TabStop = false;
        this.grpbxAccess.Text = "GRPT_SET_ACCESS";
        this.grpbxAccess.Enter += new System.EventHandler(this.grpbxAccess_Enter);
        // 
        // radUndefined
        // 
        this.radUndefined.AutoSize = true;
        this.radUndefined.Checked = true;
        this.radUndefined.Location = new System.Drawing.Point(15, 27);
        this.radUndefined.Name = "radUndefined";
        this.radUndefined.Size = new System.Drawing.Size(58, 17);
        this.radUndefined.TabIndex = 1;
        this.radUndefined.TabStop = true;
        this.radUndefined.Text = "None";
        this.radUndefined.UseVisualStyleBackColor = true;
        this.radUndefined.Visible = false;
        this.radUndefined.CheckedChanged += new System.EventHandler(this.radUndefined_CheckedChanged);
        // 
        // radBlock
        // 
        this.radBlock.AutoSize = true;
        this.radBlock.Location = new System.Drawing.Point(459, 22);
        this.radBlock.Name = "radBlock";
        this.radBlock.Size = new System.Drawing.Size(77, 17);
        this.radBlock.TabIndex = 0;
        this.radBlock.Text = "RAD_BLOCK_LOGIN";
        this.radBlock.UseVisualStyleBackColor = true;
        this.radBlock.CheckedChanged += new System.EventHandler(this.radBlock_CheckedChanged);
        // 
        // radAllow
        // 
        this.radAllow.AutoSize = true;
        this.radAllow.Location = new System.Drawing.Point(342, 22);
        this.radAllow.Name = "radAllow";
        this.radAllow.Size = new System.Drawing.Size(111, 17);
        this.radAllow.TabIndex = 0;
        this.radAllow.Text = "RAD_ALLOW";
        this.radAllow.UseVisualStyleBackColor = true;
        this.radAllow.CheckedChanged += new System.EventHandler(this.radAllow_CheckedChanged);
        // 
        // radInherit
        // 
        this.radInherit.AutoSize = true;
        this.radInherit.Location = new System.Drawing.Point(262, 22);
        this.radInherit.Name = "radInherit";
        this.radInherit.Size = new System.Drawing.Size(74, 17);
        this.radInherit.TabIndex = 0;
        this.radInherit.Text = "RAD_INHERIT";
        this.radInherit.UseVisualStyleBackColor = true;
        this.radInherit.CheckedChanged += new System.EventHandler(this.radInherit_CheckedChanged);
        // 
        // cmbDefPolicy
        // 
        this.cmbDefPolicy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.cmbDefPolicy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbDefPolicy.FormattingEnabled = true;
        this.cmbDefPolicy.Items.AddRange(new object[] {
        "RAD_INHERIT",
        "RAD_ALLOW",
        "RAD_BLOCK_LOGIN"});
        this.cmbDefPolicy.Location = new System.Drawing.Point(282, 597);
        this.cmbDefPolicy.Name = "cmbDefPolicy";
        this.cmbDefPolicy.Size = new System.Drawing.Size(133, 21);
        this.cmbDefPolicy.TabIndex = 22;
        // 
        // lblComputerAccessPolicy
        // 
        this.lblComputerAccessPolicy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lblComputerAccessPolicy.AutoSize = true;
        this.lblComputerAccessPolicy.Location = new System.Drawing.Point(9, 600);
        this.lblComputerAccessPolicy.Name = "lblComputerAccessPolicy";
        this.lblComputerAccessPolicy.Size = new System.Drawing.Size(267, 13);
        this.lblComputerAccessPolicy.TabIndex = 23;
        this.lblComputerAccessPolicy.Text = "LBL_DEF_POLICY";
        // 
        // AccessListForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(823, 630);
        this.ControlBox = false;
        this.Controls.Add(this.lblComputerAccessPolicy);
        this.Controls.Add(this.cmbDefPolicy);
        this.Controls.Add(this.grpbxAccess);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.lstvComputerInformation);
        this.Controls.Add(this.lblMobileDeviceDescription);
        this.Controls.Add(this.lblMobileDeviceName);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AccessListForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "AccessListForm";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AccessListForm_FormClosing);
        this.Shown += new System.EventHandler(this.AccessListForm_Shown);
        this.cmsComputerInformation.ResumeLayout(false);
        this.grpbxAccess.ResumeLayout(false);
        this.grpbxAccess.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblMobileDeviceName;
    private System.Windows.Forms.Label lblMobileDeviceDescription;
    /// <summary>
    /// Columns are name, description, group and access; the access text lives in SubItems[3], since
    /// SubItems[0] is the item text itself.
    /// </summary>
    private System.Windows.Forms.ListView lstvComputerInformation;
    private System.Windows.Forms.ColumnHeader hName;
    private System.Windows.Forms.ColumnHeader hDescription;
    private System.Windows.Forms.ColumnHeader hGroup;
    private System.Windows.Forms.ColumnHeader hAccess;
    private System.Windows.Forms.ImageList imgTypes;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.GroupBox grpbxAccess;
    private System.Windows.Forms.RadioButton radInherit;
    private System.Windows.Forms.RadioButton radAllow;
    private System.Windows.Forms.RadioButton radBlock;
    private System.Windows.Forms.ContextMenuStrip cmsComputerInformation;
    private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem selectNoneToolStripMenuItem;
    private System.Windows.Forms.RadioButton radUndefined;
    private System.Windows.Forms.ComboBox cmbDefPolicy;
    private System.Windows.Forms.Label lblComputerAccessPolicy;

    /// <summary>
    /// Reloads all computers from the server into the list, grouped by their Group value, and
    /// returns false on any failure. The form is disabled and a placeholder row is painted first,
    /// because the query blocks the UI thread.
    /// </summary>
    private bool UpdateListView()
    {
        this.Enabled = false;

        lstvComputerInformation.Items.Clear();
        lstvComputerInformation.Items.Add("TTIP_UPDATING");
        // Pumps messages so the disabled state and the placeholder row are drawn before the
        // blocking network call starts.
        Application.DoEvents();

        ComputerInformation[] computersInformation;
        string groupName;

        try
        {
            ComputerQuery query = ComputerQuery.Connect(_username, _password, 
                string.Empty, _useDefaultProxy, _proxySettings, 
                _useWebProxy, _serverAddress);
            computersInformation = query.GetComputersInformation();
        
            // Placeholder and old groups are cleared only after the query succeeded; on failure
            // the catch block clears the items instead.
            lstvComputerInformation.Items.Clear();
            lstvComputerInformation.Groups.Clear();

            if (computersInformation != null)
            {
                List<string> groupNames = new List<string>();

                foreach (ComputerInformation computerInformation in computersInformation)
                {
                    // Null or whitespace-only groups share the "TTIP_NONE" group, the same rule
                    // UpdateItemInList applies when assigning items.
                    groupName = "TTIP_NONE";
                    if ((computerInformation.Group != null)
                        && (computerInformation.Group.Trim().Length > 0))
                    {
                        groupName = computerInformation.Group;
                    }

                    if (!groupNames.Contains(groupName))
                    {
                        groupNames.Add(groupName);
                    }
                }

                // Groups are created, sorted and distinct, before any item is added, because
                // UpdateItemInList looks each group up by header and would get null if it were
                // missing.
                groupNames.Sort();
                foreach (string name in groupNames)
                {
                    lstvComputerInformation.Groups.Add(new ListViewGroup(name));
                }

                foreach (ComputerInformation computerInformation in computersInformation)
                {
                    UpdateItemInList(computerInformation);
                }
            }
        }
        catch (Exception ex)
        {
            // On failure the list is left empty and the form is re-enabled; the false result makes
            // the Shown handler skip fetching the policy.
            MessageBox.Show(ex.Message, "APP_DESCRIPTION", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            lstvComputerInformation.Items.Clear();
            this.Enabled = true;
            return false;
        }

        this.Enabled = true;
        Application.DoEvents();

        UpdateView();
        return true;
    }

    /// <summary>
    /// Turns the list's access column back into a policy and sends it to the server. It returns
    /// false without saving when no policy was retrieved or when the call throws. The policy's
    /// entry list is replaced, not merged, so entries for computers not in the list are dropped.
    /// </summary>
    private bool AccessListForm_SetPolicy()
    {
        if (_mobileDeviceAccessPolicy == null)
        {
            return false;
        }

        _mobileDeviceAccessPolicy.ComputerAccessPolicy = 
            new List<ComputerAccessPolicy>();

        ComputerAccessPolicy computerAccessPolicy;
        ComputerAccessPolicy defaultComputerAccessPolicy;

        foreach (ListViewItem item in lstvComputerInformation.Items)
        {
            // Tag holds the ComputerInformation set in UpdateItemInList; each row becomes one
            // entry keyed by that computer's identifier.
            ComputerInformation computerInformation =
                (ComputerInformation)item.Tag;

            computerAccessPolicy = new ComputerAccessPolicy();
            computerAccessPolicy.ComputerIdentifier =
                computerInformation.Identifier;

            if (item.SubItems[3].Text == "RAD_INHERIT")
            {
                computerAccessPolicy.AccessType = AccessType.Inherit;
            }
            else if (item.SubItems[3].Text == "RAD_ALLOW")
            {
                computerAccessPolicy.AccessType = AccessType.Allow;
            }
            else if (item.SubItems[3].Text == "RAD_BLOCK_LOGIN")
            {
                computerAccessPolicy.AccessType = AccessType.BlockLogin;
            }

            _mobileDeviceAccessPolicy.ComputerAccessPolicy.Add(computerAccessPolicy);
        }

        // The fallback entry is always added last, with the reserved identifier that
        // UpdateView(policy) looks for when a computer has no entry of its own.
        defaultComputerAccessPolicy = new ComputerAccessPolicy();
        defaultComputerAccessPolicy.ComputerIdentifier =
            ComputerAccessPolicy.DEFAULT_COMPUTER_IDENTIFIER;

        // Combo indices follow the designer item order: 0 Inherit, 1 Allow, 2 BlockLogin.
        if (cmbDefPolicy.SelectedIndex == 0)
        {
            defaultComputerAccessPolicy.AccessType = AccessType.Inherit;
        }
        else if (cmbDefPolicy.SelectedIndex == 1)
        {
            defaultComputerAccessPolicy.AccessType = AccessType.Allow;
        }
        else if (cmbDefPolicy.SelectedIndex == 2)
        {
            defaultComputerAccessPolicy.AccessType = AccessType.BlockLogin;
        }

        _mobileDeviceAccessPolicy.ComputerAccessPolicy.Add(
            defaultComputerAccessPolicy);

        try
        {
            ComputerQuery query = ComputerQuery.Connect(_username, _password, 
                string.Empty, _useDefaultProxy, _proxySettings, 
                _useWebProxy, _serverAddress);
            query.SetMobileDeviceAccessPolicy(_mobileDeviceAccessPolicy);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "APP_DESCRIPTION",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return true;
    }


	/// <summary>
	/// This method retrieves the ACL of the MobileDevice and shows it in the form.
	/// </summary>
    private bool AccessListForm_RetrieveACLPerMobileDevice() 
    {
        // Opens a fresh connection and fetches the device's policy, then applies it to the rows
        // already in the list; it must run after UpdateListView has filled them.
        try
        {
            ComputerQuery query = ComputerQuery.Connect(_username, _password, 
                string.Empty, _useDefaultProxy, _proxySettings, 
                _useWebProxy, _serverAddress);

            _mobileDeviceAccessPolicy = query.GetMobileDeviceAccessPolicy(
                _mobileDevice.Identifier);

            UpdateView(_mobileDeviceAccessPolicy);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "APP_DESCRIPTION", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return true;
    }

	/// <summary>
	/// This method shows the access of each computer in the listview and the default
	/// access according to the ACL of the MobileDevice.
	/// </summary>
    private void UpdateView(MobileDeviceAccessPolicy policy)
    {
        lstvComputerInformation.BeginUpdate();

        // no policy is found for the mobile device, block login on all computers
        if (policy == null)
        {
            foreach (ListViewItem item in lstvComputerInformation.Items)
            {
                item.SubItems[3].Text = "RAD_BLOCK_LOGIN";
            }

            lstvComputerInformation.EndUpdate();
            return;
        }

        foreach (ListViewItem item in lstvComputerInformation.Items)
        {
            bool found = false;

            foreach (ComputerAccessPolicy computerAccessPolicy in policy.ComputerAccessPolicy)
            {
                ComputerInformation computerInformation =
                    (ComputerInformation)item.Tag;

                if (computerAccessPolicy.ComputerIdentifier ==
                    computerInformation.Identifier)
                {
                    found = true;

                    if (computerAccessPolicy.AccessType == AccessType.Inherit)
                    {
                        item.SubItems[3].Text = "RAD_INHERIT";
                    }
                    else if (computerAccessPolicy.AccessType == AccessType.Allow)
                    {
                        item.SubItems[3].Text = "RAD_ALLOW";
                    }
                    else if (computerAccessPolicy.AccessType == AccessType.BlockLogin)
                    {
                        item.SubItems[3].Text = "RAD_BLOCK_LOGIN";
                    }
                    else
                    {
                        // An entry with an access type outside the three known values counts as no
                        // match, so the row falls through to the fallback lookup.
                        found = false;
                    }
                }
            }

            if (!found)
            {
                foreach (ComputerAccessPolicy computerAccessPolicy in policy.ComputerAccessPolicy)
                {
                    if (computerAccessPolicy.ComputerIdentifier ==
                        ComputerAccessPolicy.DEFAULT_COMPUTER_IDENTIFIER)
                    {
                        found = true;

                        if (computerAccessPolicy.AccessType == AccessType.Inherit)
                        {
                            item.SubItems[3].Text = "RAD_INHERIT";
                        }
                        else if (computerAccessPolicy.AccessType == AccessType.Allow)
                        {
                            item.SubItems[3].Text = "RAD_ALLOW";
                        }
                        else if (computerAccessPolicy.AccessType == AccessType.BlockLogin)
                        {
                            item.SubItems[3].Text = "RAD_BLOCK_LOGIN";
                        }
                        else
                        {
                            found = false;
                        }
                    }
                }

                if (!found)
                {
                    item.SubItems[3].Text = "RAD_BLOCK_LOGIN";
                }
            }
        }

        lstvComputerInformation.EndUpdate();

        // The combo is set from the first fallback entry; a missing entry or an unknown type
        // leaves foundDef false and selects block login.
        bool foundDef = false;
        foreach (ComputerAccessPolicy computerAccessPolicy
                 in policy.ComputerAccessPolicy)
        {
            if (computerAccessPolicy.ComputerIdentifier ==
                ComputerAccessPolicy.DEFAULT_COMPUTER_IDENTIFIER)
            {
                foundDef = true;

                if (computerAccessPolicy.AccessType == AccessType.Inherit)
                {
                    cmbDefPolicy.SelectedIndex = 0;
                    break;
                }
                else if (computerAccessPolicy.AccessType == AccessType.Allow)
                {
                    cmbDefPolicy.SelectedIndex = 1;
                    break;
                }
                else if (computerAccessPolicy.AccessType == AccessType.BlockLogin)
                {
                    cmbDefPolicy.SelectedIndex = 2;
                    break;
                }
                else
                {
                    foundDef = false;
                    break;
                }
            }
        }

        if (!foundDef)
        {
            cmbDefPolicy.SelectedIndex = 2;
        }
    }

    /// <summary>
    /// Adds one list row for a computer, with its access shown as "RAD_INHERIT" until a policy is
    /// applied; null input adds nothing.
    /// </summary>
    private void UpdateItemInList(ComputerInformation computerInformation)
    {
        if (computerInformation == null)
        {
            return;
        }

        string specialIndication = String.Empty;
        // The row for the computer this program runs on gets a marker text appended to its name.
        if (RuntimeSettings.ComputerIdentifier == computerInformation.Identifier)
        {
            specialIndication = "TTIP_THIS_COMPUTER";
        }

        ListViewItem item = lstvComputerInformation.Items.Add(
            HttpUtility.HtmlDecode(computerInformation.Name) + specialIndication, 0);
        item.SubItems.Add(computerInformation.Description);
        string group = (computerInformation.Group == null) ||
            (computerInformation.Group.Trim().Length == 0) ? 
            "TTIP_NONE" : computerInformation.Group;
        item.SubItems.Add(group);
        item.SubItems.Add("RAD_INHERIT");

        // Group is found by exact header text, so this must use the same "TTIP_NONE" substitution
        // as UpdateListView.
        item.Group = FindListViewGroupByName(group);
        item.Tag = computerInformation;
    }

    /// <summary>
    /// Returns the first group whose header equals name exactly, or null when none does.
    /// </summary>
    private ListViewGroup FindListViewGroupByName(string name)
    {
        foreach (ListViewGroup group in lstvComputerInformation.Groups)
        {
            if (group.Header == name)
            {
                return group;
            }
        }

        return null;
    }

    /// <summary>
    /// Refreshes controls that depend on the selection. For example, with 3 rows selected the group
    /// box is enabled and titled "3LBL_ITEMS_SELECTED"; with none it is disabled.
    /// </summary>
    private void UpdateView()
    {
        grpbxAccess.Enabled = (lstvComputerInformation.SelectedItems.Count >= 1);
        grpbxAccess.Text = lstvComputerInformation.SelectedItems.Count == 0 ?
            "GRPT_SET_ACCESS" :
            lstvComputerInformation.SelectedItems.Count == 1 ?
            "LBL_ITEM_SELECTED" :
            lstvComputerInformation.SelectedItems.Count + "LBL_ITEMS_SELECTED";
        // Saving is possible only once a policy was retrieved, since AccessListForm_SetPolicy
        // rewrites that object.
        btnOK.Enabled = (_mobileDeviceAccessPolicy != null);

        SelectAccessType();
    }

    /// <summary>
    /// Shows which access type all selected rows share. A flag starts true only when something is
    /// selected and is cleared by any selected row with a different value; for example, one Allow
    /// row plus one Block row leaves all three false.
    /// </summary>
    private void SelectAccessType()
    {
        bool inheritSelected = (lstvComputerInformation.SelectedItems.Count > 0);
        bool allowSelected = (lstvComputerInformation.SelectedItems.Count > 0);
        bool blockSelected = (lstvComputerInformation.SelectedItems.Count > 0);

        foreach (ListViewItem item in lstvComputerInformation.SelectedItems)
        {
            if (item.SubItems[3].Text != "RAD_INHERIT")
            {
                inheritSelected = false;
            }
            if (item.SubItems[3].Text != "RAD_ALLOW")
            {
                allowSelected = false;
            }
            if (item.SubItems[3].Text != "RAD_BLOCK_LOGIN")
            {
                blockSelected = false;
            }
        }

        // Suppresses the CheckedChanged handlers so that reflecting the state does not write it
        // back to the selected rows.
        _valuesChanged = true;

        // Checking the hidden radUndefined first unchecks the visible buttons in the same group
        // box, so none stays checked when the selection is mixed or empty.
        radUndefined.Checked = true;
        radInherit.Checked = inheritSelected;
        radAllow.Checked = allowSelected;
        radBlock.Checked = blockSelected;

        _valuesChanged = false;
    }

    #region Events

    /// <summary>
    /// Runs the load sequence once the form is visible: computers first, then the policy applied to
    /// them, then control state. The policy fetch is skipped if the list failed to load.
    /// </summary>
    private void AccessListForm_Shown(Object sender, EventArgs e)
    {
        if (UpdateListView())
        {
            _aclRetrieved = AccessListForm_RetrieveACLPerMobileDevice();
        }
        
        UpdateView();
    }

    private void lstvComputerInformation_SelectedIndexChanged(Object sender, EventArgs e)
    {
        UpdateView();
    }

    /// <summary>
    /// Selects every row through the context menu or Ctrl+A, then refreshes the group box and radio
    /// buttons for the new selection.
    /// </summary>
    private void selectAllToolStripMenuItem_Click(Object sender, EventArgs e)
    {
        foreach (ListViewItem item in lstvComputerInformation.Items)
        {
            item.Selected = true;
        }

        UpdateView();
    }

    private void selectNoneToolStripMenuItem_Click(Object sender, EventArgs e)
    {
        foreach (ListViewItem item in lstvComputerInformation.Items)
        {
            item.Selected = false;
        }

        UpdateView();
    }

    /// <summary>
    /// Writes the inherit value into the access column of every selected row unless
    /// SelectAccessType is setting the buttons.
    /// </summary>
    private void radInherit_CheckedChanged(Object sender, EventArgs e)
    {
        if (_valuesChanged)
        {
            return;
        }

        lstvComputerInformation.BeginUpdate();

        foreach (ListViewItem item in lstvComputerInformation.SelectedItems)
        {
            item.SubItems[3].Text = "RAD_INHERIT";
        }

        lstvComputerInformation.EndUpdate();
    }

    /// <summary>
    /// Same as the inherit handler, writing the allow value to each selected row.
    /// </summary>
    private void radAllow_CheckedChanged(Object sender, EventArgs e)
    {
        if (_valuesChanged)
        {
            return;
        }

        lstvComputerInformation.BeginUpdate();

        foreach (ListViewItem item in lstvComputerInformation.SelectedItems)
        {
            item.SubItems[3].Text = "RAD_ALLOW";
        }

        lstvComputerInformation.EndUpdate();
    }

    /// <summary>
    /// Same as the inherit handler, writing the block-login value to each selected row.
    /// </summary>
    private void radBlock_CheckedChanged(Object sender, EventArgs e)
    {
        if (_valuesChanged)
        {
            return;
        }

        lstvComputerInformation.BeginUpdate();

        foreach (ListViewItem item in lstvComputerInformation.SelectedItems)
        {
            item.SubItems[3].Text = "RAD_BLOCK_LOGIN";
        }

        lstvComputerInformation.EndUpdate();
    }

    /// <summary>
    /// Vetoes every close until _ok is set, so a failed save keeps the dialog open with the user's
    /// edits.
    /// </summary>
    private void AccessListForm_FormClosing(Object sender, FormClosingEventArgs e)
    {
        e.Cancel = !_ok;
    }

    private void btnOK_Click(Object sender, EventArgs e)
    {
        // A failed save leaves _ok false, so the close that the button's DialogResult starts is
        // cancelled by FormClosing.
        _ok = AccessListForm_SetPolicy();
        // Mono closes (and vetoes) as the button sets DialogResult, before this handler runs.
        if (_ok) this.DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(Object sender, EventArgs e)
    {
        // Cancel discards edits: nothing is sent, and _ok is set only so that FormClosing allows
        // the close.
        _ok = true;
        this.DialogResult = DialogResult.Cancel;
    }

    private void radUndefined_CheckedChanged(Object sender, EventArgs e)
    {

    }

    private void grpbxAccess_Enter(Object sender, EventArgs e)
    {

    }
    #endregion
}
