/*
 * Loads one computer's configuration from a server into an embedded configuration control, lets
 * the user edit it, and writes it back when OK is pressed. The constructor stores the connection
 * settings, builds the controls, and loads the configuration at once behind a progress dialog.
 * Only after that does it listen for change notifications, which enable OK. Each load or save
 * opens its own connection through ComputerQuery.Connect with the stored settings. Closing is
 * gated by m_closeOK: FormClosing cancels every close unless a save succeeded or Cancel was
 * clicked.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Framework.Utils.Net;

/// <summary>
/// Implements a list-restriction editor
/// </summary>
public sealed class ConfigurationForm : Form
{
    // Handles the closing of the form.
    bool m_closeOK;
    /// <summary>
    /// Connection settings kept from the constructor and passed unchanged to both
    /// ComputerQuery.Connect calls, in ReadConfiguration and SaveAndValidate.
    /// </summary>
    ComputerInformation m_pcInformation;
    string m_username;
    System.Security.SecureString m_password;
    bool m_useDefaultProxy;
    ProxySettings m_proxy;
    bool m_useCompression;
    string m_serverAddress;
    private System.ComponentModel.IContainer components;
    private PCConfigurationControl m_configurationControl;
    private Button m_buttonOK;
    private Button m_buttonCancel;
    /// <summary>
    /// One progress dialog per form, shown and hidden around each server call rather than
    /// recreated.
    /// </summary>
    ProgressDialog m_alert = new ProgressDialog();

    #region .ctor, dispose

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationForm"/> class.
    /// </summary>
    public ConfigurationForm(ComputerInformation pcInformation, string username, System.Security.SecureString password, bool useDefaultProxy, ProxySettings proxy, bool useCompression, string serverAddress)
    {
        m_pcInformation = pcInformation;
        m_username = username;
        m_password = password;
        m_useDefaultProxy = useDefaultProxy;
        m_proxy = proxy;
        m_useCompression = useCompression;
        m_serverAddress = serverAddress;

        // Must run before ReadConfiguration, which uses m_configurationControl, m_buttonOK and the
        // form's controls.
        InitializeComponent();

        ReadConfiguration();

        // Hooked up only after the initial load has run; from then on any change the control
        // reports enables OK, which InitializeComponent leaves disabled.
        this.m_configurationControl.OnSettingsChanged += new PCConfigurationControl.SettingsChanged(m_configurationControl_OnSettingsChanged);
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
        this.m_buttonOK = new System.Windows.Forms.Button();
        this.m_buttonCancel = new System.Windows.Forms.Button();
        this.m_configurationControl = new PCConfigurationControl();
        this.SuspendLayout();
        // 
        // m_buttonOK
        // 
        this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_buttonOK.Enabled = false;
        this.m_buttonOK.Location = new System.Drawing.Point(584, 602);
        this.m_buttonOK.Name = StringResources.GetString(-1342535894);
        this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
        this.m_buttonOK.TabIndex = 13;
        this.m_buttonOK.Text = StringResources.GetString(-1342537213);
        this.m_buttonOK.UseVisualStyleBackColor = true;
        this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
        // 
        // m_buttonCancel
        // 
        this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_buttonCancel.Location = new System.Drawing.Point(665, 602);
        this.m_buttonCancel.Name = StringResources.GetString(-1342535860);
        this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.m_buttonCancel.TabIndex = 14;
        this.m_buttonCancel.Text = StringResources.GetString(-1342535822);
        this.m_buttonCancel.UseVisualStyleBackColor = true;
        this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
        // 
        // m_configurationControl
        // 
        this.m_configurationControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_configurationControl.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_configurationControl.Location = new System.Drawing.Point(12, 12);
        this.m_configurationControl.Name = StringResources.GetString(-1342519793);
        this.m_configurationControl.ReadOnly = false;
        this.m_configurationControl.Size = new System.Drawing.Size(730, 580);
        this.m_configurationControl.TabIndex = 0;
        // 
        // ConfigurationForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(752, 637);
        this.ControlBox = false;
        this.Controls.Add(this.m_buttonOK);
        this.Controls.Add(this.m_buttonCancel);
        this.Controls.Add(this.m_configurationControl);
        this.Font = new System.Drawing.Font(StringResources.GetString(-1342535840), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = StringResources.GetString(-1342519764);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(-1342519740);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.m_IPRestrictions_FormClosing);
        this.ResumeLayout(false);
    }

    #endregion

    void m_configurationControl_OnSettingsChanged()
    {
        // Nothing here disables OK again; only a failed load in ReadConfiguration does.
        m_buttonOK.Enabled = true;
    }

    /// <summary>
    /// Reads the configuration.
    /// </summary>
    void ReadConfiguration()
    {
        try
        {
            // Locked while loading and unlocked only on success, so a failed load leaves the
            // control read-only.
            m_configurationControl.ReadOnly = true;

            m_alert.UpateMessage(Resource1.String_IPRestrictions_ReadingConfiguration);
            m_alert.Show();
            // Pumps pending messages so the progress dialog paints before the blocking server
            // call.
            Application.DoEvents();

            ComputerQuery query = ComputerQuery.Connect(m_username, m_password, string.Empty, m_useDefaultProxy, m_proxy, m_useCompression, m_serverAddress);

            // The configuration is fetched for this computer's identifier and handed to the
            // control.
            m_configurationControl.SetConfiguration(query.GetConfiguration(m_pcInformation.Identifier));

            m_configurationControl.ReadOnly = false;
        }
        catch (Exception x)
        {
            // After a failed load OK stays disabled, so Cancel is the only way to close.
            m_buttonOK.Enabled = false;

            MessageBox.Show(x.Message, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            // Runs on success and on failure, so the progress dialog never stays up after the
            // call.
            m_alert.Hide();
        }
    }

    #region Event handlers
    private void m_IPRestrictions_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Vetoes any close, including the one caused by the OK button's DialogResult, until
        // m_closeOK is true.
        e.Cancel = !m_closeOK;
    }

    private void m_buttonOK_Click(object sender, EventArgs e)
    {
        // When saving fails, m_closeOK stays false and the form remains open with the user's edits
        // intact.
        m_closeOK = SaveAndValidate();
        // Mono closes (and vetoes) as the button sets DialogResult, before this handler runs.
        if (m_closeOK) this.DialogResult = DialogResult.OK;
    }

    private void m_buttonCancel_Click(object sender, EventArgs e)
    {
        // The flag must be set before DialogResult triggers the close; otherwise FormClosing would
        // veto it.
        m_closeOK = true;
        this.DialogResult = DialogResult.Cancel;
    }
    #endregion

    /// <summary>
    /// Validates the form/
    /// </summary>
    /// <returns></returns>
    private bool SaveAndValidate()
    {
        PCConfiguration config = m_configurationControl.GetConfiguration();

        // Invalid input returns before any connection is made.
        if (! ValidateForm(config))
        {
            return false;
        }

        try
        {
            m_alert.UpateMessage(Resource1.String_IPRestrictions_SavingConfiguration);
            m_alert.Show();
            Application.DoEvents();

            ComputerQuery query = ComputerQuery.Connect(m_username, m_password, string.Empty, m_useDefaultProxy, m_proxy, m_useCompression, m_serverAddress);
            
            query.UpdateConfiguration(m_pcInformation.Identifier, config);

            // True only when UpdateConfiguration returned without throwing; any exception is shown
            // and reported as false.
            return true;
        }
        catch (Exception x)
        {
            MessageBox.Show(x.Message, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        finally
        {
            m_alert.Hide();
        }
    }

    private bool ValidateForm(PCConfiguration Configuration)
    {
        // Any non-null text from the control counts as a validation error and is shown as the
        // message.
        string validateText = m_configurationControl.ValidateConfiguration();

        if (validateText != null)
        {
            MessageBox.Show(validateText, Resource1.String_All_MessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return true;
    }
}
