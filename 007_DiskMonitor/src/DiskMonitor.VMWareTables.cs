/*
 * Builds the VMware part of the main form from a VMWareHostClass. populateVMTable adds one row per
 * VM to VMWareVMDetailsTable, with a detail panel in column 0 and a ChartDirector pie chart in
 * column 1. populateDataStore rebuilds dataStoreTable with one 175-unit row per datastore after
 * clearDS empties it. Each VM row's datastore link stores that datastore's position in dsList in
 * its Tag, and vmdkFileLocationLabel_Click uses that position to scroll dataStorePanel, so both
 * methods must walk dsList in the same order. validateHyperV separately checks whether a Hyper-V
 * host can be reached over WMI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net.Security;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Web;
using System.Management;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ChartDirector;
using Vim25Api;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace Disk_Monitor
{   
    /// <summary>
    /// SCREEN#: DM-27 - This screen is the main screen of the application that is responsible to display all the servers that are grouped by their types and also responsible in initiating specific actions.
    /// </summary>
    public partial class DiskMonitor : Form
    {
        #region Private Methods
        /// <summary>
        /// This method will be responsible to populate the VM details in a separate table
        /// </summary>
        /// <param name="vmDataObj">Details of the VMWare host</param>
        public void populateVMTable(VMWareHostClass vmDataObj)
        {
            // vmCount is the zero-based table row for the current VM and tempCount is the
            // one-based number shown in its title. Both advance once per VM, so VM n lands in row
            // n-1.
            int vmCount = 0;
            int tempCount = 0;

            // With three or more VMs the table is 527 units wide with a 211-unit chart column;
            // with two or fewer it is 544 wide with 218. Every size figure in this file passes
            // through getRelativeWidth or getRelativeHeight before use.
            if (vmDataObj.vmList.Count > 2)
            {
                VMWareVMDetailsTable.Size = new Size(this.getRelativeWidth(527), this.getRelativeHeight(30));
                VMWareVMDetailsTable.ColumnStyles[1].Width = this.getRelativeWidth(211);
            }
            else
            {
                VMWareVMDetailsTable.Size = new Size(this.getRelativeWidth(544), this.getRelativeHeight(30));
                VMWareVMDetailsTable.ColumnStyles[1].Width = this.getRelativeWidth(218);
            }
            // Each VM in vmList produces one row; an empty list only resizes the table and adds
            // nothing.
            foreach (VMDataClass vmDataAdvObj in vmDataObj.vmList)
            {
                tempCount++;
                // Each VM gets a fixed 180-unit row. The chart below reads this height back
                // through RowStyles[vmCount], so the style must be added before the chart is
                // sized.
                VMWareVMDetailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, this.getRelativeHeight(180)));
                                
                // summaryInfoPanel fills column 0 and holds a grey 20-unit title strip. Below it
                // sit eight caption/value pairs stacked every 19 units (y = 23, 42, 61, 80, 99,
                // 118, 137, 156), with captions at x=10 and values at x=150.
                Panel summaryInfoPanel = new Panel();
                summaryInfoPanel.Dock = DockStyle.Fill; 
                summaryInfoPanel.Margin = new Padding(0, 0, 0, 0);

                Panel tempPanel2 = new Panel();
                tempPanel2.BackColor = Color.FromArgb(247, 247, 247);
                tempPanel2.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width), this.getRelativeHeight(20));
                tempPanel2.Location = new Point(0, 0);
                tempPanel2.Margin = new Padding(0, 0, 0, 0);
                Label summaryLabel = new Label();
                summaryLabel.Text = "VM " + tempCount + ": " + vmDataAdvObj.VMWARE_VMNAME;
                summaryLabel.ForeColor = Color.FromArgb(60, 112, 172);
                summaryLabel.BackColor = Color.FromArgb(247, 247, 247);
                summaryLabel.TextAlign = ContentAlignment.MiddleLeft;
                summaryLabel.AutoEllipsis = true;
                summaryLabel.Location = new Point(10, 0);
                summaryLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), this.getRelativeHeight(9));
                // The title label is 10 units narrower than column 0 to offset its x=10 start, and
                // AutoEllipsis trims long VM names.
                summaryLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - 10, this.getRelativeHeight(20));
                tempPanel2.Controls.Add(summaryLabel);
                summaryInfoPanel.Controls.Add(tempPanel2);

                Label diskNameLabel = new Label();
                diskNameLabel.Location = new Point(10, this.getRelativeHeight(23));
                diskNameLabel.Text = "VMDK File Name";
                diskNameLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                diskNameLabel.TextAlign = ContentAlignment.MiddleLeft;
                diskNameLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);

                Label diskNameValueLabel = new Label();
                diskNameValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                diskNameValueLabel.AutoEllipsis = true;
                diskNameValueLabel.Text = vmDataAdvObj.VMWARE_DISKFILENAME;
                diskNameValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                diskNameValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(23));
                // Value labels run from x=150 to the right edge of column 0, so their width is the
                // column width minus 150.
                diskNameValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));
                
                summaryInfoPanel.Controls.Add(diskNameLabel);
                summaryInfoPanel.Controls.Add(diskNameValueLabel);

                Label diskFileLocationLabel = new Label();
                diskFileLocationLabel.Location = new Point(10, this.getRelativeHeight(42));
                diskFileLocationLabel.Text = "VMDK in Datastore";
                diskFileLocationLabel.AutoSize = false;
                diskFileLocationLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                diskFileLocationLabel.TextAlign = ContentAlignment.MiddleLeft;
                diskFileLocationLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);

                // Finds the first datastore in dsList whose DS_NAME equals the VM's disk location
                // and keeps its position. Example: datastores named A, B, C and location B give
                // index 1. With no match dsIndexVal stays 0, so the link then scrolls to the first
                // datastore.
                int dsIndexVal = 0, dsIndexTemp = 0;
                foreach (dataStoreClass ds in vmDataObj.dsList)
                {
                    if (ds.DS_NAME.Equals(vmDataAdvObj.VMWARE_DISKFILELOCATION))
                    {
                        dsIndexVal = dsIndexTemp;
                        break;
                    }
                    dsIndexTemp++;
                }
                Label diskFileLocationValueLabel = new Label();
                diskFileLocationValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                diskFileLocationValueLabel.AutoSize = true;
                diskFileLocationValueLabel.Text = vmDataAdvObj.VMWARE_DISKFILELOCATION;
                // The index is stored in Tag so that the single shared click handler can tell
                // which datastore row to scroll to.
                diskFileLocationValueLabel.Tag = dsIndexVal; 
                diskFileLocationValueLabel.ForeColor = Color.Blue;
                diskFileLocationValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(42));
                diskFileLocationValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                diskFileLocationValueLabel.Cursor = Cursors.Hand;
                diskFileLocationValueLabel.Click += new EventHandler(this.vmdkFileLocationLabel_Click);
                // The truncated result is compared with the full text. When they differ, the full
                // name goes into a tooltip and the label shows the shorter text; the tooltip is
                // set before Text is replaced so that it keeps the untruncated value.
                string valString = this.getStringAfterTruncating(diskFileLocationValueLabel.Text, new System.Drawing.Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), Convert.ToInt32(hyperVVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150));
                if (!valString.Equals(diskFileLocationValueLabel.Text))
                {
                    toolTipInfo = new ToolTip();
                    toolTipInfo.SetToolTip(diskFileLocationValueLabel, diskFileLocationValueLabel.Text);
                    diskFileLocationValueLabel.Text = valString;
                }
                summaryInfoPanel.Controls.Add(diskFileLocationLabel);
                summaryInfoPanel.Controls.Add(diskFileLocationValueLabel);

                Label readDiskLabel = new Label();
                readDiskLabel.Location = new Point(10, this.getRelativeHeight(61));
                readDiskLabel.Text = "Avg Disk Read";
                readDiskLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                readDiskLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                readDiskLabel.TextAlign = ContentAlignment.MiddleLeft;

                Label readDiskValueLabel = new Label();
                readDiskValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                readDiskValueLabel.AutoEllipsis = true;
                readDiskValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(61));
                readDiskValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));
                // Read and write averages are shown with plain ToString output; no unit is added
                // here.
                readDiskValueLabel.Text = vmDataAdvObj.DiskRead.ToString();
                readDiskValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);

                summaryInfoPanel.Controls.Add(readDiskLabel);
                summaryInfoPanel.Controls.Add(readDiskValueLabel);

                Label writeDiskLabel = new Label();
                writeDiskLabel.Location = new Point(10, this.getRelativeHeight(80));
                writeDiskLabel.Text = "Avg Disk Write";
                writeDiskLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                writeDiskLabel.TextAlign = ContentAlignment.MiddleLeft;
                writeDiskLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);

                Label writeDiskValueLabel = new Label();
                writeDiskValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                writeDiskValueLabel.AutoEllipsis = true;
                writeDiskValueLabel.Text = vmDataAdvObj.DiskWrite.ToString();
                writeDiskValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(80));
                writeDiskValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));
                writeDiskValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);

                summaryInfoPanel.Controls.Add(writeDiskLabel);
                summaryInfoPanel.Controls.Add(writeDiskValueLabel);

                // Collects capacity, used and free sizes of the datastore named by the VM's disk
                // location. This loop has no break, so if several entries share the name the last
                // one wins, whereas the index search above keeps the first. With no match all
                // three stay 0, which hides every percentage below and selects the grey
                // placeholder chart.
                ulong dsCapacity = 0, dsUsed = 0, dsFree = 0;
                foreach (dataStoreClass ds in vmDataObj.dsList)
                {
                    if (vmDataAdvObj.VMWARE_DISKFILELOCATION.Equals(ds.DS_NAME))
                    {
                        dsUsed = ds.DS_USEDSPACE;
                        dsCapacity = ds.DS_CAPACITY;
                        dsFree = ds.DS_FREESPACE;
                    }
                }
                Label fileSizeLabel = new Label();
                fileSizeLabel.Location = new Point(10, this.getRelativeHeight(99));
                fileSizeLabel.Text = "VMDK File Size";
                fileSizeLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                fileSizeLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                fileSizeLabel.TextAlign = ContentAlignment.MiddleLeft;

                Label fileSizeValueLabel = new Label();
                fileSizeValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                fileSizeValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                fileSizeValueLabel.AutoEllipsis = true;
                // populateSizeLabel writes the size text first, and the percentage is appended to
                // that text afterwards. Example: a 50 GB file on a 200 GB datastore gives
                // 50*100/200 = 25, shown as "(25%)". The capacity check matters because decimal
                // division by zero throws.
                commnObj.populateSizeLabel(fileSizeValueLabel, Convert.ToUInt64(vmDataAdvObj.VMWARE_DISKFILESIZE));
                if (dsCapacity != 0)
                {
                    fileSizeValueLabel.Text = fileSizeValueLabel.Text + " (" + Math.Round((((decimal)(vmDataAdvObj.VMWARE_DISKFILESIZE * 100)) / (decimal)(long)dsCapacity), 2) + "%)";
                }
                fileSizeValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(99));
                fileSizeValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));

                summaryInfoPanel.Controls.Add(fileSizeLabel);
                summaryInfoPanel.Controls.Add(fileSizeValueLabel);

                Label dsCapacityLabel = new Label();
                dsCapacityLabel.Location = new Point(10, this.getRelativeHeight(118));
                dsCapacityLabel.Text = "Datastore Capacity";
                dsCapacityLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                dsCapacityLabel.TextAlign = ContentAlignment.MiddleLeft;
                dsCapacityLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);

                Label dsCapacityValueLabel = new Label();
                dsCapacityValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                dsCapacityValueLabel.AutoEllipsis = true;
                dsCapacityValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                commnObj.populateSizeLabel(dsCapacityValueLabel, Convert.ToUInt64(dsCapacity));
                dsCapacityValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(118));
                dsCapacityValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));

                summaryInfoPanel.Controls.Add(dsCapacityLabel);
                summaryInfoPanel.Controls.Add(dsCapacityValueLabel);

                Label dsFreeSpaceLabel = new Label();
                dsFreeSpaceLabel.Location = new Point(10, this.getRelativeHeight(137));
                dsFreeSpaceLabel.Text = "Datastore Free Space";
                dsFreeSpaceLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                dsFreeSpaceLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                dsFreeSpaceLabel.TextAlign = ContentAlignment.MiddleLeft;

                Label dsFreeSpaceValueLabel = new Label();
                dsFreeSpaceValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                dsFreeSpaceValueLabel.AutoEllipsis = true;
                dsFreeSpaceValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                commnObj.populateSizeLabel(dsFreeSpaceValueLabel, Convert.ToUInt64(dsFree));
                if (dsCapacity != 0)
                {
                    // Free and used shares use the same capacity guard. Example: 80 free of 200
                    // gives 40%, and 120 used of 200 gives 60%.
                    dsFreeSpaceValueLabel.Text = dsFreeSpaceValueLabel.Text + " (" + Math.Round((decimal)dsFree * 100 / (decimal)dsCapacity, 2) + "%)";
                }
                dsFreeSpaceValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(137));
                dsFreeSpaceValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));
                
                summaryInfoPanel.Controls.Add(dsFreeSpaceLabel);
                summaryInfoPanel.Controls.Add(dsFreeSpaceValueLabel);

                Label dsUsedSpaceLabel = new Label();
                dsUsedSpaceLabel.Location = new Point(10, this.getRelativeHeight(156));
                dsUsedSpaceLabel.Text = "Datastore Used Space";
                dsUsedSpaceLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                dsUsedSpaceLabel.Size = new Size(this.getRelativeWidth(140), this.getRelativeHeight(15));
                dsUsedSpaceLabel.TextAlign = ContentAlignment.MiddleLeft;
                
                Label dsUsedSpaceValueLabel = new Label();
                dsUsedSpaceValueLabel.TextAlign = ContentAlignment.MiddleLeft;
                dsUsedSpaceValueLabel.AutoEllipsis = true;
                dsUsedSpaceValueLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                commnObj.populateSizeLabel(dsUsedSpaceValueLabel, Convert.ToUInt64(dsUsed));
                if (dsCapacity != 0)
                {
                    dsUsedSpaceValueLabel.Text = dsUsedSpaceValueLabel.Text + " (" + Math.Round((decimal)dsUsed * 100 / (decimal)dsCapacity, 2) + "%)";
                }
                dsUsedSpaceValueLabel.Location = new Point(this.getRelativeWidth(150), this.getRelativeHeight(156));
                dsUsedSpaceValueLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[0].Width) - this.getRelativeWidth(150), this.getRelativeHeight(15));
                
                summaryInfoPanel.Controls.Add(dsUsedSpaceLabel);
                summaryInfoPanel.Controls.Add(dsUsedSpaceValueLabel);

                // The finished detail panel goes into column 0 of row vmCount; the chart panel
                // built next takes column 1 of the same row.
                VMWareVMDetailsTable.Controls.Add(summaryInfoPanel, 0, vmCount);

                WinChartViewer VMChart = new WinChartViewer();
                // Chart height is the 180-unit row less the 20-unit header strip, and the chart
                // sits below that strip at y=20.
                VMChart.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[1].Width), Convert.ToInt32(VMWareVMDetailsTable.RowStyles[vmCount].Height) - this.getRelativeHeight(20));
                VMChart.Location = new Point(0, this.getRelativeHeight(20));
                 
                // The sectors are the VMDK file, the rest of the used space, and the free space.
                // Example: used 120, file 20 and free 80 give sectors of 20, 100 and 80. dsUsed is
                // unsigned, but subtracting the double vmdkSize makes the subtraction double
                // arithmetic.
                double vmdkSize = vmDataAdvObj.VMWARE_DISKFILESIZE;

                // When no datastore sizes were found, a pie in a single grey colour with empty
                // labels is drawn here instead of calling drawVMPieChart.
                if (dsCapacity == 0)
                {
                    double[] data = {vmdkSize, dsUsed - vmdkSize, dsFree};
                    string[] labels = {"", "", ""};
                    System.Drawing.Color diskSize;
                    diskSize = ColorTranslator.FromHtml("0xF0F0F0");
                    System.Drawing.Color freeSpace;
                    freeSpace = ColorTranslator.FromHtml("0xF0F0F0");
                    int[] color ={ Chart.CColor(diskSize), Chart.CColor(diskSize), Chart.CColor(freeSpace) };
                    PieChart fileTypePieChart = new PieChart((int)(VMWareVMDetailsTable.ColumnStyles[1].Width), this.getRelativeHeight(170), Chart.Transparent, Chart.Transparent, 0);
                    // The pie is centred horizontally in the chart column and vertically at half
                    // the chart height, with a 60-unit radius.
                    fileTypePieChart.setPieSize(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[1].Width) / 2, fileTypePieChart.getHeight() / 2, this.getRelativeWidth(60));
                    fileTypePieChart.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), this.getRelativeHeight(7), Chart.Transparent);
                    fileTypePieChart.setSectorStyle(0);
                    fileTypePieChart.setData(data, labels);
                    fileTypePieChart.setBackground(0xffffff);
                    fileTypePieChart.setColors2(Chart.DataColor, color);
                    VMChart.Image = fileTypePieChart.makeImage();
                    // The title attribute in the image map gives each sector a hover tooltip
                    // showing its label and percentage.
                    VMChart.ImageMap = fileTypePieChart.getHTMLImageMap("", "", "title='{label} ({percent} %)'");
                }
                else
                {
                    PieChart VMPieChart = this.drawVMPieChart(vmdkSize, dsUsed - vmdkSize, dsFree);
                    VMChart.Image = VMPieChart.makeImage();
                    VMChart.ImageMap = VMPieChart.getHTMLImageMap("", "", "title='{label} ({percent} %)'");
                }

                // Column 1 mirrors column 0: an empty grey 20-unit strip sits on top, the same
                // height and colour as the VM title bar, and the chart sits beneath it.
                Panel VMgraphPanel = new Panel();
                VMgraphPanel.Dock = DockStyle.Fill;
                VMgraphPanel.Margin = new Padding(0, 0, 0, 0);
                Label disksLabel = new Label();
                disksLabel.BackColor = Color.FromArgb(247, 247, 247);
                disksLabel.Text = "";
                disksLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                disksLabel.Size = new Size(Convert.ToInt32(VMWareVMDetailsTable.ColumnStyles[1].Width), this.getRelativeHeight(20));
                disksLabel.Location = new Point(0, 0);
                VMgraphPanel.Controls.Add(disksLabel);
                VMgraphPanel.Controls.Add(VMChart);
                VMWareVMDetailsTable.Controls.Add(VMgraphPanel, 1, vmCount);

                // The row index advances only after both columns of the current row are filled.
                vmCount++;
            }
        }
        
        /// <summary>
        /// This method will be responsible to load and display the details about the VMDK file selected by the user.
        /// </summary>
        /// <param name="sender">Handle to the VMDK label control selected by the user.</param>
        /// <param name="e">Event handler that contains the details on the event that was triggered in the VMDK label.</param>
        private void vmdkFileLocationLabel_Click(object sender, EventArgs e)
        {
            // Tag holds the datastore index stored by populateVMTable. The cast to int unboxes it,
            // so a sender whose Tag is not a boxed int throws here.
            int dsIndex = (int)(sender as Control).Tag;
            // Nothing happens unless the datastore view is enabled, the tree has nodes, a node is
            // selected, and that node's server is in vmWareObjHash.
            if (this.dataStoreLabelEnabled)
            {
                if (serverNamesTree.Nodes.Count != 0)
                {
                    if (serverNamesTree.SelectedNode != null)
                    {
                        // The selected node's Tag is the key into all the per-server hashtables
                        // consulted below.
                        string serverName = serverNamesTree.SelectedNode.Tag.ToString();
                        this.dataStoreInfoLabel.ForeColor = Color.Black;
                        if (vmWareObjHash.ContainsKey(serverName))
                        {
                            (connectionDetailsHash[serverName] as connectionDetails).SELECTED_TAB = 4;
                            // After tab 4 is recorded as the server's selected tab, the navigation
                            // panel and then the datastore panel are added to rightPanel and
                            // brought to the front, so the datastore panel ends on top.
                            rightPanel.Controls.Add(navigationPanel);
                            navigationPanel.BringToFront();

                            rightPanel.Controls.Add(dataStorePanel);
                            dataStorePanel.BringToFront();
                            
                            // Rows in dataStoreTable are 175 units tall, so index times 175 brings
                            // the chosen datastore to the top; index 2 gives an offset of 350.
                            // AutoScrollPosition is set with positive coordinates even though
                            // reading it back returns negative ones.
                            dataStorePanel.AutoScrollPosition = new Point(0, dsIndex * this.getRelativeHeight(175));
                            // The datastore label is disabled while its view is shown. The VM,
                            // drive and folder labels are then enabled or hidden depending on
                            // which hashtables hold this server.
                            this.disableDataStoreLabel();


                            if (hyperVObjHash.ContainsKey(serverName))
                            {
                                this.enableVMLabel();
                            }
                            if (vmWareObjHash.ContainsKey(serverName))
                            {
                                this.enableVMLabel();
                            }
                            else
                            {
                                VMInfoLabel.Visible = false;
                            }

                            if (diskInfoObjHash.ContainsKey(serverName))
                            {
                                this.enableDriveLabel();
                            }
                            else
                            {
                                diskInfoLabel.Visible = false;
                            }

                            // The folder label is offered only when the server's disk entry is
                            // marked as localhost and localFolderFileInfoThread exists; otherwise
                            // it is hidden.
                            if (diskInfoObjHash.ContainsKey(serverName))
                            {
                                if ((diskInfoObjHash[serverName] as diskInfoClass).DISKDATAOBJ.LOCALHOST == true && localFolderFileInfoThread != null)
                                {
                                    this.enableFolderLabel();
                                    folderInfoLabel.BringToFront();
                                }
                                else
                                {
                                    folderInfoLabel.Visible = false;
                                }
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method will be responsible to clear the datastore table layout panel.
        /// </summary>
        private void clearDS()
        {
            // Controls are copied into an ArrayList first, because disposing a control removes it
            // from its parent's collection, which would change dataStoreTable.Controls during the
            // enumeration.
            foreach (Control control in new System.Collections.ArrayList(dataStoreTable.Controls))
            {
                control.Dispose();
            }
            // The table is reset to the default 527-unit width and 350-unit height, and all
            // controls and row styles are removed so that populateDataStore can add rows from
            // index 0.
            dataStoreTable.Size = new Size(this.getRelativeWidth(527), this.getRelativeHeight(350));
            dataStoreTable.ColumnStyles[0].Width = this.getRelativeWidth(527);

            dataStoreTable.Controls.Clear();
            dataStoreTable.RowStyles.Clear();
            dataStoreTable.Size = new Size(this.getRelativeWidth(527), this.getRelativeHeight(350));
            dataStoreTable.ColumnStyles[0].Width = this.getRelativeWidth(527);
        }

        /// <summary>
        /// This method will be responsible to populate the datastore details in a separate table
        /// </summary>
        /// <param name="vmDataObj">Details of the VMWare Advanced VM</param>
        public void populateDataStore(VMWareHostClass vmDataObj)
        {
            // The table is rebuilt from scratch on every call. With two or fewer datastores it is
            // widened to 544 units; otherwise it keeps the 527 that clearDS set.
            clearDS();
            if (vmDataObj.dsList.Count <= 2)
            {
                dataStoreTable.Size = new Size(this.getRelativeWidth(544), this.getRelativeHeight(350));
                dataStoreTable.ColumnStyles[0].Width = this.getRelativeWidth(544);
            }

            // dsCount is the zero-based row and tempCount the one-based number in the title. This
            // mirrors populateVMTable, so row n matches the index stored in the VM links.
            int dsCount = 0, tempCount = 0;

            foreach (dataStoreClass dsDataAdvObj in vmDataObj.dsList)
            {
                tempCount++;
                // Each datastore row is 175 units high, the same step that
                // vmdkFileLocationLabel_Click multiplies by when scrolling.
                dataStoreTable.RowStyles.Add(new RowStyle(SizeType.Absolute, this.getRelativeHeight(175)));
                Panel dsPanel = new Panel();
                dsPanel.Size = new Size(Convert.ToInt32(dataStoreTable.ColumnStyles[0].Width), this.getRelativeHeight(175));
                dsPanel.Location = new Point(0, 0);
                dsPanel.Margin = new Padding(0, 0, 0, 0);
                Panel dsGraphPanel = new Panel();
                // The row is split at three fifths of the column width, with details on the left
                // from x=30 and the pie chart on the right. With a 527-unit column the chart panel
                // starts at 316 and is 210 wide, while the details panel is 316 minus 30 wide.
                dsGraphPanel.Location = new Point(3 * Convert.ToInt32(dataStoreTable.ColumnStyles[0].Width) / 5, this.getRelativeHeight(20));
                dsGraphPanel.Name = "DSPieChartPanel";
                dsGraphPanel.Size = new Size(2 * Convert.ToInt32(dataStoreTable.ColumnStyles[0].Width) / 5, this.getRelativeHeight(155));
                Panel dataStoreDetailsPanel = new Panel();
                dataStoreDetailsPanel.Location = new Point(this.getRelativeWidth(30), this.getRelativeHeight(20));
                dataStoreDetailsPanel.Name = "DSDetailsPanel";
                dataStoreDetailsPanel.Size = new Size(3 * Convert.ToInt32(dataStoreTable.ColumnStyles[0].Width) / 5 - this.getRelativeWidth(30), this.getRelativeHeight(155));
                // Sizes are copied to double so that the ratios below use floating-point division.
                double dsCapacity = dsDataAdvObj.DS_CAPACITY;
                double dsUsed = dsDataAdvObj.DS_USEDSPACE;
                double dsFree = dsDataAdvObj.DS_FREESPACE;
                Panel labelPanel = new Panel();
                labelPanel.Margin = new Padding(0, 0, 0, 0);
                labelPanel.BackColor = Color.FromArgb(247, 247, 247);
                labelPanel.Size = new Size(Convert.ToInt32(dataStoreTable.ColumnStyles[0].Width), this.getRelativeHeight(20));
                labelPanel.Location = new Point(0, 0);
                Label dsNameLabel = new Label();
                dsNameLabel.TextAlign = ContentAlignment.MiddleLeft;
                dsNameLabel.ImageAlign = ContentAlignment.MiddleLeft;
                // The icon colour follows the used percentage, checked against criticalThreshold
                // first and then warningThreshold, so a value above both shows red. Example with
                // thresholds 90 and 75: 80 used of 100 gives 80, which shows orange. When capacity
                // is 0 the division gives NaN (used 0), which fails both tests and shows green, or
                // infinity (used above 0), which shows red.
                if (Math.Round((dsUsed / dsCapacity) * 100, 2) >= criticalThreshold)
                {
                    dsNameLabel.Image = Disk_Monitor.Properties.Resources.datastore_disk_red_16x16;
                }
                else if (Math.Round((dsUsed / dsCapacity) * 100, 2) >= warningThreshold)
                {
                    dsNameLabel.Image = Disk_Monitor.Properties.Resources.datastore_disk_orange_16x16;
                }
                else
                {
                    dsNameLabel.Image = Disk_Monitor.Properties.Resources.datastore_disk_green_16x16;
                }
                // The leading spaces push the text past the 16x16 icon, because the image and the
                // text are both left-aligned in the same label.
                dsNameLabel.Text = "        Datastore " + tempCount + ": " + dsDataAdvObj.DS_NAME;
                dsNameLabel.ForeColor = Color.FromArgb(60, 112, 172);
                dsNameLabel.BackColor = Color.FromArgb(247, 247, 247);
                dsNameLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), this.getRelativeHeight(9), FontStyle.Regular);
                dsNameLabel.AutoSize = false;
                dsNameLabel.Size = new Size(Convert.ToInt32(dataStoreTable.ColumnStyles[0].Width) - 10, this.getRelativeHeight(20));
                dsNameLabel.Location = new Point(10, 0);
                dsNameLabel.Margin = new Padding(0, 0, 0, 0);
                Label labelCapacity = new Label();
                labelCapacity.Size = new Size(this.getRelativeWidth(105), this.getRelativeHeight(25));
                labelCapacity.TextAlign = ContentAlignment.MiddleLeft;
                labelCapacity.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                labelCapacity.Location = new Point(0, this.getRelativeHeight(40));
                labelCapacity.Text = "Total Space";

                Label valueCapacity = new Label();
                valueCapacity.TextAlign = ContentAlignment.MiddleLeft;
                valueCapacity.AutoSize = false;
                valueCapacity.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                valueCapacity.Size = new Size(dataStoreDetailsPanel.Width - this.getRelativeWidth(105), this.getRelativeHeight(25));
                valueCapacity.Location = new Point(this.getRelativeWidth(105), this.getRelativeHeight(40));
                // populateSizeLabel fills each value label from its size. Used and free then get a
                // percentage only when capacity is non-zero; for example, 30 used of 120 shows
                // 25%.
                commnObj.populateSizeLabel(valueCapacity, Convert.ToUInt64(dsCapacity));
                
                Label labelUsed = new Label();
                labelUsed.Size = new Size(this.getRelativeWidth(105), this.getRelativeHeight(25));
                labelUsed.TextAlign = ContentAlignment.MiddleLeft;
                labelUsed.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                labelUsed.Location = new Point(0, this.getRelativeHeight(65));
                labelUsed.Text = "Used Space";

                Label valueUsed = new Label();
                valueUsed.TextAlign = ContentAlignment.MiddleLeft;
                valueUsed.AutoSize = false;
                valueUsed.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                valueUsed.Size = new Size(dataStoreDetailsPanel.Width - this.getRelativeWidth(105), this.getRelativeHeight(25));
                valueUsed.Location = new Point(this.getRelativeWidth(105), this.getRelativeHeight(65));
                commnObj.populateSizeLabel(valueUsed, Convert.ToUInt64(dsUsed));
                if (dsCapacity != 0)
                {
                    valueUsed.Text = valueUsed.Text + " (" + Math.Round((((double)dsUsed / (double)dsCapacity) * 100), 2) + "%)";
                }

                Label labelFree = new Label();
                labelFree.Size = new Size(this.getRelativeWidth(105), this.getRelativeHeight(25));
                labelFree.TextAlign = ContentAlignment.MiddleLeft;
                labelFree.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                labelFree.Location = new Point(0, this.getRelativeHeight(90));
                labelFree.Text = "Free Space";
               
                Label valueFree = new Label();
                valueFree.TextAlign = ContentAlignment.MiddleLeft;
                valueFree.AutoSize = false;
                valueFree.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                valueFree.Size = new Size(dataStoreDetailsPanel.Width - this.getRelativeWidth(105), this.getRelativeHeight(25));
                valueFree.Location = new Point(this.getRelativeWidth(105), this.getRelativeHeight(90));
                commnObj.populateSizeLabel(valueFree, Convert.ToUInt64(dsFree));
                if (dsCapacity != 0)
                {
                    valueFree.Text = valueFree.Text + " (" + Math.Round(((double)dsFree / (double)dsCapacity) * 100, 2) + "%)";
                }
                
                // The chart has two sectors, used then free, and the colours in color apply in
                // that order. The used colour is semi-transparent (alpha 150).
                double[] data = { dsUsed, dsFree};
                string[] cdlabels = { "Used", "Free"};
                int diskBarWidth = this.getRelativeHeight(6), statusBarWidth = this.getRelativeHeight(6);
                System.Drawing.Color diskSize;
                diskSize = Color.FromArgb(150, 106, 172, 188);
                System.Drawing.Color freeSpace;
                freeSpace = Color.FromArgb(220, 225, 225);
              
              

                int[] color ={ Chart.CColor(diskSize), Chart.CColor(freeSpace) };
                // Chart width is two fifths of the column, matching dsGraphPanel, and the pie's
                // centre x of one fifth is the middle of that width. The centre y is half the
                // panel height, and the radius is 60 units.
                PieChart fileTypePieChart = new PieChart(2 * (int)(dataStoreTable.ColumnStyles[0].Width / 5f), this.getRelativeHeight(175), Chart.Transparent, Chart.Transparent, 0);
                 
                fileTypePieChart.setPieSize((int)(dataStoreTable.ColumnStyles[0].Width / 5f), dsGraphPanel.Height / 2, this.getRelativeWidth(60));
                fileTypePieChart.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), this.getRelativeHeight(7), Chart.Transparent);
                fileTypePieChart.setSectorStyle(0);
                fileTypePieChart.setData(data, cdlabels);
                fileTypePieChart.setBackground(0xffffff);
                fileTypePieChart.setColors2(Chart.DataColor, color);

                // A zero-capacity datastore is drawn with both sectors in the same grey and gets
                // no image map, so it shows no hover tooltips.
                int[] color1 ={ 0xF0F0F0, 0xF0F0F0 };
                if (dsCapacity == 0)
                {
                    fileTypePieChart.setColors2(Chart.DataColor, color1);
                }
                fileTypePieChart.setRoundedFrame();
                WinChartViewer Chart1 = new WinChartViewer();
                Chart1.Image = fileTypePieChart.makeImage();
                if (dsCapacity != 0)
                {
                    Chart1.ImageMap = fileTypePieChart.getHTMLImageMap("", "", "title='{label} ({percent} %)'");
                }

                // The value labels go into the details panel and the chart into the graph panel.
                // dsPanel then gets the title strip, the chart and the details, and fills row
                // dsCount of column 0.
                dataStoreDetailsPanel.Controls.Add(labelCapacity);
                dataStoreDetailsPanel.Controls.Add(labelUsed);
                dataStoreDetailsPanel.Controls.Add(labelFree);
                dataStoreDetailsPanel.Controls.Add(valueCapacity);
                dataStoreDetailsPanel.Controls.Add(valueUsed);
                dataStoreDetailsPanel.Controls.Add(valueFree);

                dsGraphPanel.Controls.Add(Chart1);
                labelPanel.Controls.Add(dsNameLabel);
                dsPanel.Controls.Add(labelPanel);
                dsPanel.Controls.Add(dsGraphPanel);
                dsPanel.Controls.Add(dataStoreDetailsPanel);
                dataStoreTable.Controls.Add(dsPanel, 0, dsCount);

                dsCount++;
            }
        }

        /// <summary>
        /// This method will be responsible to validate hyper-v connection
        /// </summary>
        /// <param name="server">Name of the server in which hyper v server is running</param>
        /// <param name="user">Username</param>
        /// <param name="domain">Domain of the username</param>
        /// <param name="password">Password</param>
        /// <returns>Connection status</returns>
        private bool validateHyperV(String server, String user, String domain, String password)
        {
            // Returns true if either WMI namespace connects and false otherwise. Every exception,
            // including the one from a failed first attempt, is caught and not reported.
            bool connectionStatus = false;
            ManagementScope winScope;
            try
            {
                // The first attempt targets root\virtualization. Credentials are set only for a
                // remote host, because WMI rejects user credentials on local connections; a host
                // counts as local when it matches "localhost" or the machine name, ignoring case.
                // The user name is passed here without the domain.
                winScope = new ManagementScope(@"\\" + server + @"\root\virtualization");
                if (!string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase) && !string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    winScope.Options.Username = user;

                    winScope.Options.Password = password;
                }
                winScope.Connect();
                connectionStatus = true;
            }
            catch (Exception)
            {
                // On any failure the root\virtualization\v2 namespace is tried. In this attempt a
                // non-empty domain is prefixed to the user, so domain LAB and user ops give
                // LAB\ops. A null domain throws inside this try and so also yields false.
                try
                {
                    winScope = new ManagementScope(@"\\" + server + @"\root\virtualization\v2");
                    if (!string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase) && !string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!domain.Equals(string.Empty))
                        {
                            user = domain + "\\" + user;
                        }
                        winScope.Options.Username = user;

                        winScope.Options.Password = password;
                    }
                    winScope.Connect();
                    connectionStatus = true;
                }
                catch (Exception)
                {
                    connectionStatus = false;
                }
            }

            return connectionStatus;
        }

        #endregion

    }
}
