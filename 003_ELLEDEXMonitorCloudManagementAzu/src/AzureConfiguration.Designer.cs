namespace ELLEDEX.Monitor.CloudManagement.Azure
{
    partial class AzureConfiguration
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.noteThirdLineLabel = new System.Windows.Forms.Label();
            this.noteSecondLineLabel = new System.Windows.Forms.Label();
            this.noteFirstLineLabel = new System.Windows.Forms.Label();
            this.loadCertificateButton = new System.Windows.Forms.Button();
            this.generateCertificateButton = new System.Windows.Forms.Button();
            this.managementCertificateTextbox = new System.Windows.Forms.TextBox();
            this.managementCertificateLabel = new System.Windows.Forms.Label();
            this.subscriptionIDLabel = new System.Windows.Forms.Label();
            this.subscriptionIDTextBox = new System.Windows.Forms.TextBox();
            this.manualSSLLabel = new System.Windows.Forms.LinkLabel();
            this.testConnectionButton = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // noteThirdLineLabel
            // 
            this.noteThirdLineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.noteThirdLineLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.noteThirdLineLabel.Location = new System.Drawing.Point(22, 211);
            this.noteThirdLineLabel.Name = "noteThirdLineLabel";
            this.noteThirdLineLabel.Size = new System.Drawing.Size(349, 13);
            this.noteThirdLineLabel.TabIndex = 11;
            this.noteThirdLineLabel.Text = "- Click Upload Certificate in Management Certificate section";
            // 
            // noteSecondLineLabel
            // 
            this.noteSecondLineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.noteSecondLineLabel.AutoSize = true;
            this.noteSecondLineLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.noteSecondLineLabel.Location = new System.Drawing.Point(22, 198);
            this.noteSecondLineLabel.Name = "noteSecondLineLabel";
            this.noteSecondLineLabel.Size = new System.Drawing.Size(258, 13);
            this.noteSecondLineLabel.TabIndex = 10;
            this.noteSecondLineLabel.Text = "- Log into the Management Portal and go to Settings";
            // 
            // noteFirstLineLabel
            // 
            this.noteFirstLineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.noteFirstLineLabel.AutoSize = true;
            this.noteFirstLineLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.noteFirstLineLabel.Location = new System.Drawing.Point(3, 185);
            this.noteFirstLineLabel.Name = "noteFirstLineLabel";
            this.noteFirstLineLabel.Size = new System.Drawing.Size(319, 13);
            this.noteFirstLineLabel.TabIndex = 9;
            this.noteFirstLineLabel.Text = "Upload the certificate to the Windows Azure Management Portal:";
            // 
            // loadCertificateButton
            // 
            this.loadCertificateButton.Location = new System.Drawing.Point(300, 98);
            this.loadCertificateButton.Name = "loadCertificateButton";
            this.loadCertificateButton.Size = new System.Drawing.Size(153, 23);
            this.loadCertificateButton.TabIndex = 7;
            this.loadCertificateButton.Text = "Load Existing Certificate";
            this.loadCertificateButton.UseVisualStyleBackColor = true;
            this.loadCertificateButton.Click += new System.EventHandler(this.LoadCertificateButton_Click);
            // 
            // generateCertificateButton
            // 
            this.generateCertificateButton.Location = new System.Drawing.Point(137, 98);
            this.generateCertificateButton.Name = "generateCertificateButton";
            this.generateCertificateButton.Size = new System.Drawing.Size(153, 23);
            this.generateCertificateButton.TabIndex = 6;
            this.generateCertificateButton.Text = "Generate New Certificate";
            this.generateCertificateButton.UseVisualStyleBackColor = true;
            this.generateCertificateButton.Click += new System.EventHandler(this.GenerateCertificateButton_Click);
            // 
            // managementCertificateTextbox
            // 
            this.managementCertificateTextbox.Location = new System.Drawing.Point(137, 71);
            this.managementCertificateTextbox.Name = "managementCertificateTextbox";
            this.managementCertificateTextbox.ReadOnly = true;
            this.managementCertificateTextbox.Size = new System.Drawing.Size(316, 21);
            this.managementCertificateTextbox.TabIndex = 5;
            this.managementCertificateTextbox.TabStop = false;
            // 
            // managementCertificateLabel
            // 
            this.managementCertificateLabel.AutoSize = true;
            this.managementCertificateLabel.Location = new System.Drawing.Point(5, 74);
            this.managementCertificateLabel.Name = "managementCertificateLabel";
            this.managementCertificateLabel.Size = new System.Drawing.Size(126, 13);
            this.managementCertificateLabel.TabIndex = 4;
            this.managementCertificateLabel.Text = "Management Certificate:";
            // 
            // subscriptionIDLabel
            // 
            this.subscriptionIDLabel.AutoSize = true;
            this.subscriptionIDLabel.Location = new System.Drawing.Point(5, 48);
            this.subscriptionIDLabel.Name = "subscriptionIDLabel";
            this.subscriptionIDLabel.Size = new System.Drawing.Size(83, 13);
            this.subscriptionIDLabel.TabIndex = 2;
            this.subscriptionIDLabel.Text = "Subscription ID:";
            // 
            // subscriptionIDTextBox
            // 
            this.subscriptionIDTextBox.Location = new System.Drawing.Point(137, 45);
            this.subscriptionIDTextBox.MaxLength = 50;
            this.subscriptionIDTextBox.Name = "subscriptionIDTextBox";
            this.subscriptionIDTextBox.Size = new System.Drawing.Size(316, 21);
            this.subscriptionIDTextBox.TabIndex = 3;
            this.subscriptionIDTextBox.TextChanged += new System.EventHandler(this.SubscriptionIDTextBox_TextChanged);
            // 
            // manualSSLLabel
            // 
            this.manualSSLLabel.AutoSize = true;
            this.manualSSLLabel.Location = new System.Drawing.Point(134, 124);
            this.manualSSLLabel.Name = "manualSSLLabel";
            this.manualSSLLabel.Size = new System.Drawing.Size(203, 13);
            this.manualSSLLabel.TabIndex = 8;
            this.manualSSLLabel.TabStop = true;
            this.manualSSLLabel.Text = "How to manually generate the certificate";
            this.manualSSLLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ManualSSLLabel_LinkClicked);
            // 
            // testConnectionButton
            // 
            this.testConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.testConnectionButton.Enabled = false;
            this.testConnectionButton.Location = new System.Drawing.Point(3, 237);
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.Size = new System.Drawing.Size(104, 23);
            this.testConnectionButton.TabIndex = 12;
            this.testConnectionButton.Text = "Test Connection";
            this.testConnectionButton.UseVisualStyleBackColor = true;
            this.testConnectionButton.Click += new System.EventHandler(this.TestConnectionButton_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(137, 18);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(316, 21);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // AzureConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.testConnectionButton);
            this.Controls.Add(this.manualSSLLabel);
            this.Controls.Add(this.noteThirdLineLabel);
            this.Controls.Add(this.noteSecondLineLabel);
            this.Controls.Add(this.noteFirstLineLabel);
            this.Controls.Add(this.loadCertificateButton);
            this.Controls.Add(this.generateCertificateButton);
            this.Controls.Add(this.managementCertificateTextbox);
            this.Controls.Add(this.managementCertificateLabel);
            this.Controls.Add(this.subscriptionIDLabel);
            this.Controls.Add(this.subscriptionIDTextBox);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AzureConfiguration";
            this.Size = new System.Drawing.Size(479, 263);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label noteThirdLineLabel;
        private System.Windows.Forms.Label noteSecondLineLabel;
        private System.Windows.Forms.Label noteFirstLineLabel;
        private System.Windows.Forms.Button loadCertificateButton;
        private System.Windows.Forms.Button generateCertificateButton;
        private System.Windows.Forms.TextBox managementCertificateTextbox;
        private System.Windows.Forms.Label managementCertificateLabel;
        private System.Windows.Forms.Label subscriptionIDLabel;
        private System.Windows.Forms.TextBox subscriptionIDTextBox;
        private System.Windows.Forms.LinkLabel manualSSLLabel;
        private System.Windows.Forms.Button testConnectionButton;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label1;
    }
}
