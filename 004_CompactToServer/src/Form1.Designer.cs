namespace CompactToServer
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Label lblCompact;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtCompact;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Button btnCompactBrowse;
        private System.Windows.Forms.Button btnServerBrowse;
        private System.Windows.Forms.TextBox txtErrors;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblSchema1;
        private System.Windows.Forms.Label lblSchema2;
        private System.Windows.Forms.Label lblVersion;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnExecute = new System.Windows.Forms.Button();
            this.lblCompact = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtCompact = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.btnCompactBrowse = new System.Windows.Forms.Button();
            this.btnServerBrowse = new System.Windows.Forms.Button();
            this.txtErrors = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblSchema1 = new System.Windows.Forms.Label();
            this.lblSchema2 = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnExecute
            // 
            this.btnExecute.Location = new System.Drawing.Point(138, 158);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(111, 23);
            this.btnExecute.TabIndex = 0;
            this.btnExecute.Text = "Migrate Database";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // lblCompact
            // 
            this.lblCompact.AutoSize = true;
            this.lblCompact.Location = new System.Drawing.Point(12, 13);
            this.lblCompact.Name = "lblCompact";
            this.lblCompact.Size = new System.Drawing.Size(92, 13);
            this.lblCompact.TabIndex = 1;
            this.lblCompact.Text = "SQL Compact file:";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 60);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(121, 13);
            this.lblServer.TabIndex = 2;
            this.lblServer.Text = "SQL Server connection:";
            // 
            // txtCompact
            // 
            this.txtCompact.Location = new System.Drawing.Point(138, 10);
            this.txtCompact.Name = "txtCompact";
            this.txtCompact.Size = new System.Drawing.Size(400, 20);
            this.txtCompact.TabIndex = 3;
            // 
            // txtServer
            // 
            this.txtServer.Enabled = false;
            this.txtServer.Location = new System.Drawing.Point(138, 57);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(400, 20);
            this.txtServer.TabIndex = 4;
            // 
            // btnCompactBrowse
            // 
            this.btnCompactBrowse.Location = new System.Drawing.Point(557, 8);
            this.btnCompactBrowse.Name = "btnCompactBrowse";
            this.btnCompactBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnCompactBrowse.TabIndex = 5;
            this.btnCompactBrowse.Text = "Browse...";
            this.btnCompactBrowse.UseVisualStyleBackColor = true;
            this.btnCompactBrowse.Click += new System.EventHandler(this.btnCompactBrowse_Click);
            // 
            // btnServerBrowse
            // 
            this.btnServerBrowse.Location = new System.Drawing.Point(557, 55);
            this.btnServerBrowse.Name = "btnServerBrowse";
            this.btnServerBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnServerBrowse.TabIndex = 6;
            this.btnServerBrowse.Text = "Browse...";
            this.btnServerBrowse.UseVisualStyleBackColor = true;
            this.btnServerBrowse.Click += new System.EventHandler(this.btnServerBrowse_Click);
            // 
            // txtErrors
            // 
            this.txtErrors.Location = new System.Drawing.Point(138, 184);
            this.txtErrors.Multiline = true;
            this.txtErrors.Name = "txtErrors";
            this.txtErrors.ReadOnly = true;
            this.txtErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtErrors.Size = new System.Drawing.Size(400, 111);
            this.txtErrors.TabIndex = 7;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(138, 302);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(400, 23);
            this.progressBar1.TabIndex = 8;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_Completed);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lblSchema1
            // 
            this.lblSchema1.AutoSize = true;
            this.lblSchema1.Location = new System.Drawing.Point(138, 33);
            this.lblSchema1.Name = "lblSchema1";
            this.lblSchema1.Size = new System.Drawing.Size(0, 13);
            this.lblSchema1.TabIndex = 9;
            // 
            // lblSchema2
            // 
            this.lblSchema2.AutoSize = true;
            this.lblSchema2.Location = new System.Drawing.Point(138, 80);
            this.lblSchema2.MaximumSize = new System.Drawing.Size(500, 100);
            this.lblSchema2.MinimumSize = new System.Drawing.Size(500, 75);
            this.lblSchema2.Name = "lblSchema2";
            this.lblSchema2.Size = new System.Drawing.Size(500, 75);
            this.lblSchema2.TabIndex = 10;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(637, 312);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(0, 13);
            this.lblVersion.TabIndex = 11;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 332);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblSchema2);
            this.Controls.Add(this.lblSchema1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.txtErrors);
            this.Controls.Add(this.btnServerBrowse);
            this.Controls.Add(this.btnCompactBrowse);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.txtCompact);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.lblCompact);
            this.Controls.Add(this.btnExecute);
            this.MaximumSize = new System.Drawing.Size(700, 370);
            this.MinimumSize = new System.Drawing.Size(700, 370);
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Closed += new System.EventHandler(this.Form1_Closed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
