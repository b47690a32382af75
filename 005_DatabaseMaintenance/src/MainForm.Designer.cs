namespace DatabaseMaintenance {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblConnection = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.btnInfo = new System.Windows.Forms.Button();
            this.btnVerify = new System.Windows.Forms.Button();
            this.btnRepair = new System.Windows.Forms.Button();
            this.btnShrink = new System.Windows.Forms.Button();
            this.btnCompact = new System.Windows.Forms.Button();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnTruncate = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "Database:";
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "Size:";
            this.lblConnection.Location = new System.Drawing.Point(88, 12);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(420, 20);
            this.lblSize.Location = new System.Drawing.Point(88, 36);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(420, 20);
            this.btnInfo.Location = new System.Drawing.Point(12, 64);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(119, 26);
            this.btnInfo.Text = "Info";
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            this.btnVerify.Location = new System.Drawing.Point(137, 64);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(119, 26);
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            this.btnRepair.Location = new System.Drawing.Point(262, 64);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(119, 26);
            this.btnRepair.Text = "Repair";
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            this.btnShrink.Location = new System.Drawing.Point(387, 64);
            this.btnShrink.Name = "btnShrink";
            this.btnShrink.Size = new System.Drawing.Size(119, 26);
            this.btnShrink.Text = "Shrink";
            this.btnShrink.Click += new System.EventHandler(this.btnShrink_Click);
            this.btnCompact.Location = new System.Drawing.Point(12, 96);
            this.btnCompact.Name = "btnCompact";
            this.btnCompact.Size = new System.Drawing.Size(119, 26);
            this.btnCompact.Text = "Compact";
            this.btnCompact.Click += new System.EventHandler(this.btnCompact_Click);
            this.btnBackup.Location = new System.Drawing.Point(137, 96);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(119, 26);
            this.btnBackup.Text = "Backup...";
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            this.btnTruncate.Location = new System.Drawing.Point(262, 96);
            this.btnTruncate.Name = "btnTruncate";
            this.btnTruncate.Size = new System.Drawing.Size(119, 26);
            this.btnTruncate.Text = "Empty event log";
            this.btnTruncate.Click += new System.EventHandler(this.btnTruncate_Click);
            this.txtLog.Location = new System.Drawing.Point(12, 134);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(494, 220);
            this.ClientSize = new System.Drawing.Size(518, 366);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblConnection);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnRepair);
            this.Controls.Add(this.btnShrink);
            this.Controls.Add(this.btnCompact);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.btnTruncate);
            this.Controls.Add(this.txtLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Database Maintenance";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.Button btnVerify;
        private System.Windows.Forms.Button btnRepair;
        private System.Windows.Forms.Button btnShrink;
        private System.Windows.Forms.Button btnCompact;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Button btnTruncate;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
