/*
 * A modal editor for one watched port: a name, a number from 1 to 65535, TCP or UDP, and whether
 * the target is the local computer or a named remote one. The constructor copies an existing
 * PortStatus into the controls. GetPortStatus writes the current values into a PortStatus kept in
 * m_port. Choosing UDP forces local mode and disables the remote option. OK validates the remote
 * name, and FormClosing vetoes every close until m_closeOK is set by a valid OK or by Cancel.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;

/// <summary>
/// Implements a form to input the name of a Port Restriction
/// </summary>
public sealed class PortStatusForm : Form
{
    /// <summary>
    /// Created on the first GetPortStatus call and reused afterwards, so repeated calls overwrite
    /// and return the same object; the constructor's argument is never stored here.
    /// </summary>
    private PortStatus m_port;
    // Handles the closing of the form.
    bool m_closeOK;
    private System.ComponentModel.IContainer components;
    private Button m_buttonOK;
    private Button m_buttonCancel;
    private NumericUpDown m_numberPort;
    private Label m_labelPort;
    private Label m_labelName;
    private TextBox m_textName;
    private RadioButton m_radioLocalComputer;
    private RadioButton m_radioRemoteComputer;
    private TextBox m_textRemoteComputer;
    private Label m_labelRemoteComputer;
    private Label m_labelType;
    private RadioButton m_radioTypeTCP;
    private RadioButton m_radioTypeUDP;
    private GroupBox m_groupComputer;

	#region .ctor, dispose
	/// <summary>
	/// Initializes a new instance of the <see cref="PortStatusForm"/> class.
	/// </summary>
	public PortStatusForm()
		: this(null)
	{
	}
    
	/// <summary>
    /// Initializes a new instance of the <see cref="PortStatusForm"/> class.
    /// </summary>
    /// <param name="port">The port.</param>
    public PortStatusForm(PortStatus port)
    {
        InitializeComponent();

        if (port != null)
        {
            m_textName.Text = port.Name;
            // NumericUpDown throws if the value lies outside its 1–65535 Minimum/Maximum.
            m_numberPort.Value = port.Number;
            m_radioLocalComputer.Checked = port.LocalComputer;
            m_radioRemoteComputer.Checked = !port.LocalComputer;
            m_textRemoteComputer.Text = port.RemoteComputer;
            m_radioTypeTCP.Checked = port.ProtocolType == PortProtocolType.TCP;
            // For a UDP port this fires the UDP handler after the lines above, which checks local
            // mode; the local handler then clears the remote name even if the port had one.
            m_radioTypeUDP.Checked = port.ProtocolType == PortProtocolType.UDP;
        }

        // Sets the read-only state of the remote name box to match the mode just loaded.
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

    /// <summary>
    /// Gets the port configuration.
    /// </summary>
    /// <returns>PortStatus</returns>
    public PortStatus GetPortStatus()
    {
        if (m_port == null)
        {
            m_port = new PortStatus();
        }

        if (m_textName.Text.Trim().Length == 0)
        {
            // A blank name gets a default; for example, port 8080 becomes "Listening Port 8080". A
            // typed name is stored untrimmed.
            m_port.Name = "Listening Port " + ((int)m_numberPort.Value).ToString();
        }
        else
        {
            m_port.Name = m_textName.Text;
        }

        m_port.Number = (int)m_numberPort.Value;
        m_port.LocalComputer = m_radioLocalComputer.Checked;
        m_port.RemoteComputer = m_textRemoteComputer.Text;
        // Any state in which TCP is not checked maps to UDP.
        m_port.ProtocolType = m_radioTypeTCP.Checked ? PortProtocolType.TCP : PortProtocolType.UDP;
        
        return m_port;
    }


	private void m_radioRemoteComputer_CheckedChanged(object sender, EventArgs e)
    {
        UpdateControls();
    }
    
	private void m_radioLocalComputer_CheckedChanged(object sender, EventArgs e)
    {
        // CheckedChanged fires on both checking and unchecking, so switching either way between
        // local and remote clears the remote name.
        m_textRemoteComputer.Text = string.Empty;
		UpdateControls();
    }

    private void UpdateControls()
    {
        // Read-only rather than disabled, so in local mode the box stays visible but cannot be
        // edited.
        m_textRemoteComputer.ReadOnly = m_radioLocalComputer.Checked;
    }
    #region Event handlers

    private void m_buttonOK_Click(object sender, EventArgs e)
    {
        m_closeOK = SaveAndValidate();
        // DialogResult is set only for valid input; otherwise the flag stays false and FormClosing
        // keeps the form open.
        if (m_closeOK) this.DialogResult = DialogResult.OK;
    }

    private bool SaveAndValidate()
    {
        // Only remote mode requires a name; a whitespace-only name counts as empty.
        if (m_radioRemoteComputer.Checked && m_textRemoteComputer.Text.Trim().Length == 0)
        {
            MessageBox.Show(Resource1.String_PCPortList_RemoteCmputerNameCannotBeEmpty, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_textRemoteComputer.Focus();
            return false;
        }

        return true;
    }

    private void m_buttonCancel_Click(object sender, EventArgs e)
    {
        // Must be set before DialogResult triggers the close, or FormClosing would veto it.
        m_closeOK = true;
        this.DialogResult = DialogResult.Cancel;
    }

    private void m_PortList_FormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = !m_closeOK;
    }

	private void m_radioTypeUDP_CheckedChanged(object sender, EventArgs e)
	{
        if (m_radioTypeUDP.Checked)
		{
            // UDP is only allowed with the local computer, so local mode is forced and the remote
            // radio is disabled until TCP is chosen again.
            m_radioLocalComputer.Checked = true;
		}
        m_radioRemoteComputer.Enabled = ! m_radioTypeUDP.Checked;
	}
	#endregion

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.m_buttonOK = new System.Windows.Forms.Button();
        this.m_buttonCancel = new System.Windows.Forms.Button();
        this.m_numberPort = new System.Windows.Forms.NumericUpDown();
        this.m_labelPort = new System.Windows.Forms.Label();
        this.m_labelName = new System.Windows.Forms.Label();
        this.m_textName = new System.Windows.Forms.TextBox();
        this.m_radioLocalComputer = new System.Windows.Forms.RadioButton();
        this.m_radioRemoteComputer = new System.Windows.Forms.RadioButton();
        this.m_textRemoteComputer = new System.Windows.Forms.TextBox();
        this.m_labelRemoteComputer = new System.Windows.Forms.Label();
        this.m_labelType = new System.Windows.Forms.Label();
        this.m_radioTypeTCP = new System.Windows.Forms.RadioButton();
        this.m_radioTypeUDP = new System.Windows.Forms.RadioButton();
        this.m_groupComputer = new System.Windows.Forms.GroupBox();
        ((System.ComponentModel.ISupportInitialize)(this.m_numberPort)).BeginInit();
        this.m_groupComputer.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_buttonOK
        // 
        this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_buttonOK.Location = new System.Drawing.Point(300, 218);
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
        this.m_buttonCancel.Location = new System.Drawing.Point(381, 218);
        this.m_buttonCancel.Name = StringResources.GetString(-1342535860);
        this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.m_buttonCancel.TabIndex = 12;
        this.m_buttonCancel.Text = StringResources.GetString(-1342535822);
        this.m_buttonCancel.UseVisualStyleBackColor = true;
        this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
        // 
        // m_numberPort
        // 
        this.m_numberPort.Location = new System.Drawing.Point(125, 50);
        this.m_numberPort.Maximum = new decimal(new int[] {
        65535,
        0,
        0,
        0});
        this.m_numberPort.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.m_numberPort.Name = StringResources.GetString(-1342519933);
        this.m_numberPort.Size = new System.Drawing.Size(76, 21);
        this.m_numberPort.TabIndex = 3;
        this.m_numberPort.Value = new decimal(new int[] {
        80,
        0,
        0,
        0});
        // 
        // m_labelPort
        // 
        this.m_labelPort.AutoSize = true;
        this.m_labelPort.Location = new System.Drawing.Point(21, 52);
        this.m_labelPort.Name = StringResources.GetString(-1342535922);
        this.m_labelPort.Size = new System.Drawing.Size(48, 13);
        this.m_labelPort.TabIndex = 2;
        this.m_labelPort.Text = StringResources.GetString(-1342519887);
        // 
        // m_labelName
        // 
        this.m_labelName.AutoSize = true;
        this.m_labelName.Location = new System.Drawing.Point(21, 26);
        this.m_labelName.Name = StringResources.GetString(-1342535792);
        this.m_labelName.Size = new System.Drawing.Size(38, 13);
        this.m_labelName.TabIndex = 0;
        this.m_labelName.Text = StringResources.GetString(-1342519904);
        // 
        // m_textName
        // 
        this.m_textName.Location = new System.Drawing.Point(125, 23);
        this.m_textName.MaxLength = 50;
        this.m_textName.Name = StringResources.GetString(-1342537252);
        this.m_textName.Size = new System.Drawing.Size(313, 21);
        this.m_textName.TabIndex = 1;
        // 
        // m_radioLocalComputer
        // 
        this.m_radioLocalComputer.AutoSize = true;
        this.m_radioLocalComputer.Checked = true;
        this.m_radioLocalComputer.Location = new System.Drawing.Point(20, 29);
        this.m_radioLocalComputer.Name = StringResources.GetString(-1342519851);
        this.m_radioLocalComputer.Size = new System.Drawing.Size(99, 17);
        this.m_radioLocalComputer.TabIndex = 7;
        this.m_radioLocalComputer.TabStop = true;
        this.m_radioLocalComputer.Text = StringResources.GetString(-1342519846);
        this.m_radioLocalComputer.UseVisualStyleBackColor = true;
        this.m_radioLocalComputer.CheckedChanged += new System.EventHandler(this.m_radioLocalComputer_CheckedChanged);
        // 
        // m_radioRemoteComputer
        // 
        this.m_radioRemoteComputer.AutoSize = true;
        this.m_radioRemoteComputer.Location = new System.Drawing.Point(125, 29);
        this.m_radioRemoteComputer.Name = StringResources.GetString(-1342519817);
        this.m_radioRemoteComputer.Size = new System.Drawing.Size(110, 17);
        this.m_radioRemoteComputer.TabIndex = 8;
        this.m_radioRemoteComputer.Text = StringResources.GetString(-1342519835);
        this.m_radioRemoteComputer.UseVisualStyleBackColor = true;
        this.m_radioRemoteComputer.CheckedChanged += new System.EventHandler(this.m_radioRemoteComputer_CheckedChanged);
        // 
        // m_textRemoteComputer
        // 
        this.m_textRemoteComputer.Location = new System.Drawing.Point(125, 64);
        this.m_textRemoteComputer.Name = StringResources.GetString(-1342520045);
        this.m_textRemoteComputer.ReadOnly = true;
        this.m_textRemoteComputer.Size = new System.Drawing.Size(269, 21);
        this.m_textRemoteComputer.TabIndex = 10;
        // 
        // m_labelRemoteComputer
        // 
        this.m_labelRemoteComputer.AutoSize = true;
        this.m_labelRemoteComputer.Location = new System.Drawing.Point(21, 67);
        this.m_labelRemoteComputer.Name = StringResources.GetString(-1342533650);
        this.m_labelRemoteComputer.Size = new System.Drawing.Size(98, 13);
        this.m_labelRemoteComputer.TabIndex = 9;
        this.m_labelRemoteComputer.Text = StringResources.GetString(-1342520050);
        // 
        // m_labelType
        // 
        this.m_labelType.AutoSize = true;
        this.m_labelType.Location = new System.Drawing.Point(21, 79);
        this.m_labelType.Name = StringResources.GetString(-1342537277);
        this.m_labelType.Size = new System.Drawing.Size(50, 13);
        this.m_labelType.TabIndex = 4;
        this.m_labelType.Text = StringResources.GetString(-1342520026);
        // 
        // m_radioTypeTCP
        // 
        this.m_radioTypeTCP.AutoSize = true;
        this.m_radioTypeTCP.Checked = true;
        this.m_radioTypeTCP.Location = new System.Drawing.Point(125, 77);
        this.m_radioTypeTCP.Name = StringResources.GetString(-1342519978);
        this.m_radioTypeTCP.Size = new System.Drawing.Size(44, 17);
        this.m_radioTypeTCP.TabIndex = 5;
        this.m_radioTypeTCP.TabStop = true;
        this.m_radioTypeTCP.Text = StringResources.GetString(-1342519975);
        this.m_radioTypeTCP.UseVisualStyleBackColor = true;
        // 
        // m_radioTypeUDP
        // 
        this.m_radioTypeUDP.AutoSize = true;
        this.m_radioTypeUDP.Location = new System.Drawing.Point(175, 77);
        this.m_radioTypeUDP.Name = StringResources.GetString(-1342519997);
        this.m_radioTypeUDP.Size = new System.Drawing.Size(45, 17);
        this.m_radioTypeUDP.TabIndex = 6;
        this.m_radioTypeUDP.Text = StringResources.GetString(-1342519946);
        this.m_radioTypeUDP.UseVisualStyleBackColor = true;
        this.m_radioTypeUDP.CheckedChanged += new System.EventHandler(this.m_radioTypeUDP_CheckedChanged);
        // 
        // m_groupComputer
        // 
        this.m_groupComputer.Controls.Add(this.m_radioLocalComputer);
        this.m_groupComputer.Controls.Add(this.m_radioRemoteComputer);
        this.m_groupComputer.Controls.Add(this.m_labelRemoteComputer);
        this.m_groupComputer.Controls.Add(this.m_textRemoteComputer);
        this.m_groupComputer.Location = new System.Drawing.Point(24, 102);
        this.m_groupComputer.Name = StringResources.GetString(-1342534083);
        this.m_groupComputer.Size = new System.Drawing.Size(414, 100);
        this.m_groupComputer.TabIndex = 13;
        this.m_groupComputer.TabStop = false;
        this.m_groupComputer.Text = StringResources.GetString(-1342519944);
        // 
        // PortStatusForm
        // 
        this.AcceptButton = this.m_buttonOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.m_buttonCancel;
        this.ClientSize = new System.Drawing.Size(468, 253);
        this.ControlBox = false;
        this.Controls.Add(this.m_groupComputer);
        this.Controls.Add(this.m_radioTypeUDP);
        this.Controls.Add(this.m_radioTypeTCP);
        this.Controls.Add(this.m_labelType);
        this.Controls.Add(this.m_textName);
        this.Controls.Add(this.m_labelName);
        this.Controls.Add(this.m_buttonOK);
        this.Controls.Add(this.m_buttonCancel);
        this.Controls.Add(this.m_numberPort);
        this.Controls.Add(this.m_labelPort);
        this.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = StringResources.GetString(-1342519953);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(-1342520162);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.m_PortList_FormClosing);
        ((System.ComponentModel.ISupportInitialize)(this.m_numberPort)).EndInit();
        this.m_groupComputer.ResumeLayout(false);
        this.m_groupComputer.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
