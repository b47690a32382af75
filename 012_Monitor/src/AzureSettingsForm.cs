/*
 * Edits an Azure subscription's name, identifier and management certificate through an embedded
 * AzureConfiguration control, converting between its AzureSettings and AzureSubscriptionSettings.
 * Previous settings are loaded in the constructor and results read with GetSubscriptionSettings;
 * the certificate is imported and exported with the same fixed password string, so both uses must
 * stay identical. Closing is cancelled unless Cancel was clicked or OK passed CheckControlsValues,
 * and OK_Cancel handles the control's configuration-test event by showing a progress dialog while
 * the test runs.
 */
using System;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;
using ELLEDEX.Monitor.CloudManagement.Azure;

public sealed partial class AzureSettingsForm : Form
{
    private bool m_CloseOK = false;

    public AzureSettingsForm()
        : this(null)
    { }

    /// <summary>
    /// Shown while the form is disabled during a configuration test and hidden when the test
    /// reports back.
    /// </summary>
    private ProgressDialog m_WaitForm = new ProgressDialog();
    public AzureSettingsForm(MonitorAgent.Monitor.Types.AzureSubscriptionSettings prevSettings)
    {
        InitializeComponent();

        if (prevSettings != null)
        {
            AzureSettings settings = new AzureSettings();
            // Any failure here, such as an unreadable certificate, is ignored and skips
            // SetSettings, leaving the control without the previous settings.
            try
            {
                settings.Name = prevSettings.Name;
                settings.SubscriptionID = prevSettings.SubscriptionId;
                settings.SetClientCertificateFromBytes(prevSettings.Certificate, @"Azure Certificate Password");
                m_Config.SetSettings(settings);
            }
            catch
            { }
        }
    }

    public MonitorAgent.Monitor.Types.AzureSubscriptionSettings GetSubscriptionSettings()
    {
        MonitorAgent.Monitor.Types.AzureSubscriptionSettings ret = new AzureSubscriptionSettings();
        ELLEDEX.Monitor.CloudManagement.Azure.AzureSettings settings = m_Config.GetSettings();
        
        ret.Name = settings.Name;
        ret.SubscriptionId = settings.SubscriptionID;
        // If the certificate cannot be exported, Certificate keeps its default and the name and
        // identifier are still returned.
        try
        {
            ret.Certificate = settings.GetClientCertificateBytes(@"Azure Certificate Password");
        }
        catch
        { }

        return ret;
    }

    private void m_OK_Click(object sender, EventArgs e)
    {
        m_CloseOK = CheckControlsValues();
    }

    private bool CheckControlsValues()
    {
        ELLEDEX.Monitor.CloudManagement.Azure.AzureSettings settings = m_Config.GetSettings();

        if (String.IsNullOrWhiteSpace(settings.Name))
        {
            MessageBox.Show(@"The name of the Azure Subscription is not valid", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        if (String.IsNullOrWhiteSpace(settings.SubscriptionID))
        {
            MessageBox.Show(@"The Identifier of the Azure Subscription is not valid. Please copy it again for the Azure service.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        if (settings.ClientCertificate == null)
        {
            MessageBox.Show(@"A valid Management Certificate of Azure is required. Please copy it again for the Azure service.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        // A certificate can be present yet fail to export with the password; this trial export
        // catches that before the dialog may close.
        try
        {
            m_Config.GetSettings().GetClientCertificateBytes(@"Azure Certificate Password");
        }
        catch
        {
            MessageBox.Show(@"The Management Certificate of Azure is not valid. Please copy it again for the Azure service.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return true;
    }

    private void m_Cancel_Click(object sender, EventArgs e)
    {
        m_CloseOK = true;
    }

    private void AzureSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = !m_CloseOK;
    }

    private void OK_Cancel(string text, bool enable, bool showMessageBox)
    {
        this.Enabled = enable;
        // Disabling shows the progress text; re-enabling hides it and reports the result, with an
        // error icon when showMessageBox is true and an information icon otherwise.
        if (!enable)
        {
            try
            {
                m_WaitForm.SetText(text);
                m_WaitForm.Show();
                Application.DoEvents();
            }
            catch { }
        }
        else
        {
            m_WaitForm.Hide();
            MessageBox.Show(text, @"Information", MessageBoxButtons.OK, showMessageBox ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }
    }

}
