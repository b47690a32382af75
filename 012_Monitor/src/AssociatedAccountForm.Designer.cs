partial class AssociatedAccountForm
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
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssociatedAccountForm));
        this.m_Username = new System.Windows.Forms.TextBox();
        this.m_UsernameTitle = new System.Windows.Forms.Label();
        this.m_List = new System.Windows.Forms.ListView();
        this.m_ColumnName = new System.Windows.Forms.ColumnHeader();
        this.m_ColumnGroup = new System.Windows.Forms.ColumnHeader();
        this.m_ListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.m_CheckAll = new System.Windows.Forms.ToolStripMenuItem();
        this.m_CheckNone = new System.Windows.Forms.ToolStripMenuItem();
        this.m_MenuSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.m_Reload = new System.Windows.Forms.ToolStripMenuItem();
        this.m_Images = new System.Windows.Forms.ImageList(this.components);
        this.m_ComputersTitle = new System.Windows.Forms.Label();
        this.m_AccessTitle = new System.Windows.Forms.Label();
        this.m_ComboReadOnly = new System.Windows.Forms.ComboBox();
        this.m_OK = new System.Windows.Forms.Button();
        this.m_Cancel = new System.Windows.Forms.Button();
        this.m_Notify = new System.Windows.Forms.CheckBox();
        this.m_ListMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_Username
        // 
        this.m_Username.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.m_Username.Location = new System.Drawing.Point(129, 18);
        this.m_Username.MaxLength = 25;
        this.m_Username.Name = "m_Username";
        this.m_Username.Size = new System.Drawing.Size(224, 21);
        this.m_Username.TabIndex = 1;
        // 
        // m_UsernameTitle
        // 
        this.m_UsernameTitle.AutoSize = true;
        this.m_UsernameTitle.Location = new System.Drawing.Point(22, 21);
        this.m_UsernameTitle.Name = "m_UsernameTitle";
        this.m_UsernameTitle.Size = new System.Drawing.Size(101, 13);
        this.m_UsernameTitle.TabIndex = 0;
        this.m_UsernameTitle.Text = "Associated user:";
        // 
        // m_List
        // 
        this.m_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.m_List.CheckBoxes = true;
        this.m_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.m_ColumnName,
        this.m_ColumnGroup});
        this.m_List.ContextMenuStrip = this.m_ListMenu;
        this.m_List.Location = new System.Drawing.Point(129, 95);
        this.m_List.Name = "m_List";
        this.m_List.Size = new System.Drawing.Size(630, 469);
        this.m_List.SmallImageList = this.m_Images;
        this.m_List.TabIndex = 6;
        this.m_List.UseCompatibleStateImageBehavior = false;
        this.m_List.View = System.Windows.Forms.View.Details;
        // 
        // m_ColumnName
        // 
        this.m_ColumnName.Text = "Computer";
        this.m_ColumnName.Width = 350;
        // 
        // m_ColumnGroup
        // 
        this.m_ColumnGroup.Text = "Group";
        this.m_ColumnGroup.Width = 250;
        // 
        // m_ListMenu
        // 
        this.m_ListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_CheckAll,
        this.m_CheckNone,
        this.m_MenuSeparator,
        this.m_Reload});
        this.m_ListMenu.Name = "m_ListMenu";
        this.m_ListMenu.Size = new System.Drawing.Size(198, 98);
        // 
        // m_CheckAll
        // 
        this.m_CheckAll.Name = "m_CheckAll";
        this.m_CheckAll.Size = new System.Drawing.Size(197, 22);
        this.m_CheckAll.Text = "Check all";
        this.m_CheckAll.Click += new System.EventHandler(this.m_CheckAll_Click);
        // 
        // m_CheckNone
        // 
        this.m_CheckNone.Name = "m_CheckNone";
        this.m_CheckNone.Size = new System.Drawing.Size(197, 22);
        this.m_CheckNone.Text = "Uncheck all";
        this.m_CheckNone.Click += new System.EventHandler(this.m_CheckNone_Click);
        // 
        // m_MenuSeparator
        // 
        this.m_MenuSeparator.Name = "m_MenuSeparator";
        this.m_MenuSeparator.Size = new System.Drawing.Size(194, 6);
        // 
        // m_Reload
        // 
        this.m_Reload.Name = "m_Reload";
        this.m_Reload.Size = new System.Drawing.Size(197, 22);
        this.m_Reload.Text = "Reload";
        this.m_Reload.Click += new System.EventHandler(this.m_Reload_Click);
        // 
        // m_Images
        // 
        this.m_Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_Images.ImageStream")));
        this.m_Images.TransparentColor = System.Drawing.Color.Magenta;
        this.m_Images.Images.SetKeyName(0, "computer");
        // 
        // m_ComputersTitle
        // 
        this.m_ComputersTitle.AutoSize = true;
        this.m_ComputersTitle.Location = new System.Drawing.Point(22, 95);
        this.m_ComputersTitle.Name = "m_ComputersTitle";
        this.m_ComputersTitle.Size = new System.Drawing.Size(85, 13);
        this.m_ComputersTitle.TabIndex = 5;
        this.m_ComputersTitle.Text = "Computers:";
        // 
        // m_AccessTitle
        // 
        this.m_AccessTitle.AutoSize = true;
        this.m_AccessTitle.Location = new System.Drawing.Point(22, 48);
        this.m_AccessTitle.Name = "m_AccessTitle";
        this.m_AccessTitle.Size = new System.Drawing.Size(72, 13);
        this.m_AccessTitle.TabIndex = 2;
        this.m_AccessTitle.Text = "Access:";
        // 
        // m_ComboReadOnly
        // 
        this.m_ComboReadOnly.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_ComboReadOnly.FormattingEnabled = true;
        this.m_ComboReadOnly.Items.AddRange(new object[] {
        "Read only",
        "Full access"});
        this.m_ComboReadOnly.Location = new System.Drawing.Point(129, 45);
        this.m_ComboReadOnly.Name = "m_ComboReadOnly";
        this.m_ComboReadOnly.Size = new System.Drawing.Size(224, 21);
        this.m_ComboReadOnly.TabIndex = 3;
        // 
        // m_OK
        // 
        this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_OK.Location = new System.Drawing.Point(603, 574);
        this.m_OK.Name = "m_OK";
        this.m_OK.Size = new System.Drawing.Size(75, 23);
        this.m_OK.TabIndex = 7;
        this.m_OK.Text = "OK";
        this.m_OK.UseVisualStyleBackColor = true;
        this.m_OK.Click += new System.EventHandler(this.m_OK_Click);
        // 
        // m_Cancel
        // 
        this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_Cancel.Location = new System.Drawing.Point(684, 574);
        this.m_Cancel.Name = "m_Cancel";
        this.m_Cancel.Size = new System.Drawing.Size(75, 23);
        this.m_Cancel.TabIndex = 8;
        this.m_Cancel.Text = "Cancel";
        this.m_Cancel.UseVisualStyleBackColor = true;
        this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
        // 
        // m_Notify
        // 
        this.m_Notify.AutoSize = true;
        this.m_Notify.Location = new System.Drawing.Point(129, 72);
        this.m_Notify.Name = "m_Notify";
        this.m_Notify.Size = new System.Drawing.Size(403, 17);
        this.m_Notify.TabIndex = 4;
        this.m_Notify.Text = "Send notifications to the associated user";
        this.m_Notify.UseVisualStyleBackColor = true;
        // 
        // AssociatedAccountForm
        // 
        this.AcceptButton = this.m_OK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.m_Cancel;
        this.ClientSize = new System.Drawing.Size(771, 609);
        this.ControlBox = false;
        this.Controls.Add(this.m_Notify);
        this.Controls.Add(this.m_OK);
        this.Controls.Add(this.m_Cancel);
        this.Controls.Add(this.m_ComboReadOnly);
        this.Controls.Add(this.m_AccessTitle);
        this.Controls.Add(this.m_ComputersTitle);
        this.Controls.Add(this.m_List);
        this.Controls.Add(this.m_Username);
        this.Controls.Add(this.m_UsernameTitle);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.MaximizeBox = false;
        this.Name = "AssociatedAccountForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Associated account";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AssociatedAccountForm_FormClosing);
        this.m_ListMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.TextBox m_Username;
    private System.Windows.Forms.Label m_UsernameTitle;
    private System.Windows.Forms.ListView m_List;
    private System.Windows.Forms.ColumnHeader m_ColumnName;
    private System.Windows.Forms.ColumnHeader m_ColumnGroup;
    private System.Windows.Forms.Label m_ComputersTitle;
    private System.Windows.Forms.Label m_AccessTitle;
    private System.Windows.Forms.ComboBox m_ComboReadOnly;
    private System.Windows.Forms.Button m_OK;
    private System.Windows.Forms.Button m_Cancel;
    private System.Windows.Forms.CheckBox m_Notify;
    private System.Windows.Forms.ImageList m_Images;
    private System.Windows.Forms.ContextMenuStrip m_ListMenu;
    private System.Windows.Forms.ToolStripMenuItem m_CheckAll;
    private System.Windows.Forms.ToolStripMenuItem m_CheckNone;
    private System.Windows.Forms.ToolStripSeparator m_MenuSeparator;
    private System.Windows.Forms.ToolStripMenuItem m_Reload;
}
