/*
 * Builds the rows of the disk subtab and runs the folder browser: fetching a folder listing,
 * caching it, and drawing the clickable path bar. addDriveDetailsToTable turns one string array of
 * drive values into a table row. The row has a titled header, a grid of labels and a used/free pie
 * chart. getLocalFolderInfo fetches the listing for the current path and updates the
 * STOREDFOLDERDATA cache, which holds at most 50 entries. When a refresh is requested, it restarts
 * the other cached paths on background threads through sendFolderRefreshThreads. It then hands off
 * to folderInfoFetched, which posts folderFilesGUI to the UI thread. folderFilesGUI redraws the
 * view and calls customPath, which rebuilds the path bar and collapses middle segments with
 * rePopulatePath when they overflow the panel width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ChartDirector;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Web;
using System.Web.Services;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Drawing.Printing;
using System.Management;
using System.Threading.Tasks;

namespace Disk_Monitor
{
    public partial class DiskMonitor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Add disk details on server subtab - disk subtab.
        /// </summary>
        private void addDriveDetailsToTable(int rowNo, string diskName, string[] disk)
        {
            // Each call appends one fixed-height row to remoteDiskDetailsTable, and the finished
            // panel is placed at column 0, row rowNo. Callers must therefore pass row numbers that
            // match the order in which rows are added.
            remoteDiskDetailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, getRelativeHeight(190)));
            Panel tablePanel = new Panel();
            // Every width in this row comes from column 0's style width. The details panel takes
            // the left three fifths and the pie panel the right two fifths. For a 500-wide column,
            // the pie panel sits at x=300 with width 200, and the details panel spans from
            // getRelativeWidth(30) to 300.
            tablePanel.Size = new Size((int)remoteDiskDetailsTable.ColumnStyles[0].Width, getRelativeHeight(190));
            tablePanel.Location = new Point(0, 0);
            tablePanel.Margin = new Padding(0, 0, 0, 0);

            Panel diskPieChartPanel = new Panel();
            diskPieChartPanel.Location = new Point(3 * (int)remoteDiskDetailsTable.ColumnStyles[0].Width / 5, getRelativeHeight(20));
            diskPieChartPanel.Name = "diskPieChartPanel";
            diskPieChartPanel.Size = new Size(2 * (int)remoteDiskDetailsTable.ColumnStyles[0].Width / 5, getRelativeHeight(170));

            Panel diskDetailsPanel = new Panel();
            diskDetailsPanel.Location = new Point(getRelativeWidth(30), getRelativeHeight(20));
            diskDetailsPanel.Name = "diskDetailsPanel";
            diskDetailsPanel.Size = new Size((3 * (int)remoteDiskDetailsTable.ColumnStyles[0].Width / 5 - getRelativeWidth(30)), getRelativeHeight(170));

            // The array is read by position: 0 is the drive type code, 2 is total bytes, 3 is
            // used, 4 is free, 5 is the average read rate and 6 is the average write rate. Index 1
            // is not read here. Convert turns a null string into 0 and throws on text that is not
            // numeric.
            int dType = Convert.ToInt16(disk[0]);
            double totalSize = Convert.ToDouble(disk[2]);
            double usedSpace = Convert.ToDouble(disk[3]);
            double freeSpace = Convert.ToDouble(disk[4]);

            // The read and write rates stay as raw strings and are shown unformatted. A null rate
            // becomes "NA" further down.
            string avgRead = disk[5];
            string avgWrite = disk[6];

            Panel titlePanel = new Panel();
            titlePanel.BackColor = Color.FromArgb(247, 247, 247);
            titlePanel.Size = new Size((int)remoteDiskDetailsTable.ColumnStyles[0].Width, getRelativeHeight(20));
            titlePanel.Location = new Point(0, 0);
            titlePanel.Margin = new Padding(0, 0, 0, 0);

            System.Windows.Forms.Label diskNameTitleLabel = new System.Windows.Forms.Label();
            diskNameTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            diskNameTitleLabel.ForeColor = System.Drawing.Color.FromArgb(60, 112, 172);
            diskNameTitleLabel.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            diskNameTitleLabel.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), getRelativeHeight(9), System.Drawing.FontStyle.Regular);
            diskNameTitleLabel.AutoSize = false;
            diskNameTitleLabel.Size = new Size((int)remoteDiskDetailsTable.ColumnStyles[0].Width - 10, getRelativeHeight(20));
            diskNameTitleLabel.Location = new Point(10, 0);
            diskNameTitleLabel.Margin = new Padding(0, 0, 0, 0);
            diskNameTitleLabel.ImageAlign = ContentAlignment.MiddleLeft;

            System.Windows.Forms.Label driveTypeLabel1 = new System.Windows.Forms.Label();
            driveTypeLabel1.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            driveTypeLabel1.Size = new Size(getRelativeWidth(105), getRelativeHeight(25));
            driveTypeLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            driveTypeLabel1.Location = new Point(0, getRelativeHeight(130));
            driveTypeLabel1.Text = "Drive Type";

            System.Windows.Forms.Label driveTypeLabelValue = new System.Windows.Forms.Label();
            driveTypeLabelValue.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            driveTypeLabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            driveTypeLabelValue.AutoSize = false;
            driveTypeLabelValue.Size = new Size(diskDetailsPanel.Width - getRelativeWidth(105), getRelativeHeight(25));
            driveTypeLabelValue.Location = new Point(getRelativeWidth(105), getRelativeHeight(130));

            // The type code picks the title prefix, the icon family and the type text: 3 gives
            // Local, 5 gives CD, 2 gives Removable, and any other value, including the 0 from a
            // null type string, falls to Other.
            switch (dType)
            {
                case 3:
                    // The leading spaces push the text past the MiddleLeft-aligned icon so the two
                    // do not overlap.
                    diskNameTitleLabel.Text = "        Drive " + diskName + "\\";
                    // The used percentage is rounded to two decimals and tested against
                    // criticalThreshold first, so red wins when both thresholds are passed. For
                    // example, 90 used of 100 gives 90.0, which is red if criticalThreshold is 90.
                    // With a total of 0 and used 0 the ratio is NaN, so both tests fail and the
                    // icon is green.
                    if (Math.Round((usedSpace / totalSize) * 100, 2) >= criticalThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.local_disk_red_16x16;
                    }
                    else if (Math.Round((usedSpace / totalSize) * 100, 2) >= warningThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.local_disk_orange_16x16;
                    }
                    else
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.local_disk_green_16x16;
                    }
                    driveTypeLabelValue.Text = "Local Disk";
                    break;
                case 5:
                    diskNameTitleLabel.Text = "        CD Drive " + diskName + "\\";
                    if (Math.Round((usedSpace / totalSize) * 100, 2) >= criticalThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.CD_icon_red_16x16;
                    }
                    else if (Math.Round((usedSpace / totalSize) * 100, 2) >= warningThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.CD_icon_orange_16x16;
                    }
                    else
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.CD_icon_green_16x16;
                    }
                    driveTypeLabelValue.Text = "Compact Disk";
                    break;
                case 2:
                    diskNameTitleLabel.Text = "        Removable Drive " + diskName + "\\";
                    if (Math.Round((usedSpace / totalSize) * 100, 2) >= criticalThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.USB_icon_red_16x16;
                    }
                    else if (Math.Round((usedSpace / totalSize) * 100, 2) >= warningThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.USB_icon_orange_16x16;
                    }
                    else
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.USB_icon_green_16x16;
                    }
                    driveTypeLabelValue.Text = "Removable Disk";
                    break;
                // The Other case reuses the local-disk icons. Only the title prefix and the type
                // text differ.
                default:
                    diskNameTitleLabel.Text = "        Other Drive " + diskName + "\\";
                    if (Math.Round((usedSpace / totalSize) * 100, 2) >= criticalThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.local_disk_red_16x16;
                    }
                    else if (Math.Round((usedSpace / totalSize) * 100, 2) >= warningThreshold)
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.local_disk_orange_16x16;
                    }
                    else
                    {
                        diskNameTitleLabel.Image = Disk_Monitor.Properties.Resources.local_disk_green_16x16;
                    }
                    driveTypeLabelValue.Text = "Other Disk";
                    break;
            }

            System.Windows.Forms.Label totalSizeLabel1 = new System.Windows.Forms.Label();
            totalSizeLabel1.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            totalSizeLabel1.Size = new Size(getRelativeWidth(105), getRelativeHeight(25));
            totalSizeLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            totalSizeLabel1.Location = new Point(0, getRelativeHeight(5));
            totalSizeLabel1.Text = "Total Space";

            System.Windows.Forms.Label totalSizeLabelValue = new System.Windows.Forms.Label();
            totalSizeLabelValue.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            totalSizeLabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            totalSizeLabelValue.AutoSize = false;
            totalSizeLabelValue.Size = new Size(diskDetailsPanel.Width - getRelativeWidth(105), getRelativeHeight(25));
            totalSizeLabelValue.Location = new Point(getRelativeWidth(105), getRelativeHeight(5));

            // The percentage added to the used and free labels below is appended to whatever text
            // populateSizeLabel leaves. Convert.ToUInt64 rounds the double and throws
            // OverflowException for negative values.
            commnObj.populateSizeLabel(totalSizeLabelValue, Convert.ToUInt64(totalSize));

            System.Windows.Forms.Label usedSpaceLabel1 = new System.Windows.Forms.Label();
            usedSpaceLabel1.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            usedSpaceLabel1.Size = new Size(getRelativeWidth(105), getRelativeHeight(25));
            usedSpaceLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            usedSpaceLabel1.Location = new Point(0, getRelativeHeight(30));
            usedSpaceLabel1.Text = "Used Space";

            System.Windows.Forms.Label usedSpaceLabelValue = new System.Windows.Forms.Label();
            usedSpaceLabelValue.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            usedSpaceLabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            usedSpaceLabelValue.AutoSize = false;
            usedSpaceLabelValue.Size = new Size(diskDetailsPanel.Width - getRelativeWidth(105), getRelativeHeight(25));
            usedSpaceLabelValue.Location = new Point(getRelativeWidth(105), getRelativeHeight(30));

            commnObj.populateSizeLabel(usedSpaceLabelValue, Convert.ToUInt64(usedSpace));
            // The total is checked so that a zero-size drive gets no percentage. For example, 30e9
            // used of 120e9 appends " (25%)", because Math.Round(25.0, 2) prints as 25.
            if (totalSize != 0)
            {
                usedSpaceLabelValue.Text += " (" + Math.Round((usedSpace / totalSize) * 100, 2) + "%)";
            }

            System.Windows.Forms.Label freeSpaceLabel1 = new System.Windows.Forms.Label();
            freeSpaceLabel1.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            freeSpaceLabel1.Size = new Size(getRelativeWidth(105), getRelativeHeight(25));
            freeSpaceLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            freeSpaceLabel1.Location = new Point(0, getRelativeHeight(55));
            freeSpaceLabel1.Text = "Free Space";

            System.Windows.Forms.Label freeSpaceLabelValue = new System.Windows.Forms.Label();
            freeSpaceLabelValue.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            freeSpaceLabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            freeSpaceLabelValue.AutoSize = false;
            freeSpaceLabelValue.Size = new Size(diskDetailsPanel.Width - getRelativeWidth(105), getRelativeHeight(25));
            freeSpaceLabelValue.Location = new Point(getRelativeWidth(105), getRelativeHeight(55));

            // The free percentage is computed against the total independently, so used and free
            // only sum to 100% when the source values do.
            commnObj.populateSizeLabel(freeSpaceLabelValue, Convert.ToUInt64(freeSpace));
            if (totalSize != 0)
            {
                freeSpaceLabelValue.Text += " (" + Math.Round((freeSpace / totalSize) * 100, 2) + "%)";
            }

            System.Windows.Forms.Label avgDiskRead1 = new System.Windows.Forms.Label();
            avgDiskRead1.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            avgDiskRead1.Size = new Size(getRelativeWidth(105), getRelativeHeight(25));
            avgDiskRead1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            avgDiskRead1.Location = new Point(0, getRelativeHeight(80));
            avgDiskRead1.Text = "Avg Disk Read";

            System.Windows.Forms.Label avgDiskReadValue = new System.Windows.Forms.Label();
            avgDiskReadValue.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            avgDiskReadValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            avgDiskReadValue.AutoSize = false;
            avgDiskReadValue.Size = new Size(diskDetailsPanel.Width - getRelativeWidth(105), getRelativeHeight(25));
            avgDiskReadValue.Location = new Point(getRelativeWidth(105), getRelativeHeight(80));
            // A null rate shows "NA"; any other string, even an empty one, gets the " B/s" suffix.
            if (avgRead != null)
            {
                avgDiskReadValue.Text = avgRead + " B/s";
            }
            else
            {
                avgDiskReadValue.Text = "NA";
            }

            System.Windows.Forms.Label avgDiskWrite1 = new System.Windows.Forms.Label();
            avgDiskWrite1.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            avgDiskWrite1.Size = new Size(getRelativeWidth(105), getRelativeHeight(25));
            avgDiskWrite1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            avgDiskWrite1.Location = new Point(0, getRelativeHeight(105));
            avgDiskWrite1.Text = "Avg Disk Write";

            System.Windows.Forms.Label avgDiskWriteValue = new System.Windows.Forms.Label();
            avgDiskWriteValue.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
            avgDiskWriteValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            avgDiskWriteValue.AutoSize = false;
            avgDiskWriteValue.Size = new Size(diskDetailsPanel.Width - getRelativeWidth(105), getRelativeHeight(25));
            avgDiskWriteValue.Location = new Point(getRelativeWidth(105), getRelativeHeight(105));
            if (avgWrite != null)
            {
                avgDiskWriteValue.Text = avgWrite + " B/s";
            }
            else
            {
                avgDiskWriteValue.Text = "NA";
            }
            // The two sectors are used then free, and their order must match diskLabels and
            // diskColorArray.
            double[] diskData = { usedSpace, freeSpace };
            string[] diskLabels = { "Used", "Free" };
            // The used colour is semi-transparent (alpha 150). Both colours are converted into
            // ChartDirector's integer colour form.
            Color usedColor = Color.FromArgb(150, 106, 172, 188);
            Color freeColor = Color.FromArgb(220, 225, 225);
            int[] diskColorArray = { Chart.CColor(usedColor), Chart.CColor(freeColor) };
            // The chart is two fifths of the column wide, matching diskPieChartPanel. Its centre x
            // is one fifth of the column width, which is the middle of the chart, and it is
            // vertically centred with a radius of getRelativeWidth(60).
            PieChart pieChart = new PieChart(2 * ((int)remoteDiskDetailsTable.ColumnStyles[0].Width / 5), getRelativeHeight(170), Chart.Transparent, Chart.Transparent, 0);
            pieChart.setPieSize((int)(remoteDiskDetailsTable.ColumnStyles[0].Width / 5f), pieChart.getHeight() / 2, getRelativeWidth(60));
            pieChart.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), getRelativeHeight(7), Chart.Transparent);
            pieChart.setSectorStyle(Chart.DefaultShading);
            pieChart.setData(diskData, diskLabels);
            pieChart.setBackground(0xffffff);
            pieChart.setColors2(Chart.DataColor, diskColorArray);
            // For a zero-size drive, this fixed colour pair replaces the data colours, so both
            // sectors are drawn alike.
            int[] diskNoDataColorArray = { 15790320, 15790320 };
            if (totalSize == 0)
            {
                pieChart.setColors2(Chart.DataColor, diskNoDataColorArray);
            }
            WinChartViewer pieChartViewer = new WinChartViewer();
            pieChartViewer.Image = pieChart.makeImage();
            // Hover tooltips showing label and percent are attached only when the total is
            // non-zero, so the placeholder chart has none.
            if (totalSize != 0)
            {
                pieChartViewer.ImageMap = pieChart.getHTMLImageMap("", "", "title='{label} ({percent} %)'");
            }

            // The parent panels are filled only after every child has been sized and filled. The
            // last add places the whole row into the table.
            diskDetailsPanel.Controls.Add(driveTypeLabel1);
            diskDetailsPanel.Controls.Add(driveTypeLabelValue);
            diskDetailsPanel.Controls.Add(totalSizeLabel1);
            diskDetailsPanel.Controls.Add(usedSpaceLabel1);
            diskDetailsPanel.Controls.Add(freeSpaceLabel1);
            diskDetailsPanel.Controls.Add(avgDiskRead1);
            diskDetailsPanel.Controls.Add(avgDiskWrite1);
            diskDetailsPanel.Controls.Add(totalSizeLabelValue);
            diskDetailsPanel.Controls.Add(usedSpaceLabelValue);
            diskDetailsPanel.Controls.Add(freeSpaceLabelValue);
            diskDetailsPanel.Controls.Add(avgDiskReadValue);
            diskDetailsPanel.Controls.Add(avgDiskWriteValue);
            diskPieChartPanel.Controls.Add(pieChartViewer);
            titlePanel.Controls.Add(diskNameTitleLabel);
            tablePanel.Controls.Add(titlePanel);
            tablePanel.Controls.Add(diskPieChartPanel);
            tablePanel.Controls.Add(diskDetailsPanel);
            remoteDiskDetailsTable.Controls.Add(tablePanel, 0, rowNo);
        }

        /// <summary>
        /// Get folder details of local disks
        /// </summary>
        private void getLocalFolderInfo(string serverNameWithDomain)
        {
            // The folder scroll position is reset on every call, including auto-refresh calls.
            folderScrollPos = 0;
            // When AUTO_REFRESH is set, the fetch is skipped and only the Tag flags are restored.
            // The flag is cleared at the end in both branches, so setting it suppresses exactly
            // one fetch.
            if (!((connectionDetails)connectionDetailsHash[serverNameWithDomain]).AUTO_REFRESH)
            {
                // The four Tag flags stay false while the fetch runs, and the loading picture is
                // shown on top of the folder chart.
                folderChartViewer.Tag = false;
                fileChartViewer.Tag = false;
                panel1.Tag = false;
                currentPathPanel.Tag = false;
                folderChartPanel.Controls.Add(LoadingPictBox);
                LoadingPictBox.BringToFront();
                diskInfoClass tempDiskInfoObj = (diskInfoClass)diskInfoObjHash[serverNameWithDomain];
                // The current path is fetched synchronously on the calling thread, with the second
                // argument true. Background refreshes pass false.
                FolderChartDataClass tempFolderChartData = tempDiskInfoObj.getListOfLocalFilesAndFolders(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.CURRENTPATH, true);
                // When REFRESH is set and FOLDERREFRESHALIVE is not, every cached path except the
                // current one is collected. The cache is then cleared so each background thread
                // re-adds its own path.
                if (((connectionDetails)connectionDetailsHash[serverNameWithDomain]).REFRESH && !((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).FOLDERREFRESHALIVE)
                {
                    List<string> refreshStoredData = new List<string>();
                    foreach (string item in tempDiskInfoObj.STOREDFOLDERDATA.Keys)
                    {
                        if (!item.Equals(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH))
                        {
                            refreshStoredData.Add(item);
                        }
                    }
                    tempDiskInfoObj.STOREDFOLDERDATA.Clear();
                    IEnumerable<string> items = refreshStoredData;
                    // Parallel.ForEach only starts one named thread per path and returns. This
                    // method does not wait for the fetches, so their results arrive in the cache
                    // later.
                    System.Threading.Tasks.Parallel.ForEach(items, obj =>
                    {
                        try
                        {
                            new System.Threading.Thread(() =>
                            {
                                sendFolderRefreshThreads(obj, (diskInfoClass)diskInfoObjHash[serverNameWithDomain]);
                            })
                            {
                                Name = obj + " RefreshThread"
                            }.Start();
                        }
                        catch (Exception Ex)
                        {
                            Console.WriteLine(Ex.Message);
                        }
                    });
                }
                // The cache rule is shared with sendFolderRefreshThreads. A non-null result is
                // added if its path is new and fewer than 50 entries exist, or replaces an
                // existing entry. If the path is new and the cache is full, the result is dropped.
                // A null result removes the path's entry.
                if (tempFolderChartData != null)
                {
                    if (!tempDiskInfoObj.STOREDFOLDERDATA.ContainsKey(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH) && tempDiskInfoObj.STOREDFOLDERDATA.Count < 50)
                    {
                        tempDiskInfoObj.STOREDFOLDERDATA.Add(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH, tempFolderChartData);
                    }
                    else if (tempDiskInfoObj.STOREDFOLDERDATA.ContainsKey(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH))
                    {
                        tempDiskInfoObj.STOREDFOLDERDATA[tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH] = tempFolderChartData;
                    }
                }
                else if (tempDiskInfoObj.STOREDFOLDERDATA.ContainsKey(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH))
                {
                    tempDiskInfoObj.STOREDFOLDERDATA.Remove(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH);
                }
                // Whether the current path ended up cached decides the outcome. If it did, the
                // redraw is posted to the UI thread. If not, the loading picture is hidden, the
                // flags are restored and the folder thread is reported finished without a redraw.
                if (tempDiskInfoObj.STOREDFOLDERDATA.ContainsKey(tempDiskInfoObj.DISKDATAOBJ.CURRENTPATH))
                {
                    folderInfoFetched(serverNameWithDomain);
                }
                else
                {
                    LoadingPictBox.SendToBack();
                    folderChartViewer.Tag = true;
                    fileChartViewer.Tag = true;
                    panel1.Tag = true;
                    currentPathPanel.Tag = true;
                    threadfinishstatus(serverNameWithDomain, "folder");
                }
            }
            else
            {
                folderChartViewer.Tag = true;
                fileChartViewer.Tag = true;
                panel1.Tag = true;
                currentPathPanel.Tag = true;
            }
            ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).AUTO_REFRESH = false;
            // A full garbage collection is forced after every call.
            GC.Collect();
        }

        /// <summary>
        /// Runs on its own thread for one cached path and applies the same 50-entry cache rule.
        /// Exceptions are only written to the console, so a failed path simply stays absent from
        /// the cleared cache.
        /// </summary>
        private void sendFolderRefreshThreads(string path, diskInfoClass diskInfoObj)
        {
            try
            {
                FolderChartDataClass refreshItem = new FolderChartDataClass();
                refreshItem = diskInfoObj.getListOfLocalFilesAndFolders(path, false);
                if (refreshItem != null)
                {
                    if (!diskInfoObj.STOREDFOLDERDATA.ContainsKey(path) && diskInfoObj.STOREDFOLDERDATA.Count < 50)
                    {
                        diskInfoObj.STOREDFOLDERDATA.Add(path, refreshItem);
                    }
                    else if (diskInfoObj.STOREDFOLDERDATA.ContainsKey(path))
                    {
                        diskInfoObj.STOREDFOLDERDATA[path] = refreshItem;
                    }
                }
                else if (diskInfoObj.STOREDFOLDERDATA.ContainsKey(path))
                {
                    diskInfoObj.STOREDFOLDERDATA.Remove(path);
                }
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message + " at " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Populate folder and file info.
        /// </summary>
        private void folderInfoFetched(string serverName)
        {
            // Work is posted only when called off the UI thread. A call made on the UI thread does
            // nothing. The server name travels as the sender argument of folderFilesGUI.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(folderFilesGUI), new object[] { serverName, EventArgs.Empty });
            }
        }

        private void folderFilesGUI(object o, EventArgs evnt)
        {
            // o carries the server name. On a first-time load, checkNodeGUI must pass before
            // anything is drawn. Otherwise the cache is rechecked, because the entry may have been
            // removed between posting and running.
            if (((connectionDetails)connectionDetailsHash[o.ToString()]).FIRST_TIME)
            {
                if (checkNodeGUI(o.ToString()))
                {
                    // Only the server currently selected in the tree is redrawn. For any other
                    // server, only the finish status below is reported.
                    string activeServer = serverNamesTree.SelectedNode.Tag.ToString();
                    if (activeServer.Equals(o.ToString()))
                    {
                        navigationPanel.BringToFront();
                        // The path bar, drive labels, folder chart from the cached listing, and
                        // selected drive label are drawn in that order. Selected tab 5 then shows
                        // the folder size panel with the folder label disabled.
                        customPath(((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ.CURRENTPATH, activeServer);
                        initialiseDriveLabels((((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ));
                        populateDriveLabels((((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ));
                        populateFolderChartMethod(((FolderChartDataClass)((diskInfoClass)diskInfoObjHash[activeServer]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ.CURRENTPATH]), "", 100, false);
                        selectLabel(((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ);
                        if (((connectionDetails)connectionDetailsHash[activeServer]).SELECTED_TAB == 5)
                        {
                            disableFolderLabel();
                            folderSizePanel.BringToFront();
                        }
                        else
                        {
                            enableFolderLabel();
                        }
                    }
                }
            }
            else
            {
                string activeServer = serverNamesTree.SelectedNode.Tag.ToString();
                if (activeServer.Equals(o.ToString()) && ((diskInfoClass)diskInfoObjHash[activeServer]).STOREDFOLDERDATA.ContainsKey(((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ.CURRENTPATH))
                {
                    navigationPanel.BringToFront();
                    customPath(((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ.CURRENTPATH, activeServer);
                    initialiseDriveLabels((((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ));
                    populateDriveLabels((((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ));
                    populateFolderChartMethod(((FolderChartDataClass)((diskInfoClass)diskInfoObjHash[activeServer]).STOREDFOLDERDATA[((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ.CURRENTPATH]), "", 100, false);
                    selectLabel(((diskInfoClass)diskInfoObjHash[activeServer]).DISKDATAOBJ);
                    if (((connectionDetails)connectionDetailsHash[activeServer]).SELECTED_TAB == 5)
                    {
                        disableFolderLabel();
                        folderSizePanel.BringToFront();
                    }
                    else
                    {
                        enableFolderLabel();
                    }
                }
            }
            // The folder thread is reported finished in every branch, whether or not anything was
            // drawn.
            threadfinishstatus(o.ToString(), "folder");
        }

        private void customPath(string path, string serverNameWithDomain)
        {
            // Splitting on backslash yields empty segments, which are skipped. For example,
            // "C:\Users\" gives "C:", "Users" and "", so only two links are made.
            string[] splittedPath = path.Split('\\');
            int index = 0;
            int widthAdder = 10;
            // A clicked path label is one of the old labels, so they are disposed after its click
            // has ended.
            ArrayList oldPathControls = new ArrayList(((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.FOLDERINFO_PATHLABELS);
            // The old controls are collected from both the stored link list and the panel before
            // either is cleared. Their disposal is queued with BeginInvoke so it runs after the
            // current event finishes.
            oldPathControls.AddRange(currentPathPanel.Controls);
            ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.FOLDERINFO_PATHLABELS.Clear();
            currentPathPanel.Controls.Clear();
            this.BeginInvoke((MethodInvoker)delegate
            {
                foreach (Control oldControl in oldPathControls)
                {
                    disposePathControl(oldControl);
                }
            });
            foreach (string item in splittedPath)
            {
                if (!item.Equals(""))
                {
                    // Each segment gets a link and a "◆" separator, each with its own new Font,
                    // which disposePathControl later frees.
                    LinkLabel tempLinkLabel = new LinkLabel();
                    tempLinkLabel.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    Label tempLabel = new Label();
                    tempLabel.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    currentPathPanel.Controls.Add(tempLinkLabel);
                    currentPathPanel.Controls.Add(tempLabel);
                    tempLinkLabel.AutoSize = true;
                    // Segments longer than 15 characters get a fixed width of getRelativeWidth(90)
                    // and are truncated with an ellipsis. Shorter ones size to their text.
                    if (item.Length > 15)
                    {
                        tempLinkLabel.AutoSize = false;
                        tempLinkLabel.Size = new Size(getRelativeWidth(90), getRelativeHeight(15));
                    }
                    tempLinkLabel.AutoEllipsis = true;
                    tempLinkLabel.BackColor = Color.Transparent;
                    // widthAdder is the running x position. With widthAdder 10, a 40-wide link and
                    // a 17-wide separator, and relative sizes taken as equal, the link sits at x=8
                    // and the separator at x=44. widthAdder then becomes 10+40+17-6=61.
                    tempLinkLabel.Location = new Point(widthAdder - getRelativeWidth(2), (currentPathPanel.Height - tempLinkLabel.Height) / 2);
                    tempLinkLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    tempLinkLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    tempLinkLabel.Text = item;
                    // Tag holds the link's zero-based position among the non-empty segments, which
                    // is also its position in FOLDERINFO_PATHLABELS.
                    tempLinkLabel.Tag = index;
                    tempLinkLabel.Click += new EventHandler(folderLabel_Click);
                    tempLabel.Text = "◆";
                    tempLabel.ForeColor = Color.FromArgb(150, 150, 150);
                    tempLabel.Size = new Size(getRelativeWidth(17), getRelativeHeight(15));
                    tempLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    tempLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    tempLabel.BackColor = Color.Transparent;
                    tempLabel.Location = new Point(widthAdder + tempLinkLabel.Size.Width - getRelativeWidth(6), (currentPathPanel.Height - tempLabel.Height) / 2);
                    tempLabel.BringToFront();
                    widthAdder += tempLinkLabel.Size.Width + tempLabel.Size.Width - getRelativeWidth(6);
                    ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.FOLDERINFO_PATHLABELS.Add(tempLinkLabel);
                    // After each segment, if the bar is wider than the panel, rePopulatePath is
                    // called with one more hidden middle segment each time until it fits. It only
                    // works on the links stored so far, and later segments continue from the width
                    // it returns.
                    int noOfLabels = 0;
                    while (widthAdder > currentPathPanel.Width)
                    {
                        noOfLabels++;
                        widthAdder = rePopulatePath(path, noOfLabels, currentPathPanel, serverNameWithDomain);
                    }
                    index++;
                }
            }
            currentPathPanel.Show();
            currentPathPanel.BringToFront();
        }

        /// <summary>
        /// The font is read before disposal and freed only if the control had its own. That means a
        /// font different from the parent's font, or from Control.DefaultFont when the control has
        /// no parent. Controls already removed by Controls.Clear have no parent, so they are
        /// compared with the default font.
        /// </summary>
        private void disposePathControl(Control pathControl)
        {
            Font pathFont = pathControl.Font;
            bool ownFont = pathControl.Parent == null ? !ReferenceEquals(pathFont, Control.DefaultFont) : !ReferenceEquals(pathFont, pathControl.Parent.Font);
            pathControl.Dispose();
            if (ownFont)
            {
                pathFont.Dispose();
            }
        }

        private void customPathSet(Panel tempPanel)
        {
            // As with folderInfoFetched, the panel is posted to the UI thread only from other
            // threads, and a UI-thread call does nothing.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(PathGUI), new object[] { tempPanel, EventArgs.Empty });
            }
        }

        private void PathGUI(object o, EventArgs evnt)
        {
            Panel tempPanel = (Panel)o;
            // The controls are copied first because adding a control to currentPathPanel removes
            // it from tempPanel's collection. The foreach casts every control to Label, so any
            // non-Label control throws.
            foreach (Label tempLabel in new ArrayList(tempPanel.Controls))
            {
                currentPathPanel.Controls.Add(tempLabel);
            }
            currentPathPanel.Show();
            currentPathPanel.BringToFront();
        }

        /// <summary>
        /// Rebuilds the path bar with the middle segments hidden and returns the new total width.
        /// Link labels are kept because they are stored in FOLDERINFO_PATHLABELS and reused.
        /// Separators and ".." labels are disposed and recreated.
        /// </summary>
        private int rePopulatePath(string path, int noOfLabels, Panel tempPanel, string serverNameWithDomain)
        {
            foreach (Control oldControl in new ArrayList(tempPanel.Controls))
            {
                if (!(oldControl is LinkLabel))
                {
                    disposePathControl(oldControl);
                }
            }
            tempPanel.Controls.Clear();
            int index = 0;
            int widthAdder = 10;
            // Segment 0 is always shown, segment 1 becomes " ..", segments 2 through noOfLabels
            // are skipped, and later ones are shown. For example, C:, a, b, c, d with noOfLabels 2
            // gives "C: ◆ .. ◆ c ◆ d".
            foreach (LinkLabel linkLabel in ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.FOLDERINFO_PATHLABELS)
            {
                Label tempLabel = new Label();
                tempLabel.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                tempLabel.Text = "◆";
                tempLabel.ForeColor = Color.FromArgb(150, 150, 150);
                tempLabel.Size = new Size(getRelativeWidth(17), getRelativeHeight(15));
                tempLabel.BackColor = Color.Transparent;
                if (index == 1)
                {
                    Label tempLabel2 = new Label();
                    tempLabel2.Font = new Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    // The ".." label and its separator advance widthAdder by their widths minus 4
                    // instead of the minus 6 used for links.
                    tempLabel2.Location = new Point(widthAdder - getRelativeWidth(4), (currentPathPanel.Height - tempLabel2.Height) / 2);
                    tempLabel2.Text = " ..";
                    tempLabel2.AutoSize = false;
                    tempLabel2.Size = new Size(getRelativeWidth(17), getRelativeHeight(15));
                    tempLabel2.BackColor = Color.Transparent;
                    tempLabel2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    tempLabel.Location = new Point(widthAdder + tempLabel2.Size.Width - getRelativeWidth(6), (currentPathPanel.Height - tempLabel.Height) / 2);
                    tempPanel.Controls.Add(tempLabel2);
                    tempPanel.Controls.Add(tempLabel);
                    widthAdder += tempLabel2.Size.Width + tempLabel.Size.Width - getRelativeWidth(4);
                }
                else if (index == 0 || index > noOfLabels)
                {
                    // Skipped links stay in FOLDERINFO_PATHLABELS but are off the panel. They are
                    // disposed in the next customPath call, through its deferred cleanup.
                    linkLabel.Location = new Point(widthAdder - getRelativeWidth(2), (currentPathPanel.Height - linkLabel.Height) / 2);
                    linkLabel.BackColor = Color.Transparent;
                    tempPanel.Controls.Add(linkLabel);
                    tempPanel.Controls.Add(tempLabel);
                    tempLabel.BringToFront();
                    tempLabel.Location = new Point(widthAdder + linkLabel.Size.Width - getRelativeWidth(6), (currentPathPanel.Height - tempLabel.Height) / 2);
                    widthAdder += linkLabel.Size.Width + tempLabel.Size.Width - getRelativeWidth(6);
                }
                index++;
            }
            return widthAdder;
        }
    }
}
