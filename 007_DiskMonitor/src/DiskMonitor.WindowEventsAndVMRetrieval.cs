/*
 * Handles the monitor window's own controls (custom close, help and minimise images, header-drag
 * moving and drive-label clicks) and fetches virtualisation host data. Clicking a drive label
 * either redraws from folder data cached on the server's disk object or starts a background thread
 * to collect it. Hyper-V and VMware hosts are queried into new objects that replace any earlier
 * entry in their per-server hashtables. The file also shows modal messages marshalled onto the UI
 * thread, sizes directories recursively into a shared `size` field and builds the datastore pie
 * chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Web.Services;
using System.Windows.Forms;
using ChartDirector;

namespace Disk_Monitor
{
    //The class has components of Windows forms
    public partial class DiskMonitor : System.Windows.Forms.Form
    {
        #region Private constant variables
        /// <summary>
        /// Matches CustomMessage's signature so a worker thread can hand the message to the UI
        /// thread through Invoke.
        /// </summary>
        private delegate void forMessagebox(string msg);
        #endregion

        #region Private Utility variables
        private void minimizeButtonPictBox_MouseLeave(object sender, System.EventArgs e)
        {
            minimizeButtonPictBox.Image = Properties.Resources.min_default;
        }

        private void closeButtonPictBox_Click(object sender, System.EventArgs e)
        {
            closeButtonPictBox.Image = Properties.Resources.close_click;
            //stop the running threads and close the application
            Thread stopAppThread;
            // Each connection gets its own thread running stopAllThreads; none are joined, so the
            // form closes without waiting for them to finish.
            foreach (string key in connectionDetailsHash.Keys)
            {
                stopAppThread = new Thread(() => stopAllThreads(key));
                stopAppThread.Start();
            }

            //stop the AD rotator
            try
            {
                OpManagerAdTimer.Stop();
                if (OpMAdRotatorthread.IsAlive)
                    OpMAdRotatorthread.Abort();
            }
            catch (Exception) { /* No handling required*/ }
            this.Close();
            // After this form closes, whichever form is then active (for example another open
            // window) is closed too.
            if (Form.ActiveForm != null)
            {
                Form.ActiveForm.Close();
            }
        }

        private void closeButtonPictBox_MouseEnter(object sender, System.EventArgs e)
        {
            closeButtonPictBox.Image = Properties.Resources.close_rollover;
        }

        private void closeButtonPictBox_MouseLeave(object sender, System.EventArgs e)
        {
            closeButtonPictBox.Image = Properties.Resources.close_default;
        }

        private void helpButtonPictBox_Click(object sender, System.EventArgs e)
        {
            helpButtonPictBox.Image = Properties.Resources.help_click;
            // Process.Start throws Win32Exception when no program can open the link; the user gets
            // a modal message instead of a crash.
            try
            {
                System.Diagnostics.Process.Start(@"http://www.welrerel.com/disk-monitor-lite/documents.html");
            }
            catch (Win32Exception)
            {
                CustomMessage("Error in launching the browser");
            }
        }


        private void helpButtonPictBox_MouseEnter(object sender, System.EventArgs e)
        {
            helpButtonPictBox.Image = Properties.Resources.help_rollover;
        }

        private void helpButtonPictBox_MouseLeave(object sender, System.EventArgs e)
        {
            helpButtonPictBox.Image = Properties.Resources.help_default;
        }

        public void diskNameLabel_Click(object sender, System.EventArgs e)
        {
            // Runs only when a folder thread has been created and is not running, panel1's Tag is
            // true and a server node is selected. The node's Tag holds the server key used in
            // diskInfoObjHash and connectionDetailsHash.
            if (localFolderFileInfoThread != null && (bool)panel1.Tag && serverNamesTree.SelectedNode != null && !localFolderFileInfoThread.IsAlive)
            {
                string serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();

                //get the selected label text ( the drive name)
                ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.SELECTEDDRIVE = (sender as Control).Text;
                ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH = ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.SELECTEDDRIVE + @"\";

                //if the current path details are already stores, then populate from there
                if (((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA.ContainsKey(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH))
                {
                    // A path already in STOREDFOLDERDATA is redrawn from memory: path bar, drive
                    // labels, then the folder chart, and finally the selection highlight. Nothing
                    // is fetched again.
                    FolderChartDataClass folderChartData = ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH];
                    customPath(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH, serverNameWithDomain);
                    initialiseDriveLabels(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
                    populateDriveLabels(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
                    populateFolderChartMethod(folderChartData, string.Empty, 100,false);
                    selectLabel(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ);
                }
                else
                {
                    //otherwise first select the lable...and retrieve the data
                    selectLabel(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ); 
                    if (localFolderFileInfoThread != null && localFolderFileInfoThread.IsAlive)
                    {
                        // Interrupt wakes a sleeping thread; if that raises
                        // ThreadInterruptedException here, Abort is still attempted in the catch.
                        try
                        {
                            localFolderFileInfoThread.Interrupt();
                            localFolderFileInfoThread.Abort();
                        }
                        catch (ThreadInterruptedException)
                        {
                            //if the thread is sleeping then kill the thread
                            localFolderFileInfoThread.Abort();
                        }
                    }
                    try
                    {
                        ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).REFRESH = false;
                        localFolderFileInfoThread = new Thread(() => getLocalFolderInfo(serverNameWithDomain));
                        localFolderFileInfoThread.Name = "FolderInfoThread";
                        localFolderFileInfoThread.Start();
                    }
                    catch (Exception) { }
                }
            }
        }
        #endregion
        #region User method
        /// <summary>
        /// Walks every circle label of the disk object. The one whose text equals SELECTEDDRIVE is
        /// filled with the highlight colour and all others are unfilled, so at most the matching
        /// label stays highlighted.
        /// </summary>
        public void selectLabel(diskInfoDataClass diskInfoDataClass)
        {
            //select the drive - color it 
            Color customColor = Color.FromArgb(126, 192, 208);

            for(int i=0;i< diskInfoDataClass.DISK_CIRCLELABELS.Count;i++)    
            {
                circleLabel label =  diskInfoDataClass.DISK_CIRCLELABELS[i];
                if (label.Text.Equals(diskInfoDataClass.SELECTEDDRIVE))
                {
                    label.FillLabel(customColor);
                    diskInfoDataClass.SELECTEDDRIVE = label.Text;
                }
                else
                {
                    label.DeFillLabel(customColor);
                }
            }
        }
        #endregion
        #region Window Events
        private void headerPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                // mousex and mousey hold the cursor's offset inside the form from MouseDown.
                // Example: Left 100 and cursor X 250 give mousex 150; moving the cursor to 300
                // puts Left at 150.
                this.Left = (Cursor.Position.X - mousex);
                this.Top = (Cursor.Position.Y - mousey);
            }
        }

        private void headerPanel_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        /// <summary>
        /// Records the drag start; MouseMove repositions the form only while drag is true, and
        /// MouseUp ends it.
        /// </summary>
        private void headerPanel_MouseDown(object sender, MouseEventArgs e)
        {

            drag = true;
            mousex = Cursor.Position.X - this.Left;
            mousey = Cursor.Position.Y - this.Top;

        }

        private void refreshPictBox_MouseEnter(object sender, EventArgs e)
        {
            refreshPictBox.Image = Properties.Resources.refresh1_click_15x15;
        }
        private void communityLabel_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(@"http://pitstop.welrerel.com?plink=diskmonitor");
            }
            catch (Win32Exception)
            {
                CustomMessage("Error in launching the browser on click of community button");
            }
        }
        #endregion
        #region Custom method
        /// <summary>
        /// When called from a non-UI thread, Invoke reruns this method on the UI thread and blocks
        /// the caller until the modal box is closed. On the UI thread the box is built with the
        /// form's colourCode and shown with ShowDialog.
        /// </summary>
        public void CustomMessage(string msg)
        {
            if (this.InvokeRequired)
            {
                //have to invoke this method
                forMessagebox d = new forMessagebox(CustomMessage);
                this.Invoke(d, new object[] { msg });
            }
            else
            {
                customMessageBox customMessageBox = new customMessageBox();
                customMessageBox.setText(msg, colorCode);
                customMessageBox.AdjustButtonsPosition(0);
                customMessageBox.ShowDialog();
            }
        }
        #endregion
        #region Common methods

        /// <summary>
        /// Adds every file length under the directory into the shared field `size` and returns that
        /// field. The total therefore includes whatever `size` held before, so callers must reset
        /// it before sizing a new folder. The recursive calls' return values are ignored because
        /// each call adds into the same field.
        /// </summary>
        private double GetDirectorySize(DirectoryInfo directory)
        {
            FileAttributes attributes = File.GetAttributes(directory.FullName);
            // Reparse points such as junctions and symbolic links are not followed; such a
            // directory adds nothing and the current total is returned.
            if ((attributes & FileAttributes.ReparsePoint) == 0)    
            {
                try
                {
                    // Only this level's files are summed here; deeper levels come from the
                    // recursion below.
                    double fileSize = directory.EnumerateFiles("*", SearchOption.TopDirectoryOnly).Sum(p => p.Length);
                    size = size + fileSize;
                    foreach (DirectoryInfo subdirectories in directory.EnumerateDirectories())
                    {
                        GetDirectorySize(subdirectories);
                    }
                }
                catch (UnauthorizedAccessException) { /* No handling required*/ }
                catch (PathTooLongException) { /* No handling required*/ }
            }
            return size;
        }
        #endregion
        //Methods for gettting data for HYPERV Servers
        #region HVOperations Methods
        
        //Get the hyper v details
        public void setHyperVData(HyperVClass hyperVObj)
        {
            hyperVObj.setHyperVDetails();
        }

        /// <summary>
        /// Returns false without touching any table when validateHyperV fails. On success a new
        /// HyperVClass is filled and stored under serverWithDomain. An entry for serverWithDomain
        /// must already exist in connectionDetailsHash, since its FIRST_TIME flag is read.
        /// </summary>
        public bool retrieveHyperVData(string serverWithDomain,string user,string domain,string password)
        {
            string serverName = serverWithDomain;
            // A non-empty domain means the key has the form domain\server, so index 1 is the bare
            // host. Example: "CORP\host1" gives "host1".
            if (!(domain.Equals(String.Empty)))
                serverName = serverName.Split('\\')[1];
            updateStatusMethod("Checking Hyper V for " + serverName + "...");
            bool ret = false;
            if (validateHyperV(serverName, user, domain, password))
            {
                if (((connectionDetails)connectionDetailsHash[serverWithDomain]).FIRST_TIME)
                {
                    updateStatusMethod("Retrieving hyper V Details for " + serverName + "...");
                }
                else
                {
                    updateStatusMethod("Refreshing hyper V Details for " + serverName + "...");
                }

                // Incremented on every successful validation, refreshes of the same server
                // included.
                noOfHyperVServers++; 
                HyperVClass hyperVObj = new HyperVClass();
                hyperVObj.updateStatusEvent += updateStatusMethod;
                hyperVObj.HVDATAOBJ.HYPERV_SERVERNAME = serverName;
                hyperVObj.HVDATAOBJ.HYPERV_USERNAME = user;
                hyperVObj.HVDATAOBJ.HYPERV_DOMAIN = domain;
                hyperVObj.HVDATAOBJ.HYPERV_PASSWORD = password;
                setHyperVData(hyperVObj);
           
                // Hashtable.Add throws on a duplicate key, so an earlier object for this server is
                // removed before the new one is stored.
                if(hyperVObjHash.ContainsKey(serverWithDomain))
                {
                    hyperVObjHash[serverWithDomain] = null; //clean the object
                    hyperVObjHash.Remove(serverWithDomain); //remove from the hashtable
                }
                                
                hyperVObjHash.Add(serverWithDomain, hyperVObj); //store the class object in the hashtable
                ret = true;
            }
            return ret;
        }
        #endregion
        #region VMOperations Methods

        public bool retrieveVMWareData(string serverWithDomain, string user,int port, string password)
        {
            string serverName = serverWithDomain;
            // Unlike the Hyper-V path, the split depends on a backslash being present rather than
            // on a domain argument.
            if (serverName.Contains('\\'))
                serverName = serverName.Split('\\')[1];
            updateStatusMethod("Checking VM Ware for " + serverName + "...");
            bool ret = false;
            VMWareClass vmObj = new VMWareClass();
            vmObj.setHostDetails(serverWithDomain,serverName, port, user, password);
            // Both handlers are attached before loadData so errors and status updates raised
            // during the load reach the form.
            vmObj.setVMErrorMessage += vmObj_setVMErrorMessage;
            vmObj.updateStatusEvent += updateStatusMethod;
            ret=vmObj.loadData();
            if (ret)
            {
                if (((connectionDetails)connectionDetailsHash[serverWithDomain]).FIRST_TIME)
                {
                    updateStatusMethod("Retrieving VM Ware Details for " + serverName + "...");
                }
                else
                {
                    updateStatusMethod("Refreshing VM Ware Details for " + serverName + "...");
                }
               
               if(vmWareObjHash.ContainsKey(serverWithDomain))
               {
                   vmWareObjHash[serverWithDomain] = null; //clean the object
                   vmWareObjHash.Remove(serverWithDomain); //remove from the hashtable
               }
               vmWareObjHash.Add(serverWithDomain, vmObj); //store the class object in the hashtable
            
                noOfVMWareServers++; //get the no of VMWARE servers added to make correct adrotator links
            }
            else
            {
                // On failure nothing is stored, and any object kept from an earlier successful
                // load for this server remains in vmWareObjHash.
                vmObj = null;
            }
            return ret;
        }
        /// <summary>
        /// sets the VM Ware Error message
        /// </summary>
        /// <param name="serverWithDomain"></param>
        /// <param name="message"></param>
        public void vmObj_setVMErrorMessage(string serverWithDomain, string message)
        {
            // Messages for servers without a connection entry are dropped.
            if (connectionDetailsHash.ContainsKey(serverWithDomain))
            {
                ((connectionDetails)connectionDetailsHash[serverWithDomain]).VM_ERROR_MSG = message;
            }
        }
        #endregion

        #region FILLDetailsPanel methods
        /// <summary>
        /// Populates the VMWare Server details
        /// </summary>
        /// <param name="vmDataObj"></param>
        public void populateVMWareDetails(VMWareHostClass vmDataObj, string serverNameWithDomain)
        {
            // Clears the previous VMware display before filling the VM table and datastore view.
            // It then reads the server name and version from the stored VMWareClass, so
            // serverNameWithDomain must already be in vmWareObjHash.
            clearVMWare();
            populateVMTable(vmDataObj);
            populateDataStore(vmDataObj);
            serverNameLabel.Text = "        " + ((VMWareClass)vmWareObjHash[serverNameWithDomain]).VMDATAOBJ.VMWARE_SERVERNAME.ToUpper();
            serverNameLabel.Image = selectServerImage(serverNameWithDomain);
            versionLabel.Text = "VMware Server (" + ((VMWareClass)vmWareObjHash[serverNameWithDomain]).VMDATAOBJ.VMServerName + " " + ((VMWareClass)vmWareObjHash[serverNameWithDomain]).VMDATAOBJ.VMServerVersion + ")";
        }
        //Chart drawing methods
        #region ChartDrawingMethods
        /// <summary>
        /// Draw Pie chart for Storage space in VMWareVMTableLayout
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="value3"></param>
        private PieChart drawVMPieChart(double value1, double value2, double value3)
        {
            // Sector order is VM usage, other usage, then free space. The explode and
            // sector-colour calls below act on sector 0, the VM's share.
            double[] data = { value1, value2, value3 };
            string[] labels = { "Datastore space occupied by VM", "Datastore space occupied by others", "Datastore Free space" };
            Color CustomBlue = Color.FromArgb(150, 106, 172, 188);
            Color CustomGrey = Color.FromArgb(220, 225, 225);
            // The first two sectors share the semi-transparent blue (alpha 150); free space is
            // solid grey.
            int[] sectorColors = { Chart.CColor(CustomBlue), Chart.CColor(CustomBlue), Chart.CColor(CustomGrey) };
            // The chart is as wide as column 1 of the details table, and the pie is centred in it.
            // Its radius comes from getRelativeWidth(60), so it scales with the screen.
            PieChart pie = new PieChart((int)VMWareVMDetailsTable.ColumnStyles[1].Width, getRelativeHeight(170), Chart.Transparent, Chart.Transparent, 0);            
            pie.setPieSize((int)VMWareVMDetailsTable.ColumnStyles[1].Width / 2, pie.getHeight() / 2, getRelativeWidth(60));
            pie.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), getRelativeHeight(7), Chart.Transparent);
            pie.setSectorStyle(0);
            pie.setData(data, labels);
            pie.setBackground(0xffffff); //to remove boder
            pie.setColors2(Chart.DataColor, sectorColors);

            if (pie.sector(0)!=null)
            {
                // Sector 0 is pulled out further when the VM's share is small so it stays visible.
                // Example: 30, 50, 20 is 30%, so offset 5; 10, 60, 30 is 10%, so offset 15.
                // All-zero data gives NaN, the test fails and the offset is 15.
                if ((data[0] * 100 / (data[0] + data[1] + data[2])) > 20)
                    pie.setExplode(0, 5);
                else
                    pie.setExplode(0, 15);
                // Sector 0 is filled blue with white edge and joint lines.
                pie.sector(0).setColor(Chart.CColor(CustomBlue), Chart.CColor(System.Drawing.Color.White), Chart.CColor(System.Drawing.Color.White));
            }
            return pie;
        }
       
        #endregion

        #endregion
    }
}
