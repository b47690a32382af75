namespace MonitorAgent.Monitor.Manager
{
    partial class HardDriveSelectionForm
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
            this.m_lblHardDrive = new System.Windows.Forms.Label();
            this.m_cbxHardDrive = new System.Windows.Forms.ComboBox();
            this.m_lblThreshold = new System.Windows.Forms.Label();
            this.m_lblPercent = new System.Windows.Forms.Label();
            this.m_nudThreshold = new System.Windows.Forms.NumericUpDown();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_nudThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblHardDrive
            // 
            this.m_lblHardDrive.AutoSize = true;
            this.m_lblHardDrive.Location = new System.Drawing.Point(23, 29);
            this.m_lblHardDrive.Name = "m_lblHardDrive";
            this.m_lblHardDrive.Size = new System.Drawing.Size(58, 13);
            this.m_lblHardDrive.TabIndex = 0;
            this.m_lblHardDrive.Text = "Hard drive:";
            // 
            // m_cbxHardDrive
            // 
            this.m_cbxHardDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbxHardDrive.FormattingEnabled = true;
            this.m_cbxHardDrive.Location = new System.Drawing.Point(118, 26);
            this.m_cbxHardDrive.Name = "m_cbxHardDrive";
            this.m_cbxHardDrive.Size = new System.Drawing.Size(360, 21);
            this.m_cbxHardDrive.TabIndex = 1;
            // 
            // m_lblThreshold
            // 
            this.m_lblThreshold.AutoSize = true;
            this.m_lblThreshold.Location = new System.Drawing.Point(23, 55);
            this.m_lblThreshold.Name = "m_lblThreshold";
            this.m_lblThreshold.Size = new System.Drawing.Size(89, 13);
            this.m_lblThreshold.TabIndex = 2;
            this.m_lblThreshold.Text = "Free space below:";
            // 
            // m_lblPercent
            // 
            this.m_lblPercent.AutoSize = true;
            this.m_lblPercent.Location = new System.Drawing.Point(181, 55);
            this.m_lblPercent.Name = "m_lblPercent";
            this.m_lblPercent.Size = new System.Drawing.Size(18, 13);
            this.m_lblPercent.TabIndex = 19;
            this.m_lblPercent.Text = "%";
            // 
            // m_nudThreshold
            // 
            this.m_nudThreshold.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_nudThreshold.Location = new System.Drawing.Point(118, 53);
            this.m_nudThreshold.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.m_nudThreshold.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_nudThreshold.Name = "m_nudThreshold";
            this.m_nudThreshold.Size = new System.Drawing.Size(57, 21);
            this.m_nudThreshold.TabIndex = 18;
            this.m_nudThreshold.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point(346, 81);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 20;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(427, 81);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 21;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // HardDriveSelectionForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(514, 116);
            this.ControlBox = false;
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_lblPercent);
            this.Controls.Add(this.m_nudThreshold);
            this.Controls.Add(this.m_lblThreshold);
            this.Controls.Add(this.m_cbxHardDrive);
            this.Controls.Add(this.m_lblHardDrive);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HardDrive";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hard Drive";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HardDrive_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_nudThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label m_lblHardDrive;
        private System.Windows.Forms.ComboBox m_cbxHardDrive;
        private System.Windows.Forms.Label m_lblThreshold;
        private System.Windows.Forms.Label m_lblPercent;
        private System.Windows.Forms.NumericUpDown m_nudThreshold;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
    }
}
