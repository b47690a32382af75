/*
 * Modal dialog that collects a username and password and will not close on OK until both pass a
 * minimum-length check. The OK button carries DialogResult.OK, so a click also asks the form to
 * close. The FormClosing handler cancels that close unless the OK click handler has just set
 * canClose after a successful validation. Cancel sets canClose unconditionally. Callers read the
 * entered values through GetName and GetPassword after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class CredentialsForm : Form
{
    private IContainer components;
    private Button btnOk;
    private Button btnCancel;
    private Label lblUsername;
    private TextBox tbxUsername;
    private Label lblPassword;
    private TextBox tbxPassword;
    private PictureBox pictureBox;
    private Label lblTitle;
    /// <summary>
    /// Gate read by the FormClosing handler, where false vetoes the close. The OK handler sets it
    /// to the validation result, so a failed OK click sets it back to false, while Cancel forces it
    /// to true.
    /// </summary>
    private bool canClose;
    public CredentialsForm()
    {
        this.Initialize();
    }

    /// <summary>
    /// Releases the component container if one was assigned, then lets the base form dispose its
    /// child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places every control with layout suspended, so positions and anchors are applied
    /// in one pass when ResumeLayout and PerformLayout run at the end.
    /// </summary>
    private void Initialize()
    {
        this.btnOk = new Button();
        this.btnCancel = new Button();
        this.lblUsername = new Label();
        this.tbxUsername = new TextBox();
        this.lblPassword = new Label();
        this.tbxPassword = new TextBox();
        this.pictureBox = new PictureBox();
        this.lblTitle = new Label();
        ((System.ComponentModel.ISupportInitialize)this.pictureBox).BeginInit();
        base.SuspendLayout();
        // Both buttons are anchored bottom-right so they stay in the corner when the form is
        // resized. Each is 75 by 23 (0x4b by 0x17), so OK at x=170 ends at 245 and Cancel starts
        // at 251, leaving a 6-pixel gap.
        this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // This also sets the form's DialogResult and requests a close whether or not validation
        // passes; FormClosing is what holds the form open on failure.
        this.btnOk.DialogResult = DialogResult.OK;
        this.btnOk.Location = new System.Drawing.Point(170, 149);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(0x4b, 0x17);
        this.btnOk.TabIndex = 4;
        this.btnOk.Text = "Ok";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new EventHandler(this.ClickOnButtonOk);
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(0xfb, 149);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(0x4b, 0x17);
        this.btnCancel.TabIndex = 5;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(this.ClickOnButtonCancel);
        this.lblUsername.AutoSize = true;
        this.lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblUsername.Location = new System.Drawing.Point(46, 0x4a);
        this.lblUsername.Name = "lblUsername";
        this.lblUsername.Size = new System.Drawing.Size(0x3b, 13);
        this.lblUsername.TabIndex = 0;
        this.lblUsername.Text = "Username";
        this.tbxUsername.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.tbxUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.tbxUsername.Location = new System.Drawing.Point(0x74, 0x47);
        // MaxLength 0x19 caps input at 25 characters, so a valid entry has between 6 and 25
        // characters, with spaces counting toward the 25 but not the 6.
        this.tbxUsername.MaxLength = 0x19;
        this.tbxUsername.Name = "tbxUsername";
        this.tbxUsername.Size = new System.Drawing.Size(0x9f, 0x15);
        this.tbxUsername.TabIndex = 1;
        this.lblPassword.AutoSize = true;
        this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblPassword.Location = new System.Drawing.Point(46, 0x63);
        this.lblPassword.Name = "lblPassword";
        this.lblPassword.Size = new System.Drawing.Size(0x39, 13);
        this.lblPassword.TabIndex = 2;
        this.lblPassword.Text = "Password";
        this.tbxPassword.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this.tbxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.tbxPassword.Location = new System.Drawing.Point(0x74, 0x5f);
        this.tbxPassword.MaxLength = 0x19;
        this.tbxPassword.Name = "tbxPassword";
        this.tbxPassword.PasswordChar = '*';
        this.tbxPassword.Size = new System.Drawing.Size(0x9f, 0x15);
        this.tbxPassword.TabIndex = 3;
        // UseSystemPasswordChar takes precedence over the '*' PasswordChar set above, so the
        // system mask character is what appears.
        this.tbxPassword.UseSystemPasswordChar = true;
        this.pictureBox.Image = AppResources.GetBitmap10();
        this.pictureBox.Location = new System.Drawing.Point(12, 12);
        this.pictureBox.Name = "pictureBox1";
        this.pictureBox.Size = new System.Drawing.Size(0x20, 0x20);
        this.pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
        this.pictureBox.TabIndex = 0x1f;
        this.pictureBox.TabStop = false;
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblTitle.Location = new System.Drawing.Point(50, 0x10);
        this.lblTitle.Name = "lblConnectionInfoTitle";
        this.lblTitle.Size = new System.Drawing.Size(0xc6, 0x19);
        this.lblTitle.TabIndex = 0x20;
        this.lblTitle.Text = "Connection Information";
        // Enter triggers OK and Escape triggers Cancel, so keyboard closes run through the same
        // click handlers and the same canClose gate.
        this.AcceptButton = this.btnOk;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        base.ClientSize = new System.Drawing.Size(0x152, 0xb8);
        // With no control box there is no title-bar close button, which leaves the two buttons as
        // the ways out.
        base.ControlBox = false;
        base.Controls.Add(this.lblTitle);
        base.Controls.Add(this.pictureBox);
        base.Controls.Add(this.lblUsername);
        base.Controls.Add(this.tbxUsername);
        base.Controls.Add(this.lblPassword);
        base.Controls.Add(this.tbxPassword);
        base.Controls.Add(this.btnOk);
        base.Controls.Add(this.btnCancel);
        base.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "ctlConnectionInfo";
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Connection Information";
        base.FormClosing += new FormClosingEventHandler(this.ctlConnectionInfo_FormClosing);
        ((System.ComponentModel.ISupportInitialize)this.pictureBox).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Returns the raw text without trimming, even though validation measured the trimmed length.
    /// </summary>
    public string GetName()
    {
        return this.tbxUsername.Text;
    }

    public string GetPassword()
    {
        return this.tbxPassword.Text;
    }

    /// <summary>
    /// When validation fails, the message box has already been shown and focus moved to the
    /// offending field before canClose is set to false.
    /// </summary>
    private void ClickOnButtonOk(object sender, EventArgs e)
    {
        this.canClose = this.PerformValidations();
        // Mono closes (and vetoes) as the button sets DialogResult, before this handler runs.
        if (this.canClose) this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The username is checked first and the method stops at the first failure, so one click shows
    /// at most one message. Only the length after Trim is tested: '  ab12  ' trims to 'ab12',
    /// length 4, and is rejected, while 'abc def' has length 7 and passes with its space.
    /// </summary>
    private bool PerformValidations()
    {
        if (this.tbxUsername.Text.Trim().Length < 6)
        {
            MessageBox.Show("Backup Administrator username must be at least 6 alphanumeric characters long.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.tbxUsername.Focus();
            return false;
        }
        if (this.tbxPassword.Text.Trim().Length < 6)
        {
            MessageBox.Show("Backup Administrator password must be at least 6 alphanumeric characters long.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.tbxPassword.Focus();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Setting canClose before the result lets the FormClosing gate release the form.
    /// </summary>
    private void ClickOnButtonCancel(object sender, EventArgs e)
    {
        this.canClose = true;
        this.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Vetoes a close from any source, including the buttons and keyboard shortcuts, while canClose
    /// is false.
    /// </summary>
    private void ctlConnectionInfo_FormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = !this.canClose;
    }
}
