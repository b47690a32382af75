partial class AzureSettingsForm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.m_Config = new ELLEDEX.Monitor.CloudManagement.Azure.AzureConfiguration();
        this.m_Cancel = new System.Windows.Forms.Button();
        this.m_OK = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // m_Config
        // 
        this.m_Config.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_Config.Location = new System.Drawing.Point(12, -3);
        this.m_Config.Name = "m_Config";
        this.m_Config.Size = new System.Drawing.Size(479, 263);
        this.m_Config.TabIndex = 0;
        this.m_Config.OnConfigurationTested += new ELLEDEX.Monitor.CloudManagement.Azure.AzureConfiguration.ConfigurationTestedHandler(this.OK_Cancel);
        // 
        // m_Cancel
        // 
        this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_Cancel.Location = new System.Drawing.Point(395, 234);
        this.m_Cancel.Name = "m_Cancel";
        this.m_Cancel.Size = new System.Drawing.Size(75, 23);
        this.m_Cancel.TabIndex = 1;
        this.m_Cancel.Text = "&Cancel";
        this.m_Cancel.UseVisualStyleBackColor = true;
        this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
        // 
        // m_OK
        // 
        this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_OK.Location = new System.Drawing.Point(314, 234);
        this.m_OK.Name = "m_OK";
        this.m_OK.Size = new System.Drawing.Size(75, 23);
        this.m_OK.TabIndex = 2;
        this.m_OK.Text = "&OK";
        this.m_OK.UseVisualStyleBackColor = true;
        this.m_OK.Click += new System.EventHandler(this.m_OK_Click);
        // 
        // AzureSettingsForm
        // 
        this.AcceptButton = this.m_OK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.m_Cancel;
        this.ClientSize = new System.Drawing.Size(487, 268);
        this.ControlBox = false;
        this.Controls.Add(this.m_OK);
        this.Controls.Add(this.m_Cancel);
        this.Controls.Add(this.m_Config);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "AzureSettingsForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Azure subscription";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AzureSettingsForm_FormClosing);
        this.ResumeLayout(false);
    }

    private ELLEDEX.Monitor.CloudManagement.Azure.AzureConfiguration m_Config;
    private System.Windows.Forms.Button m_Cancel;
    private System.Windows.Forms.Button m_OK;
}
