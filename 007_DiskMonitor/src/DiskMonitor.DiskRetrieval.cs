/*
 * Fetches disk details for monitored servers on worker threads and turns them into the form's
 * drive table. sendConnectionThreads starts per-server disk, Hyper-V and VMware threads, tracked
 * in dictionaries keyed by the domain-qualified server name. getDiskInfo connects and stores its
 * diskInfoClass result in diskInfoObjHash, then marshals to DriveDetailsGUI through
 * driveDetailsFetched. DriveDetailsGUI adds a tree node on first connection or redraws the table
 * through populateDriveDetails. connectionDetailsHash supplies credentials and holds per-server
 * state such as FIRST_TIME, SELECTED_TAB and ERROR_MSG. A failed connection moves the view to a VM
 * tab, and a timer later clears the status.
 */
namespace Disk_Monitor
{
    using ChartDirector;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Web.Services.Protocols;
    using System.Windows.Forms;

    public partial class DiskMonitor : Form
    {
        /// <summary>
        /// Starts three background threads for one server and records them in diskInfoThreadHash,
        /// hyperVThreadHash and vmWareThreadHash under the domain-qualified name. An existing entry
        /// is removed before the new thread is added, since Add throws on a duplicate key. Removing
        /// an entry only drops the Thread reference, so a thread from an earlier call keeps
        /// running. Any exception ends the method silently and skips the remaining steps; for
        /// example, a failure while creating the Hyper-V thread leaves the VMware thread unstarted.
        /// </summary>
        private void sendConnectionThreads(string serverNameWithDomain)
        {
            Thread diskInfoThread;
            Thread hyperVThread;
            Thread vmWareThread;
            try
            {
                // These four controls have their Tag reset to false before any worker thread
                // starts, so the threads begin with these flags cleared.
                this.folderChartViewer.Tag = false;
                this.fileChartViewer.Tag = false;
                this.currentPathPanel.Tag = false;
                this.panel1.Tag = false;
                if (this.diskInfoThreadHash.ContainsKey(serverNameWithDomain))
                {
                    this.diskInfoThreadHash[serverNameWithDomain] = null;
                    this.diskInfoThreadHash.Remove(serverNameWithDomain);
                }
                // The lambda captures serverNameWithDomain, so each thread works on the server it
                // was started for, even if this method is called again for another server.
                diskInfoThread = new Thread(() => this.getDiskInfo(serverNameWithDomain)) {
                    Name = "diskInfoThread"
                };
                this.diskInfoThreadHash.Add(serverNameWithDomain, diskInfoThread);
                diskInfoThread.Start();
                if (this.hyperVThreadHash.ContainsKey(serverNameWithDomain))
                {
                    this.hyperVThreadHash[serverNameWithDomain] = null;
                    this.hyperVThreadHash.Remove(serverNameWithDomain);
                }
                hyperVThread = new Thread(() => this.checkHyperV(serverNameWithDomain)) {
                    Name = "hyperVThread"
                };
                this.hyperVThreadHash.Add(serverNameWithDomain, hyperVThread);
                hyperVThread.Start();
                if (this.vmWareThreadHash.ContainsKey(serverNameWithDomain))
                {
                    this.vmWareThreadHash[serverNameWithDomain] = null;
                    this.vmWareThreadHash.Remove(serverNameWithDomain);
                }
                vmWareThread = new Thread(() => this.checkVMWare(serverNameWithDomain)) {
                    Name = "VMWareThread"
                };
                this.vmWareThreadHash.Add(serverNameWithDomain, vmWareThread);
                vmWareThread.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns false after showing a message for the first missing field, and true when the
        /// input passes the checks for its target kind.
        /// </summary>
        private bool validateServerDetails()
        {
            if (this.ServerNameTextBox.Text.Trim().Equals(string.Empty))
            {
                this.CustomMessage("Enter a Server Name");
                return false;
            }
            // A target counts as local when the trimmed name equals "localhost",
            // commnObj.LocalIPAddress() or Environment.MachineName, each compared
            // case-insensitively. A remote target needs a non-empty user name and password and
            // returns true without the port check; for example, "srv01" with credentials and port
            // "123456" passes.
            if ((!string.Equals("localhost", this.ServerNameTextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase) && !string.Equals(this.commnObj.LocalIPAddress(), this.ServerNameTextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase)) && !string.Equals(this.ServerNameTextBox.Text.Trim(), Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                if (this.UserNameTextBox.Text.Trim().Equals(string.Empty))
                {
                    this.CustomMessage("Enter a User Name");
                    return false;
                }
                if (this.PasswordTextBox.Text.Trim().Equals(string.Empty))
                {
                    this.CustomMessage("Enter Password");
                    return false;
                }
                return true;
            }
            // Only local targets reach this check, and it rejects only a port longer than five
            // characters, so "70000" or "abc" still pass.
            if (this.PortTextBox.Text.Trim().Length > 5)
            {
                this.CustomMessage("Enter a valid port number");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the disk worker thread started by sendConnectionThreads. It builds a fresh
        /// diskInfoClass and connects with the credentials from connectionDetailsHash. On success
        /// it publishes the result for the UI; on failure it drops the server's data and moves the
        /// view to a VM tab. Exceptions, including a missing connectionDetailsHash entry, end the
        /// method silently, and GC.Collect still runs afterwards.
        /// </summary>
        private void getDiskInfo(string serverNameWithDomain)
        {
            try
            {
                string selecteddrive = "";
                string currentpath = "";
                string serverName = serverNameWithDomain;
                // Keeps the segment after the first backslash as the display name, so "CORP\srv01"
                // gives "srv01"; a name without a backslash is used whole.
                if (serverNameWithDomain.Contains('\\'))
                {
                    serverName = serverNameWithDomain.Split(new char[] { '\\' })[1];
                }
                this.updateStatusMethod("Trying to connect to " + serverName + "...");
                diskInfoClass diskInfoObj = new diskInfoClass();
                diskInfoObj.updateStatusEvent += new diskInfoClass.updateStatus(this.updateStatusMethod);
                // Only a previous result for a local host carries over. Its selected drive,
                // current path, path labels and stored folder data move to the new object, so the
                // refreshed object starts from the same drive and path.
                if ((this.diskInfoObjHash.ContainsKey(serverNameWithDomain) && (this.diskInfoObjHash[serverNameWithDomain] != null)) && ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST)
                {
                    selecteddrive = ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.SELECTEDDRIVE;
                    currentpath = ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH;
                    diskInfoObj.DISKDATAOBJ.FOLDERINFO_PATHLABELS = ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.FOLDERINFO_PATHLABELS;
                    diskInfoObj.STOREDFOLDERDATA = ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA;
                }
                diskInfoObj.DISKDATAOBJ.DISK_SERVERWITHDOMAIN = serverNameWithDomain;
                diskInfoObj.DISKDATAOBJ.DISK_SERVERNAME = serverName;
                diskInfoObj.DISKDATAOBJ.DISK_USERNAME = ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).USERNAME;
                diskInfoObj.DISKDATAOBJ.DISK_PASSWORD = ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).PASSWORD;
                // Errors raised by the object are written to the server's ERROR_MSG through
                // diskInfoObj_setErrorMessage.
                diskInfoObj.setErrorMessage += new diskInfoClass.setError(this.diskInfoObj_setErrorMessage);
                if (diskInfoObj.Connect())
                {
                    // FIRST_TIME only changes the status wording here; DriveDetailsGUI reads it
                    // again to decide whether to add a tree node.
                    if (((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).FIRST_TIME)
                    {
                        this.updateStatusMethod("Retrieving disk info for " + serverName + "...");
                    }
                    else
                    {
                        this.updateStatusMethod("Refreshing disk info for " + serverName + "...");
                    }
                    // The new object replaces the old one before its drives are fetched, so the
                    // checks below read drive data through the stored entry.
                    this.diskInfoObjHash[serverNameWithDomain] = diskInfoObj;
                    diskInfoObj.getDriveDetails();
                    // When nothing was carried over and at least one drive exists, the first drive
                    // is selected and the path becomes that name plus a backslash; a drive name X
                    // gives the path X\.
                    if ((((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_DRIVENAMES.Count != 0) && selecteddrive.Equals(""))
                    {
                        selecteddrive = ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_DRIVENAMES[0];
                        currentpath = selecteddrive + @"\";
                    }
                    if ((this.diskInfoObjHash[serverNameWithDomain] != null) && ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST)
                    {
                        ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.SELECTEDDRIVE = selecteddrive;
                        ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH = currentpath;
                        // A local host gets a new folder-scan thread on each refresh. A previous
                        // one that is still alive is interrupted and aborted before the field is
                        // overwritten with the new thread.
                        if ((this.localFolderFileInfoThread != null) && this.localFolderFileInfoThread.IsAlive)
                        {
                            Thread thread = this.localFolderFileInfoThread;
                            try
                            {
                                thread.Interrupt();
                                thread.Abort();
                            }
                            catch (ThreadInterruptedException)
                            {
                                thread.Abort();
                            }
                        }
                        this.localFolderFileInfoThread = new Thread(() => this.getLocalFolderInfo(serverNameWithDomain)) {
                            Name = "FolderInfoThread"
                        };
                        this.localFolderFileInfoThread.Start();
                    }
                    // setThresholdRegionForDisk runs before driveDetailsFetched queues the UI
                    // update. NO_DATA is cleared right after, because BeginInvoke does not wait
                    // for the table to be drawn.
                    this.setThresholdRegionForDisk(serverNameWithDomain);
                    this.driveDetailsFetched(serverNameWithDomain);
                    ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).NO_DATA = false;
                }
                else
                {
                    // A failed connection removes the server's disk object. Invoke is synchronous,
                    // so the layout change finishes before af and the status timer are triggered.
                    this.diskInfoObjHash[serverNameWithDomain] = null;
                    this.diskInfoObjHash.Remove(serverNameWithDomain);
                    base.Invoke((MethodInvoker) delegate {
                    // The layout changes only when the failed server is the one selected in the
                    // tree. The VM and datastore labels move to the left-hand positions, since the
                    // disk and folder labels are hidden.
                    if ((this.serverNamesTree.Nodes.Count != 0) && this.serverNamesTree.SelectedNode.Tag.ToString().Equals(serverNameWithDomain))
                    {
                        this.diskInfoLabel.Visible = false;
                        this.folderInfoLabel.Visible = false;
                        this.VMInfoLabel.Location = new Point(this.getRelativeWidth(10), this.getRelativeHeight(40));
                        this.dataStoreInfoLabel.Location = new Point(this.getRelativeWidth(110), this.getRelativeHeight(40));
                        // The underline goes under the VM label for tabs 2 and 3, which show the
                        // Hyper-V and VMware panels below, and under the datastore label for tab
                        // 4.
                        if ((((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 2) || (((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 3))
                        {
                            this.underLinePanel.Location = new Point(this.VMInfoLabel.Bounds.Left + 4, this.getRelativeHeight(0x37));
                            this.underLinePanel.Size = new Size(this.VMInfoLabel.Width - 8, this.getRelativeHeight(3));
                        }
                        else if (((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 4)
                        {
                            this.underLinePanel.Location = new Point(this.dataStoreInfoLabel.Bounds.Left + 4, this.getRelativeHeight(0x37));
                            this.underLinePanel.Size = new Size(this.dataStoreInfoLabel.Width - 8, this.getRelativeHeight(3));
                        }
                        // Tab 1 shows remoteDiskDetailsPanel, which now has no data. When a
                        // Hyper-V or VMware object exists for the server, the view switches to it
                        // and SELECTED_TAB becomes 2 or 3; Hyper-V wins when both exist. The disk
                        // panel is sent back even when neither exists.
                        if (((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 1)
                        {
                            if (this.vmWareObjHash.ContainsKey(serverNameWithDomain) || this.hyperVObjHash.ContainsKey(serverNameWithDomain))
                            {
                                this.disableVMLabel();
                                if (this.hyperVObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    this.hyperVPanel.BringToFront();
                                    ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 2;
                                }
                                else if (this.vmWareObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    this.VMWarePanel.BringToFront();
                                    ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 3;
                                }
                            }
                            this.remoteDiskDetailsPanel.SendToBack();
                        }
                        // Tab 5 gets the same switch, with folderSizePanel sent back instead.
                        if (((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB == 5)
                        {
                            if (this.vmWareObjHash.ContainsKey(serverNameWithDomain) || this.hyperVObjHash.ContainsKey(serverNameWithDomain))
                            {
                                this.disableVMLabel();
                                if (this.hyperVObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    this.hyperVPanel.BringToFront();
                                    ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 2;
                                }
                                else if (this.vmWareObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    this.VMWarePanel.BringToFront();
                                    ((connectionDetails) this.connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 3;
                                }
                            }
                            this.folderSizePanel.SendToBack();
                        }
                    }
                    });
                    // af is called with the server and "disk" only after the layout change, and
                    // statusClearMethod then schedules the status reset.
                    this.af.Invoke(serverNameWithDomain, "disk");
                    this.statusClearMethod(serverNameWithDomain, "disk");
                }
            }
            catch (Exception)
            {
            }
            // Reached after success, after failure and after a swallowed exception.
            GC.Collect();
        }

        /// <summary>
        /// Arms statusClearTimer for 10000 ms (0x2710) and attaches a handler that calls
        /// threadfinishstatus for this server and then stops the timer, so it fires once per Start.
        /// The sender parameter is not used, because the handler always passes "disk". Each call
        /// adds another handler to the same timer without removing earlier ones, so a later tick
        /// also runs the handlers of earlier calls, each with its own captured server name.
        /// </summary>
        private void statusClearMethod(string serverNameWithDomain, string sender)
        {
            this.statusClearTimer.Interval = 0x2710;
            this.statusClearTimer.Tick += delegate (object s, EventArgs e1) {
                Console.WriteLine("tick");
                this.threadfinishstatus(serverNameWithDomain, "disk");
                this.statusClearTimer.Stop();
            };
            this.statusClearTimer.Start();
        }

        /// <summary>
        /// Handler subscribed in getDiskInfo. Its direct cast means a server with no
        /// connectionDetailsHash entry throws here.
        /// </summary>
        private void diskInfoObj_setErrorMessage(string serverWithDomain, string message)
        {
            ((connectionDetails) this.connectionDetailsHash[serverWithDomain]).ERROR_MSG = message;
        }

        /// <summary>
        /// Queues DriveDetailsGUI only when called off the UI thread, as getDiskInfo does; a call
        /// already on the UI thread does nothing. BeginInvoke returns at once, so the worker
        /// continues before the table is built.
        /// </summary>
        private void driveDetailsFetched(string serverName)
        {
            if (base.InvokeRequired)
            {
                // The server key arrives as the sender argument "o", with EventArgs.Empty.
                base.BeginInvoke(new EventHandler(this.DriveDetailsGUI), new object[] { serverName, EventArgs.Empty });
            }
        }

        /// <summary>
        /// Runs on the UI thread with the server key passed as o. On first connection it adds a
        /// tree node unless checkNodeGUI returns true. Otherwise, and on every refresh, it redraws
        /// the drive table, but only when that server is the one selected in the tree. Every path
        /// ends by calling threadfinishstatus for "disk".
        /// </summary>
        private void DriveDetailsGUI(object o, EventArgs e)
        {

            if (((connectionDetails) this.connectionDetailsHash[o.ToString()]).FIRST_TIME)
            {
                if (!this.checkNodeGUI(o.ToString()))
                {
                    // The node shows the short name, while its Tag holds the full key that later
                    // comparisons use. Every node whose text matches gets this Tag, so two servers
                    // with the same short name in different domains both take the newest key.
                    string tag = o.ToString();
                    string serverName = tag;
                    if (tag.Contains('\\'))
                    {
                        serverName = tag.Split(new char[] { '\\' })[1];
                    }
                    this.serverNamesTree.Nodes.Add(serverName);
                    foreach (TreeNode node in this.serverNamesTree.Nodes)
                    {
                        if ((node != null) && node.Text.Equals(serverName))
                        {
                            node.Tag = tag;
                            // The new node is selected when nothing is selected yet or when the
                            // server was not loaded from file. A server loaded from file therefore
                            // does not take the selection from one already chosen.
                            if ((this.serverNamesTree.SelectedNode == null) || !((connectionDetails) this.connectionDetailsHash[o.ToString()]).FROM_FILE)
                            {
                                this.serverNamesTree.SelectedNode = node;
                            }
                        }
                    }
                    // The server list is written out only when a node was added.
                    this.writeToFile();
                }
                else
                {
                    string str3 = this.serverNamesTree.SelectedNode.Tag.ToString();
                    if (str3.Equals(o.ToString()))
                    {
                        this.navigationPanel.BringToFront();
                        // The table starts at width 0x20f (527) and grows to 0x220 (544), both
                        // scaled by getRelativeWidth, when the server has fewer than two disks.
                        // The column width follows the table width.
                        this.remoteDiskDetailsTable.Size = new Size(this.getRelativeWidth(0x20f), this.getRelativeHeight(350));
                        this.remoteDiskDetailsTable.ColumnStyles[0].Width = (float) this.getRelativeWidth(0x20f);
                        if (((diskInfoClass) this.diskInfoObjHash[str3]).DISKDATAOBJ.DISK_COUNT < 2)
                        {
                            this.remoteDiskDetailsTable.Size = new Size(this.getRelativeWidth(0x220), this.getRelativeHeight(350));
                            this.remoteDiskDetailsTable.ColumnStyles[0].Width = (float) this.getRelativeWidth(0x220);
                        }
                        this.populateDriveDetails(((diskInfoClass) this.diskInfoObjHash[str3]).DISKDATAOBJ, str3);
                        // Tab 1 disables the drive label and brings remoteDiskDetailsPanel
                        // forward; any other tab enables the label and leaves the panel order
                        // alone.
                        if (((connectionDetails) this.connectionDetailsHash[str3]).SELECTED_TAB == 1)
                        {
                            this.disableDriveLabel();
                            this.remoteDiskDetailsPanel.BringToFront();
                        }
                        else
                        {
                            this.enableDriveLabel();
                        }
                    }
                }
            }
            else
            {
                // The refresh path does the same redraw as above and is skipped when another
                // server is selected. It reads SelectedNode.Tag, so a null selection throws here.
                string str4 = this.serverNamesTree.SelectedNode.Tag.ToString();
                if (str4.Equals(o.ToString()))
                {
                    this.navigationPanel.BringToFront();
                    this.remoteDiskDetailsTable.Size = new Size(this.getRelativeWidth(0x20f), this.getRelativeHeight(350));
                    this.remoteDiskDetailsTable.ColumnStyles[0].Width = (float) this.getRelativeWidth(0x20f);
                    if (((diskInfoClass) this.diskInfoObjHash[str4]).DISKDATAOBJ.DISK_COUNT < 2)
                    {
                        this.remoteDiskDetailsTable.Size = new Size(this.getRelativeWidth(0x220), this.getRelativeHeight(350));
                        this.remoteDiskDetailsTable.ColumnStyles[0].Width = (float) this.getRelativeWidth(0x220);
                    }
                    this.populateDriveDetails(((diskInfoClass) this.diskInfoObjHash[str4]).DISKDATAOBJ, str4);
                    if (((connectionDetails) this.connectionDetailsHash[str4]).SELECTED_TAB == 1)
                    {
                        this.disableDriveLabel();
                        this.remoteDiskDetailsPanel.BringToFront();
                    }
                    else
                    {
                        this.enableDriveLabel();
                    }
                }
            }
            // Called even when the table was not redrawn, so the status for this server is
            // finished either way.
            this.threadfinishstatus(o.ToString(), "disk");
        }

        /// <summary>
        /// Disposes children from a copied list, because disposing a child removes it from Controls
        /// and would change the collection during enumeration. It then clears the rows and restores
        /// the default 527 width.
        /// </summary>
        private void clearDisk()
        {
            foreach (Control control in this.remoteDiskDetailsTable.Controls.Cast<Control>().ToList())
            {
                control.Dispose();
            }
            this.remoteDiskDetailsTable.Controls.Clear();
            this.remoteDiskDetailsTable.RowStyles.Clear();
            this.remoteDiskDetailsTable.Size = new Size(this.getRelativeWidth(0x20f), this.getRelativeHeight(350));
            this.remoteDiskDetailsTable.ColumnStyles[0].Width = (float) this.getRelativeWidth(0x20f);
        }

        /// <summary>
        /// Rebuilds remoteDiskDetailsTable as a single column of rows. Each parent disk gets a
        /// header row followed by its drives, or by "No Partitions" when it has none. Drives not
        /// listed under any parent follow an "Other Disks" header. Example: parent disks A with
        /// drives [C, D] and B with none, plus drive names [C, D, E], give rows 0 A, 1 C, 2 D, 3 B,
        /// 4 No Partitions, 5 Other Disks, 6 E.
        /// </summary>
        private void populateDriveDetails(diskInfoDataClass diskDataObj, string serverNameWithDomain)
        {
            this.clearDisk();
            // The header labels are updated only when the label lacks the upper-case server name,
            // so repeated refreshes of the same server keep the existing text, image and OS name.
            if (!this.serverNameLabel.Text.Contains(((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_SERVERNAME.ToUpper()))
            {
                this.serverNameLabel.Text = "        " + ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_SERVERNAME.ToUpper();
                this.serverNameLabel.Image = this.selectServerImage(serverNameWithDomain);
                this.versionLabel.Text = ((diskInfoClass) this.diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_OSNAME;
            }
            if (diskDataObj.DISK_COUNT < 2)
            {
                this.remoteDiskDetailsTable.Size = new Size(this.getRelativeWidth(0x220), this.getRelativeHeight(350));
                this.remoteDiskDetailsTable.ColumnStyles[0].Width = (float) this.getRelativeWidth(0x220);
            }
            // Records every drive already placed, so the second loop skips it.
            List<string> list = new List<string>();
            this.remoteDiskDetailsTable.Refresh();
            int row = 0;
            foreach (string str in diskDataObj.DISK_PARENTDISK)
            {
                // A parent disk without an entry in DISK_ASSOCIATIONLIST gets no rows at all.
                if (diskDataObj.DISK_ASSOCIATIONLIST.ContainsKey(str))
                {
                    List<string> list2 = diskDataObj.DISK_ASSOCIATIONLIST[str];
                    this.remoteDiskDetailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, (float) this.getRelativeHeight(20)));
                    Panel panel = new Panel();
                    panel.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
                    panel.Size = new Size((int) this.remoteDiskDetailsTable.ColumnStyles[0].Width, this.getRelativeHeight(20));
                    panel.Location = new Point(0, 0);
                    panel.Margin = new Padding(0, 0, 0, 0);
                    Label label = new Label();
                    label.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9f);
                    label.ForeColor = Color.FromArgb(0x37, 0x6b, 0xa7);
                    label.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
                    // This second Font assignment replaces the one above, so the header uses the
                    // scaled size.
                    label.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), (float) this.getRelativeHeight(9), FontStyle.Regular);
                    label.AutoSize = false;
                    label.Size = new Size((int) this.remoteDiskDetailsTable.ColumnStyles[0].Width - 10, this.getRelativeHeight(20));
                    label.Location = new Point(10, 0);
                    label.Margin = new Padding(0, 0, 0, 0);
                    // The header text drops the first four characters of the parent disk name, and
                    // a name shorter than four characters throws.
                    label.Text = str.Substring(4);
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    panel.Controls.Add(label);
                    this.remoteDiskDetailsTable.Controls.Add(panel, 0, row);
                    row++;
                    if (list2.Count == 0)
                    {
                        this.remoteDiskDetailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, (float) this.getRelativeHeight(20)));
                        Label label2 = new Label();
                        label2.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9f);
                        label2.AutoSize = false;
                        label2.Size = new Size((int) this.remoteDiskDetailsTable.ColumnStyles[0].Width, this.getRelativeHeight(20));
                        label2.Location = new Point(0, 0);
                        label2.Margin = new Padding(0, 0, 0, 0);
                        label2.Text = "    No Partitions";
                        label2.TextAlign = ContentAlignment.MiddleLeft;
                        this.remoteDiskDetailsTable.Controls.Add(label2, 0, row);
                        row++;
                    }
                    foreach (string str2 in list2)
                    {
                        // The drive's details come from DISK_DRIVEDETAILS as a string array and
                        // are laid out by addDriveDetailsToTable at the current row.
                        string[] driveDetails = (string[]) diskDataObj.DISK_DRIVEDETAILS[str2];
                        this.addDriveDetailsToTable(row, str2, driveDetails);
                        list.Add(str2);
                        row++;
                    }
                }
            }
            // Counts the drives placed under "Other Disks", so that header is added only before
            // the first of them.
            int num2 = 0;
            foreach (string str3 in diskDataObj.DISK_DRIVENAMES)
            {
                if (!list.Contains(str3))
                {
                    if (num2 == 0)
                    {
                        this.remoteDiskDetailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, (float) this.getRelativeHeight(20)));
                        Panel panel2 = new Panel();
                        panel2.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
                        panel2.Size = new Size((int) this.remoteDiskDetailsTable.ColumnStyles[0].Width, this.getRelativeHeight(20));
                        panel2.Location = new Point(0, 0);
                        panel2.Margin = new Padding(0, 0, 0, 0);
                        Label label3 = new Label();
                        label3.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9f);
                        label3.ForeColor = Color.FromArgb(0x37, 0x6b, 0xa7);
                        label3.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
                        label3.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), (float) this.getRelativeHeight(9), FontStyle.Regular);
                        label3.AutoSize = false;
                        label3.Size = new Size((int) this.remoteDiskDetailsTable.ColumnStyles[0].Width - 10, this.getRelativeHeight(20));
                        label3.Location = new Point(10, 0);
                        label3.Margin = new Padding(0, 0, 0, 0);
                        // This size replaces the one above, so the label spans the full column
                        // width while still sitting 10 units from the panel's left edge.
                        label3.AutoSize = false;
                        label3.Size = new Size((int) this.remoteDiskDetailsTable.ColumnStyles[0].Width, this.getRelativeHeight(20));
                        label3.Text = "Other Disks";
                        label3.TextAlign = ContentAlignment.MiddleLeft;
                        panel2.Controls.Add(label3);
                        this.remoteDiskDetailsTable.Controls.Add(panel2, 0, row);
                        row++;
                    }
                    string[] strArray2 = (string[]) diskDataObj.DISK_DRIVEDETAILS[str3];
                    this.addDriveDetailsToTable(row, str3, strArray2);
                    list.Add(str3);
                    row++;
                    num2++;
                }
            }
        }
    }
}
