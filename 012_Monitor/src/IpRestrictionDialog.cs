/*
 * A modal editor for one IP restriction, which is either a single address or a from/to range, plus
 * flags for whether it applies to the dashboard and to the web app. The constructor prefills the
 * fields from an existing restriction, picking range mode when EndIP is non-blank. Every change of
 * the two mode radios calls UpdateControls, so only the text boxes for the current mode are
 * enabled. OK stores the result of ValidateForm in m_closeOK, and FormClosing vetoes the close
 * while that flag is false. GetRestriction builds a fresh IPRestriction from whatever the controls
 * hold when it is called.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using MonitorAgent.Monitor.Types;

/// <summary>
/// Implements an editor for a single restriction.
/// </summary>
public sealed class IpRestrictionDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Label m_labelIP;
    private RadioButton m_radioSingle;
    private RadioButton m_radioRange;
    private Label m_labelFrom;
    private Label m_labelTo;
    private Label m_labelAppliesTo;
    private CheckBox m_checkWebApp;
    private CheckBox m_checkDashboard;
    private Button m_buttonOK;
    private Button m_buttonCancel;
    private TextBox m_textIP;
    private TextBox m_textBeginRange;
    private TextBox m_textEndRange;

    /// <summary>
    /// False until OK passes validation or Cancel is clicked; FormClosing reads it to allow or veto
    /// the close.
    /// </summary>
    bool m_closeOK;

    #region .ctor, dispose

    /// <summary>
    /// Initializes a new instance of the <see cref="IpRestrictionDialog"/> class.
    /// </summary>
    public IpRestrictionDialog()
        : this(null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IpRestrictionDialog"/> class.
    /// </summary>
    /// <param name="restriction">The restriction.</param>
    public IpRestrictionDialog(IPRestriction restriction)
    {
        InitializeComponent();

        if (restriction != null)
        {
            // An EndIP that is null, empty or only whitespace is loaded as a single address.
            if (restriction.EndIP != null && restriction.EndIP.Trim().Length > 0)
            {
                m_radioRange.Checked = true;
                m_textBeginRange.Text = restriction.StartIP;
                m_textEndRange.Text = restriction.EndIP;
            }
            else
            {
                m_radioSingle.Checked = true;
                m_textIP.Text = restriction.StartIP;
            }

            m_checkDashboard.Checked = restriction.AppliesToDashboard;
            m_checkWebApp.Checked = restriction.AppliesToWebApp;
        }
        else
        {
            // With no restriction the designer defaults apply: single mode and both targets
            // checked, with the cursor in the single-IP box.
            this.ActiveControl = m_textIP;
        }
        
        // Needed because on the null path no CheckedChanged fires; the result is that m_textIP is
        // enabled and both range boxes are disabled.
        UpdateControls();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.m_labelIP = new System.Windows.Forms.Label();
        this.m_radioSingle = new System.Windows.Forms.RadioButton();
        this.m_radioRange = new System.Windows.Forms.RadioButton();
        this.m_labelFrom = new System.Windows.Forms.Label();
        this.m_labelTo = new System.Windows.Forms.Label();
        this.m_labelAppliesTo = new System.Windows.Forms.Label();
        this.m_checkWebApp = new System.Windows.Forms.CheckBox();
        this.m_checkDashboard = new System.Windows.Forms.CheckBox();
        this.m_buttonOK = new System.Windows.Forms.Button();
        this.m_buttonCancel = new System.Windows.Forms.Button();
        this.m_textIP = new System.Windows.Forms.TextBox();
        this.m_textBeginRange = new System.Windows.Forms.TextBox();
        this.m_textEndRange = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // m_labelIP
        // 
        this.m_labelIP.AutoSize = true;
        this.m_labelIP.Location = new System.Drawing.Point(51, 56);
        this.m_labelIP.Name = StringResources.GetString(-1342535792);
        this.m_labelIP.Size = new System.Drawing.Size(63, 13);
        this.m_labelIP.TabIndex = 1;
        this.m_labelIP.Text = StringResources.GetString(-1342523243);
        // 
        // m_radioSingle
        // 
        this.m_radioSingle.AutoSize = true;
        this.m_radioSingle.Checked = true;
        this.m_radioSingle.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_radioSingle.Location = new System.Drawing.Point(23, 23);
        this.m_radioSingle.Name = StringResources.GetString(-1342523264);
        this.m_radioSingle.Size = new System.Drawing.Size(74, 17);
        this.m_radioSingle.TabIndex = 0;
        this.m_radioSingle.TabStop = true;
        this.m_radioSingle.Text = StringResources.GetString(-1342523210);
        this.m_radioSingle.UseVisualStyleBackColor = true;
        this.m_radioSingle.CheckedChanged += new System.EventHandler(this.m_radioSingle_CheckedChanged);
        // 
        // m_radioRange
        // 
        this.m_radioRange.AutoSize = true;
        this.m_radioRange.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_radioRange.Location = new System.Drawing.Point(23, 89);
        this.m_radioRange.Name = StringResources.GetString(-1342523226);
        this.m_radioRange.Size = new System.Drawing.Size(79, 17);
        this.m_radioRange.TabIndex = 3;
        this.m_radioRange.Text = StringResources.GetString(-1342523221);
        this.m_radioRange.UseVisualStyleBackColor = true;
        this.m_radioRange.CheckedChanged += new System.EventHandler(this.m_radioRange_CheckedChanged);
        // 
        // m_labelFrom
        // 
        this.m_labelFrom.AutoSize = true;
        this.m_labelFrom.Location = new System.Drawing.Point(51, 123);
        this.m_labelFrom.Name = StringResources.GetString(-1342535922);
        this.m_labelFrom.Size = new System.Drawing.Size(90, 13);
        this.m_labelFrom.TabIndex = 4;
        this.m_labelFrom.Text = StringResources.GetString(-1342523173);
        // 
        // m_labelTo
        // 
        this.m_labelTo.AutoSize = true;
        this.m_labelTo.Location = new System.Drawing.Point(51, 149);
        this.m_labelTo.Name = StringResources.GetString(-1342533650);
        this.m_labelTo.Size = new System.Drawing.Size(84, 13);
        this.m_labelTo.TabIndex = 6;
        this.m_labelTo.Text = StringResources.GetString(-1342523140);
        // 
        // m_labelAppliesTo
        // 
        this.m_labelAppliesTo.AutoSize = true;
        this.m_labelAppliesTo.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_labelAppliesTo.Location = new System.Drawing.Point(20, 197);
        this.m_labelAppliesTo.Name = StringResources.GetString(-1342537277);
        this.m_labelAppliesTo.Size = new System.Drawing.Size(111, 13);
        this.m_labelAppliesTo.TabIndex = 8;
        this.m_labelAppliesTo.Text = StringResources.GetString(-1342523157);
        // 
        // m_checkWebApp
        // 
        this.m_checkWebApp.AutoSize = true;
        this.m_checkWebApp.Checked = true;
        this.m_checkWebApp.CheckState = System.Windows.Forms.CheckState.Checked;
        this.m_checkWebApp.Location = new System.Drawing.Point(57, 226);
        this.m_checkWebApp.Name = StringResources.GetString(-1342523380);
        this.m_checkWebApp.Size = new System.Drawing.Size(103, 17);
        this.m_checkWebApp.TabIndex = 9;
        this.m_checkWebApp.Text = StringResources.GetString(-1342523329);
        this.m_checkWebApp.UseVisualStyleBackColor = true;
        // 
        // m_checkDashboard
        // 
        this.m_checkDashboard.AutoSize = true;
        this.m_checkDashboard.Checked = true;
        this.m_checkDashboard.CheckState = System.Windows.Forms.CheckState.Checked;
        this.m_checkDashboard.Location = new System.Drawing.Point(57, 249);
        this.m_checkDashboard.Name = StringResources.GetString(-1342523306);
        this.m_checkDashboard.Size = new System.Drawing.Size(78, 17);
        this.m_checkDashboard.TabIndex = 10;
        this.m_checkDashboard.Text = StringResources.GetString(-1342523327);
        this.m_checkDashboard.UseVisualStyleBackColor = true;
        // 
        // m_buttonOK
        // 
        this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_buttonOK.Location = new System.Drawing.Point(276, 276);
        this.m_buttonOK.Name = StringResources.GetString(-1342535894);
        this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
        this.m_buttonOK.TabIndex = 11;
        this.m_buttonOK.Text = StringResources.GetString(-1342536527);
        this.m_buttonOK.UseVisualStyleBackColor = true;
        this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
        // 
        // m_buttonCancel
        // 
        this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_buttonCancel.Location = new System.Drawing.Point(357, 276);
        this.m_buttonCancel.Name = StringResources.GetString(-1342535860);
        this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.m_buttonCancel.TabIndex = 12;
        this.m_buttonCancel.Text = StringResources.GetString(-1342535822);
        this.m_buttonCancel.UseVisualStyleBackColor = true;
        this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
        // 
        // m_textIP
        // 
        this.m_textIP.Location = new System.Drawing.Point(143, 53);
        this.m_textIP.Name = StringResources.GetString(-1342523278);
        this.m_textIP.Size = new System.Drawing.Size(257, 21);
        this.m_textIP.TabIndex = 2;
        // 
        // m_textBeginRange
        // 
        this.m_textBeginRange.Location = new System.Drawing.Point(143, 120);
        this.m_textBeginRange.Name = StringResources.GetString(-1342523282);
        this.m_textBeginRange.Size = new System.Drawing.Size(257, 21);
        this.m_textBeginRange.TabIndex = 5;
        // 
        // m_textEndRange
        // 
        this.m_textEndRange.Location = new System.Drawing.Point(143, 146);
        this.m_textEndRange.Name = StringResources.GetString(-1342519417);
        this.m_textEndRange.Size = new System.Drawing.Size(257, 21);
        this.m_textEndRange.TabIndex = 7;
        // 
        // IpRestrictionDialog
        // 
        this.AcceptButton = this.m_buttonOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.m_buttonCancel;
        this.ClientSize = new System.Drawing.Size(444, 311);
        this.ControlBox = false;
        this.Controls.Add(this.m_textEndRange);
        this.Controls.Add(this.m_textBeginRange);
        this.Controls.Add(this.m_textIP);
        this.Controls.Add(this.m_buttonOK);
        this.Controls.Add(this.m_buttonCancel);
        this.Controls.Add(this.m_checkDashboard);
        this.Controls.Add(this.m_checkWebApp);
        this.Controls.Add(this.m_labelAppliesTo);
        this.Controls.Add(this.m_radioRange);
        this.Controls.Add(this.m_radioSingle);
        this.Controls.Add(this.m_labelTo);
        this.Controls.Add(this.m_labelFrom);
        this.Controls.Add(this.m_labelIP);
        this.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(-1342519362);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(-1342519338);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IpRestrictionDialog_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// Gets the restriction.
    /// </summary>
    /// <returns></returns>
    public IPRestriction GetRestriction()
    {
        IPRestriction r = new IPRestriction();

        if (m_radioSingle.Checked)
        {
            // Single mode stores the trimmed text with EndIP null, so the constructor reopens it
            // as a single address.
            r.StartIP = m_textIP.Text.Trim();
            r.EndIP = null;
            r.IsIPv6 = IsIPv6(m_textIP.Text.Trim());
        }
        else
        {
            // Range texts are stored as typed, without trimming, while the IPv6 flag is judged
            // from the trimmed start text.
            r.StartIP = m_textBeginRange.Text;
            r.EndIP = m_textEndRange.Text;
            r.IsIPv6 = IsIPv6(m_textBeginRange.Text.Trim());
        }

        // Both checkboxes are copied as they are; ValidateForm rejects the case where both are
        // unchecked.
        r.AppliesToDashboard = m_checkDashboard.Checked;
        r.AppliesToWebApp = m_checkWebApp.Checked;

        return r;
    }

    #region Event handlers

    private void m_radioSingle_CheckedChanged(object sender, EventArgs e)
    {
        UpdateControls();
    }

    private void m_radioRange_CheckedChanged(object sender, EventArgs e)
    {
        UpdateControls();
    }

    private void m_buttonCancel_Click(object sender, EventArgs e)
    {
        // Only sets the flag; the button's DialogResult of Cancel then closes the dialog.
        m_closeOK = true;
    }

    private void m_buttonOK_Click(object sender, EventArgs e)
    {
        // On failure the flag stays false, so the close started by the OK button's DialogResult is
        // vetoed.
        m_closeOK = ValidateForm();
    }
    #endregion

    #region Private methods
    private void UpdateControls()
    {
        m_textIP.Enabled = m_radioSingle.Checked;
        // Chained assignment, so both range boxes always share one enabled state.
        m_textBeginRange.Enabled = m_textEndRange.Enabled = m_radioRange.Checked;
    }

    private bool IsIP(string ip)
    {
        ip = ip.Trim();

        IPAddress x;

        if (IPAddress.TryParse(ip, out x))
        {
            switch (x.AddressFamily)
            {
                case AddressFamily.InterNetwork:
                    return ip == x.ToString();

                case AddressFamily.InterNetworkV6:
                    return true;

                default:
                    return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Text that does not parse gives false, so it is treated like IPv4 in the family comparison.
    /// </summary>
    private bool IsIPv6(string ip)
    {
        ip = ip.Trim();

        IPAddress x;

        if (IPAddress.TryParse(ip, out x))
        {
            return x.AddressFamily == AddressFamily.InterNetworkV6;
        }
        else
        {
            return false;
        }
    }

    private bool ValidateForm()
    {
        // The checks run in order; the first failure shows its message, focuses the offending box
        // and returns false.
        if (m_radioSingle.Checked)
        {
            if (m_textIP.Text.Trim().Length == 0 || !IsIP(m_textIP.Text))
            {
                MessageBox.Show(Resource1.String_IPRestrictionEditor_InvalidIP, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_textIP.Focus();
                return false;
            }
        }

        if (m_radioRange.Checked)
        {
            if (m_textBeginRange.Text.Trim().Length == 0 || !IsIP(m_textBeginRange.Text))
            {
                MessageBox.Show(Resource1.String_IPRestrictionEditor_FromIPMustBeValid, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_textBeginRange.Focus();
                return false;
            }
        }

        if (m_radioRange.Checked)
        {
            if (m_textEndRange.Text.Trim().Length == 0 || !IsIP(m_textEndRange.Text))
            {
                MessageBox.Show(Resource1.String_IPRestrictionEditor_ToIPMustBeValid, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_textEndRange.Focus();
                return false;
            }
        }

        if (m_radioRange.Checked && IsIPv6(m_textBeginRange.Text) != IsIPv6(m_textEndRange.Text))
        {
            MessageBox.Show(Resource1.String_IPRestrictionEditor_RangeMustConsistIP, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_textEndRange.Focus();
            return false;
        }
        
        // A positive result from IPRestriction.CompareTo for start versus end rejects the range.
        if (m_radioRange.Checked && IPRestriction.CompareTo(m_textBeginRange.Text, m_textEndRange.Text) > 0)
        {
            MessageBox.Show(Resource1.String_IPRestrictionEditor_RangeStartMustSmallEnd, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_textEndRange.Focus();
            return false;
        }

        // At least one target must be checked.
        if (!m_checkDashboard.Checked && !m_checkWebApp.Checked)
        {
            MessageBox.Show(Resource1.String_IPRestrictionEditor_DashboardOrWebApp, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return true;
    }

    private void IpRestrictionDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = !m_closeOK;
    }
    #endregion
}
