partial class EventLogFilterForm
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

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogFilterForm));
        this.m_okButton = new System.Windows.Forms.Button();
        this.m_cancelButton = new System.Windows.Forms.Button();
        this.m_nameLB = new System.Windows.Forms.Label();
        this.m_eventSourcesLV = new System.Windows.Forms.ListView();
        this.m_eventSourceColumnHeader = new System.Windows.Forms.ColumnHeader();
        this.m_eventSmallImageList = new System.Windows.Forms.ImageList(this.components);
        this.m_eventTypesLB = new System.Windows.Forms.Label();
        this.m_errorsChkBox = new System.Windows.Forms.CheckBox();
        this.m_warningsChkBox = new System.Windows.Forms.CheckBox();
        this.m_infoChkBox = new System.Windows.Forms.CheckBox();
        this.m_keywordsLB = new System.Windows.Forms.Label();
        this.m_keywordsTB = new System.Windows.Forms.TextBox();
        this.m_exampleLB = new System.Windows.Forms.Label();
        this.m_successChkBox = new System.Windows.Forms.CheckBox();
        this.m_failureChkBox = new System.Windows.Forms.CheckBox();
        this.m_nameTB = new System.Windows.Forms.TextBox();
        this.m_sourcesLB = new System.Windows.Forms.Label();
        this.m_priorityLB = new System.Windows.Forms.Label();
        this.m_priorityCB = new System.Windows.Forms.ComboBox();
        this.m_includedIDList = new System.Windows.Forms.TextBox();
        this.m_includedIDLB = new System.Windows.Forms.Label();
        this.m_examplesLB = new System.Windows.Forms.Label();
        this.m_includedSourceList = new System.Windows.Forms.TextBox();
        this.m_example3LB = new System.Windows.Forms.Label();
        this.m_example4LB = new System.Windows.Forms.Label();
        this.m_customUrgencyCB = new System.Windows.Forms.CheckBox();
        this.m_warningPb = new System.Windows.Forms.PictureBox();
        this.m_warningToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.m_example1LB = new System.Windows.Forms.Label();
        this.m_excludedKeywordList = new System.Windows.Forms.TextBox();
        this.m_example2LB = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.m_warningPb)).BeginInit();
        this.SuspendLayout();
        // 
        // m_okButton
        // 
        this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_okButton.Location = new System.Drawing.Point(577, 667);
        this.m_okButton.Name = "m_okButton";
        this.m_okButton.Size = new System.Drawing.Size(75, 23);
        this.m_okButton.TabIndex = 21;
        this.m_okButton.Text = "&OK";
        this.m_okButton.UseVisualStyleBackColor = true;
        this.m_okButton.Click += new System.EventHandler(this.OnOkBtnClick);
        // 
        // m_cancelButton
        // 
        this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_cancelButton.Location = new System.Drawing.Point(658, 667);
        this.m_cancelButton.Name = "m_cancelButton";
        this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
        this.m_cancelButton.TabIndex = 22;
        this.m_cancelButton.Text = "&Cancel";
        this.m_cancelButton.UseVisualStyleBackColor = true;
        this.m_cancelButton.Click += new System.EventHandler(this.OnCancelBtnClick);
        // 
        // m_nameLB
        // 
        this.m_nameLB.AutoSize = true;
        this.m_nameLB.Location = new System.Drawing.Point(12, 12);
        this.m_nameLB.Name = "m_nameLB";
        this.m_nameLB.Size = new System.Drawing.Size(31, 13);
        this.m_nameLB.TabIndex = 0;
        this.m_nameLB.Text = "Filter &name:";
        // 
        // m_eventSourcesLV
        // 
        this.m_eventSourcesLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_eventSourcesLV.CheckBoxes = true;
        this.m_eventSourcesLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.m_eventSourceColumnHeader});
        this.m_eventSourcesLV.Location = new System.Drawing.Point(120, 36);
        this.m_eventSourcesLV.Name = "m_eventSourcesLV";
        this.m_eventSourcesLV.Size = new System.Drawing.Size(613, 259);
        this.m_eventSourcesLV.SmallImageList = this.m_eventSmallImageList;
        this.m_eventSourcesLV.TabIndex = 3;
        this.m_eventSourcesLV.UseCompatibleStateImageBehavior = false;
        this.m_eventSourcesLV.View = System.Windows.Forms.View.Details;
        // 
        // m_eventSourceColumnHeader
        // 
        this.m_eventSourceColumnHeader.Text = "Log monitoring template";
        this.m_eventSourceColumnHeader.Width = 470;
        // 
        // m_eventSmallImageList
        // 
        this.m_eventSmallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_eventSmallImageList.ImageStream")));
        this.m_eventSmallImageList.TransparentColor = System.Drawing.Color.Magenta;
        this.m_eventSmallImageList.Images.SetKeyName(0, "PCLogTemplates.ico");
        // 
        // m_eventTypesLB
        // 
        this.m_eventTypesLB.AutoSize = true;
        this.m_eventTypesLB.Location = new System.Drawing.Point(12, 302);
        this.m_eventTypesLB.Name = "m_eventTypesLB";
        this.m_eventTypesLB.Size = new System.Drawing.Size(36, 13);
        this.m_eventTypesLB.TabIndex = 4;
        this.m_eventTypesLB.Text = "Event &types:";
        // 
        // m_errorsChkBox
        // 
        this.m_errorsChkBox.AutoSize = true;
        this.m_errorsChkBox.Location = new System.Drawing.Point(120, 301);
        this.m_errorsChkBox.Name = "m_errorsChkBox";
        this.m_errorsChkBox.Size = new System.Drawing.Size(50, 17);
        this.m_errorsChkBox.TabIndex = 5;
        this.m_errorsChkBox.Text = "&Error";
        this.m_errorsChkBox.UseVisualStyleBackColor = true;
        // 
        // m_warningsChkBox
        // 
        this.m_warningsChkBox.AutoSize = true;
        this.m_warningsChkBox.Location = new System.Drawing.Point(176, 301);
        this.m_warningsChkBox.Name = "m_warningsChkBox";
        this.m_warningsChkBox.Size = new System.Drawing.Size(66, 17);
        this.m_warningsChkBox.TabIndex = 6;
        this.m_warningsChkBox.Text = "&Warning";
        this.m_warningsChkBox.UseVisualStyleBackColor = true;
        // 
        // m_infoChkBox
        // 
        this.m_infoChkBox.AutoSize = true;
        this.m_infoChkBox.Location = new System.Drawing.Point(248, 301);
        this.m_infoChkBox.Name = "m_infoChkBox";
        this.m_infoChkBox.Size = new System.Drawing.Size(82, 17);
        this.m_infoChkBox.TabIndex = 7;
        this.m_infoChkBox.Text = "&Information";
        this.m_infoChkBox.UseVisualStyleBackColor = true;
        // 
        // m_keywordsLB
        // 
        this.m_keywordsLB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_keywordsLB.AutoSize = true;
        this.m_keywordsLB.Location = new System.Drawing.Point(12, 331);
        this.m_keywordsLB.Name = "m_keywordsLB";
        this.m_keywordsLB.Size = new System.Drawing.Size(103, 13);
        this.m_keywordsLB.TabIndex = 10;
        this.m_keywordsLB.Text = "&Messages contain:";
        // 
        // m_keywordsTB
        // 
        this.m_keywordsTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_keywordsTB.Location = new System.Drawing.Point(120, 328);
        this.m_keywordsTB.Multiline = true;
        this.m_keywordsTB.Name = "m_keywordsTB";
        this.m_keywordsTB.Size = new System.Drawing.Size(613, 49);
        this.m_keywordsTB.TabIndex = 11;
        // 
        // m_exampleLB
        // 
        this.m_exampleLB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_exampleLB.ForeColor = System.Drawing.SystemColors.GrayText;
        this.m_exampleLB.Location = new System.Drawing.Point(117, 380);
        this.m_exampleLB.Name = "m_exampleLB";
        this.m_exampleLB.Size = new System.Drawing.Size(616, 18);
        this.m_exampleLB.TabIndex = 25;
        this.m_exampleLB.Text = "Example: Stopped,Access Denied";
        // 
        // m_successChkBox
        // 
        this.m_successChkBox.AutoSize = true;
        this.m_successChkBox.Location = new System.Drawing.Point(330, 301);
        this.m_successChkBox.Name = "m_successChkBox";
        this.m_successChkBox.Size = new System.Drawing.Size(92, 17);
        this.m_successChkBox.TabIndex = 8;
        this.m_successChkBox.Text = "&Success audit";
        this.m_successChkBox.UseVisualStyleBackColor = true;
        // 
        // m_failureChkBox
        // 
        this.m_failureChkBox.AutoSize = true;
        this.m_failureChkBox.Location = new System.Drawing.Point(428, 301);
        this.m_failureChkBox.Name = "m_failureChkBox";
        this.m_failureChkBox.Size = new System.Drawing.Size(86, 17);
        this.m_failureChkBox.TabIndex = 9;
        this.m_failureChkBox.Text = "&Failure audit";
        this.m_failureChkBox.UseVisualStyleBackColor = true;
        // 
        // m_nameTB
        // 
        this.m_nameTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_nameTB.Location = new System.Drawing.Point(120, 9);
        this.m_nameTB.MaxLength = 100;
        this.m_nameTB.Name = "m_nameTB";
        this.m_nameTB.Size = new System.Drawing.Size(613, 21);
        this.m_nameTB.TabIndex = 1;
        // 
        // m_sourcesLB
        // 
        this.m_sourcesLB.AutoSize = true;
        this.m_sourcesLB.Location = new System.Drawing.Point(12, 36);
        this.m_sourcesLB.Name = "m_sourcesLB";
        this.m_sourcesLB.Size = new System.Drawing.Size(64, 13);
        this.m_sourcesLB.TabIndex = 2;
        this.m_sourcesLB.Text = "Select &log monitoring templates:";
        // 
        // m_priorityLB
        // 
        this.m_priorityLB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_priorityLB.AutoSize = true;
        this.m_priorityLB.Location = new System.Drawing.Point(12, 637);
        this.m_priorityLB.Name = "m_priorityLB";
        this.m_priorityLB.Size = new System.Drawing.Size(102, 13);
        this.m_priorityLB.TabIndex = 18;
        this.m_priorityLB.Text = "&Notification priority:";
        // 
        // m_priorityCB
        // 
        this.m_priorityCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_priorityCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_priorityCB.FormattingEnabled = true;
        this.m_priorityCB.Items.AddRange(new object[] {
        "Low (do not notify)",
        "Normal (collect information)",
        "High (attention required)",
        "Critical (immediate action required)"});
        this.m_priorityCB.Location = new System.Drawing.Point(120, 634);
        this.m_priorityCB.Name = "m_priorityCB";
        this.m_priorityCB.Size = new System.Drawing.Size(178, 21);
        this.m_priorityCB.TabIndex = 19;
        // 
        // m_includedIDList
        // 
        this.m_includedIDList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_includedIDList.Location = new System.Drawing.Point(120, 477);
        this.m_includedIDList.Multiline = true;
        this.m_includedIDList.Name = "m_includedIDList";
        this.m_includedIDList.Size = new System.Drawing.Size(613, 49);
        this.m_includedIDList.TabIndex = 15;
        // 
        // m_includedIDLB
        // 
        this.m_includedIDLB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_includedIDLB.AutoSize = true;
        this.m_includedIDLB.Location = new System.Drawing.Point(12, 480);
        this.m_includedIDLB.Name = "m_includedIDLB";
        this.m_includedIDLB.Size = new System.Drawing.Size(58, 13);
        this.m_includedIDLB.TabIndex = 14;
        this.m_includedIDLB.Text = "Event &IDs include:";
        // 
        // m_examplesLB
        // 
        this.m_examplesLB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_examplesLB.AutoSize = true;
        this.m_examplesLB.Location = new System.Drawing.Point(12, 553);
        this.m_examplesLB.Name = "m_examplesLB";
        this.m_examplesLB.Size = new System.Drawing.Size(49, 13);
        this.m_examplesLB.TabIndex = 16;
        this.m_examplesLB.Text = "Event &Sources:";
        // 
        // m_includedSourceList
        // 
        this.m_includedSourceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_includedSourceList.Location = new System.Drawing.Point(120, 550);
        this.m_includedSourceList.Multiline = true;
        this.m_includedSourceList.Name = "m_includedSourceList";
        this.m_includedSourceList.Size = new System.Drawing.Size(613, 49);
        this.m_includedSourceList.TabIndex = 17;
        // 
        // m_example3LB
        // 
        this.m_example3LB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_example3LB.ForeColor = System.Drawing.SystemColors.GrayText;
        this.m_example3LB.Location = new System.Drawing.Point(117, 529);
        this.m_example3LB.Name = "m_example3LB";
        this.m_example3LB.Size = new System.Drawing.Size(616, 18);
        this.m_example3LB.TabIndex = 29;
        this.m_example3LB.Text = "Example: MyService";
        // 
        // m_example4LB
        // 
        this.m_example4LB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_example4LB.ForeColor = System.Drawing.SystemColors.GrayText;
        this.m_example4LB.Location = new System.Drawing.Point(117, 602);
        this.m_example4LB.Name = "m_example4LB";
        this.m_example4LB.Size = new System.Drawing.Size(628, 18);
        this.m_example4LB.TabIndex = 30;
        this.m_example4LB.Text = "Example: Sql,5571,Oracle<DB_NAME> NT,EMRConnector,0x8000_0000000000000";
        // 
        // m_customUrgencyCB
        // 
        this.m_customUrgencyCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_customUrgencyCB.AutoSize = true;
        this.m_customUrgencyCB.Location = new System.Drawing.Point(120, 669);
        this.m_customUrgencyCB.Name = "m_customUrgencyCB";
        this.m_customUrgencyCB.Size = new System.Drawing.Size(165, 17);
        this.m_customUrgencyCB.TabIndex = 20;
        this.m_customUrgencyCB.Text = "&Allow repeating notifications";
        this.m_customUrgencyCB.UseVisualStyleBackColor = true;
        // 
        // m_warningPb
        // 
        this.m_warningPb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_warningPb.Image = global::AppResources.GetBitmap32();
        this.m_warningPb.Location = new System.Drawing.Point(282, 667);
        this.m_warningPb.Name = "m_warningPb";
        this.m_warningPb.Size = new System.Drawing.Size(16, 16);
        this.m_warningPb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.m_warningPb.TabIndex = 32;
        this.m_warningPb.TabStop = false;
        this.m_warningToolTip.SetToolTip(this.m_warningPb, "Repeating notifications possible");
        // 
        // m_example1LB
        // 
        this.m_example1LB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_example1LB.ForeColor = System.Drawing.SystemColors.GrayText;
        this.m_example1LB.Location = new System.Drawing.Point(117, 453);
        this.m_example1LB.Name = "m_example1LB";
        this.m_example1LB.Size = new System.Drawing.Size(616, 18);
        this.m_example1LB.TabIndex = 39;
        this.m_example1LB.Text = "Example: 1234,4321,8970,13456,18798";
        // 
        // m_excludedKeywordList
        // 
        this.m_excludedKeywordList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_excludedKeywordList.Location = new System.Drawing.Point(120, 401);
        this.m_excludedKeywordList.Multiline = true;
        this.m_excludedKeywordList.Name = "m_excludedKeywordList";
        this.m_excludedKeywordList.Size = new System.Drawing.Size(613, 49);
        this.m_excludedKeywordList.TabIndex = 13;
        // 
        // m_example2LB
        // 
        this.m_example2LB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_example2LB.Location = new System.Drawing.Point(12, 401);
        this.m_example2LB.Name = "m_example2LB";
        this.m_example2LB.Size = new System.Drawing.Size(102, 46);
        this.m_example2LB.TabIndex = 12;
        this.m_example2LB.Text = "&Messages do not contain:";
        // 
        // EventLogFilterForm
        // 
        this.AcceptButton = this.m_okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.m_cancelButton;
        this.ClientSize = new System.Drawing.Size(745, 702);
        this.ControlBox = false;
        this.Controls.Add(this.m_example1LB);
        this.Controls.Add(this.m_excludedKeywordList);
        this.Controls.Add(this.m_example2LB);
        this.Controls.Add(this.m_warningPb);
        this.Controls.Add(this.m_customUrgencyCB);
        this.Controls.Add(this.m_example4LB);
        this.Controls.Add(this.m_example3LB);
        this.Controls.Add(this.m_includedSourceList);
        this.Controls.Add(this.m_examplesLB);
        this.Controls.Add(this.m_includedIDList);
        this.Controls.Add(this.m_includedIDLB);
        this.Controls.Add(this.m_priorityCB);
        this.Controls.Add(this.m_priorityLB);
        this.Controls.Add(this.m_sourcesLB);
        this.Controls.Add(this.m_nameTB);
        this.Controls.Add(this.m_exampleLB);
        this.Controls.Add(this.m_keywordsTB);
        this.Controls.Add(this.m_failureChkBox);
        this.Controls.Add(this.m_successChkBox);
        this.Controls.Add(this.m_infoChkBox);
        this.Controls.Add(this.m_warningsChkBox);
        this.Controls.Add(this.m_errorsChkBox);
        this.Controls.Add(this.m_keywordsLB);
        this.Controls.Add(this.m_eventTypesLB);
        this.Controls.Add(this.m_eventSourcesLV);
        this.Controls.Add(this.m_nameLB);
        this.Controls.Add(this.m_okButton);
        this.Controls.Add(this.m_cancelButton);
        this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "EventLogSourceFilterForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Event Source Filter";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Load += new System.EventHandler(this.OnFormLoad);
        ((System.ComponentModel.ISupportInitialize)(this.m_warningPb)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button m_okButton;
    private System.Windows.Forms.Button m_cancelButton;
    private System.Windows.Forms.Label m_nameLB;
    private System.Windows.Forms.ListView m_eventSourcesLV;
    private System.Windows.Forms.Label m_eventTypesLB;
    private System.Windows.Forms.CheckBox m_errorsChkBox;
    private System.Windows.Forms.CheckBox m_warningsChkBox;
    private System.Windows.Forms.CheckBox m_infoChkBox;
    private System.Windows.Forms.Label m_keywordsLB;
    private System.Windows.Forms.TextBox m_keywordsTB;
    private System.Windows.Forms.Label m_exampleLB;
    private System.Windows.Forms.CheckBox m_successChkBox;
    private System.Windows.Forms.CheckBox m_failureChkBox;
    private System.Windows.Forms.ColumnHeader m_eventSourceColumnHeader;
    private System.Windows.Forms.TextBox m_nameTB;
    private System.Windows.Forms.Label m_sourcesLB;
    private System.Windows.Forms.ImageList m_eventSmallImageList;
    private System.Windows.Forms.Label m_priorityLB;
    private System.Windows.Forms.ComboBox m_priorityCB;
    private System.Windows.Forms.TextBox m_includedIDList;
    private System.Windows.Forms.Label m_includedIDLB;
    private System.Windows.Forms.Label m_examplesLB;
    private System.Windows.Forms.TextBox m_includedSourceList;
    private System.Windows.Forms.Label m_example3LB;
    private System.Windows.Forms.Label m_example4LB;
    private System.Windows.Forms.CheckBox m_customUrgencyCB;
    private System.Windows.Forms.PictureBox m_warningPb;
    private System.Windows.Forms.ToolTip m_warningToolTip;
    private System.Windows.Forms.Label m_example1LB;
    private System.Windows.Forms.TextBox m_excludedKeywordList;
    private System.Windows.Forms.Label m_example2LB;
}
