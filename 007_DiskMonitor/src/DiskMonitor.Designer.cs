namespace Disk_Monitor
{
    partial class DiskMonitor
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskMonitor));
            this.headerPanel = new System.Windows.Forms.Panel();
            this.titleSubLabel = new System.Windows.Forms.Label();
            this.pic_theme = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.controlButtonsPanel = new System.Windows.Forms.Panel();
            this.closeButtonPictBox = new System.Windows.Forms.PictureBox();
            this.minimizeButtonPictBox = new System.Windows.Forms.PictureBox();
            this.helpButtonPictBox = new System.Windows.Forms.PictureBox();
            this.pictureBox_OPM = new System.Windows.Forms.PictureBox();
            this.OpManagerAdTimer = new System.Windows.Forms.Timer(this.components);
            this.refreshPictBox = new System.Windows.Forms.PictureBox();
            this.hyperVVMDetailsTable = new System.Windows.Forms.TableLayoutPanel();
            this.errorLabel = new System.Windows.Forms.Label();
            this.toolTipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.bottomRightPictBox = new System.Windows.Forms.PictureBox();
            this.communityLabel = new System.Windows.Forms.Label();
            this.feedbackLink = new System.Windows.Forms.LinkLabel();
            this.supportLink = new System.Windows.Forms.LinkLabel();
            this.addServerLabel = new System.Windows.Forms.Label();
            this.settingsLabel = new System.Windows.Forms.Label();
            this.reportPictBox = new System.Windows.Forms.PictureBox();
            this.totalSpaceLabel = new System.Windows.Forms.Label();
            this.usedSpaceLabel = new System.Windows.Forms.Label();
            this.freeSpaceLabel = new System.Windows.Forms.Label();
            this.footerPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new System.Windows.Forms.Label();
            this.bottomLinePictBox = new System.Windows.Forms.PictureBox();
            this.colonLabel = new System.Windows.Forms.Label();
            this.SettingsHeaderPanel = new System.Windows.Forms.Panel();
            this.VMInfoLabel = new System.Windows.Forms.Label();
            this.diskInfoLabel = new System.Windows.Forms.Label();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.addServerPanel = new System.Windows.Forms.Panel();
            this.domainNameTextBox = new System.Windows.Forms.TextBox();
            this.domainNameLabel = new System.Windows.Forms.Label();
            this.addServerHeaderLabel = new System.Windows.Forms.Label();
            this.addServerCancelButton = new System.Windows.Forms.Button();
            this.addServerSubmitButton = new System.Windows.Forms.Button();
            this.PortTextBox = new System.Windows.Forms.TextBox();
            this.PortLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.UserNameTextBox = new System.Windows.Forms.TextBox();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.ServerNameTextBox = new System.Windows.Forms.TextBox();
            this.addServerNameLabel = new System.Windows.Forms.Label();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.autoRefreshLabel = new System.Windows.Forms.Label();
            this.settingsHeaderLabel = new System.Windows.Forms.Label();
            this.refreshIntervalTextBox = new System.Windows.Forms.TextBox();
            this.criticalUnitLabel = new System.Windows.Forms.Label();
            this.warningUnitLabel = new System.Windows.Forms.Label();
            this.criticalTextBox = new System.Windows.Forms.TextBox();
            this.warningTextBox = new System.Windows.Forms.TextBox();
            this.criticalCaptionLabel = new System.Windows.Forms.Label();
            this.warningCaptionLabel = new System.Windows.Forms.Label();
            this.timerUnitLabel = new System.Windows.Forms.Label();
            this.settingsSaveButton = new System.Windows.Forms.Button();
            this.settingsCancelButton = new System.Windows.Forms.Button();
            this.serverListPanel = new System.Windows.Forms.Panel();
            this.serverNamesTree = new System.Windows.Forms.TreeView();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.folderSizePanel = new System.Windows.Forms.Panel();
            this.locationCaptionLabel = new System.Windows.Forms.Label();
            this.FolderChartScrollPanel = new System.Windows.Forms.Panel();
            this.folderChartPanel = new System.Windows.Forms.Panel();
            this.fileHeaderLabel = new System.Windows.Forms.Label();
            this.folderHeaderLabel = new System.Windows.Forms.Label();
            this.LoadingPictBox = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.circlesPanel = new System.Windows.Forms.Panel();
            this.currentPathPanel = new System.Windows.Forms.Panel();
            this.navigationPanel = new System.Windows.Forms.Panel();
            this.underLinePanel = new System.Windows.Forms.Panel();
            this.folderInfoLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.dataStoreInfoLabel = new System.Windows.Forms.Label();
            this.serverNameLabel = new System.Windows.Forms.Label();
            this.serverLoadingPanel = new System.Windows.Forms.Panel();
            this.serverLoadingPictBox = new System.Windows.Forms.PictureBox();
            this.loadErrorPanel = new System.Windows.Forms.Panel();
            this.loadErrorLabel = new System.Windows.Forms.Label();
            this.VMWarePanel = new System.Windows.Forms.Panel();
            this.VMWareVMDetailsTable = new System.Windows.Forms.TableLayoutPanel();
            this.dataStorePanel = new System.Windows.Forms.Panel();
            this.dataStoreTable = new System.Windows.Forms.TableLayoutPanel();
            this.hyperVPanel = new System.Windows.Forms.Panel();
            this.remoteDiskDetailsPanel = new System.Windows.Forms.Panel();
            this.remoteDiskDetailsTable = new System.Windows.Forms.TableLayoutPanel();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.themePanel = new System.Windows.Forms.Panel();
            this.ColorButtonsPanel = new System.Windows.Forms.Panel();
            this.colorButton9 = new System.Windows.Forms.Button();
            this.colorButton1 = new System.Windows.Forms.Button();
            this.colorButton8 = new System.Windows.Forms.Button();
            this.colorButton2 = new System.Windows.Forms.Button();
            this.colorButton6 = new System.Windows.Forms.Button();
            this.colorButton7 = new System.Windows.Forms.Button();
            this.colorButton5 = new System.Windows.Forms.Button();
            this.colorButton3 = new System.Windows.Forms.Button();
            this.colorButton4 = new System.Windows.Forms.Button();
            this.pic_themeArrow = new System.Windows.Forms.PictureBox();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_theme)).BeginInit();
            this.controlButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.closeButtonPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minimizeButtonPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpButtonPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_OPM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomRightPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPictBox)).BeginInit();
            this.footerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomLinePictBox)).BeginInit();
            this.SettingsHeaderPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.addServerPanel.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            this.serverListPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.folderSizePanel.SuspendLayout();
            this.FolderChartScrollPanel.SuspendLayout();
            this.folderChartPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.navigationPanel.SuspendLayout();
            this.serverLoadingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverLoadingPictBox)).BeginInit();
            this.loadErrorPanel.SuspendLayout();
            this.VMWarePanel.SuspendLayout();
            this.dataStorePanel.SuspendLayout();
            this.hyperVPanel.SuspendLayout();
            this.remoteDiskDetailsPanel.SuspendLayout();
            this.themePanel.SuspendLayout();
            this.ColorButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_themeArrow)).BeginInit();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(172)))), ((int)(((byte)(188)))));
            this.headerPanel.Controls.Add(this.titleSubLabel);
            this.headerPanel.Controls.Add(this.pic_theme);
            this.headerPanel.Controls.Add(this.titleLabel);
            this.headerPanel.Controls.Add(this.controlButtonsPanel);
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(730, 48);
            this.headerPanel.TabIndex = 0;
            this.headerPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.headerPanel_MouseDown);
            this.headerPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.headerPanel_MouseMove);
            this.headerPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.headerPanel_MouseUp);
            // 
            // titleSubLabel
            // 
            this.titleSubLabel.AutoSize = true;
            this.titleSubLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleSubLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9.75F, System.Drawing.FontStyle.Italic);
            this.titleSubLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.titleSubLabel.Location = new System.Drawing.Point(166, 22);
            this.titleSubLabel.Name = "titleSubLabel";
            this.titleSubLabel.Size = new System.Drawing.Size(28, 18);
            this.titleSubLabel.TabIndex = 14;
            this.titleSubLabel.Text = "lite";
            // 
            // pic_theme
            // 
            this.pic_theme.BackColor = System.Drawing.Color.Transparent;
            this.pic_theme.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_theme.Image = ((System.Drawing.Image)(resources.GetObject("pic_theme.Image")));
            this.pic_theme.Location = new System.Drawing.Point(605, 13);
            this.pic_theme.Name = "pic_theme";
            this.pic_theme.Size = new System.Drawing.Size(23, 22);
            this.pic_theme.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pic_theme.TabIndex = 13;
            this.pic_theme.TabStop = false;
            this.toolTipInfo.SetToolTip(this.pic_theme, "Select Theme");
            this.pic_theme.Click += new System.EventHandler(this.pic_theme_Click);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 14.25F);
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.titleLabel.Location = new System.Drawing.Point(12, 11);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(161, 25);
            this.titleLabel.TabIndex = 10;
            this.titleLabel.Text = "Free Disk Monitor";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.titleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.titleLabel_MouseDown);
            this.titleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.titleLabel_MouseMove);
            this.titleLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.titleLabel_MouseUp);
            // 
            // controlButtonsPanel
            // 
            this.controlButtonsPanel.Controls.Add(this.closeButtonPictBox);
            this.controlButtonsPanel.Controls.Add(this.minimizeButtonPictBox);
            this.controlButtonsPanel.Controls.Add(this.helpButtonPictBox);
            this.controlButtonsPanel.Location = new System.Drawing.Point(643, 13);
            this.controlButtonsPanel.Name = "controlButtonsPanel";
            this.controlButtonsPanel.Size = new System.Drawing.Size(72, 22);
            this.controlButtonsPanel.TabIndex = 9;
            // 
            // closeButtonPictBox
            // 
            this.closeButtonPictBox.BackColor = System.Drawing.Color.Transparent;
            this.closeButtonPictBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeButtonPictBox.Image = ((System.Drawing.Image)(resources.GetObject("closeButtonPictBox.Image")));
            this.closeButtonPictBox.Location = new System.Drawing.Point(48, 0);
            this.closeButtonPictBox.Name = "closeButtonPictBox";
            this.closeButtonPictBox.Size = new System.Drawing.Size(24, 22);
            this.closeButtonPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.closeButtonPictBox.TabIndex = 1;
            this.closeButtonPictBox.TabStop = false;
            this.toolTipInfo.SetToolTip(this.closeButtonPictBox, "Close");
            this.closeButtonPictBox.Click += new System.EventHandler(this.closeButtonPictBox_Click);
            this.closeButtonPictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeButtonPictBox_MouseDown);
            this.closeButtonPictBox.MouseEnter += new System.EventHandler(this.closeButtonPictBox_MouseEnter_1);
            this.closeButtonPictBox.MouseLeave += new System.EventHandler(this.closeButtonPictBox_MouseLeave_1);
            this.closeButtonPictBox.MouseHover += new System.EventHandler(this.closeButtonPictBox_MouseHover);
            this.closeButtonPictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.closeButtonPictBox_MouseUp);
            // 
            // minimizeButtonPictBox
            // 
            this.minimizeButtonPictBox.BackColor = System.Drawing.Color.Transparent;
            this.minimizeButtonPictBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.minimizeButtonPictBox.Image = ((System.Drawing.Image)(resources.GetObject("minimizeButtonPictBox.Image")));
            this.minimizeButtonPictBox.Location = new System.Drawing.Point(24, 0);
            this.minimizeButtonPictBox.Name = "minimizeButtonPictBox";
            this.minimizeButtonPictBox.Size = new System.Drawing.Size(24, 22);
            this.minimizeButtonPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.minimizeButtonPictBox.TabIndex = 2;
            this.minimizeButtonPictBox.TabStop = false;
            this.toolTipInfo.SetToolTip(this.minimizeButtonPictBox, "Minimize");
            this.minimizeButtonPictBox.Click += new System.EventHandler(this.minimizeButtonPictBox_Click);
            this.minimizeButtonPictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.minimizeButtonPictBox_MouseDown);
            this.minimizeButtonPictBox.MouseEnter += new System.EventHandler(this.minimizeButtonPictBox_MouseEnter_1);
            this.minimizeButtonPictBox.MouseLeave += new System.EventHandler(this.minimizeButtonPictBox_MouseLeave_1);
            this.minimizeButtonPictBox.MouseHover += new System.EventHandler(this.minimizeButtonPictBox_MouseHover);
            this.minimizeButtonPictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.minimizeButtonPictBox_MouseUp);
            // 
            // helpButtonPictBox
            // 
            this.helpButtonPictBox.BackColor = System.Drawing.Color.Transparent;
            this.helpButtonPictBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpButtonPictBox.Image = global::Disk_Monitor.Properties.Resources.help_default;
            this.helpButtonPictBox.Location = new System.Drawing.Point(0, 0);
            this.helpButtonPictBox.Name = "helpButtonPictBox";
            this.helpButtonPictBox.Size = new System.Drawing.Size(24, 22);
            this.helpButtonPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.helpButtonPictBox.TabIndex = 2;
            this.helpButtonPictBox.TabStop = false;
            this.helpButtonPictBox.Tag = "";
            this.toolTipInfo.SetToolTip(this.helpButtonPictBox, "Help");
            this.helpButtonPictBox.Click += new System.EventHandler(this.helpButtonPictBox_Click);
            this.helpButtonPictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.helpButtonPictBox_MouseDown);
            this.helpButtonPictBox.MouseEnter += new System.EventHandler(this.helpButtonPictBox_MouseEnter_1);
            this.helpButtonPictBox.MouseLeave += new System.EventHandler(this.helpButtonPictBox_MouseLeave_1);
            this.helpButtonPictBox.MouseHover += new System.EventHandler(this.helpButtonPictBox_MouseHover);
            this.helpButtonPictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.helpButtonPictBox_MouseUp);
            // 
            // pictureBox_OPM
            // 
            this.pictureBox_OPM.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox_OPM.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_OPM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_OPM.ErrorImage = global::Disk_Monitor.Properties.Resources.OpM_Ad;
            this.pictureBox_OPM.Image = global::Disk_Monitor.Properties.Resources.OpM_Ad;
            this.pictureBox_OPM.InitialImage = global::Disk_Monitor.Properties.Resources.OpM_Ad;
            this.pictureBox_OPM.Location = new System.Drawing.Point(0, 560);
            this.pictureBox_OPM.Name = "pictureBox_OPM";
            this.pictureBox_OPM.Size = new System.Drawing.Size(730, 65);
            this.pictureBox_OPM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_OPM.TabIndex = 14;
            this.pictureBox_OPM.TabStop = false;
            this.pictureBox_OPM.Click += new System.EventHandler(this.pictureBox_OPM_Click);
            // 
            // OpManagerAdTimer
            // 
            this.OpManagerAdTimer.Enabled = true;
            this.OpManagerAdTimer.Interval = 86400000;
            this.OpManagerAdTimer.Tick += new System.EventHandler(this.OpManagerAdTimer_Tick);
            // 
            // refreshPictBox
            // 
            this.refreshPictBox.BackColor = System.Drawing.Color.Transparent;
            this.refreshPictBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.refreshPictBox.Image = ((System.Drawing.Image)(resources.GetObject("refreshPictBox.Image")));
            this.refreshPictBox.Location = new System.Drawing.Point(690, 4);
            this.refreshPictBox.Name = "refreshPictBox";
            this.refreshPictBox.Size = new System.Drawing.Size(25, 25);
            this.refreshPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.refreshPictBox.TabIndex = 12;
            this.refreshPictBox.TabStop = false;
            this.toolTipInfo.SetToolTip(this.refreshPictBox, "Refresh Current Server");
            this.refreshPictBox.Click += new System.EventHandler(this.refreshPictBox_Click);
            this.refreshPictBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.refreshPictBox_MouseClick);
            this.refreshPictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.refreshPictBox_MouseDown);
            this.refreshPictBox.MouseLeave += new System.EventHandler(this.refreshPictBox_MouseLeave_1);
            this.refreshPictBox.MouseHover += new System.EventHandler(this.refreshPictBox_MouseHover);
            this.refreshPictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.refreshPictBox_MouseUp);
            // 
            // hyperVVMDetailsTable
            // 
            this.hyperVVMDetailsTable.AutoSize = true;
            this.hyperVVMDetailsTable.BackColor = System.Drawing.Color.Transparent;
            this.hyperVVMDetailsTable.ColumnCount = 2;
            this.hyperVVMDetailsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 316F));
            this.hyperVVMDetailsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 211F));
            this.hyperVVMDetailsTable.Location = new System.Drawing.Point(0, 0);
            this.hyperVVMDetailsTable.Margin = new System.Windows.Forms.Padding(0);
            this.hyperVVMDetailsTable.Name = "hyperVVMDetailsTable";
            this.hyperVVMDetailsTable.RowCount = 1;
            this.hyperVVMDetailsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.hyperVVMDetailsTable.Size = new System.Drawing.Size(527, 30);
            this.hyperVVMDetailsTable.TabIndex = 1;
            // 
            // errorLabel
            // 
            this.errorLabel.AutoSize = true;
            this.errorLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.errorLabel.Location = new System.Drawing.Point(100, 150);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(430, 17);
            this.errorLabel.TabIndex = 2;
            this.errorLabel.Text = "Device not ready/Drive not inserted.";
            // 
            // toolTipInfo
            // 
            this.toolTipInfo.BackColor = System.Drawing.Color.White;
            this.toolTipInfo.ForeColor = System.Drawing.Color.Black;
            // 
            // bottomRightPictBox
            // 
            this.bottomRightPictBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bottomRightPictBox.Image = ((System.Drawing.Image)(resources.GetObject("bottomRightPictBox.Image")));
            this.bottomRightPictBox.Location = new System.Drawing.Point(611, 3);
            this.bottomRightPictBox.Name = "bottomRightPictBox";
            this.bottomRightPictBox.Size = new System.Drawing.Size(114, 49);
            this.bottomRightPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.bottomRightPictBox.TabIndex = 7;
            this.bottomRightPictBox.TabStop = false;
            this.toolTipInfo.SetToolTip(this.bottomRightPictBox, "Go to WelreRel Website");
            this.bottomRightPictBox.Click += new System.EventHandler(this.bottomRightPictBox_Click);
            // 
            // communityLabel
            // 
            this.communityLabel.AutoSize = true;
            this.communityLabel.BackColor = System.Drawing.Color.Transparent;
            this.communityLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.communityLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.communityLabel.ForeColor = System.Drawing.Color.White;
            this.communityLabel.Image = global::Disk_Monitor.Properties.Resources.forum_click16x16;
            this.communityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.communityLabel.Location = new System.Drawing.Point(210, 8);
            this.communityLabel.Name = "communityLabel";
            this.communityLabel.Size = new System.Drawing.Size(95, 15);
            this.communityLabel.TabIndex = 19;
            this.communityLabel.Text = "        Community";
            this.communityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipInfo.SetToolTip(this.communityLabel, "Visit WelreRel Community");
            this.communityLabel.Click += new System.EventHandler(this.communityLabel_Click);
            // 
            // feedbackLink
            // 
            this.feedbackLink.ActiveLinkColor = System.Drawing.Color.Silver;
            this.feedbackLink.AutoSize = true;
            this.feedbackLink.BackColor = System.Drawing.Color.Transparent;
            this.feedbackLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.feedbackLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.feedbackLink.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.feedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.feedbackLink.LinkColor = System.Drawing.Color.White;
            this.feedbackLink.Location = new System.Drawing.Point(93, 4);
            this.feedbackLink.Name = "feedbackLink";
            this.feedbackLink.Size = new System.Drawing.Size(61, 15);
            this.feedbackLink.TabIndex = 6;
            this.feedbackLink.TabStop = true;
            this.feedbackLink.Text = "Feedback";
            this.toolTipInfo.SetToolTip(this.feedbackLink, "Send Feedback");
            this.feedbackLink.VisitedLinkColor = System.Drawing.Color.White;
            this.feedbackLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.feedbackLink_LinkClicked);
            // 
            // supportLink
            // 
            this.supportLink.ActiveLinkColor = System.Drawing.Color.Silver;
            this.supportLink.AutoSize = true;
            this.supportLink.BackColor = System.Drawing.Color.Transparent;
            this.supportLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.supportLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.supportLink.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.supportLink.ForeColor = System.Drawing.Color.White;
            this.supportLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.supportLink.LinkColor = System.Drawing.Color.White;
            this.supportLink.Location = new System.Drawing.Point(24, 4);
            this.supportLink.Name = "supportLink";
            this.supportLink.Size = new System.Drawing.Size(50, 15);
            this.supportLink.TabIndex = 5;
            this.supportLink.TabStop = true;
            this.supportLink.Text = "Support";
            this.toolTipInfo.SetToolTip(this.supportLink, "Send support mail");
            this.supportLink.VisitedLinkColor = System.Drawing.Color.White;
            this.supportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.supportLink_LinkClicked);
            // 
            // addServerLabel
            // 
            this.addServerLabel.AutoSize = true;
            this.addServerLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addServerLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.addServerLabel.ForeColor = System.Drawing.Color.White;
            this.addServerLabel.Image = global::Disk_Monitor.Properties.Resources.add_server_16x16;
            this.addServerLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addServerLabel.Location = new System.Drawing.Point(15, 8);
            this.addServerLabel.Name = "addServerLabel";
            this.addServerLabel.Size = new System.Drawing.Size(91, 15);
            this.addServerLabel.TabIndex = 21;
            this.addServerLabel.Text = "         Add Server";
            this.addServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipInfo.SetToolTip(this.addServerLabel, "Click to add new server");
            this.addServerLabel.Click += new System.EventHandler(this.addServerLabel_Click);
            // 
            // settingsLabel
            // 
            this.settingsLabel.AutoSize = true;
            this.settingsLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.settingsLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.settingsLabel.ForeColor = System.Drawing.Color.White;
            this.settingsLabel.Image = global::Disk_Monitor.Properties.Resources.settings_icon16x16;
            this.settingsLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.settingsLabel.Location = new System.Drawing.Point(120, 8);
            this.settingsLabel.Name = "settingsLabel";
            this.settingsLabel.Size = new System.Drawing.Size(73, 15);
            this.settingsLabel.TabIndex = 20;
            this.settingsLabel.Text = "        Settings";
            this.settingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipInfo.SetToolTip(this.settingsLabel, "Click to change settings");
            this.settingsLabel.Click += new System.EventHandler(this.settingsLabel_Click);
            // 
            // reportPictBox
            // 
            this.reportPictBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reportPictBox.Image = global::Disk_Monitor.Properties.Resources.report_16x16_1;
            this.reportPictBox.Location = new System.Drawing.Point(665, 8);
            this.reportPictBox.Name = "reportPictBox";
            this.reportPictBox.Size = new System.Drawing.Size(16, 16);
            this.reportPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.reportPictBox.TabIndex = 22;
            this.reportPictBox.TabStop = false;
            this.toolTipInfo.SetToolTip(this.reportPictBox, "Generate Report for Server");
            this.reportPictBox.Click += new System.EventHandler(this.reportPictBox_Click);
            this.reportPictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.reportPictBox_MouseDown);
            this.reportPictBox.MouseEnter += new System.EventHandler(this.reportPictBox_MouseEnter);
            this.reportPictBox.MouseLeave += new System.EventHandler(this.reportPictBox_MouseLeave);
            // 
            // totalSpaceLabel
            // 
            this.totalSpaceLabel.AutoSize = true;
            this.totalSpaceLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 10F);
            this.totalSpaceLabel.Location = new System.Drawing.Point(20, 220);
            this.totalSpaceLabel.Name = "totalSpaceLabel";
            this.totalSpaceLabel.Size = new System.Drawing.Size(150, 25);
            this.totalSpaceLabel.TabIndex = 6;
            // 
            // usedSpaceLabel
            // 
            this.usedSpaceLabel.AutoSize = true;
            this.usedSpaceLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.usedSpaceLabel.Location = new System.Drawing.Point(20, 250);
            this.usedSpaceLabel.Name = "usedSpaceLabel";
            this.usedSpaceLabel.Size = new System.Drawing.Size(150, 25);
            this.usedSpaceLabel.TabIndex = 7;
            // 
            // freeSpaceLabel
            // 
            this.freeSpaceLabel.AutoSize = true;
            this.freeSpaceLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.freeSpaceLabel.Location = new System.Drawing.Point(20, 280);
            this.freeSpaceLabel.Name = "freeSpaceLabel";
            this.freeSpaceLabel.Size = new System.Drawing.Size(150, 25);
            this.freeSpaceLabel.TabIndex = 8;
            // 
            // footerPanel
            // 
            this.footerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.footerPanel.Controls.Add(this.statusLabel);
            this.footerPanel.Controls.Add(this.bottomLinePictBox);
            this.footerPanel.Controls.Add(this.colonLabel);
            this.footerPanel.Controls.Add(this.feedbackLink);
            this.footerPanel.Controls.Add(this.supportLink);
            this.footerPanel.Controls.Add(this.bottomRightPictBox);
            this.footerPanel.Location = new System.Drawing.Point(0, 505);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(730, 55);
            this.footerPanel.TabIndex = 6;
            this.footerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.footerPanel_Paint);
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.Color.White;
            this.statusLabel.Location = new System.Drawing.Point(24, 24);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(560, 26);
            this.statusLabel.TabIndex = 13;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bottomLinePictBox
            // 
            this.bottomLinePictBox.Image = ((System.Drawing.Image)(resources.GetObject("bottomLinePictBox.Image")));
            this.bottomLinePictBox.InitialImage = null;
            this.bottomLinePictBox.Location = new System.Drawing.Point(0, 52);
            this.bottomLinePictBox.Name = "bottomLinePictBox";
            this.bottomLinePictBox.Size = new System.Drawing.Size(400, 3);
            this.bottomLinePictBox.TabIndex = 12;
            this.bottomLinePictBox.TabStop = false;
            // 
            // colonLabel
            // 
            this.colonLabel.AutoSize = true;
            this.colonLabel.BackColor = System.Drawing.Color.Transparent;
            this.colonLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular);
            this.colonLabel.ForeColor = System.Drawing.Color.White;
            this.colonLabel.Location = new System.Drawing.Point(77, 4);
            this.colonLabel.Name = "colonLabel";
            this.colonLabel.Size = new System.Drawing.Size(13, 15);
            this.colonLabel.TabIndex = 10;
            this.colonLabel.Text = "::";
            // 
            // SettingsHeaderPanel
            // 
            this.SettingsHeaderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.SettingsHeaderPanel.Controls.Add(this.reportPictBox);
            this.SettingsHeaderPanel.Controls.Add(this.addServerLabel);
            this.SettingsHeaderPanel.Controls.Add(this.refreshPictBox);
            this.SettingsHeaderPanel.Controls.Add(this.settingsLabel);
            this.SettingsHeaderPanel.Controls.Add(this.communityLabel);
            this.SettingsHeaderPanel.Location = new System.Drawing.Point(0, 48);
            this.SettingsHeaderPanel.Name = "SettingsHeaderPanel";
            this.SettingsHeaderPanel.Size = new System.Drawing.Size(730, 32);
            this.SettingsHeaderPanel.TabIndex = 7;
            // 
            // VMInfoLabel
            // 
            this.VMInfoLabel.AutoSize = true;
            this.VMInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.VMInfoLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.VMInfoLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.VMInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.VMInfoLabel.Location = new System.Drawing.Point(110, 40);
            this.VMInfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.VMInfoLabel.Name = "VMInfoLabel";
            this.VMInfoLabel.Size = new System.Drawing.Size(66, 15);
            this.VMInfoLabel.TabIndex = 20;
            this.VMInfoLabel.Text = "VM Details";
            this.VMInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.VMInfoLabel.Click += new System.EventHandler(this.VMInfoLabel_Click);
            // 
            // diskInfoLabel
            // 
            this.diskInfoLabel.AutoSize = true;
            this.diskInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.diskInfoLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.diskInfoLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.diskInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.diskInfoLabel.Location = new System.Drawing.Point(10, 40);
            this.diskInfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.diskInfoLabel.Name = "diskInfoLabel";
            this.diskInfoLabel.Size = new System.Drawing.Size(76, 15);
            this.diskInfoLabel.TabIndex = 19;
            this.diskInfoLabel.Text = "Drive Details";
            this.diskInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.diskInfoLabel.Click += new System.EventHandler(this.diskInfoLabel_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainPanel.Controls.Add(this.addServerPanel);
            this.mainPanel.Controls.Add(this.settingsPanel);
            this.mainPanel.Controls.Add(this.serverListPanel);
            this.mainPanel.Controls.Add(this.rightPanel);
            this.mainPanel.Location = new System.Drawing.Point(3, 80);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(724, 425);
            this.mainPanel.TabIndex = 8;
            // 
            // addServerPanel
            // 
            this.addServerPanel.BackColor = System.Drawing.Color.Gainsboro;
            this.addServerPanel.Controls.Add(this.domainNameTextBox);
            this.addServerPanel.Controls.Add(this.domainNameLabel);
            this.addServerPanel.Controls.Add(this.addServerHeaderLabel);
            this.addServerPanel.Controls.Add(this.addServerCancelButton);
            this.addServerPanel.Controls.Add(this.addServerSubmitButton);
            this.addServerPanel.Controls.Add(this.PortTextBox);
            this.addServerPanel.Controls.Add(this.PortLabel);
            this.addServerPanel.Controls.Add(this.PasswordTextBox);
            this.addServerPanel.Controls.Add(this.PasswordLabel);
            this.addServerPanel.Controls.Add(this.UserNameTextBox);
            this.addServerPanel.Controls.Add(this.UserNameLabel);
            this.addServerPanel.Controls.Add(this.ServerNameTextBox);
            this.addServerPanel.Controls.Add(this.addServerNameLabel);
            this.addServerPanel.Location = new System.Drawing.Point(197, 37);
            this.addServerPanel.Name = "addServerPanel";
            this.addServerPanel.Size = new System.Drawing.Size(330, 350);
            this.addServerPanel.TabIndex = 16;
            this.addServerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.addServerPanel_Paint);
            // 
            // domainNameTextBox
            // 
            this.domainNameTextBox.Location = new System.Drawing.Point(142, 100);
            this.domainNameTextBox.Name = "domainNameTextBox";
            this.domainNameTextBox.Size = new System.Drawing.Size(161, 20);
            this.domainNameTextBox.TabIndex = 5;
            this.domainNameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.domainNameTextBox_KeyDown);
            // 
            // domainNameLabel
            // 
            this.domainNameLabel.AutoSize = true;
            this.domainNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.domainNameLabel.Location = new System.Drawing.Point(35, 103);
            this.domainNameLabel.Name = "domainNameLabel";
            this.domainNameLabel.Size = new System.Drawing.Size(82, 13);
            this.domainNameLabel.TabIndex = 53;
            this.domainNameLabel.Text = "Domain            :";
            // 
            // addServerHeaderLabel
            // 
            this.addServerHeaderLabel.BackColor = System.Drawing.Color.Gainsboro;
            this.addServerHeaderLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9.75F);
            this.addServerHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addServerHeaderLabel.Location = new System.Drawing.Point(1, 10);
            this.addServerHeaderLabel.Name = "addServerHeaderLabel";
            this.addServerHeaderLabel.Size = new System.Drawing.Size(328, 24);
            this.addServerHeaderLabel.TabIndex = 52;
            this.addServerHeaderLabel.Text = "SERVER DETAILS";
            this.addServerHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // addServerCancelButton
            // 
            this.addServerCancelButton.AutoSize = true;
            this.addServerCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.addServerCancelButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.addServerCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addServerCancelButton.Location = new System.Drawing.Point(185, 311);
            this.addServerCancelButton.Name = "addServerCancelButton";
            this.addServerCancelButton.Size = new System.Drawing.Size(75, 25);
            this.addServerCancelButton.TabIndex = 10;
            this.addServerCancelButton.Text = "Cancel";
            this.addServerCancelButton.UseVisualStyleBackColor = false;
            this.addServerCancelButton.Click += new System.EventHandler(this.addServerCancelButton_Click);
            this.addServerCancelButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.addServerCancelButton_KeyDown);
            // 
            // addServerSubmitButton
            // 
            this.addServerSubmitButton.AutoSize = true;
            this.addServerSubmitButton.BackColor = System.Drawing.Color.Transparent;
            this.addServerSubmitButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.addServerSubmitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addServerSubmitButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addServerSubmitButton.Location = new System.Drawing.Point(75, 311);
            this.addServerSubmitButton.Name = "addServerSubmitButton";
            this.addServerSubmitButton.Size = new System.Drawing.Size(75, 25);
            this.addServerSubmitButton.TabIndex = 9;
            this.addServerSubmitButton.Text = "Submit";
            this.addServerSubmitButton.UseVisualStyleBackColor = false;
            this.addServerSubmitButton.Click += new System.EventHandler(this.addServerSubmitButton_Click);
            this.addServerSubmitButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.addServerSubmitButton_KeyDown);
            // 
            // PortTextBox
            // 
            this.PortTextBox.Location = new System.Drawing.Point(142, 250);
            this.PortTextBox.Name = "PortTextBox";
            this.PortTextBox.Size = new System.Drawing.Size(161, 20);
            this.PortTextBox.TabIndex = 8;
            this.PortTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PortTextBox_KeyDown);
            this.PortTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PortTextBox_KeyPress);
            // 
            // PortLabel
            // 
            this.PortLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PortLabel.Location = new System.Drawing.Point(35, 250);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new System.Drawing.Size(92, 35);
            this.PortLabel.TabIndex = 48;
            this.PortLabel.Text = "VMware Port    :\r\n(optional)";
            this.PortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(142, 200);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.Size = new System.Drawing.Size(161, 20);
            this.PasswordTextBox.TabIndex = 7;
            this.PasswordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasswordTextBox_KeyDown);
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Location = new System.Drawing.Point(35, 203);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(83, 13);
            this.PasswordLabel.TabIndex = 46;
            this.PasswordLabel.Text = "Password         :";
            // 
            // UserNameTextBox
            // 
            this.UserNameTextBox.Location = new System.Drawing.Point(142, 150);
            this.UserNameTextBox.Name = "UserNameTextBox";
            this.UserNameTextBox.Size = new System.Drawing.Size(161, 20);
            this.UserNameTextBox.TabIndex = 6;
            this.UserNameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserNameTextBox_KeyDown);
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.AutoSize = true;
            this.UserNameLabel.Location = new System.Drawing.Point(35, 153);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(84, 13);
            this.UserNameLabel.TabIndex = 44;
            this.UserNameLabel.Text = "User Name       :";
            // 
            // ServerNameTextBox
            // 
            this.ServerNameTextBox.Location = new System.Drawing.Point(142, 50);
            this.ServerNameTextBox.Name = "ServerNameTextBox";
            this.ServerNameTextBox.Size = new System.Drawing.Size(161, 20);
            this.ServerNameTextBox.TabIndex = 4;
            this.ServerNameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ServerNameTextBox_KeyDown);
            // 
            // addServerNameLabel
            // 
            this.addServerNameLabel.AutoSize = true;
            this.addServerNameLabel.Location = new System.Drawing.Point(35, 53);
            this.addServerNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.addServerNameLabel.Name = "addServerNameLabel";
            this.addServerNameLabel.Size = new System.Drawing.Size(84, 13);
            this.addServerNameLabel.TabIndex = 3;
            this.addServerNameLabel.Text = "Server Name    :";
            // 
            // settingsPanel
            // 
            this.settingsPanel.BackColor = System.Drawing.Color.Gainsboro;
            this.settingsPanel.Controls.Add(this.autoRefreshLabel);
            this.settingsPanel.Controls.Add(this.settingsHeaderLabel);
            this.settingsPanel.Controls.Add(this.refreshIntervalTextBox);
            this.settingsPanel.Controls.Add(this.criticalUnitLabel);
            this.settingsPanel.Controls.Add(this.warningUnitLabel);
            this.settingsPanel.Controls.Add(this.criticalTextBox);
            this.settingsPanel.Controls.Add(this.warningTextBox);
            this.settingsPanel.Controls.Add(this.criticalCaptionLabel);
            this.settingsPanel.Controls.Add(this.warningCaptionLabel);
            this.settingsPanel.Controls.Add(this.timerUnitLabel);
            this.settingsPanel.Controls.Add(this.settingsSaveButton);
            this.settingsPanel.Controls.Add(this.settingsCancelButton);
            this.settingsPanel.Location = new System.Drawing.Point(197, 112);
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new System.Drawing.Size(330, 200);
            this.settingsPanel.TabIndex = 15;
            this.settingsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.settingsPanel_Paint);
            // 
            // autoRefreshLabel
            // 
            this.autoRefreshLabel.AutoSize = true;
            this.autoRefreshLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.autoRefreshLabel.Location = new System.Drawing.Point(41, 53);
            this.autoRefreshLabel.Name = "autoRefreshLabel";
            this.autoRefreshLabel.Size = new System.Drawing.Size(107, 13);
            this.autoRefreshLabel.TabIndex = 18;
            this.autoRefreshLabel.Text = "Auto Refresh Interval";
            // 
            // settingsHeaderLabel
            // 
            this.settingsHeaderLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9.75F);
            this.settingsHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.settingsHeaderLabel.Location = new System.Drawing.Point(1, 10);
            this.settingsHeaderLabel.Name = "settingsHeaderLabel";
            this.settingsHeaderLabel.Size = new System.Drawing.Size(328, 22);
            this.settingsHeaderLabel.TabIndex = 17;
            this.settingsHeaderLabel.Text = "SETTINGS";
            this.settingsHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // refreshIntervalTextBox
            // 
            this.refreshIntervalTextBox.Location = new System.Drawing.Point(212, 50);
            this.refreshIntervalTextBox.Name = "refreshIntervalTextBox";
            this.refreshIntervalTextBox.Size = new System.Drawing.Size(40, 20);
            this.refreshIntervalTextBox.TabIndex = 0;
            this.refreshIntervalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.refreshIntervalTextBox_KeyDown);
            this.refreshIntervalTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.refreshIntervalTextBox_KeyPress);
            // 
            // criticalUnitLabel
            // 
            this.criticalUnitLabel.AutoSize = true;
            this.criticalUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.criticalUnitLabel.Location = new System.Drawing.Point(260, 113);
            this.criticalUnitLabel.Name = "criticalUnitLabel";
            this.criticalUnitLabel.Size = new System.Drawing.Size(15, 13);
            this.criticalUnitLabel.TabIndex = 15;
            this.criticalUnitLabel.Text = "%";
            // 
            // warningUnitLabel
            // 
            this.warningUnitLabel.AutoSize = true;
            this.warningUnitLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.warningUnitLabel.Location = new System.Drawing.Point(260, 83);
            this.warningUnitLabel.Name = "warningUnitLabel";
            this.warningUnitLabel.Size = new System.Drawing.Size(15, 13);
            this.warningUnitLabel.TabIndex = 14;
            this.warningUnitLabel.Text = "%";
            // 
            // criticalTextBox
            // 
            this.criticalTextBox.Location = new System.Drawing.Point(212, 110);
            this.criticalTextBox.Name = "criticalTextBox";
            this.criticalTextBox.Size = new System.Drawing.Size(40, 20);
            this.criticalTextBox.TabIndex = 2;
            this.criticalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.criticalTextBox_KeyDown);
            this.criticalTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.criticalTextBox_KeyPress);
            // 
            // warningTextBox
            // 
            this.warningTextBox.Location = new System.Drawing.Point(212, 80);
            this.warningTextBox.Name = "warningTextBox";
            this.warningTextBox.Size = new System.Drawing.Size(40, 20);
            this.warningTextBox.TabIndex = 1;
            this.warningTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.warningTextBox_KeyDown);
            this.warningTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.warningTextBox_KeyPress);
            // 
            // criticalCaptionLabel
            // 
            this.criticalCaptionLabel.AutoSize = true;
            this.criticalCaptionLabel.Location = new System.Drawing.Point(41, 113);
            this.criticalCaptionLabel.Name = "criticalCaptionLabel";
            this.criticalCaptionLabel.Size = new System.Drawing.Size(88, 13);
            this.criticalCaptionLabel.TabIndex = 11;
            this.criticalCaptionLabel.Text = "Critical Threshold";
            // 
            // warningCaptionLabel
            // 
            this.warningCaptionLabel.AutoSize = true;
            this.warningCaptionLabel.Location = new System.Drawing.Point(41, 83);
            this.warningCaptionLabel.Name = "warningCaptionLabel";
            this.warningCaptionLabel.Size = new System.Drawing.Size(97, 13);
            this.warningCaptionLabel.TabIndex = 10;
            this.warningCaptionLabel.Text = "Warning Threshold";
            // 
            // timerUnitLabel
            // 
            this.timerUnitLabel.AutoSize = true;
            this.timerUnitLabel.Location = new System.Drawing.Point(260, 53);
            this.timerUnitLabel.Name = "timerUnitLabel";
            this.timerUnitLabel.Size = new System.Drawing.Size(28, 13);
            this.timerUnitLabel.TabIndex = 9;
            this.timerUnitLabel.Text = "mins";
            // 
            // settingsSaveButton
            // 
            this.settingsSaveButton.BackColor = System.Drawing.Color.Transparent;
            this.settingsSaveButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.settingsSaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.settingsSaveButton.Location = new System.Drawing.Point(75, 156);
            this.settingsSaveButton.Name = "settingsSaveButton";
            this.settingsSaveButton.Size = new System.Drawing.Size(75, 23);
            this.settingsSaveButton.TabIndex = 3;
            this.settingsSaveButton.Text = "Save";
            this.settingsSaveButton.UseVisualStyleBackColor = false;
            this.settingsSaveButton.Click += new System.EventHandler(this.settingsSaveButton_Click);
            this.settingsSaveButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.settingsSaveButton_KeyDown);
            // 
            // settingsCancelButton
            // 
            this.settingsCancelButton.BackColor = System.Drawing.Color.Transparent;
            this.settingsCancelButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.settingsCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.settingsCancelButton.Location = new System.Drawing.Point(185, 156);
            this.settingsCancelButton.Name = "settingsCancelButton";
            this.settingsCancelButton.Size = new System.Drawing.Size(75, 23);
            this.settingsCancelButton.TabIndex = 4;
            this.settingsCancelButton.Text = "Cancel";
            this.settingsCancelButton.UseVisualStyleBackColor = false;
            this.settingsCancelButton.Click += new System.EventHandler(this.settingsCancelButton_Click_1);
            this.settingsCancelButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.settingsCancelButton_KeyDown);
            // 
            // serverListPanel
            // 
            this.serverListPanel.AutoScroll = true;
            this.serverListPanel.BackColor = System.Drawing.Color.White;
            this.serverListPanel.Controls.Add(this.serverNamesTree);
            this.serverListPanel.Location = new System.Drawing.Point(0, 0);
            this.serverListPanel.Name = "serverListPanel";
            this.serverListPanel.Size = new System.Drawing.Size(180, 425);
            this.serverListPanel.TabIndex = 17;
            this.serverListPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.serverListPanel_Paint);
            // 
            // serverNamesTree
            // 
            this.serverNamesTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.serverNamesTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.serverNamesTree.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9.75F, System.Drawing.FontStyle.Regular);
            this.serverNamesTree.HideSelection = false;
            this.serverNamesTree.Indent = 5;
            this.serverNamesTree.ItemHeight = 30;
            this.serverNamesTree.Location = new System.Drawing.Point(0, 0);
            this.serverNamesTree.Name = "serverNamesTree";
            this.serverNamesTree.ShowLines = false;
            this.serverNamesTree.ShowNodeToolTips = true;
            this.serverNamesTree.Size = new System.Drawing.Size(179, 425);
            this.serverNamesTree.TabIndex = 0;
            this.serverNamesTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.serverNamesTree_DrawNode);
            this.serverNamesTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.serverNamesTree_AfterSelect);
            this.serverNamesTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.serverNamesTree_NodeMouseClick);
            // 
            // rightPanel
            // 
            this.rightPanel.BackColor = System.Drawing.Color.White;
            this.rightPanel.Controls.Add(this.folderSizePanel);
            this.rightPanel.Controls.Add(this.navigationPanel);
            this.rightPanel.Controls.Add(this.serverLoadingPanel);
            this.rightPanel.Controls.Add(this.loadErrorPanel);
            this.rightPanel.Controls.Add(this.VMWarePanel);
            this.rightPanel.Controls.Add(this.dataStorePanel);
            this.rightPanel.Controls.Add(this.hyperVPanel);
            this.rightPanel.Controls.Add(this.remoteDiskDetailsPanel);
            this.rightPanel.Location = new System.Drawing.Point(180, 0);
            this.rightPanel.Margin = new System.Windows.Forms.Padding(0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(544, 425);
            this.rightPanel.TabIndex = 0;
            // 
            // folderSizePanel
            // 
            this.folderSizePanel.BackColor = System.Drawing.Color.White;
            this.folderSizePanel.Controls.Add(this.locationCaptionLabel);
            this.folderSizePanel.Controls.Add(this.FolderChartScrollPanel);
            this.folderSizePanel.Controls.Add(this.panel1);
            this.folderSizePanel.Controls.Add(this.currentPathPanel);
            this.folderSizePanel.Location = new System.Drawing.Point(0, 58);
            this.folderSizePanel.Name = "folderSizePanel";
            this.folderSizePanel.Size = new System.Drawing.Size(544, 367);
            this.folderSizePanel.TabIndex = 3;
            this.folderSizePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.folderSizePanel_Paint);
            // 
            // locationCaptionLabel
            // 
            this.locationCaptionLabel.AutoSize = true;
            this.locationCaptionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.locationCaptionLabel.Location = new System.Drawing.Point(50, 3);
            this.locationCaptionLabel.Name = "locationCaptionLabel";
            this.locationCaptionLabel.Size = new System.Drawing.Size(48, 13);
            this.locationCaptionLabel.TabIndex = 31;
            this.locationCaptionLabel.Text = "Location";
            this.locationCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FolderChartScrollPanel
            // 
            this.FolderChartScrollPanel.AutoScroll = true;
            this.FolderChartScrollPanel.Controls.Add(this.folderChartPanel);
            this.FolderChartScrollPanel.Location = new System.Drawing.Point(50, 23);
            this.FolderChartScrollPanel.Name = "FolderChartScrollPanel";
            this.FolderChartScrollPanel.Size = new System.Drawing.Size(494, 344);
            this.FolderChartScrollPanel.TabIndex = 29;
            // 
            // folderChartPanel
            // 
            this.folderChartPanel.AutoSize = true;
            this.folderChartPanel.BackColor = System.Drawing.Color.White;
            this.folderChartPanel.Controls.Add(this.fileHeaderLabel);
            this.folderChartPanel.Controls.Add(this.folderHeaderLabel);
            this.folderChartPanel.Controls.Add(this.LoadingPictBox);
            this.folderChartPanel.Location = new System.Drawing.Point(0, 0);
            this.folderChartPanel.Name = "folderChartPanel";
            this.folderChartPanel.Size = new System.Drawing.Size(477, 344);
            this.folderChartPanel.TabIndex = 29;
            // 
            // fileHeaderLabel
            // 
            this.fileHeaderLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.fileHeaderLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.fileHeaderLabel.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.fileHeaderLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.fileHeaderLabel.Location = new System.Drawing.Point(0, 230);
            this.fileHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.fileHeaderLabel.Name = "fileHeaderLabel";
            this.fileHeaderLabel.Size = new System.Drawing.Size(477, 20);
            this.fileHeaderLabel.TabIndex = 2;
            this.fileHeaderLabel.Text = "Top 10 File Sizes";
            this.fileHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // folderHeaderLabel
            // 
            this.folderHeaderLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.folderHeaderLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.folderHeaderLabel.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.folderHeaderLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.folderHeaderLabel.Location = new System.Drawing.Point(0, 3);
            this.folderHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.folderHeaderLabel.Name = "folderHeaderLabel";
            this.folderHeaderLabel.Size = new System.Drawing.Size(477, 20);
            this.folderHeaderLabel.TabIndex = 1;
            this.folderHeaderLabel.Text = "Top 10 Folder Sizes";
            this.folderHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LoadingPictBox
            // 
            this.LoadingPictBox.Image = ((System.Drawing.Image)(resources.GetObject("LoadingPictBox.Image")));
            this.LoadingPictBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LoadingPictBox.Location = new System.Drawing.Point(221, 154);
            this.LoadingPictBox.Name = "LoadingPictBox";
            this.LoadingPictBox.Size = new System.Drawing.Size(32, 32);
            this.LoadingPictBox.TabIndex = 0;
            this.LoadingPictBox.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.panel1.Controls.Add(this.circlesPanel);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(50, 367);
            this.panel1.TabIndex = 27;
            // 
            // circlesPanel
            // 
            this.circlesPanel.BackColor = System.Drawing.Color.Transparent;
            this.circlesPanel.Location = new System.Drawing.Point(5, 10);
            this.circlesPanel.Name = "circlesPanel";
            this.circlesPanel.Size = new System.Drawing.Size(40, 40);
            this.circlesPanel.TabIndex = 18;
            // 
            // currentPathPanel
            // 
            this.currentPathPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.currentPathPanel.Location = new System.Drawing.Point(100, 3);
            this.currentPathPanel.Name = "currentPathPanel";
            this.currentPathPanel.Size = new System.Drawing.Size(444, 20);
            this.currentPathPanel.TabIndex = 25;
            this.currentPathPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.currentPathPanel_Paint);
            // 
            // navigationPanel
            // 
            this.navigationPanel.BackColor = System.Drawing.Color.White;
            this.navigationPanel.Controls.Add(this.underLinePanel);
            this.navigationPanel.Controls.Add(this.folderInfoLabel);
            this.navigationPanel.Controls.Add(this.versionLabel);
            this.navigationPanel.Controls.Add(this.dataStoreInfoLabel);
            this.navigationPanel.Controls.Add(this.serverNameLabel);
            this.navigationPanel.Controls.Add(this.VMInfoLabel);
            this.navigationPanel.Controls.Add(this.diskInfoLabel);
            this.navigationPanel.Location = new System.Drawing.Point(0, 0);
            this.navigationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.navigationPanel.Name = "navigationPanel";
            this.navigationPanel.Size = new System.Drawing.Size(544, 58);
            this.navigationPanel.TabIndex = 16;
            this.navigationPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.navigationPanel_Paint);
            // 
            // underLinePanel
            // 
            this.underLinePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(172)))), ((int)(((byte)(188)))));
            this.underLinePanel.Location = new System.Drawing.Point(14, 55);
            this.underLinePanel.Name = "underLinePanel";
            this.underLinePanel.Size = new System.Drawing.Size(72, 3);
            this.underLinePanel.TabIndex = 30;
            // 
            // folderInfoLabel
            // 
            this.folderInfoLabel.AutoSize = true;
            this.folderInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.folderInfoLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.folderInfoLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.folderInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.folderInfoLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.folderInfoLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.folderInfoLabel.Location = new System.Drawing.Point(325, 40);
            this.folderInfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.folderInfoLabel.Name = "folderInfoLabel";
            this.folderInfoLabel.Size = new System.Drawing.Size(48, 15);
            this.folderInfoLabel.TabIndex = 29;
            this.folderInfoLabel.Text = "Folders";
            this.folderInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.folderInfoLabel.Click += new System.EventHandler(this.folderInfoLabel_Click);
            // 
            // versionLabel
            // 
            this.versionLabel.AutoEllipsis = true;
            this.versionLabel.BackColor = System.Drawing.Color.Transparent;
            this.versionLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F);
            this.versionLabel.ForeColor = System.Drawing.Color.LightSteelBlue;
            this.versionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.versionLabel.Location = new System.Drawing.Point(35, 20);
            this.versionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(509, 15);
            this.versionLabel.TabIndex = 28;
            this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dataStoreInfoLabel
            // 
            this.dataStoreInfoLabel.AutoSize = true;
            this.dataStoreInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.dataStoreInfoLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dataStoreInfoLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9F);
            this.dataStoreInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.dataStoreInfoLabel.Location = new System.Drawing.Point(200, 40);
            this.dataStoreInfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.dataStoreInfoLabel.Name = "dataStoreInfoLabel";
            this.dataStoreInfoLabel.Size = new System.Drawing.Size(101, 15);
            this.dataStoreInfoLabel.TabIndex = 25;
            this.dataStoreInfoLabel.Text = "Datastore Details";
            this.dataStoreInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dataStoreInfoLabel.Click += new System.EventHandler(this.dataStoreInfoLabel_Click);
            // 
            // serverNameLabel
            // 
            this.serverNameLabel.AutoEllipsis = true;
            this.serverNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.serverNameLabel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9.75F);
            this.serverNameLabel.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.serverNameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.serverNameLabel.Location = new System.Drawing.Point(10, 2);
            this.serverNameLabel.Name = "serverNameLabel";
            this.serverNameLabel.Size = new System.Drawing.Size(534, 17);
            this.serverNameLabel.TabIndex = 22;
            this.serverNameLabel.Text = "Server Name";
            this.serverNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // serverLoadingPanel
            // 
            this.serverLoadingPanel.Controls.Add(this.serverLoadingPictBox);
            this.serverLoadingPanel.Location = new System.Drawing.Point(0, 0);
            this.serverLoadingPanel.Name = "serverLoadingPanel";
            this.serverLoadingPanel.Size = new System.Drawing.Size(544, 425);
            this.serverLoadingPanel.TabIndex = 19;
            // 
            // serverLoadingPictBox
            // 
            this.serverLoadingPictBox.Image = global::Disk_Monitor.Properties.Resources.Loader;
            this.serverLoadingPictBox.Location = new System.Drawing.Point(256, 196);
            this.serverLoadingPictBox.Name = "serverLoadingPictBox";
            this.serverLoadingPictBox.Size = new System.Drawing.Size(32, 32);
            this.serverLoadingPictBox.TabIndex = 0;
            this.serverLoadingPictBox.TabStop = false;
            // 
            // loadErrorPanel
            // 
            this.loadErrorPanel.Controls.Add(this.loadErrorLabel);
            this.loadErrorPanel.Location = new System.Drawing.Point(0, 0);
            this.loadErrorPanel.Name = "loadErrorPanel";
            this.loadErrorPanel.Size = new System.Drawing.Size(544, 425);
            this.loadErrorPanel.TabIndex = 18;
            // 
            // loadErrorLabel
            // 
            this.loadErrorLabel.Location = new System.Drawing.Point(0, 0);
            this.loadErrorLabel.Name = "loadErrorLabel";
            this.loadErrorLabel.Size = new System.Drawing.Size(541, 425);
            this.loadErrorLabel.TabIndex = 0;
            this.loadErrorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VMWarePanel
            // 
            this.VMWarePanel.AutoScroll = true;
            this.VMWarePanel.BackColor = System.Drawing.Color.Transparent;
            this.VMWarePanel.Controls.Add(this.VMWareVMDetailsTable);
            this.VMWarePanel.Location = new System.Drawing.Point(0, 58);
            this.VMWarePanel.Name = "VMWarePanel";
            this.VMWarePanel.Size = new System.Drawing.Size(544, 367);
            this.VMWarePanel.TabIndex = 0;
            // 
            // VMWareVMDetailsTable
            // 
            this.VMWareVMDetailsTable.AutoSize = true;
            this.VMWareVMDetailsTable.BackColor = System.Drawing.Color.Transparent;
            this.VMWareVMDetailsTable.ColumnCount = 2;
            this.VMWareVMDetailsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 316F));
            this.VMWareVMDetailsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 211F));
            this.VMWareVMDetailsTable.Location = new System.Drawing.Point(0, 0);
            this.VMWareVMDetailsTable.Margin = new System.Windows.Forms.Padding(0);
            this.VMWareVMDetailsTable.Name = "VMWareVMDetailsTable";
            this.VMWareVMDetailsTable.RowCount = 1;
            this.VMWareVMDetailsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.VMWareVMDetailsTable.Size = new System.Drawing.Size(527, 30);
            this.VMWareVMDetailsTable.TabIndex = 9;
            // 
            // dataStorePanel
            // 
            this.dataStorePanel.AutoScroll = true;
            this.dataStorePanel.Controls.Add(this.dataStoreTable);
            this.dataStorePanel.Location = new System.Drawing.Point(0, 58);
            this.dataStorePanel.Name = "dataStorePanel";
            this.dataStorePanel.Size = new System.Drawing.Size(544, 367);
            this.dataStorePanel.TabIndex = 17;
            // 
            // dataStoreTable
            // 
            this.dataStoreTable.AutoSize = true;
            this.dataStoreTable.BackColor = System.Drawing.Color.White;
            this.dataStoreTable.ColumnCount = 1;
            this.dataStoreTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 527F));
            this.dataStoreTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.dataStoreTable.Location = new System.Drawing.Point(0, 0);
            this.dataStoreTable.Margin = new System.Windows.Forms.Padding(0);
            this.dataStoreTable.Name = "dataStoreTable";
            this.dataStoreTable.RowCount = 1;
            this.dataStoreTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dataStoreTable.Size = new System.Drawing.Size(527, 350);
            this.dataStoreTable.TabIndex = 2;
            // 
            // hyperVPanel
            // 
            this.hyperVPanel.AutoScroll = true;
            this.hyperVPanel.BackColor = System.Drawing.Color.Transparent;
            this.hyperVPanel.Controls.Add(this.hyperVVMDetailsTable);
            this.hyperVPanel.Location = new System.Drawing.Point(0, 58);
            this.hyperVPanel.Name = "hyperVPanel";
            this.hyperVPanel.Size = new System.Drawing.Size(544, 367);
            this.hyperVPanel.TabIndex = 0;
            // 
            // remoteDiskDetailsPanel
            // 
            this.remoteDiskDetailsPanel.AutoScroll = true;
            this.remoteDiskDetailsPanel.Controls.Add(this.remoteDiskDetailsTable);
            this.remoteDiskDetailsPanel.Location = new System.Drawing.Point(0, 58);
            this.remoteDiskDetailsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.remoteDiskDetailsPanel.Name = "remoteDiskDetailsPanel";
            this.remoteDiskDetailsPanel.Size = new System.Drawing.Size(544, 367);
            this.remoteDiskDetailsPanel.TabIndex = 0;
            // 
            // remoteDiskDetailsTable
            // 
            this.remoteDiskDetailsTable.AutoSize = true;
            this.remoteDiskDetailsTable.BackColor = System.Drawing.Color.White;
            this.remoteDiskDetailsTable.ColumnCount = 1;
            this.remoteDiskDetailsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 527F));
            this.remoteDiskDetailsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.remoteDiskDetailsTable.Location = new System.Drawing.Point(0, 0);
            this.remoteDiskDetailsTable.Margin = new System.Windows.Forms.Padding(0);
            this.remoteDiskDetailsTable.Name = "remoteDiskDetailsTable";
            this.remoteDiskDetailsTable.RowCount = 1;
            this.remoteDiskDetailsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.remoteDiskDetailsTable.Size = new System.Drawing.Size(527, 350);
            this.remoteDiskDetailsTable.TabIndex = 1;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 300000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // themePanel
            // 
            this.themePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(172)))), ((int)(((byte)(188)))));
            this.themePanel.Controls.Add(this.ColorButtonsPanel);
            this.themePanel.Controls.Add(this.pic_themeArrow);
            this.themePanel.Location = new System.Drawing.Point(570, 35);
            this.themePanel.Margin = new System.Windows.Forms.Padding(0);
            this.themePanel.Name = "themePanel";
            this.themePanel.Size = new System.Drawing.Size(76, 83);
            this.themePanel.TabIndex = 14;
            this.themePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.themePanel_Paint);
            // 
            // ColorButtonsPanel
            // 
            this.ColorButtonsPanel.BackColor = System.Drawing.Color.White;
            this.ColorButtonsPanel.Controls.Add(this.colorButton9);
            this.ColorButtonsPanel.Controls.Add(this.colorButton1);
            this.ColorButtonsPanel.Controls.Add(this.colorButton8);
            this.ColorButtonsPanel.Controls.Add(this.colorButton2);
            this.ColorButtonsPanel.Controls.Add(this.colorButton6);
            this.ColorButtonsPanel.Controls.Add(this.colorButton7);
            this.ColorButtonsPanel.Controls.Add(this.colorButton5);
            this.ColorButtonsPanel.Controls.Add(this.colorButton3);
            this.ColorButtonsPanel.Controls.Add(this.colorButton4);
            this.ColorButtonsPanel.Location = new System.Drawing.Point(1, 8);
            this.ColorButtonsPanel.Name = "ColorButtonsPanel";
            this.ColorButtonsPanel.Size = new System.Drawing.Size(74, 74);
            this.ColorButtonsPanel.TabIndex = 2;
            // 
            // colorButton9
            // 
            this.colorButton9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(119)))), ((int)(((byte)(105)))));
            this.colorButton9.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton9.Location = new System.Drawing.Point(51, 51);
            this.colorButton9.Margin = new System.Windows.Forms.Padding(1, 1, 4, 4);
            this.colorButton9.Name = "colorButton9";
            this.colorButton9.Size = new System.Drawing.Size(18, 18);
            this.colorButton9.TabIndex = 8;
            this.colorButton9.UseVisualStyleBackColor = false;
            this.colorButton9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton9_MouseClick);
            // 
            // colorButton1
            // 
            this.colorButton1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(176)))), ((int)(((byte)(95)))));
            this.colorButton1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton1.Location = new System.Drawing.Point(5, 5);
            this.colorButton1.Margin = new System.Windows.Forms.Padding(0);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.Size = new System.Drawing.Size(18, 18);
            this.colorButton1.TabIndex = 0;
            this.colorButton1.UseVisualStyleBackColor = false;
            this.colorButton1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton1_MouseClick);
            // 
            // colorButton8
            // 
            this.colorButton8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(145)))), ((int)(((byte)(0)))));
            this.colorButton8.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton8.Location = new System.Drawing.Point(28, 51);
            this.colorButton8.Margin = new System.Windows.Forms.Padding(1, 1, 1, 4);
            this.colorButton8.Name = "colorButton8";
            this.colorButton8.Size = new System.Drawing.Size(18, 18);
            this.colorButton8.TabIndex = 7;
            this.colorButton8.UseVisualStyleBackColor = false;
            this.colorButton8.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton8_MouseClick);
            // 
            // colorButton2
            // 
            this.colorButton2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(112)))), ((int)(((byte)(172)))));
            this.colorButton2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton2.Location = new System.Drawing.Point(28, 5);
            this.colorButton2.Margin = new System.Windows.Forms.Padding(1, 5, 1, 1);
            this.colorButton2.Name = "colorButton2";
            this.colorButton2.Size = new System.Drawing.Size(18, 18);
            this.colorButton2.TabIndex = 1;
            this.colorButton2.UseVisualStyleBackColor = false;
            this.colorButton2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton2_MouseClick);
            // 
            // colorButton6
            // 
            this.colorButton6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton6.BackColor = System.Drawing.Color.Gray;
            this.colorButton6.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton6.Location = new System.Drawing.Point(51, 28);
            this.colorButton6.Margin = new System.Windows.Forms.Padding(1, 1, 4, 1);
            this.colorButton6.Name = "colorButton6";
            this.colorButton6.Size = new System.Drawing.Size(18, 18);
            this.colorButton6.TabIndex = 5;
            this.colorButton6.UseVisualStyleBackColor = false;
            this.colorButton6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton6_MouseClick);
            // 
            // colorButton7
            // 
            this.colorButton7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton7.BackColor = System.Drawing.Color.Black;
            this.colorButton7.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton7.Location = new System.Drawing.Point(5, 51);
            this.colorButton7.Margin = new System.Windows.Forms.Padding(4, 1, 1, 4);
            this.colorButton7.Name = "colorButton7";
            this.colorButton7.Size = new System.Drawing.Size(18, 18);
            this.colorButton7.TabIndex = 6;
            this.colorButton7.UseVisualStyleBackColor = false;
            this.colorButton7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton7_MouseClick);
            // 
            // colorButton5
            // 
            this.colorButton5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(172)))), ((int)(((byte)(188)))));
            this.colorButton5.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton5.Location = new System.Drawing.Point(28, 28);
            this.colorButton5.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.colorButton5.Name = "colorButton5";
            this.colorButton5.Size = new System.Drawing.Size(18, 18);
            this.colorButton5.TabIndex = 4;
            this.colorButton5.UseVisualStyleBackColor = false;
            this.colorButton5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton5_MouseClick);
            // 
            // colorButton3
            // 
            this.colorButton3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(136)))), ((int)(((byte)(101)))));
            this.colorButton3.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton3.Location = new System.Drawing.Point(51, 5);
            this.colorButton3.Margin = new System.Windows.Forms.Padding(1, 4, 4, 1);
            this.colorButton3.Name = "colorButton3";
            this.colorButton3.Size = new System.Drawing.Size(18, 18);
            this.colorButton3.TabIndex = 2;
            this.colorButton3.UseVisualStyleBackColor = false;
            this.colorButton3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton3_MouseClick);
            // 
            // colorButton4
            // 
            this.colorButton4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.colorButton4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(108)))));
            this.colorButton4.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.colorButton4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton4.Location = new System.Drawing.Point(5, 28);
            this.colorButton4.Margin = new System.Windows.Forms.Padding(4, 1, 1, 1);
            this.colorButton4.Name = "colorButton4";
            this.colorButton4.Size = new System.Drawing.Size(18, 18);
            this.colorButton4.TabIndex = 3;
            this.colorButton4.UseVisualStyleBackColor = false;
            this.colorButton4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.colorButton4_MouseClick);
            // 
            // pic_themeArrow
            // 
            this.pic_themeArrow.Image = ((System.Drawing.Image)(resources.GetObject("pic_themeArrow.Image")));
            this.pic_themeArrow.Location = new System.Drawing.Point(42, 0);
            this.pic_themeArrow.Margin = new System.Windows.Forms.Padding(0);
            this.pic_themeArrow.Name = "pic_themeArrow";
            this.pic_themeArrow.Size = new System.Drawing.Size(9, 7);
            this.pic_themeArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_themeArrow.TabIndex = 1;
            this.pic_themeArrow.TabStop = false;
            // 
            // DiskMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.ClientSize = new System.Drawing.Size(730, 625);
            this.Controls.Add(this.pictureBox_OPM);
            this.Controls.Add(this.themePanel);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.SettingsHeaderPanel);
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.headerPanel);
            this.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DiskMonitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Free Disk Monitor lite";
            this.Load += new System.EventHandler(this.DiskMonitor_Load);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_theme)).EndInit();
            this.controlButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.closeButtonPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minimizeButtonPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpButtonPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_OPM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomRightPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportPictBox)).EndInit();
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomLinePictBox)).EndInit();
            this.SettingsHeaderPanel.ResumeLayout(false);
            this.SettingsHeaderPanel.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.addServerPanel.ResumeLayout(false);
            this.addServerPanel.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.settingsPanel.PerformLayout();
            this.serverListPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.folderSizePanel.ResumeLayout(false);
            this.folderSizePanel.PerformLayout();
            this.FolderChartScrollPanel.ResumeLayout(false);
            this.FolderChartScrollPanel.PerformLayout();
            this.folderChartPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.navigationPanel.ResumeLayout(false);
            this.navigationPanel.PerformLayout();
            this.serverLoadingPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serverLoadingPictBox)).EndInit();
            this.loadErrorPanel.ResumeLayout(false);
            this.VMWarePanel.ResumeLayout(false);
            this.VMWarePanel.PerformLayout();
            this.dataStorePanel.ResumeLayout(false);
            this.dataStorePanel.PerformLayout();
            this.hyperVPanel.ResumeLayout(false);
            this.hyperVPanel.PerformLayout();
            this.remoteDiskDetailsPanel.ResumeLayout(false);
            this.remoteDiskDetailsPanel.PerformLayout();
            this.themePanel.ResumeLayout(false);
            this.ColorButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_themeArrow)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
