/*
 * A borderless WinForms dialog that collects SMTP settings, one or more recipients and up to five
 * file attachments, then mails those files. The constructor restores the settings from mail.sdf in
 * the application folder, and the Load handler starts the form with the settings panel collapsed.
 * Files arrive through the Browse button or addAttachments. Each file is recorded in attachHash
 * under its file name and shown as a table row with a delete icon. Send validates the fields,
 * gathers the paths of the rows still present and sends one message per comma-separated recipient,
 * saving the settings on every attempt. Because the form has no border, it implements its own
 * dragging and right-click system menu.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime;

namespace Disk_Monitor
{
    public class pingEmail : Form
    {

        [DllImport("wininet.dll", SetLastError = true)]
        private extern static bool InternetCheckConnection(string lpszUrl, int dwFlags, int dwReserved);

        #region Variables

        /// <summary>
        /// Rebuilt on each attach and read only by AddEmailRow, which uses just its first element.
        /// </summary>
        private ArrayList alAttachments;
        /// <summary>
        /// Incremented once per row that AddEmailRow adds.
        /// </summary>
        public int attachCount;
        /// <summary>
        /// These four fields are only assigned from the text boxes in Send_btn_Click just before
        /// sending, so the text boxes are the real source of the values sent.
        /// </summary>
        private string serverName = "";
        private string serverPort = "";
        private string userName = "";
        private string passWord = "";

        /// <summary>
        /// 0 means the settings panel is expanded and 1 means it is collapsed. As an int field it
        /// starts at 0, which is why pingEmail_load collapses the panel on first show.
        /// </summary>
        private int collapseStatus;
        /// <summary>
        /// Maps an attachment's file name (the text shown in its row label) to its full path.
        /// Because Hashtable.Add rejects duplicate keys, two files with the same name cannot both
        /// be attached.
        /// </summary>
        private Hashtable attachHash = new Hashtable();

        #endregion variables

        /// <summary>
        /// The client-area point where the left button went down. It serves as the drag anchor
        /// while the mouse moves.
        /// </summary>
        Point curPos = new Point();

        private IContainer components;
        private OpenFileDialog openFileDialog1;
        private Panel panel1;
        private Button email_cancel_btn;
        private Button Send_btn;
        private Label emailstatus_lbl;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel settings_panel;
        private PictureBox pictureBox2;
        private Panel panel2;
        private PictureBox collapse_pb;
        private Label settings_lbl;
        private Panel roundedBorderPanel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel3;
        private Label threshold_lbl;
        private Label email_lbl;
        private TextBox SendTo_txtFd;
        private Button attach_btn;
        private TextBox txtAttachments;
        private Panel roundedBorderPanel2;
        public TextBox FromTextBox;
        private Label label5;
        private Label label6;
        public TextBox portTextBox;
        public TextBox serverNameTextBox;
        public MaskedTextBox passwordTextBox;
        public TextBox userTextBox;
        private Label label7;
        private Label label8;
        private Label label9;
        private Panel headingPanel;
        private Label label1;

        #region Some API Imports for Custom Close,Min,Max Buttons

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        private static extern bool DrawMenuBar(IntPtr hWnd);
        [DllImport("User32.DLL")]
        public static extern int TrackPopupMenu(IntPtr hMenu, uint uFlags, int x, int y, int nReserved, IntPtr hWnd, IntPtr prcRect);
        [DllImport("User32.DLL")]
        private static extern uint EnableMenuItem(IntPtr hMenu, uint itemId, uint uEnable);
        [DllImport("user32.dll")]
        private static extern IntPtr GetSubMenu(IntPtr hMenu, int nPos);
        [DllImport("User32.DLL")]
        private static extern uint GetMenuItemID(IntPtr hMenu, int pos);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", SetLastError = true)]
        static extern int PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #endregion Some API Imports for Custom Close,Min,Max Buttons

        #region Dragging mechanism

        private bool isMouseDown = false;

        /// <summary>
        /// Starts a drag only for the left button, so a right click is left to FormClicked.
        /// </summary>
        private void pingEmail_MouseDown(object sender, MouseEventArgs me)
        {
            if (me.Button == MouseButtons.Left)
            {
                this.curPos.X = me.X;
                this.curPos.Y = me.Y;
                this.isMouseDown = true;
            }
        }


        /// <summary>
        /// Writes exactly six lines in a fixed order: server, port, user, password, from-address,
        /// recipients. readValuesFromFile depends on that order. TextBox.Text returns an empty
        /// string rather than null, so every field always produces a line, possibly a blank one.
        /// </summary>
        public void writeValuesToFile()
        {
            // File.CreateText overwrites any existing mail.sdf.
            StreamWriter mailconfig = System.IO.File.CreateText(Application.StartupPath + "\\mail.sdf");

            if (this.serverNameTextBox.Text != null)
            {
                mailconfig.WriteLine(this.serverNameTextBox.Text);
            }

            if (this.portTextBox.Text != null)
            {
                mailconfig.WriteLine(this.portTextBox.Text);
            }

            if (this.userTextBox.Text != null)
            {
                mailconfig.WriteLine(this.userTextBox.Text);
            }

            // The password is stored as whatever DiskMonitor.Encrypt returns. An empty password
            // still writes a blank line, so the from-address and recipient lines keep their
            // positions.
            if (!String.IsNullOrEmpty(this.passwordTextBox.Text))
            {
                mailconfig.WriteLine(DiskMonitor.Encrypt(this.passwordTextBox.Text));
            }
            else
            {
                mailconfig.WriteLine();
            }
            if (this.FromTextBox.Text != null)
            {
                mailconfig.WriteLine(this.FromTextBox.Text);
            }
            if (this.SendTo_txtFd.Text != null)
            {
                mailconfig.WriteLine(this.SendTo_txtFd.Text);
            }

            mailconfig.Close();
        }

        /// <summary>
        /// Moves the form by the pointer's offset from the anchor, and both branches reduce to Left
        /// += me.X - curPos.X. For example, anchor X 10 and pointer X 25 move the form 15 pixels
        /// right. The anchor stays valid because the client area moves along with the form.
        /// </summary>
        private void pingEmail_MouseMove(object sender, MouseEventArgs me)
        {
            if (this.isMouseDown)
            {
                if (me.X > this.curPos.X)
                    this.Left = this.Left + (me.X - this.curPos.X);
                else
                    this.Left = this.Left - (this.curPos.X - me.X);

                if (me.Y > this.curPos.Y)
                    this.Top = this.Top + (me.Y - this.curPos.Y);
                else
                    this.Top = this.Top - (this.curPos.Y - me.Y);
            }
        }

        #endregion Dragging mechanism

        /// <summary>
        /// Ends any drag, whichever button was released.
        /// </summary>
        private void pingEmail_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
        }


        #region Setting Parameters
        /// <summary>
        /// Write-only. Send_btn_Click overwrites the field from serverNameTextBox before sending,
        /// so a value set here does not reach the mail server. The same holds for ServerPort,
        /// UserName and PassWord.
        /// </summary>
        public string ServerName
        {
            set { serverName = value; }
        }

        /// <summary>
        /// Shows the window's system menu at the right-click point, since the borderless form has
        /// no title bar to open it from.
        /// </summary>
        public void FormClicked(Object sender, MouseEventArgs me)
        {
            if (me.Button == MouseButtons.Right)
            {
                IntPtr FormMenu = GetSystemMenu(Handle, false);
                uint abt = GetMenuItemID(FormMenu, 4);
                uint reset = GetMenuItemID(FormMenu, 1);
                uint move = GetMenuItemID(FormMenu, 3);

                // Uses the standard EnableMenuItem flags: 1 greys the item out and 0 enables it.
                EnableMenuItem(FormMenu, reset, 1);
                EnableMenuItem(FormMenu, move, 0);

                // TPM_RETURNCMD makes TrackPopupMenu return the chosen command ID instead of
                // sending it to the window. It returns 0 when the menu is dismissed.
                uint pos = 0x0100;
                int res = TrackPopupMenu(FormMenu, pos, Left + me.X, Top + me.Y, 0, this.Handle, IntPtr.Zero);

                // The masked ID is both posted to the window and matched by the switch below.
                res &= 0xFFFF;
                PostMessage(Handle, res, IntPtr.Zero, IntPtr.Zero);
                // Maps the standard system commands: close closes the form, minimize minimizes it,
                // and both maximize and restore return the window to its normal state.
                switch (res)
                {
                    case 0xF060:
                        Close();
                        break;
                    case 0xF020:
                        this.WindowState = FormWindowState.Minimized;
                        break;
                    case 0xF030:
                        this.WindowState = FormWindowState.Normal;
                        break;
                    case 0xF120:
                        this.WindowState = FormWindowState.Normal;
                        break;
                }

            }
        }
        #endregion Setting Parameters

        public string ServerPort
        {
            set { serverPort = value; }
        }

        public string UserName
        {
            set { userName = value; }
        }

        public string PassWord
        {
            set { passWord = value; }
        }

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because readValuesFromFile writes into the text
        /// boxes it creates.
        /// </summary>
        public pingEmail()
        {
            InitializeComponent();

            readValuesFromFile();
        }

        #endregion Constructor

        /// <summary>
        /// Validates the fields, then sends a fixed subject and body to each recipient in turn. It
        /// stops at the first missing field, showing one dialog for it.
        /// </summary>
        public void Send_btn_Click(object sender, EventArgs e)
        {
            // Only when all of these fields are empty does the collapsed settings panel open
            // again, so the user can see what to fill in.
            if (String.IsNullOrEmpty(this.serverNameTextBox.Text) && String.IsNullOrEmpty(userTextBox.Text) && String.IsNullOrEmpty(FromTextBox.Text) && String.IsNullOrEmpty(portTextBox.Text) && String.IsNullOrEmpty(userTextBox.Text))
            {
                if (collapseStatus == 1)
                {
                    settingsExpand();
                    collapse_pb.Image = Disk_Monitor.Properties.Resources.up_arrow1;
                    collapseStatus = 0;
                }
                custommessageboxdialog("Please fill the SMTP server details");
                return;
            }
            if (String.IsNullOrEmpty(this.serverNameTextBox.Text))
            {
                custommessageboxdialog("Enter server name");
                return;
            }
            if (String.IsNullOrEmpty(this.userTextBox.Text))
            {
                custommessageboxdialog("Enter username");
                return;
            }
            if (String.IsNullOrEmpty(this.FromTextBox.Text))
            {
                custommessageboxdialog("Enter from-address");
                return;
            }
            if (String.IsNullOrEmpty(this.portTextBox.Text))
            {
                custommessageboxdialog("Enter server port");
                return;
            }
            if (String.IsNullOrEmpty(this.passwordTextBox.Text))
            {
                custommessageboxdialog("Enter password");
                return;
            }
            if (String.IsNullOrEmpty(this.SendTo_txtFd.Text))
            {
                custommessageboxdialog("Enter recipent's address");
                return;
            }
            // Any control in the table counts, and each attachment row holds two, so this check
            // passes as long as at least one row exists.
            if (this.tableLayoutPanel1.Controls.Count == 0)
            {
                custommessageboxdialog("No attachment found");
                return;
            }
            else
            {
                this.serverName = this.serverNameTextBox.Text.ToString();
                this.serverPort = this.portTextBox.Text.ToString();
                this.userName = this.userTextBox.Text.ToString();
                this.passWord = this.passwordTextBox.Text.ToString();
                this.emailstatus_lbl.Text = "";

                string from = this.FromTextBox.Text.ToString();

                string to = this.SendTo_txtFd.Text.ToString();
                // Each comma-separated address gets its own message, and no whitespace is trimmed
                // from the parts.
                string[] sendtos = to.Split(',');
                string subject;
                subject = "Free Disk Monitor lite- Server Report(s)";
                string content;
                content = "Server Report(s) attached";
                bool mailsent = false;
                string[] attachments = this.txtAttachments.Text.Split(';');
                ArrayList arrayListEmail = new ArrayList();
                // Collects the paths for the labels still in the table. Rows removed with the
                // delete icon have already left both the table and attachHash, so their files are
                // skipped.
                foreach (Control c in tableLayoutPanel1.Controls)
                {
                    if (c.GetType() == typeof(Label) && attachHash.Count > 0)
                    {
                        foreach (String key in attachHash.Keys)
                        {
                            if (key.Equals(c.Text.ToString()))
                            {
                                String attachment_path = attachHash[key].ToString();
                                arrayListEmail.Add(attachment_path);
                            }
                        }
                    }
                }
                // A failed recipient only sets the status text, and the loop goes on to the next
                // one. The form closes only when the last recipient succeeds.
                for (int i = 0; i < sendtos.Length; i++)
                {
                    if (arrayListEmail.Count > 0)
                    {
                        // The From box value goes into the first parameter of the send methods,
                        // which MailMessage uses as the sender.
                        mailsent = SendMailWithAttachments(from, sendtos[i], subject, content, serverName, serverPort, userName, passWord, arrayListEmail);
                    }
                    else
                    {
                        mailsent = SendMail(from, sendtos[i], subject, content, serverName, serverPort, userName, passWord);
                    }
                    if (mailsent == true)
                    {
                        custommessageboxdialog("Mail sent successfully to " + sendtos[i]);
                        if (i == sendtos.Length - 1)
                        {
                            this.Close();
                        }
                    }
                    else
                    {
                        this.emailstatus_lbl.Text = "Error in sending mail ";
                    }
                   
                }
            }
        }
        /// <summary>
        /// Appends one row at index RowCount, with the file name in column 0 and a delete icon in
        /// column 1, then grows RowCount. The label text always comes from element 0 of the list
        /// passed in.
        /// </summary>
        private void AddEmailRow(ArrayList emailArrayList)
        {
            String path=emailArrayList[0].ToString();
            String attachment = Path.GetFileName(path);
            int newRowIndex = tableLayoutPanel1.RowCount;
                // Each new row is a fixed 19 pixels high, matching the label and icon heights set
                // below.
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 19));
                Label label = new Label();
                label.Text = attachment;                
                label.ForeColor = Color.FromArgb(60, 60, 60);
                label.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                label.AutoSize = true;
                label.Dock = DockStyle.Fill;               
                label.Width = 20;
                label.TextAlign = ContentAlignment.TopLeft;              
                label.Height = 19;
                label.Margin = new Padding(0);
                label.Top = 19;
                   tableLayoutPanel1.Controls.Add(label, 0, newRowIndex);

                   PictureBox pictureBox = new PictureBox();
                   pictureBox.Name = "pictureBox1";
                   pictureBox.Size = new System.Drawing.Size(24, 21);
                   pictureBox.TabIndex = 52;
                   pictureBox.TabStop = false;
                   pictureBox.Width = 20;
                   pictureBox.Height = 19;
                   pictureBox.Dock = DockStyle.Fill;
                   pictureBox.Margin = new Padding(0);
                   pictureBox.Image = Disk_Monitor.Properties.Resources.delete_icon;
                   pictureBox.Top = 19;
                   // Clicking the icon deletes this row through pb_Click.
                   pictureBox.Click += new EventHandler(this.pb_Click);              

                   tableLayoutPanel1.Controls.Add(pictureBox, 1, newRowIndex);
                   
                   tableLayoutPanel1.RowCount += 1;
                   tableLayoutPanel1.Invalidate(true);
                   tableLayoutPanel1.ResumeLayout(true);
                attachCount ++;     

        }

        

        /// <summary>
        /// Removes the clicked icon's row. It finds the label in column 0 of the same row and drops
        /// that label's entry from attachHash, so a later send no longer includes the file.
        /// </summary>
        private void pb_Click(object sender, EventArgs e)
        {
            this.txtAttachments.Text = "";
            int rowNumber = tableLayoutPanel1.GetRow((PictureBox)sender);
            int columnNumber = 0;
            string matchingFileName = "";
            Label labelfilename = (Label)tableLayoutPanel1.GetControlFromPosition(columnNumber, rowNumber);
            // The label already holds a bare file name, so GetFileName returns it unchanged and it
            // matches the attachHash key.
            matchingFileName=Path.GetFileName(labelfilename.Text);
             attachHash.Remove(matchingFileName);
            RemoveRow(tableLayoutPanel1, rowNumber);
        }

        /// <summary>
        /// The table starts with RowCount 1 and each attachment adds 1. After five attachments
        /// RowCount is 6, so 6 &gt; 5 blocks a sixth.
        /// </summary>
        private void attach_btn_Click(object sender, EventArgs e)
        {
            if (tableLayoutPanel1.RowCount > 5)
            {
                custommessageboxdialog("Maximum Attachments Allowed is 5");
                return;
            }
            // OpenFileDialog allows a single selection by default, so FileNames normally has one
            // entry and the loop below adds one row.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {

                    String[] files = openFileDialog1.FileNames;
                    alAttachments = new ArrayList();
                    this.txtAttachments.Text = String.Empty;
                    String matchingFileName = Path.GetFileName(files[0]);
                    // A file name that is already attached makes Hashtable.Add throw an
                    // ArgumentException. The catch reports it before any row is added.
                    attachHash.Add(matchingFileName, files[0]);
                    alAttachments.AddRange(files);

                    foreach (String file in alAttachments)
                    {
                        this.txtAttachments.Text += file + "; ";
                        AddEmailRow(alAttachments);
                    }
                }
                catch (Exception ex)
                {
                    custommessageboxdialog("Mail Error " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Attaches a path supplied by the caller rather than chosen in the dialog. It saves the
        /// current settings first, and it follows the same duplicate-name rule as the Browse
        /// button.
        /// </summary>
        public void addAttachments(string pathfilename)
        {
            writeValuesToFile();
            try
            {
                String files = pathfilename;
                    alAttachments = new ArrayList();
                    this.txtAttachments.Text = String.Empty;
                String matchingFileName = Path.GetFileName(files);
                    attachHash.Add(matchingFileName, files);
                    alAttachments.AddRange(new string[1] { files });

                    foreach (String file in alAttachments)
                    {
                        this.txtAttachments.Text += file + "; ";
                        AddEmailRow(alAttachments);
                    }
            }
            catch (Exception ex)
            {
                custommessageboxdialog("Mail Error " + ex.Message);
            }
        }
       
        /// <summary>
        /// Reads the six lines in the order writeValuesToFile writes them. The file must hold at
        /// least six lines, because ReadLine returns null past the end and Trim would then throw.
        /// </summary>
        public void readValuesFromFile()
        {
            if (File.Exists(Application.StartupPath + "\\mail.sdf") == true)
            {
                StreamReader mailconfig = System.IO.File.OpenText(Application.StartupPath + "\\mail.sdf");

                this.serverNameTextBox.Text = (mailconfig.ReadLine().Trim());
                this.portTextBox.Text = (mailconfig.ReadLine().Trim());
                this.userTextBox.Text = (mailconfig.ReadLine().Trim());
                string storedPassword = mailconfig.ReadLine().Trim();
                // A blank stored line leaves the password box empty and skips DiskMonitor.Decrypt.
                this.passwordTextBox.Text = String.IsNullOrEmpty(storedPassword) ? "" : DiskMonitor.Decrypt(storedPassword);

                this.FromTextBox.Text = (mailconfig.ReadLine()).Trim();
                this.SendTo_txtFd.Text = (mailconfig.ReadLine()).Trim();

                mailconfig.Close();
            }
        }
        
        /// <summary>
        /// Sends one plain message without SSL, using the given credentials. Any exception,
        /// including a non-numeric port rejected by Convert.ToInt32, shows a dialog and returns
        /// false. The settings are saved before the attempt, whether or not it succeeds.
        /// </summary>
        public bool SendMail(string sendTo, string sendFrom, string sendSubject, string sendMessage, string serverName, string serverPort, string userName, string passWord)
        {
            writeValuesToFile();
            try
            {
                SmtpClient client = new SmtpClient(serverName);
                MailMessage email = new MailMessage(sendTo, sendFrom, sendSubject, sendMessage);
                client.Credentials = new NetworkCredential(userName, passWord);

                if (serverPort != null)
                {
                    client.Port = Convert.ToInt32(serverPort);
                    client.EnableSsl = false;

                    client.Send(email);
                }

                return true;
            }
                  
            catch (Exception)
            {
                custommessageboxdialog("Error in Sending Mail");
                return false;
            }
        }

        /// <summary>
        /// Same as SendMail, but each path becomes an Attachment, which opens the file. A missing
        /// or unreadable file therefore fails inside the try and returns false after showing the
        /// exception's message.
        /// </summary>
        public bool SendMailWithAttachments(string sendTo, string sendFrom, string sendSubject, string sendMessage, string serverName, string serverPort, string userName, string passWord, ArrayList attachments)
        {
            writeValuesToFile();
            MailMessage email = null;

            try
            {
                SmtpClient client = new SmtpClient(serverName);
                email = new MailMessage(sendTo, sendFrom, sendSubject, sendMessage);
                foreach (string attachment in attachments)
                {
                    Attachment attachfile = new Attachment(attachment);
                    email.Attachments.Add(attachfile);
                }
                client.Credentials = new NetworkCredential(userName, passWord);

                    if (serverPort != null)
                    {
                        client.Port = Convert.ToInt32(serverPort);
                        client.EnableSsl = false;

                        client.Send(email);
                    }
                    // Closes the attachment files (Mono's MailMessage.Dispose leaves them open).
                    email.Attachments.Dispose();
                    
                    return true;
            }
            catch (Exception ex)
            {
                custommessageboxdialog(ex.Message);
                if (email != null)
                {
                    email.Attachments.Dispose();
                    email.Dispose();
                }
                return false;
            }
        }

        /// <summary>
        /// The only caller passes tableLayoutPanel1, so the parameter and the field refer to the
        /// same table. Layout is suspended while the controls are removed and the later rows are
        /// shifted up by one, then resumed.
        /// </summary>
        private void RemoveRow(TableLayoutPanel tableLayoutPanel, int rowNumber)
        {
            this.tableLayoutPanel1.SuspendLayout();

            // Delete all controls of row that we want to delete
            Control c = null;
            for (int i = 0; i < tableLayoutPanel1.ColumnCount; i++)
            {
                c = tableLayoutPanel1.GetControlFromPosition(i, rowNumber);
                if (c != null) this.tableLayoutPanel1.Controls.Remove(c);
            }
            // Move up row controls that comes after row we want to remove
            foreach (Control ctrl in tableLayoutPanel.Controls)
            {
                int oldRow = tableLayoutPanel.GetRow(ctrl);
                if (oldRow > rowNumber)
                {
                    // SetRow changes only a control's cell position, not the Controls collection,
                    // so it is allowed during the foreach.
                    tableLayoutPanel.SetRow(ctrl, oldRow - 1);
                }
            }
            if (tableLayoutPanel1.RowCount == 0)
            {
                tableLayoutPanel1.Controls.Remove(tableLayoutPanel1);
            }
            // Remove row (set row count, method does not exist)
            if (tableLayoutPanel1.RowCount != 0)
            {
                // The decrement is guarded so RowCount never drops below 0.
                this.tableLayoutPanel1.RowCount -= 1;
            }
            this.tableLayoutPanel1.Refresh();
            this.tableLayoutPanel1.ResumeLayout(true);
            this.tableLayoutPanel1.PerformLayout();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void closebox_1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Collapsing SMTP Settings panel

        public void removeSettingsControl()
        {
        }

        /// <summary>
        /// Hides the settings row by giving it a zero height, then shrinks the table and the form
        /// to match.
        /// </summary>
        public void settingsCollapse()
        {
            settings_panel.Height = 0;
            tableLayoutPanel2.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);            
            tableLayoutPanel2.Height = 199;
            this.Height = 257;
            OnResize(new EventArgs());
        }
        /// <summary>
        /// Restores the 157-pixel settings row and the 417-pixel form height that the designer
        /// sets.
        /// </summary>
        public void settingsExpand()
        {
            settings_panel.Height = 157;
            tableLayoutPanel2.RowStyles[0] = new RowStyle(SizeType.Absolute, 157);
            tableLayoutPanel2.Height = 358;
            this.Height = 417;
            OnResize(new EventArgs());
        }

        #endregion Collapsing SMTP Settings panel


        /// <summary>
        /// Wired to both the arrow image and the "Settings :" label. It toggles collapseStatus and
        /// swaps the arrow between up (expanded) and down (collapsed).
        /// </summary>
        private void pb_doubleclick(object sender, EventArgs e)
        {
            if (collapseStatus == 1)
            {
                settingsExpand();
                collapse_pb.Image = Disk_Monitor.Properties.Resources.up_arrow1;
                collapseStatus = 0;
            }
            else
            {
                settingsCollapse();
                collapse_pb.Image = Disk_Monitor.Properties.Resources.down_arrow1;
                collapseStatus = 1;
            }
        }

        /// <summary>
        /// collapseStatus is 0 on first load, so the form always opens with the settings collapsed.
        /// </summary>
        private void pingEmail_load(object sender, EventArgs e)
        {
            if (collapseStatus == 0)
            {
                settingsCollapse();
                collapseStatus = 1;
                OnResize(new EventArgs());
            }
        }

        protected override void OnResize(EventArgs e)
        {            
            base.OnResize(e);
        }

        private void pictureBox2_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        
        /// <summary>
        /// The handler wired to the close image in the heading panel.
        /// </summary>
        private void pictureBox2_Click_2(object sender, EventArgs e)
        {
            this.Close();
        }

        private void sendbtn_MouseHOver(object sender, EventArgs e)
        {
        }

        private void cancelBtn_MouseHOver(object sender, EventArgs e)
        {
        }

        private void attachBtn_MouseHOver(object sender, EventArgs e)
        {
        }
        delegate void forMessagebox(string errMsg);

        /// <summary>
        /// May be called from any thread. Off the UI thread it re-enters itself through Invoke,
        /// which blocks the caller until the modal dialog is closed.
        /// </summary>
        public void custommessageboxdialog(string lbltext)
        {
            // Marshalling to main thread.
            if (this.InvokeRequired)
            {
                forMessagebox d = new forMessagebox(custommessageboxdialog);
                this.Invoke(d, new object[] { lbltext });
            }
            else
            {
                customMessageBox dlg = new customMessageBox();
                dlg.setText(lbltext, DiskMonitor.colorCode);
                dlg.AdjustButtonsPosition(0);
                 dlg.ShowDialog();
            }
        }


        private void headingPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void attach_btn_MouseLeave(object sender, EventArgs e)
        {
        }

        private void attach_btn_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void Send_btn_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Send_btn_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void email_cancel_btn_MouseLeave(object sender, EventArgs e)
        {
        }

        private void email_cancel_btn_MouseUp(object sender, MouseEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from top to bottom: the heading panel with its title and close image,
        /// the "Settings" toggle bar, then a two-row table with the SMTP fields in row 0 and the
        /// recipient, attachments and buttons in row 1. The form-level mouse handlers wired at the
        /// end provide dragging and the right-click menu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pingEmail));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.roundedBorderPanel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.threshold_lbl = new System.Windows.Forms.Label();
            this.email_lbl = new System.Windows.Forms.Label();
            this.SendTo_txtFd = new System.Windows.Forms.TextBox();
            this.attach_btn = new System.Windows.Forms.Button();
            this.txtAttachments = new System.Windows.Forms.TextBox();
            this.emailstatus_lbl = new System.Windows.Forms.Label();
            this.email_cancel_btn = new System.Windows.Forms.Button();
            this.Send_btn = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.settings_panel = new System.Windows.Forms.Panel();
            this.roundedBorderPanel2 = new System.Windows.Forms.Panel();
            this.FromTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.portTextBox = new System.Windows.Forms.TextBox();
            this.serverNameTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.MaskedTextBox();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.collapse_pb = new System.Windows.Forms.PictureBox();
            this.settings_lbl = new System.Windows.Forms.Label();
            this.headingPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.roundedBorderPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.settings_panel.SuspendLayout();
            this.roundedBorderPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collapse_pb)).BeginInit();
            this.headingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.roundedBorderPanel1);
            this.panel1.Controls.Add(this.emailstatus_lbl);
            this.panel1.Controls.Add(this.email_cancel_btn);
            this.panel1.Controls.Add(this.Send_btn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 157);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(371, 202);
            this.panel1.TabIndex = 85;
            // 
            // roundedBorderPanel1
            // 
            this.roundedBorderPanel1.BackColor = System.Drawing.Color.White;
            this.roundedBorderPanel1.Controls.Add(this.panel3);
            this.roundedBorderPanel1.Controls.Add(this.threshold_lbl);
            this.roundedBorderPanel1.Controls.Add(this.email_lbl);
            this.roundedBorderPanel1.Controls.Add(this.SendTo_txtFd);
            this.roundedBorderPanel1.Controls.Add(this.attach_btn);
            this.roundedBorderPanel1.Controls.Add(this.txtAttachments);
            this.roundedBorderPanel1.ForeColor = System.Drawing.Color.Black;
            this.roundedBorderPanel1.Location = new System.Drawing.Point(0, 0);
            this.roundedBorderPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.roundedBorderPanel1.Name = "roundedBorderPanel1";
            this.roundedBorderPanel1.Size = new System.Drawing.Size(369, 171);
            this.roundedBorderPanel1.TabIndex = 80;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tableLayoutPanel1);
            this.panel3.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel3.Location = new System.Drawing.Point(7, 66);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(350, 103);
            this.panel3.TabIndex = 85;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AllowDrop = true;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 318F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(349, 19);
            this.tableLayoutPanel1.TabIndex = 79;
            // 
            // threshold_lbl
            // 
            this.threshold_lbl.AutoSize = true;
            this.threshold_lbl.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.threshold_lbl.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.threshold_lbl.Location = new System.Drawing.Point(7, 41);
            this.threshold_lbl.Name = "threshold_lbl";
            this.threshold_lbl.Size = new System.Drawing.Size(101, 13);
            this.threshold_lbl.TabIndex = 84;
            this.threshold_lbl.Text = "More Attachments";
            // 
            // email_lbl
            // 
            this.email_lbl.AutoSize = true;
            this.email_lbl.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.email_lbl.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.email_lbl.Location = new System.Drawing.Point(9, 10);
            this.email_lbl.Name = "email_lbl";
            this.email_lbl.Size = new System.Drawing.Size(19, 13);
            this.email_lbl.TabIndex = 83;
            this.email_lbl.Text = "To";
            // 
            // SendTo_txtFd
            // 
            this.SendTo_txtFd.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SendTo_txtFd.Location = new System.Drawing.Point(141, 8);
            this.SendTo_txtFd.Name = "SendTo_txtFd";
            this.SendTo_txtFd.Size = new System.Drawing.Size(216, 23);
            this.SendTo_txtFd.TabIndex = 82;
            // 
            // attach_btn
            // 
            this.attach_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.attach_btn.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.attach_btn.ForeColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.attach_btn.Location = new System.Drawing.Point(305, 37);
            this.attach_btn.Name = "attach_btn";
            this.attach_btn.Size = new System.Drawing.Size(52, 21);
            this.attach_btn.TabIndex = 81;
            this.attach_btn.Text = "Browse";
            this.attach_btn.UseVisualStyleBackColor = true;
            this.attach_btn.Click += new System.EventHandler(this.attach_btn_Click);
            this.attach_btn.MouseLeave += new System.EventHandler(this.attach_btn_MouseLeave);
            this.attach_btn.MouseHover += new System.EventHandler(this.attachBtn_MouseHOver);
            this.attach_btn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.attach_btn_MouseUp);
            // 
            // txtAttachments
            // 
            this.txtAttachments.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAttachments.Location = new System.Drawing.Point(141, 37);
            this.txtAttachments.Name = "txtAttachments";
            this.txtAttachments.Size = new System.Drawing.Size(155, 23);
            this.txtAttachments.TabIndex = 80;
            // 
            // emailstatus_lbl
            // 
            this.emailstatus_lbl.AutoSize = true;
            this.emailstatus_lbl.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emailstatus_lbl.Location = new System.Drawing.Point(16, 179);
            this.emailstatus_lbl.Name = "emailstatus_lbl";
            this.emailstatus_lbl.Size = new System.Drawing.Size(0, 15);
            this.emailstatus_lbl.TabIndex = 79;
            // 
            // email_cancel_btn
            // 
            this.email_cancel_btn.BackColor = System.Drawing.Color.Black;
            this.email_cancel_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.email_cancel_btn.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.email_cancel_btn.ForeColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.email_cancel_btn.Location = new System.Drawing.Point(312, 175);
            this.email_cancel_btn.Name = "email_cancel_btn";
            this.email_cancel_btn.Size = new System.Drawing.Size(52, 21);
            this.email_cancel_btn.TabIndex = 77;
            this.email_cancel_btn.Text = "Cancel";
            this.email_cancel_btn.UseVisualStyleBackColor = false;
            this.email_cancel_btn.Click += new System.EventHandler(this.closebox_1_Click);
            this.email_cancel_btn.MouseLeave += new System.EventHandler(this.email_cancel_btn_MouseLeave);
            this.email_cancel_btn.MouseHover += new System.EventHandler(this.cancelBtn_MouseHOver);
            this.email_cancel_btn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.email_cancel_btn_MouseUp);
            // 
            // Send_btn
            // 
            this.Send_btn.BackColor = System.Drawing.Color.Transparent;
            this.Send_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Send_btn.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Send_btn.ForeColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.Send_btn.Location = new System.Drawing.Point(254, 175);
            this.Send_btn.Name = "Send_btn";
            this.Send_btn.Size = new System.Drawing.Size(52, 21);
            this.Send_btn.TabIndex = 76;
            this.Send_btn.Text = "Send";
            this.Send_btn.UseVisualStyleBackColor = false;
            this.Send_btn.Click += new System.EventHandler(this.Send_btn_Click);
            this.Send_btn.MouseLeave += new System.EventHandler(this.Send_btn_MouseLeave);
            this.Send_btn.MouseHover += new System.EventHandler(this.sendbtn_MouseHOver);
            this.Send_btn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Send_btn_MouseUp);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(60, 112, 172);
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.settings_panel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(1, 57);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(371, 358);
            this.tableLayoutPanel2.TabIndex = 88;
            // 
            // settings_panel
            // 
            this.settings_panel.BackColor = System.Drawing.Color.White;
            this.settings_panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.settings_panel.Controls.Add(this.roundedBorderPanel2);
            this.settings_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settings_panel.Location = new System.Drawing.Point(0, 0);
            this.settings_panel.Margin = new System.Windows.Forms.Padding(0);
            this.settings_panel.Name = "settings_panel";
            this.settings_panel.Size = new System.Drawing.Size(371, 157);
            this.settings_panel.TabIndex = 86;
            // 
            // roundedBorderPanel2
            // 
            this.roundedBorderPanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.roundedBorderPanel2.Controls.Add(this.FromTextBox);
            this.roundedBorderPanel2.Controls.Add(this.label5);
            this.roundedBorderPanel2.Controls.Add(this.label6);
            this.roundedBorderPanel2.Controls.Add(this.portTextBox);
            this.roundedBorderPanel2.Controls.Add(this.serverNameTextBox);
            this.roundedBorderPanel2.Controls.Add(this.passwordTextBox);
            this.roundedBorderPanel2.Controls.Add(this.userTextBox);
            this.roundedBorderPanel2.Controls.Add(this.label7);
            this.roundedBorderPanel2.Controls.Add(this.label8);
            this.roundedBorderPanel2.Controls.Add(this.label9);
            this.roundedBorderPanel2.Location = new System.Drawing.Point(0, 0);
            this.roundedBorderPanel2.Margin = new System.Windows.Forms.Padding(1);
            this.roundedBorderPanel2.Name = "roundedBorderPanel2";
            this.roundedBorderPanel2.Size = new System.Drawing.Size(369, 156);
            this.roundedBorderPanel2.TabIndex = 0;
            // 
            // FromTextBox
            // 
            this.FromTextBox.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FromTextBox.Location = new System.Drawing.Point(141, 128);
            this.FromTextBox.Name = "FromTextBox";
            this.FromTextBox.Size = new System.Drawing.Size(216, 23);
            this.FromTextBox.TabIndex = 56;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.label5.Location = new System.Drawing.Point(9, 131);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 55;
            this.label5.Text = "From";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.label6.Location = new System.Drawing.Point(9, 101);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 54;
            this.label6.Text = "Password";
            // 
            // portTextBox
            // 
            this.portTextBox.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.portTextBox.Location = new System.Drawing.Point(141, 38);
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.Size = new System.Drawing.Size(216, 23);
            this.portTextBox.TabIndex = 51;
            // 
            // serverNameTextBox
            // 
            this.serverNameTextBox.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serverNameTextBox.Location = new System.Drawing.Point(141, 8);
            this.serverNameTextBox.Name = "serverNameTextBox";
            this.serverNameTextBox.Size = new System.Drawing.Size(216, 23);
            this.serverNameTextBox.TabIndex = 50;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordTextBox.Location = new System.Drawing.Point(141, 101);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(216, 23);
            this.passwordTextBox.TabIndex = 53;
            // 
            // userTextBox
            // 
            this.userTextBox.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userTextBox.Location = new System.Drawing.Point(141, 70);
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.Size = new System.Drawing.Size(216, 23);
            this.userTextBox.TabIndex = 52;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.label7.Location = new System.Drawing.Point(9, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 13);
            this.label7.TabIndex = 49;
            this.label7.Text = "UserName";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.label8.Location = new System.Drawing.Point(9, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 48;
            this.label8.Text = "SMTP Port";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.label9.Location = new System.Drawing.Point(9, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(103, 13);
            this.label9.TabIndex = 47;
            this.label9.Text = "SMTP Server  Name";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.collapse_pb);
            this.panel2.Controls.Add(this.settings_lbl);
            this.panel2.Location = new System.Drawing.Point(1, 34);
            this.panel2.Margin = new System.Windows.Forms.Padding(1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(371, 23);
            this.panel2.TabIndex = 91;
            // 
            // collapse_pb
            // 
            this.collapse_pb.Image = Disk_Monitor.Properties.Resources.down_arrow1;
            this.collapse_pb.Location = new System.Drawing.Point(341, 5);
            this.collapse_pb.Name = "collapse_pb";
            this.collapse_pb.Size = new System.Drawing.Size(14, 13);
            this.collapse_pb.TabIndex = 89;
            this.collapse_pb.TabStop = false;
            this.collapse_pb.Click += new System.EventHandler(this.pb_doubleclick);
            // 
            // settings_lbl
            // 
            this.settings_lbl.AutoSize = true;
            this.settings_lbl.BackColor = System.Drawing.Color.White;
            this.settings_lbl.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.settings_lbl.ForeColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.settings_lbl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.settings_lbl.Location = new System.Drawing.Point(285, 5);
            this.settings_lbl.Name = "settings_lbl";
            this.settings_lbl.Size = new System.Drawing.Size(55, 13);
            this.settings_lbl.TabIndex = 88;
            this.settings_lbl.Text = "Settings :";
            this.settings_lbl.Click += new System.EventHandler(this.pb_doubleclick);
            // 
            // headingPanel
            // 
            this.headingPanel.BackColor = System.Drawing.Color.FromArgb(60, 112, 172);
            this.headingPanel.Controls.Add(this.label1);
            this.headingPanel.Controls.Add(this.pictureBox2);
            this.headingPanel.Location = new System.Drawing.Point(2, 2);
            this.headingPanel.Name = "headingPanel";
            this.headingPanel.Size = new System.Drawing.Size(369, 32);
            this.headingPanel.TabIndex = 92;
            this.headingPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.headingPanel_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(1, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 17);
            this.label1.TabIndex = 91;
            this.label1.Text = "Mail Settings";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(341, 7);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(22, 20);
            this.pictureBox2.TabIndex = 90;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click_2);
            // 
            // pingEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(373, 417);
            this.Controls.Add(this.headingPanel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Font = new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "pingEmail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mail Settings";
            this.Load += new System.EventHandler(this.pingEmail_load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FormClicked);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pingEmail_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pingEmail_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pingEmail_MouseUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.roundedBorderPanel1.ResumeLayout(false);
            this.roundedBorderPanel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.settings_panel.ResumeLayout(false);
            this.roundedBorderPanel2.ResumeLayout(false);
            this.roundedBorderPanel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collapse_pb)).EndInit();
            this.headingPanel.ResumeLayout(false);
            this.headingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
