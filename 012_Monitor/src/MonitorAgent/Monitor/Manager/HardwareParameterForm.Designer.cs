namespace MonitorAgent.Monitor.Manager
{
    partial class HardwareParameterForm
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
            this.m_cbHardwareDevice = new System.Windows.Forms.ComboBox();
            this.m_lblHardwareDevice = new System.Windows.Forms.Label();
            this.m_cbParameter = new System.Windows.Forms.ComboBox();
            this.m_lblParameter = new System.Windows.Forms.Label();
            this.m_cbValueComparison = new System.Windows.Forms.ComboBox();
            this.m_lblValueComparison = new System.Windows.Forms.Label();
            this.m_lblValue = new System.Windows.Forms.Label();
            this.m_nudValue = new System.Windows.Forms.NumericUpDown();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_lblValueUnits = new System.Windows.Forms.Label();
            this.m_cboNotificationPriority = new System.Windows.Forms.ComboBox();
            this.m_lblNotificationPriority = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_nudValue)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cbHardwareDevice
            // 
            this.m_cbHardwareDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbHardwareDevice.FormattingEnabled = true;
            this.m_cbHardwareDevice.Location = new System.Drawing.Point(131, 24);
            this.m_cbHardwareDevice.Name = "m_cbHardwareDevice";
            this.m_cbHardwareDevice.Size = new System.Drawing.Size(399, 21);
            this.m_cbHardwareDevice.TabIndex = 1;
            this.m_cbHardwareDevice.SelectedIndexChanged += new System.EventHandler(this.m_cbHardwareDevice_SelectedIndexChanged);
            // 
            // m_lblHardwareDevice
            // 
            this.m_lblHardwareDevice.AutoSize = true;
            this.m_lblHardwareDevice.Location = new System.Drawing.Point(23, 27);
            this.m_lblHardwareDevice.Name = "m_lblHardwareDevice";
            this.m_lblHardwareDevice.Size = new System.Drawing.Size(43, 13);
            this.m_lblHardwareDevice.TabIndex = 0;
            this.m_lblHardwareDevice.Text = "Device:";
            // 
            // m_cbParameter
            // 
            this.m_cbParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbParameter.FormattingEnabled = true;
            this.m_cbParameter.Location = new System.Drawing.Point(131, 51);
            this.m_cbParameter.Name = "m_cbParameter";
            this.m_cbParameter.Size = new System.Drawing.Size(399, 21);
            this.m_cbParameter.TabIndex = 3;
            this.m_cbParameter.SelectedIndexChanged += new System.EventHandler(this.m_cbParameter_SelectedIndexChanged);
            // 
            // m_lblParameter
            // 
            this.m_lblParameter.AutoSize = true;
            this.m_lblParameter.Location = new System.Drawing.Point(23, 54);
            this.m_lblParameter.Name = "m_lblParameter";
            this.m_lblParameter.Size = new System.Drawing.Size(61, 13);
            this.m_lblParameter.TabIndex = 2;
            this.m_lblParameter.Text = "Parameter:";
            // 
            // m_cbValueComparison
            // 
            this.m_cbValueComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbValueComparison.FormattingEnabled = true;
            this.m_cbValueComparison.Location = new System.Drawing.Point(131, 78);
            this.m_cbValueComparison.Name = "m_cbValueComparison";
            this.m_cbValueComparison.Size = new System.Drawing.Size(187, 21);
            this.m_cbValueComparison.TabIndex = 5;
            // 
            // m_lblValueComparison
            // 
            this.m_lblValueComparison.AutoSize = true;
            this.m_lblValueComparison.Location = new System.Drawing.Point(23, 81);
            this.m_lblValueComparison.Name = "m_lblValueComparison";
            this.m_lblValueComparison.Size = new System.Drawing.Size(56, 13);
            this.m_lblValueComparison.TabIndex = 4;
            this.m_lblValueComparison.Text = "Compare:";
            // 
            // m_lblValue
            // 
            this.m_lblValue.AutoSize = true;
            this.m_lblValue.Location = new System.Drawing.Point(23, 107);
            this.m_lblValue.Name = "m_lblValue";
            this.m_lblValue.Size = new System.Drawing.Size(37, 13);
            this.m_lblValue.TabIndex = 6;
            this.m_lblValue.Text = "Value:";
            // 
            // m_nudValue
            // 
            this.m_nudValue.Location = new System.Drawing.Point(131, 105);
            this.m_nudValue.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.m_nudValue.Name = "m_nudValue";
            this.m_nudValue.Size = new System.Drawing.Size(77, 21);
            this.m_nudValue.TabIndex = 7;
            this.m_nudValue.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(411, 163);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 10;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(492, 163);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 11;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_lblValueUnits
            // 
            this.m_lblValueUnits.AutoSize = true;
            this.m_lblValueUnits.Location = new System.Drawing.Point(214, 107);
            this.m_lblValueUnits.Name = "m_lblValueUnits";
            this.m_lblValueUnits.Size = new System.Drawing.Size(47, 13);
            this.m_lblValueUnits.TabIndex = 24;
            this.m_lblValueUnits.Text = "Units";
            // 
            // m_cboNotificationPriority
            // 
            this.m_cboNotificationPriority.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cboNotificationPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboNotificationPriority.FormattingEnabled = true;
            this.m_cboNotificationPriority.Items.AddRange(new object[] {
            "Critical",
            "High",
            "Medium",
            "Low"});
            this.m_cboNotificationPriority.Location = new System.Drawing.Point(131, 132);
            this.m_cboNotificationPriority.Name = "m_cboNotificationPriority";
            this.m_cboNotificationPriority.Size = new System.Drawing.Size(187, 21);
            this.m_cboNotificationPriority.TabIndex = 9;
            // 
            // m_lblNotificationPriority
            // 
            this.m_lblNotificationPriority.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblNotificationPriority.AutoSize = true;
            this.m_lblNotificationPriority.Location = new System.Drawing.Point(23, 135);
            this.m_lblNotificationPriority.Name = "m_lblNotificationPriority";
            this.m_lblNotificationPriority.Size = new System.Drawing.Size(102, 13);
            this.m_lblNotificationPriority.TabIndex = 8;
            this.m_lblNotificationPriority.Text = "Notification priority:";
            // 
            // HardwareParameterForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(579, 198);
            this.ControlBox = false;
            this.Controls.Add(this.m_cboNotificationPriority);
            this.Controls.Add(this.m_lblNotificationPriority);
            this.Controls.Add(this.m_lblValueUnits);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_nudValue);
            this.Controls.Add(this.m_lblValue);
            this.Controls.Add(this.m_cbValueComparison);
            this.Controls.Add(this.m_lblValueComparison);
            this.Controls.Add(this.m_cbParameter);
            this.Controls.Add(this.m_lblParameter);
            this.Controls.Add(this.m_cbHardwareDevice);
            this.Controls.Add(this.m_lblHardwareDevice);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.Name = "HardwareParameter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hardware Parameter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HardwareParameter_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_nudValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox m_cbHardwareDevice;
        private System.Windows.Forms.Label m_lblHardwareDevice;
        private System.Windows.Forms.ComboBox m_cbParameter;
        private System.Windows.Forms.Label m_lblParameter;
        private System.Windows.Forms.ComboBox m_cbValueComparison;
        private System.Windows.Forms.Label m_lblValueComparison;
        private System.Windows.Forms.Label m_lblValue;
        private System.Windows.Forms.NumericUpDown m_nudValue;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label m_lblValueUnits;
        private System.Windows.Forms.ComboBox m_cboNotificationPriority;
        private System.Windows.Forms.Label m_lblNotificationPriority;
    }
}
