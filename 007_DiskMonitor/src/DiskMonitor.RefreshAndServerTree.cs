/*
 * Implements the server-list side of the disk monitor form: manual and timed refreshes, the tab
 * labels above the detail panels, the owner-drawn server tree and the settings dialog. Refreshes,
 * whether from the refresh icon or refreshTimer, go through refreshMethod, which stops any running
 * disk, Hyper-V or VMware worker for a server and starts new ones through sendConnectionThreads.
 * The three per-server thread tables, keyed by the tree node Tag, are the shared state that
 * decides whether a refresh may start. Tree drawing and click hit-testing must use the same scaled
 * coordinates, all derived from a 730 by 625 design size through getRelativeWidth and
 * getRelativeHeight.
 */
using System;
using System.Security.Principal;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Vim25Api;
using System.Management;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Disk_Monitor
{
    public partial class DiskMonitor : System.Windows.Forms.Form
    {
        #region Events
        #region FormLoad_FormClosing_And_TimerTick
        
        /// <summary>
        /// Manual refresh for the selected server only, allowed only when none of its worker
        /// threads is still running, so a click never aborts a fetch that is in progress.
        /// </summary>
        private void refreshPictBox_Click(object sender, System.EventArgs e)
        {
            // Shows the pressed version of the refresh icon as click feedback.
            refreshPictBox.Image = global::Disk_Monitor.Properties.Resources.refresh1_click_15x15;
            if (serverNamesTree.SelectedNode != null)
            {
                // The node Tag holds the server name with domain, which keys every per-server
                // table used below.
                string key = serverNamesTree.SelectedNode.Tag.ToString();
                bool updateRefreshIsPossible = true;

                // A finished disk thread still blocks the refresh when the server is the local
                // machine and the local folder scan thread is alive, so that scan is not cut off.
                if (diskInfoThreadHash.ContainsKey(key))
                {
                    if (((Thread)diskInfoThreadHash[key]).IsAlive)
                        updateRefreshIsPossible = false;
                    else if (((diskInfoClass)diskInfoObjHash[key]) != null && ((diskInfoClass)diskInfoObjHash[key]).DISKDATAOBJ.LOCALHOST && localFolderFileInfoThread != null && localFolderFileInfoThread.IsAlive)
                        updateRefreshIsPossible = false;
                }

                if (hyperVThreadHash.ContainsKey(key))
                {
                    if (((Thread)hyperVThreadHash[key]).IsAlive)
                        updateRefreshIsPossible = false;
                }

                if (vmWareThreadHash.ContainsKey(key))
                {
                    if (((Thread)vmWareThreadHash[key]).IsAlive)
                        updateRefreshIsPossible = false;
                }

                // One live thread in any of the three tables is enough to skip the refresh
                // entirely.
                if (updateRefreshIsPossible)
                {
                    refreshMethod(key, false);
                }
            }
        }

        /// <summary>
        /// Restarts data collection for one server: it resets the status icon, clears the failure
        /// count, stops and forgets any existing worker threads, then marks the request as manual
        /// or automatic before sendConnectionThreads launches new ones. The key must already exist
        /// in connectionDetailsHash.
        /// </summary>
        private void refreshMethod(string serverNameWithDomain, bool autorefresh)
        {
            ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SERVER_IMAGE_INDEX = 1;
            ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).THRESHOLD_REGION = 1;
            // Threshold region 1 and image index 1 select the green Windows icon in
            // selectServerImage, and the tree and header label are repainted so that icon shows
            // while the new fetch runs.
            serverNamesTree.Refresh();
            if (serverNamesTree.SelectedNode != null)
                serverNameLabel.Image = selectServerImage(serverNamesTree.SelectedNode.Tag.ToString());

            connectionDetails temp = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]);
            // FIRST_TIME mirrors NO_DATA, so a server that has never returned data is treated as a
            // first-time connection again.
            if (((connectionDetails)connectionDetailsHash[serverNameWithDomain]).NO_DATA == true)
            {
                temp.FIRST_TIME = true;
            }
            else
            {
                temp.FIRST_TIME = false;
            }
            // Restarting clears the failure count, so failures from earlier attempts do not carry
            // into this one.
            temp.FAIL_COUNT = 0;

            if (diskInfoThreadHash.ContainsKey(serverNameWithDomain))
            {
                Thread refrThread = (Thread)diskInfoThreadHash[serverNameWithDomain];
                // Each worker is interrupted and then aborted; if Interrupt throws
                // ThreadInterruptedException, the catch still aborts the thread.
                try
                {
                    refrThread.Interrupt();
                    refrThread.Abort();
                }
                catch (ThreadInterruptedException)
                {
                    refrThread.Abort();
                }
                // The entry is nulled and removed so the ContainsKey checks in the click and timer
                // handlers no longer see a thread for this server.
                diskInfoThreadHash[serverNameWithDomain] = null;
                diskInfoThreadHash.Remove(serverNameWithDomain);
            }
            if (hyperVThreadHash.ContainsKey(serverNameWithDomain))
            {
                Thread refrThread = (Thread)hyperVThreadHash[serverNameWithDomain];
                try
                {
                    refrThread.Interrupt();
                    refrThread.Abort();
                }
                catch (ThreadInterruptedException)
                {
                    refrThread.Abort();
                }
                hyperVThreadHash[serverNameWithDomain] = null;
                hyperVThreadHash.Remove(serverNameWithDomain);
            }
            if (vmWareThreadHash.ContainsKey(serverNameWithDomain))
            {
                Thread refrThread = (Thread)vmWareThreadHash[serverNameWithDomain];
                try
                {
                    refrThread.Interrupt();
                    refrThread.Abort();
                }
                catch (ThreadInterruptedException)
                {
                    refrThread.Abort();
                }
                vmWareThreadHash[serverNameWithDomain] = null;
                vmWareThreadHash.Remove(serverNameWithDomain);
            }

            ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FROM_FILE = false;
            ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).AUTO_REFRESH = autorefresh;
            ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).REFRESH = !autorefresh;
            // AUTO_REFRESH and REFRESH are set just above to opposite values, so exactly one of
            // them is true when the new threads start: a timer tick gives AUTO_REFRESH true and a
            // button click gives REFRESH true.
            sendConnectionThreads(serverNameWithDomain);
        }

        
        /// <summary>
        /// Draws the separator line under the tab labels in the navigation panel.
        /// </summary>
        private void navigationPanel_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            {
                // The line runs at design height 57, just below the underline bar that the disable
                // methods place at 55 with height 3, across design widths 0 to 544, scaled to the
                // current form size.
                g.DrawLine((new Pen(new SolidBrush(Color.FromArgb(220,220,220)))), new Point(getRelativeWidth(0), getRelativeHeight(57)), new Point(getRelativeWidth(544), getRelativeHeight(57)));
            }
        }


        /// <summary>
        /// Automatic refresh: on each timer tick every top-level server node is checked on its own,
        /// and only servers with no live worker thread are refreshed. For example, if one server's
        /// Hyper-V thread is still running it is skipped this round while the others refresh.
        /// </summary>
        private void refreshTimer_Tick(object sender, System.EventArgs e)
        {
            // With an empty tree nothing happens, and the timer simply fires again after its
            // interval.
            if (serverNamesTree.Nodes.Count != 0)
            {
                foreach (TreeNode node in serverNamesTree.Nodes)
                {
                    string displayName = node.Text;
                    // Same Tag key as in the manual refresh, so both paths share the same thread
                    // tables.
                    string serverNameWithDomain = node.Tag.ToString();
                    Boolean updateRefreshIsPossible = true;

                    if (diskInfoThreadHash.ContainsKey(serverNameWithDomain))
                    {
                        if (((Thread)diskInfoThreadHash[serverNameWithDomain]).IsAlive)
                            updateRefreshIsPossible = false;
                        else if (((diskInfoClass)diskInfoObjHash[serverNameWithDomain]) != null && ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST && localFolderFileInfoThread != null && localFolderFileInfoThread.IsAlive)
                            updateRefreshIsPossible = false;
                    }

                    if (hyperVThreadHash.ContainsKey(serverNameWithDomain))
                    {
                        if (((Thread)hyperVThreadHash[serverNameWithDomain]).IsAlive)
                            updateRefreshIsPossible = false;
                    }

                    if (vmWareThreadHash.ContainsKey(serverNameWithDomain))
                    {
                        if (((Thread)vmWareThreadHash[serverNameWithDomain]).IsAlive)
                            updateRefreshIsPossible = false;
                    }

                    // Passing true marks the refresh as automatic, which refreshMethod stores in
                    // AUTO_REFRESH.
                    if (updateRefreshIsPossible)
                        refreshMethod(serverNameWithDomain, true);
                }
            }
            
        }
        /// <summary>
        /// Sets the status bar text; any exception from the assignment is swallowed, so a failed
        /// status update never reaches the caller.
        /// </summary>
        public void updateStatusMethod(string message)
        {
            try
            {
                statusLabel.Text = message;
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region DataStoreLabel_ServerListPanel_and_ServerNameTree
        
        /// <summary>
        /// Switches the detail area to the datastore tab. It acts only when the datastore label is
        /// enabled, meaning it is not already the current tab, a server is selected, and that
        /// server has VMware data.
        /// </summary>
        private void dataStoreInfoLabel_Click(object sender, System.EventArgs e)
        {
            if (dataStoreLabelEnabled && serverNamesTree.Nodes.Count != 0 && serverNamesTree.SelectedNode != null)
            {
                string key = serverNamesTree.SelectedNode.Tag.ToString();
                dataStoreInfoLabel.ForeColor = Color.Black;
                if (vmWareObjHash.ContainsKey(key))
                {
                    ((connectionDetails)connectionDetailsHash[key]).SELECTED_TAB = 4;
                    // The navigation panel is added and raised before the datastore panel, so both
                    // sit above the other panels in rightPanel.
                    rightPanel.Controls.Add(navigationPanel);
                    navigationPanel.BringToFront();
                    rightPanel.Controls.Add(dataStorePanel);
                    dataStorePanel.BringToFront();
                    
                    // Marks the datastore label as the current tab, so a second click on it is
                    // ignored by the dataStoreLabelEnabled check above.
                    disableDataStoreLabel();

                    // The other tab labels are then made clickable or hidden depending on which
                    // data tables hold this server.
                    if (hyperVObjHash.ContainsKey(key))
                        enableVMLabel();
                    if (vmWareObjHash.ContainsKey(key))
                        enableVMLabel();
                    else
                        VMInfoLabel.Visible = false;

                    if (diskInfoObjHash.ContainsKey(key))
                        enableDriveLabel();
                    else
                        diskInfoLabel.Visible = false;

                    
                    
                    // The folder tab is offered only for the local machine, and only once the
                    // local folder scan thread has been created.
                    if (diskInfoObjHash.ContainsKey(key))
                    {
                        if (((diskInfoClass)diskInfoObjHash[key]).DISKDATAOBJ.LOCALHOST && localFolderFileInfoThread != null)
                        {
                            enableFolderLabel();
                            folderInfoLabel.BringToFront();
                        }
                        else
                            folderInfoLabel.Visible = false;
                    }

                }
            }
        }

        /// <summary>
        /// Makes the drive tab clickable and shifts the VM and datastore labels to the second and
        /// third slots, at design widths 110 and 200.
        /// </summary>
        private void enableDriveLabel()
        {
            VMInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            dataStoreInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            driveInfoLabelEnabled = true;
            // The enable methods set Tag 0 and gray text for a clickable tab; the disable methods
            // set Tag 1 and black text for the current tab.
            diskInfoLabel.Tag = 0;
            diskInfoLabel.ForeColor = SystemColors.GrayText;
            diskInfoLabel.Visible = true;            
        }

        /// <summary>
        /// Makes the datastore tab clickable. It takes the second slot at 110 when the server has
        /// no disk data, and the third slot at 200 when the drive tab occupies the first slot.
        /// </summary>
        private void enableDataStoreLabel()
        {
            if (!diskInfoObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                dataStoreInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            else
                dataStoreInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            dataStoreLabelEnabled = true;
            dataStoreInfoLabel.Tag = 0;
            dataStoreInfoLabel.ForeColor = SystemColors.GrayText;
            dataStoreInfoLabel.Visible = true;           
        }

        /// <summary>
        /// Makes the folder tab clickable. It goes to 110 with no VM data, to 200 for Hyper-V, and
        /// to 325 for VMware, leaving room for the datastore tab. Hyper-V is checked first, so a
        /// server in both tables gets 200.
        /// </summary>
        private void enableFolderLabel()
        {   
            if (!hyperVObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()) && !vmWareObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            else if (hyperVObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            else if (vmWareObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(325), getRelativeHeight(40));
            folderLabelEnabled = true;
            folderInfoLabel.Tag = 0;
            folderInfoLabel.ForeColor = SystemColors.GrayText;
            folderInfoLabel.Visible = true;
        }

        /// <summary>
        /// Makes the VM tab clickable. It takes the first slot at 10 when there is no disk data,
        /// otherwise the second at 110, and it also moves the folder label using the same Hyper-V
        /// and VMware rule as enableFolderLabel.
        /// </summary>
        private void enableVMLabel()
        {
            if (!diskInfoObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                VMInfoLabel.Location = new Point(getRelativeWidth(10), getRelativeHeight(40));
            else
                VMInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));

            if (hyperVObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            else if (vmWareObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(325), getRelativeHeight(40));
            VMLabelEnabled = true;
            VMInfoLabel.Tag = 0;
            VMInfoLabel.ForeColor = SystemColors.GrayText;
            VMInfoLabel.Visible = true;
        }

        /// <summary>
        /// Marks the drive tab as current. It lays out the VM and datastore labels as
        /// enableDriveLabel does, and moves the underline bar beneath the drive label.
        /// </summary>
        private void disableDriveLabel()
        {
            VMInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            dataStoreInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            driveInfoLabelEnabled = false;
            diskInfoLabel.Tag = 1;
            // The underline is inset 4 pixels from the label's left edge and drawn 8 pixels
            // narrower, so it is centred under the text. For example, a 60 px label gets a 52 px
            // bar starting 4 px in.
            underLinePanel.Location = new Point(diskInfoLabel.Bounds.Left + 4, getRelativeHeight(55));
            underLinePanel.Size = new Size(diskInfoLabel.Width - 8, getRelativeHeight(3));            
            diskInfoLabel.ForeColor = Color.Black;
            diskInfoLabel.Visible = true;            
        }

        /// <summary>
        /// Marks the datastore tab as current, using the same slot rule as enableDataStoreLabel,
        /// and moves the underline beneath it.
        /// </summary>
        private void disableDataStoreLabel()
        {
            if (!diskInfoObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                dataStoreInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            else
                dataStoreInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            dataStoreLabelEnabled = false;
            dataStoreInfoLabel.Tag = 1;
            // The underline is positioned from the label's Bounds after the Location change above,
            // so the label must be moved first.
            underLinePanel.Location = new Point(dataStoreInfoLabel.Bounds.Left + 4, getRelativeHeight(55));
            underLinePanel.Size = new Size(dataStoreInfoLabel.Width - 8, getRelativeHeight(3));            
            dataStoreInfoLabel.ForeColor = Color.Black;
            dataStoreInfoLabel.Visible = true;           
        }

        /// <summary>
        /// Marks the folder tab as current, placing it by the same Hyper-V and VMware rule as
        /// enableFolderLabel and putting the underline beneath it.
        /// </summary>
        private void disableFolderLabel()
        {   
            if (!hyperVObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()) && !vmWareObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            else if (hyperVObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(200), getRelativeHeight(40));
            else if (vmWareObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                folderInfoLabel.Location = new Point(getRelativeWidth(325), getRelativeHeight(40));
            folderLabelEnabled = false;
            folderInfoLabel.Tag = 1;
            underLinePanel.Location = new Point(folderInfoLabel.Bounds.Left + 4, getRelativeHeight(55));
            underLinePanel.Size = new Size(folderInfoLabel.Width - 8, getRelativeHeight(3));           
            folderInfoLabel.ForeColor = Color.Black;
            folderInfoLabel.Visible = true;
        }

        /// <summary>
        /// Marks the VM tab as current at slot 10 or 110, depending on disk data, and puts the
        /// underline beneath it.
        /// </summary>
        private void disableVMLabel()
        {
            if (!diskInfoObjHash.ContainsKey(serverNamesTree.SelectedNode.Tag.ToString()))
                VMInfoLabel.Location = new Point(getRelativeWidth(10), getRelativeHeight(40));
            else
                VMInfoLabel.Location = new Point(getRelativeWidth(110), getRelativeHeight(40));
            VMLabelEnabled = false;
            VMInfoLabel.Tag = 1;
            underLinePanel.Location = new Point(VMInfoLabel.Bounds.Left + 4, getRelativeHeight(55));
            underLinePanel.Size = new Size(VMInfoLabel.Width - 8, getRelativeHeight(3));
            VMInfoLabel.ForeColor = Color.Black;            
            VMInfoLabel.Visible = true;
        }

        /// <summary>
        /// Draws the divider on the server list panel at a fixed x of 179 from y 0 to 425, in raw
        /// pixels and not scaled like the other drawing.
        /// </summary>
        private void serverListPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawLine((new Pen(new SolidBrush(Color.Gainsboro))), new Point(179, 0), new Point(179, 425));
        }

        /// <summary>
        /// Selection changes are handled by afterSelectionMethod, and any exception it throws is
        /// swallowed so a failed update cannot break tree selection.
        /// </summary>
        private void serverNamesTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                afterSelectionMethod();
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Allows only digits and control keys such as Backspace in the port box; setting Handled
        /// discards any other typed character.
        /// </summary>
        private void PortTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Owner-draws each server row: the highlight for the selected node, the name truncated to
        /// fit with the full name as tooltip, a delete icon at the right and a status icon at the
        /// left. serverNamesTree_NodeMouseClick hit-tests the delete icon with the same offsets, so
        /// the two must change together.
        /// </summary>
        private void serverNamesTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                var g = e.Graphics;
                {
                    // DrawDefault false means nothing of the standard node rendering is used;
                    // everything visible comes from this handler.
                    e.DrawDefault = false;
                    TreeNode treeNode = e.Node;
                    Rectangle rect = new Rectangle(e.Bounds.X, e.Node.Bounds.Y, serverNamesTree.Width, e.Node.Bounds.Height);
                    Rectangle crect ;
                    // With more than 14 nodes the text box is 17 design units narrower, the same
                    // extra shift applied to the delete icon below (37 instead of 20).
                    if (serverNamesTree.Nodes.Count <= 14)
                        crect = new Rectangle(e.Bounds.X + getRelativeWidth(35), (e.Node.Bounds.Y) + ((e.Node.Bounds.Height - getRelativeHeight(17))) / 2, serverNamesTree.Width - getRelativeWidth(55), getRelativeHeight(17));
                    else
                        crect = new Rectangle(e.Bounds.X + getRelativeWidth(35), (e.Node.Bounds.Y) + ((e.Node.Bounds.Height - getRelativeHeight(17))) / 2, serverNamesTree.Width - getRelativeWidth(72), getRelativeHeight(17));
                    Rectangle imrect = new Rectangle(e.Bounds.X, e.Node.Bounds.Y, getRelativeWidth(20), e.Node.Bounds.Height);
                    Image serverStatusImage = selectServerImage(e.Node.Tag.ToString());

                    if (e.Node == serverNamesTree.SelectedNode)
                    {
                        // Both gradient colours are the same light gray, so the selected row gets
                        // a solid fill across the full tree width.
                        LinearGradientBrush LGB = new LinearGradientBrush(rect, Color.FromArgb(220, 220, 220), Color.FromArgb(220,220,220), LinearGradientMode.Vertical);
                        g.FillRectangle(LGB, rect);
                        // The name is cut to the text box width. If that changes it, the full name
                        // is stored as the tooltip so the user can still read it.
                        string tempNodeString = getStringAfterTruncating(e.Node.Text, new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), crect.Width);
                        g.DrawString(tempNodeString, new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), Brushes.Black, crect);
                        if ((string.Compare(tempNodeString, e.Node.Text.ToString())) != 0)
                        {
                            e.Node.ToolTipText = e.Node.Text;
                        }

                    }
                    else
                    {
                        string tempNodeString = getStringAfterTruncating(e.Node.Text, new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), crect.Width);
                        g.DrawString(tempNodeString, new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), Brushes.Black, crect);
                        if ((string.Compare(tempNodeString, e.Node.Text.ToString())) != 0)
                        {
                            e.Node.ToolTipText = e.Node.Text;
                        }
                        
                    }

                    // The delete icon is centred in the row for a 14-unit height and placed 20 or
                    // 37 design units from the right edge, depending on the node count.
                    if (serverNamesTree.Nodes.Count <= 14)
                        g.DrawImage(global::Disk_Monitor.Properties.Resources.Delete_Icon_Enable, serverNamesTree.Width - getRelativeWidth(20), e.Node.Bounds.Y + ((e.Node.Bounds.Height - getRelativeHeight(14)) / 2));
                    else
                        g.DrawImage(global::Disk_Monitor.Properties.Resources.Delete_Icon_Enable, serverNamesTree.Width - getRelativeWidth(37), e.Node.Bounds.Y + ((e.Node.Bounds.Height - getRelativeHeight(14)) / 2));
                    // The status icon from selectServerImage sits at design x 10, centred for a
                    // 20-unit height.
                    g.DrawImage(serverStatusImage, getRelativeWidth(10), (e.Node.Bounds.Y) + (e.Node.Bounds.Height - getRelativeHeight(20)) / 2);
                }
            }
            catch (Exception ex)
            {
                // Drawing failures are reported to the user through CustomMessage, not thrown from
                // the paint event.
                CustomMessage(ex.Message.ToString() + "Exception in drawNode Maintree");
            }
        }

        /// <summary>
        /// Picks a 16x16 status icon from two values in the server's connectionDetails:
        /// THRESHOLD_REGION gives the colour (1 green, 2 orange, 3 red, anything else green) and
        /// SERVER_IMAGE_INDEX the platform (1 Windows, 2 Hyper-V, 3 VMware, anything else Windows).
        /// For example, region 2 with index 3 gives VWare_orange_16x16. The key must be present in
        /// connectionDetailsHash.
        /// </summary>
        private Image selectServerImage(string serverNameWithDomain)
        {
            Image tempImage;

            int thresholdRegion = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).THRESHOLD_REGION;
            switch (thresholdRegion)
            {
                case 1:
                    int index1 = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SERVER_IMAGE_INDEX;
                    switch (index1)
                    {
                        case 1:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_green_16x16;
                            break;
                        case 2:
                            tempImage = global::Disk_Monitor.Properties.Resources.HyperV_green_16x16;
                            break;
                        case 3:
                            tempImage = global::Disk_Monitor.Properties.Resources.VWare_green_16x16;
                            break;
                        default :
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_green_16x16;
                            break;
                    }

                    break;

                case 2:
                    int index2 = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SERVER_IMAGE_INDEX;
                    switch (index2)
                    {
                        case 1:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_orange_16x16;
                            break;
                        case 2:
                            tempImage = global::Disk_Monitor.Properties.Resources.HyperV_orange_16x16;
                            break;
                        case 3:
                            tempImage = global::Disk_Monitor.Properties.Resources.VWare_orange_16x16;
                            break;
                        default:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_orange_16x16;
                            break;
                    }
                    break;

                case 3:
                    int index3 = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SERVER_IMAGE_INDEX;
                    switch (index3)
                    {
                        case 1:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_red_16x16;
                            break;
                        case 2:
                            tempImage = global::Disk_Monitor.Properties.Resources.HyperV_red_16x16;
                            break;
                        case 3:
                            tempImage = global::Disk_Monitor.Properties.Resources.VWare_red_16x16;
                            break;
                        default:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_red_16x16;
                            break;
                    }
                    break;

                default:
                    int index4 = ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SERVER_IMAGE_INDEX;
                    switch (index4)
                    {
                        case 1:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_green_16x16;
                            break;
                        case 2:
                            tempImage = global::Disk_Monitor.Properties.Resources.HyperV_green_16x16;
                            break;
                        case 3:
                            tempImage = global::Disk_Monitor.Properties.Resources.VWare_green_16x16;
                            break;
                        default:
                            tempImage = global::Disk_Monitor.Properties.Resources.Windows_green_16x16;
                            break;
                    }
                    break; 
            }
            return tempImage;
        }

        /// <summary>
        /// Shortens text to fit a pixel width, adding "..." when it is cut. Text that already fits
        /// is returned unchanged. Otherwise one character is dropped, the width budget is reduced
        /// by a scaled 6 units to leave room for the ellipsis, and characters are removed from the
        /// end until the measured width fits. For example, 120 px of text with a 100 px limit at
        /// scale 1 is cut until it measures at most 94 px.
        /// </summary>
        public string getStringAfterTruncating(string tempString, Font userFont, int truncateToWidth)
        {
            Size strSize = TextRenderer.MeasureText(tempString, userFont);
            if (strSize.Width > truncateToWidth)
            {
                tempString = tempString.Substring(0, (tempString.Length) - 1);
                truncateToWidth = truncateToWidth - (getRelativeWidth(6));
                while (TextRenderer.MeasureText(tempString, userFont).Width > truncateToWidth)
                {
                    tempString = tempString.Substring(0, (tempString.Length) - 1);
                }
                tempString = tempString + "...";
                return tempString;
            }
            else
                return tempString;
        }

        /// <summary>
        /// Scales a design x value to the current form, where 730 is the design width: the result
        /// is w * formWidth / 730, rounded. For example, with formWidth 1095 the factor is 1.5, so
        /// 20 becomes 30 and 37 becomes 55.5, which Convert.ToInt32 rounds to the even value 56.
        /// </summary>
        public int getRelativeWidth(int w)
        {
            double temp;
            double tempFW = Convert.ToDouble(formWidth);
            temp = (Convert.ToDouble(tempFW / 730));
            double tempRelativeW = temp * w;
            return Convert.ToInt32(tempRelativeW);
        }

        /// <summary>
        /// Scales a design y value the same way against a design height of 625. For example, with
        /// formHeight 750 the factor is 1.2, so 55 becomes 66.
        /// </summary>
        public int getRelativeHeight(int h)
        {
            double temp;
            double tempFH = Convert.ToDouble(formHeight);
            temp = (Convert.ToDouble(tempFH / 625));
            double tempRelativeH = temp * h;
            return Convert.ToInt32(tempRelativeH);
        }

        /// <summary>
        /// Validates and applies the settings panel values. The checks run in order and only the
        /// first failure is reported. Valid values restart the refresh timer and, when a threshold
        /// changed, re-evaluate every server's status colour before saving. Invalid values are
        /// replaced with the settings currently in effect.
        /// </summary>
        private void settingsSaveButton_Click(object sender, System.EventArgs e)
        {
            if (settingsPanel.Visible == true)
            {
                bool validSettings = true;
                // Inputs longer than 18 characters are rejected first. Any 18-digit number is far
                // below the 20-digit limit of UInt64, so the conversions below cannot overflow on
                // digit input.
                if (refreshIntervalTextBox.Text.Trim().Length > 18 || warningTextBox.Text.Trim().Length > 18 || criticalTextBox.Text.Trim().Length > 18)
                {
                    validSettings = false;
                    CustomMessage("Enter a value less than 100");
                }
                else if (refreshIntervalTextBox.Text.Trim().Equals(string.Empty))
                {
                    validSettings = false;
                    CustomMessage("Enter refresh interval");
                }
                else if (warningTextBox.Text.Trim().Equals(string.Empty))
                {
                    validSettings = false;
                    CustomMessage("Enter warning threshold");
                }
                else if (criticalTextBox.Text.Trim().Equals(string.Empty))
                {
                    validSettings = false;
                    CustomMessage("Enter critical threshold");
                }
                else if (Convert.ToUInt64(refreshIntervalTextBox.Text.Trim()) < 5 || Convert.ToUInt64(refreshIntervalTextBox.Text.Trim()) > 100)
                {
                    validSettings = false;
                    CustomMessage("Enter refresh interval between 5 and 100 mins");
                }
                else if (Convert.ToUInt64(warningTextBox.Text.Trim()) < 0 || Convert.ToUInt64(warningTextBox.Text.Trim()) > 100)
                {
                    validSettings = false;
                    CustomMessage("Enter warning threshold between 0 and 100");
                }
                else if (Convert.ToUInt64(criticalTextBox.Text.Trim()) < 0 || Convert.ToUInt64(criticalTextBox.Text.Trim()) > 100)
                {
                    validSettings = false;
                    CustomMessage("Enter crtitical threshold between 0 and 100");
                }
                else if (Convert.ToUInt64(warningTextBox.Text.Trim()) >= Convert.ToUInt64(criticalTextBox.Text.Trim()))
                {
                    validSettings = false;
                    CustomMessage("Critical threshold should be greater than warning threshold");
                }

                if (validSettings)
                {
                    // The timer is stopped before the interval changes and restarted afterwards,
                    // so the new period counts from now. Minutes become milliseconds, so 15 gives
                    // 15 * 60 * 1000 = 900000.
                    refreshTimer.Stop();
                    refreshTimer.Interval = Convert.ToInt16(refreshIntervalTextBox.Text.Trim()) * 60 * 1000;
                    refreshTimer.Start();
                    autoRefreshLabel.Focus();
                    settingsPanel.Visible = false;
                    
                    // Status colours are recomputed only when a threshold actually changed.
                    if (Convert.ToUInt64(warningTextBox.Text.Trim()) != warningThreshold || Convert.ToUInt64(criticalTextBox.Text.Trim()) != criticalThreshold)
                    {
                        warningThreshold = Convert.ToUInt64(warningTextBox.Text.Trim());
                        criticalThreshold = Convert.ToUInt64(criticalTextBox.Text.Trim());
                        foreach (TreeNode node in serverNamesTree.Nodes)
                        {
                            ((connectionDetails)connectionDetailsHash[node.Tag.ToString()]).THRESHOLD_REGION = 1;
                            setThresholdRegionForDisk(node.Tag.ToString());
                            setThresholdRegionForDataStore(node.Tag.ToString());
                        }
                        // The tree and header label are repainted so recoloured icons show at
                        // once.
                        serverNamesTree.Refresh();
                        if (serverNamesTree.SelectedNode != null)
                            serverNameLabel.Image = selectServerImage(serverNamesTree.SelectedNode.Tag.ToString());
                    }
                        
                    // Settings are written out only after all checks pass.
                    writeToFile();
                    // With at least one server the main panels return; with none, the add-server
                    // panel is shown so a server can be entered.
                    if (connectionDetailsHash.Count != 0)
                    {
                        refreshPictBox.Visible = true;
                        reportPictBox.Visible = true;
                        rightPanel.Show();
                        serverListPanel.Show();
                        serverNamesTree.Focus();
                    }
                    else
                    {
                        refreshPictBox.Visible = false;
                        reportPictBox.Visible = false;
                        ServerNameTextBox.Show();
                        addServerPanel.Visible = true;
                        ServerNameTextBox.Focus();
                    }
                }
                else
                {
                    // The textboxes are reset from the live settings, with the interval converted
                    // back from milliseconds (900000 / 60000 shows 15).
                    refreshIntervalTextBox.Text = ((refreshTimer.Interval) / (60000)).ToString();
                    warningTextBox.Text = warningThreshold.ToString();
                    criticalTextBox.Text = criticalThreshold.ToString();
                    refreshIntervalTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Closes the settings panel without applying anything and returns to the main view, or to
        /// the add-server panel when no servers exist.
        /// </summary>
        private void settingsCancelButton_Click_1(object sender, System.EventArgs e)
        {
            addServerNameLabel.Focus();
            settingsPanel.Visible = false;
            if (connectionDetailsHash.Count != 0)
            {
                refreshPictBox.Visible = true;
                reportPictBox.Visible = true;
                rightPanel.Show();
                serverListPanel.Show();
                serverNamesTree.Focus();
            }
            else
            {
                refreshPictBox.Visible = false;
                reportPictBox.Visible = false;
                // With no servers, the add-server cancel button is disabled, so the add-server
                // panel cannot be dismissed.
                addServerCancelButton.Enabled = false;
                ServerNameTextBox.Show();
                addServerPanel.Visible = true;
                ServerNameTextBox.Focus();
            }
        }

        /// <summary>
        /// Shows a modal customMessageBox in the current colour scheme and returns how it was
        /// closed. The caller in this file treats DialogResult.OK as confirmation.
        /// </summary>
        public DialogResult CustomWarning(string msg)
        {
            customMessageBox msgObj = new customMessageBox();                
            msgObj.setText(msg, colorCode);                                                           
            msgObj.AdjustButtonsPosition(1);
            // ShowDialog blocks until the box closes, so DialogResult is final when read on the
            // next line.
            msgObj.ShowDialog();

            return msgObj.DialogResult;        
        }
        /// <summary>
        /// Handles left clicks on a server row: a click inside the drawn delete icon asks for
        /// confirmation and then deletes the server on a new thread, and any other left click
        /// inside the row selects the node. Right clicks do nothing.
        /// </summary>
        private void serverNamesTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                bool isOnCloseImage = false;
                // The hit box matches the icon drawn in serverNamesTree_DrawNode: 14 design units
                // wide starting 20 (or 37 with more than 14 nodes) from the right edge, and 14
                // high centred in the row. For example, at scale 1 with a 180 px tree and a 30 px
                // row at Y 0, it covers x 160 to 174 and y 8 to 22.
                if (serverNamesTree.Nodes.Count <= 14)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        if (e.Location.X >= serverNamesTree.Width - (getRelativeWidth(20)))
                        {
                            if (e.Location.X <= (serverNamesTree.Width - (getRelativeWidth(20))) + getRelativeWidth(14))
                            {
                                if (e.Location.Y>=e.Node.Bounds.Y + ((e.Node.Bounds.Height - getRelativeHeight(14))) / 2)
                                {
                                    if (e.Location.Y <= e.Node.Bounds.Y + ((e.Node.Bounds.Height - getRelativeHeight(14))) / 2 + getRelativeHeight(14))
                                    {
                                        isOnCloseImage = true;
                                    }
                                }
                            }
                        }
                    }

                    if (!isOnCloseImage && e.Button == MouseButtons.Left)
                    {
                        if (e.Location.X >= (getRelativeWidth(0)))
                        {
                            if (e.Location.X <= (getRelativeWidth(serverNamesTree.Width - 20)))
                            {
                                isOnCloseImage = false;
                            }
                        }
                    }

                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        if (e.Location.X >= serverNamesTree.Width - (getRelativeWidth(37)))
                        {
                            if (e.Location.X <= (serverNamesTree.Width - (getRelativeWidth(37))) + getRelativeWidth(14))
                            {
                                if (e.Location.Y >= e.Node.Bounds.Y + ((e.Node.Bounds.Height - getRelativeHeight(14))) / 2)
                                {
                                    if (e.Location.Y <= e.Node.Bounds.Y + ((e.Node.Bounds.Height - getRelativeHeight(14))) / 2 + getRelativeHeight(14))
                                    {
                                        isOnCloseImage = true;
                                    }
                                }
                            }
                        }
                    }

                    if (!isOnCloseImage && e.Button == MouseButtons.Left)
                    {
                        if (e.Location.X >= (getRelativeWidth(0)))
                        {
                            if (e.Location.X <= (getRelativeWidth(serverNamesTree.Width - 37)))
                            {
                                isOnCloseImage = false;
                            }
                        }
                    }
                }
                
                if (isOnCloseImage)
                {
                    if(CustomWarning("This operation will delete the server " + e.Node.Text + ".\nDo you want to continue?") == DialogResult.OK)
                    {
                        // The deletion runs on a separate thread with the clicked node captured,
                        // so this click handler returns without waiting for deleteServerMethod.
                        Thread closethread = new Thread(delegate () 
                        {
                            deleteServerMethod(e.Node);
                        });
                        closethread.Start();
                    }
                        
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A click elsewhere in the row sets the selection explicitly, which raises
                    // AfterSelect and so runs afterSelectionMethod.
                    if (e.Location.X >= (getRelativeWidth(0)))
                    {
                        if (e.Location.X <= (getRelativeWidth(serverNamesTree.Width - 20)))
                        {
                            serverNamesTree.SelectedNode = e.Node;
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Click-handling failures are shown to the user through CustomMessage and not
                // thrown from the event.
                CustomMessage(ex.Message.ToString() + "Exception in NodeMouseClick Maintree");
            }
        }
        #endregion
    }
}
