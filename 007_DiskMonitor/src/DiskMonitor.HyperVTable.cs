/*
 * Builds the Hyper-V virtual machine view of the disk monitor form and handles several other form
 * actions: resetting the Hyper-V and VMWare tables, opening help and support links, showing the
 * settings view, and adding a server. populateHyperVTableMethod takes a hashtable with one string
 * dictionary per VM. For each VM it adds a table row of two cells: a panel of caption and value
 * labels, and a pie chart of the drive that holds the VHD. Drive figures come from the HyperVClass
 * entry in hyperVObjHash, and drive order comes from the diskInfoClass entry in diskInfoObjHash.
 * Both are keyed by the same server name, so both must be filled before the table is built.
 * Clicking a VHD path label opens the remote disk details panel scrolled to that drive; the
 * add-server handler records a connectionDetails entry and passes its key to
 * sendConnectionThreads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using System.Web.Services;
using System.Diagnostics;
using System.Security.Principal;
using System.Drawing;
using Vim25Api;
using System.Management.Instrumentation;
using System.IO;

namespace Disk_Monitor
{
    public partial class DiskMonitor : Form
    {
        #region Hyper
         /// <summary>
         /// Appends one row per hashtable entry to hyperVVMDetailsTable without clearing it first;
         /// clearHyperV is what resets it. Each entry's Value must be a
         /// Dictionary&lt;string,string&gt; with optional keys VMName, VHDName, VHDPath, VHDSize,
         /// DiskRead and DiskWrite, and a missing key is shown as NA. serverNameWithDomain must be
         /// a key of both hyperVObjHash and diskInfoObjHash. Column 0 receives the text panel and
         /// column 1 the chart, both sized from the table's ColumnStyles widths.
         /// </summary>
         public void populateHyperVTableMethod(Hashtable hypervHashTable, string serverNameWithDomain)
        {
            // Any exception, for example a size string that does not parse as a number, is caught
            // at the end and only written to the console. Rows already added stay in the table and
            // the remaining entries are not processed.
            try
            {
                //Skip the label.Only add the data to corresponding columns.
                int hyperVRowIndex = 0;
                // vmNumber is the 1-based number shown in the VM caption, while hyperVRowIndex is
                // the 0-based table row. Both advance once per entry, in Hashtable enumeration
                // order, which is not the order the entries were added.
                int vmNumber = 0;
                foreach (DictionaryEntry hyperVInfoObj in hypervHashTable)
                {
                   
                    vmNumber++;
                    // Each VM gets a fixed row 180 scaled units tall. The label rows below end at
                    // 156 plus 15, and the chart takes this height minus the 20-unit header strip.
                    // The style is added before the chart code reads RowStyles[hyperVRowIndex], so
                    // the table's RowStyles must start empty for that index to match this row.
                    hyperVVMDetailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, (float)getRelativeHeight(180)));
                    //VM Name
                    Label vmNameLabel = new Label();
                    // The caption's font and color are set again further down, when the label is
                    // placed in its header strip.
                    vmNameLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), (float)getRelativeHeight(9));
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("VMName"))
                    {
                        // Example: a third entry with VMName web01 shows as "VM 3: web01".
                        vmNameLabel.Text = "VM " + vmNumber + ": " + ((Dictionary<string, string>)hyperVInfoObj.Value)["VMName"];
                    }
                    else
                    {
                        vmNameLabel.Text = "NA";
                    }
                    vmNameLabel.ForeColor = Color.FromArgb(60, 112, 172);
                    vmNameLabel.TextAlign = ContentAlignment.MiddleLeft;
                    vmNameLabel.AutoEllipsis = true;
                    //VHD File Name
                    Label vhdFileNameLabel = new Label();
                    // Value labels use a fixed 9-point font, unscaled, unlike the VM caption,
                    // which is scaled with getRelativeHeight.
                    vhdFileNameLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    vhdFileNameLabel.TextAlign = ContentAlignment.MiddleLeft;
                    vhdFileNameLabel.AutoEllipsis = true;
                    Label vhdFilePathLabel = new Label();
                    vhdFilePathLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    vhdFilePathLabel.TextAlign = ContentAlignment.MiddleLeft;
                    //VHD File Size
                    Label vhdFileSizeLabel = new Label();
                    vhdFileSizeLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    vhdFileSizeLabel.TextAlign = ContentAlignment.MiddleLeft;
                    //Disk read rate
                    Label diskReadLabel = new Label();
                    diskReadLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    diskReadLabel.TextAlign = ContentAlignment.MiddleLeft;
                    diskReadLabel.AutoEllipsis = true;
                    // A rate is formatted only when the key exists and its value is not the
                    // literal NA. populateSizeLabel writes the size text into the label first,
                    // then "/s" is appended, so the order of these two lines matters.
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("DiskRead") && ((Dictionary<string, string>)hyperVInfoObj.Value)["DiskRead"] != "NA")
                    {
                        // Convert.ToUInt64 throws on a non-numeric value, which ends the whole
                        // loop through the outer catch.
                        commnObj.populateSizeLabel(diskReadLabel, Convert.ToUInt64(((Dictionary<string, string>)hyperVInfoObj.Value)["DiskRead"]));
                        diskReadLabel.Text = diskReadLabel.Text + "/s";
                    }
                    else
                    {
                        diskReadLabel.Text = "NA";
                    }
                    //Disk write rate
                    Label diskWriteLabel = new Label();
                    diskWriteLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    diskWriteLabel.TextAlign = ContentAlignment.MiddleLeft;
                    diskWriteLabel.AutoEllipsis = true;
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("DiskWrite") && ((Dictionary<string, string>)hyperVInfoObj.Value)["DiskWrite"] != "NA")
                    {
                        commnObj.populateSizeLabel(diskWriteLabel, Convert.ToUInt64(((Dictionary<string, string>)hyperVInfoObj.Value)["DiskWrite"]));
                        diskWriteLabel.Text = diskWriteLabel.Text + "/s";
                    }
                    else
                    {
                        diskWriteLabel.Text = "NA";
                    }

                    // Missing VHD name and path keys fall back to NA so every value label has
                    // text.
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("VHDName"))
                        vhdFileNameLabel.Text = ((Dictionary<string, string>)hyperVInfoObj.Value)["VHDName"];
                    else
                        vhdFileNameLabel.Text = "NA";
                    
                    // The path text is cleared before the lookup, so the drive-letter split below
                    // always reads a value set in this pass.
                    vhdFilePathLabel.Text = "";
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("VHDPath"))
                        vhdFilePathLabel.Text = ((Dictionary<string, string>)hyperVInfoObj.Value)["VHDPath"];
                    else
                        vhdFilePathLabel.Text = "NA";
                    // VHDSize is parsed as a byte count and formatted by populateSizeLabel. The
                    // raw value is parsed again for the percentage and for the chart.
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("VHDSize"))
                        commnObj.populateSizeLabel(vhdFileSizeLabel, Convert.ToUInt64(((Dictionary<string, string>)hyperVInfoObj.Value)["VHDSize"]));
                    else
                        vhdFileSizeLabel.Text = "NA";
                    // The drive name is the text before the first backslash of the path; for
                    // example C:\VMs\a.vhd gives C:. A path of NA gives NA, which matches no
                    // drive.
                    string vhdDriveName = "";
                    if(vhdFilePathLabel.Text!="")
                        vhdDriveName = vhdFilePathLabel.Text.Split('\\')[0];  
                    double vhdDiskSize = 0;
                    // diskInfo maps a drive name to a List<long>. Element 0 is used here as the
                    // drive's total size, the same element read as capacity further down.
                    foreach (string diskDriveName in (((HyperVClass)hyperVObjHash[serverNameWithDomain]).diskInfo.Keys))
                    {
                        if (diskDriveName.Equals(vhdDriveName))
                        {
                            vhdDiskSize = ((List<long>)(((HyperVClass)hyperVObjHash[serverNameWithDomain]).diskInfo[diskDriveName]))[0];
                            break;
                        }
                    }
                    // Appends the VHD's share of its drive. Example: a 20 GB VHD on a 100 GB drive
                    // gives 20 * 100 / 100 = 20, shown as "(20%)". This is skipped when no drive
                    // matched or the size label shows NA.
                    if (vhdDiskSize!=0 && vhdFileSizeLabel.Text != "NA")
                        vhdFileSizeLabel.Text = vhdFileSizeLabel.Text + " (" + Math.Round((Convert.ToUInt64(((Dictionary<string, string>)hyperVInfoObj.Value)["VHDSize"])) * 100 / vhdDiskSize, 2) + "%)";
                    //Hyper V info added to the table
                    Panel vmDetailsPanel = new Panel();
                    // This panel fills cell (0, row) and holds all the text labels at absolute
                    // positions. Captions sit at x = 10 and values at scaled x = 150, stepping
                    // down 19 scaled units per line from 23 to 156.
                    vmDetailsPanel.Dock = DockStyle.Fill;
                    vmDetailsPanel.Margin = new Padding(0, 0, 0, 0);
                    // A light gray header strip, 20 scaled units tall and as wide as column 0,
                    // carries the VM caption.
                    Panel nameHolderPanel = new Panel();
                    nameHolderPanel.BackColor = Color.FromArgb(247, 247, 247);
                    nameHolderPanel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width, getRelativeHeight(20));
                    nameHolderPanel.Location = new Point(0, 0);
                    nameHolderPanel.Margin = new Padding(0, 0, 0, 0);
                    vmNameLabel.Location = new Point(10, 0);
                    vmNameLabel.ForeColor = Color.FromArgb(60, 112, 172);
                    vmNameLabel.BackColor = Color.FromArgb(247, 247, 247);
                    // The caption starts 10 pixels in, so its width is the column width minus 10
                    // to keep its right edge at the column edge.
                    vmNameLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - 10, getRelativeHeight(20));
                    // This is the caption's final font and replaces the one set when the label was
                    // created.
                    vmNameLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), (float)getRelativeHeight(9), FontStyle.Regular);
                    nameHolderPanel.Controls.Add(vmNameLabel);
                    vmDetailsPanel.Controls.Add(nameHolderPanel);
                    Label vhdFileNameNameLabelText = new Label();
                    vhdFileNameNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    vhdFileNameNameLabelText.Location = new Point(10, getRelativeHeight(23));
                    vhdFileNameNameLabelText.Text = "VHD File Name";
                    // Every caption label is 140 scaled units wide and ends before the value
                    // column at 150.
                    vhdFileNameNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    vhdFileNameNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    vhdFileNameLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(23));
                    // Value width is the column width minus the 150-unit offset, so the value ends
                    // at the column's right edge and AutoEllipsis trims longer text.
                    vhdFileNameLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    vmDetailsPanel.Controls.Add(vhdFileNameNameLabelText);
                    vmDetailsPanel.Controls.Add(vhdFileNameLabel);

                    Label vhdFilePathNameLabelText = new Label();
                    vhdFilePathNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    vhdFilePathNameLabelText.Location = new Point(10, getRelativeHeight(42));
                    vhdFilePathNameLabelText.Text = "VHD File Path";
                    vhdFilePathNameLabelText.AutoSize = false;
                    vhdFilePathNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    vhdFilePathNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    
                    // The drive name is taken again from the path label while it still holds the
                    // full path; the text is shortened further down.
                    string vhdFilePathDriveName = vhdFilePathLabel.Text.Split('\\')[0];
                    // driveNameIndex counts positions in DISK_DRIVENAMES. companyLogoArrayIndex
                    // keeps the matching position and stays 0 when no drive name matches, so an
                    // unknown drive points at the first entry.
                    int driveNameIndex=0;
                    int companyLogoArrayIndex = 0;
                    foreach (string driveName in ((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.DISK_DRIVENAMES)
                    {
                        if (driveName.Equals(vhdFilePathDriveName))
                        {
                            companyLogoArrayIndex = driveNameIndex;
                            break;
                        }
                        driveNameIndex++;
                    }
                    vhdFilePathLabel.ForeColor = System.Drawing.Color.Blue;
                    // The Tag carries the drive position to vhdFileLocationLabel_Click, which
                    // scrolls the details panel to that position times 190 scaled units.
                    vhdFilePathLabel.Tag = companyLogoArrayIndex;
                    
                    vhdFilePathLabel.Cursor = Cursors.Hand;
                    // With AutoSize on, the label's width follows its text, which is why the text
                    // is shortened to the available width below.
                    vhdFilePathLabel.AutoSize = true;
                    vhdFilePathLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(42));
                    vhdFilePathLabel.TextAlign = ContentAlignment.MiddleLeft;
                    // The click handler opens the drive details; it ignores clicks when the text
                    // is NA.
                    vhdFilePathLabel.Click += new EventHandler(vhdFileLocationLabel_Click);
                    // getStringAfterTruncating is given the same 9-point font and the width left
                    // of the value column. The comparison below treats a different return value as
                    // a shortened path.
                    string vhdFilePath = getStringAfterTruncating(vhdFilePathLabel.Text, new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily.ToString(), 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), (int)hyperVVMDetailsTable.ColumnStyles[0].Width-getRelativeWidth(150));
                    if (!vhdFilePath.Equals(vhdFilePathLabel.Text))
                    {
                        // A new ToolTip is created for each shortened path and assigned to
                        // toolTipInfo, so the full path shows on hover.
                        toolTipInfo = new ToolTip();
                        toolTipInfo.SetToolTip(vhdFilePathLabel, vhdFilePathLabel.Text);
                        // The click handler only compares Text with NA, so showing the shortened
                        // text does not change where the click navigates.
                        vhdFilePathLabel.Text = vhdFilePath;
                    }
                    vmDetailsPanel.Controls.Add(vhdFilePathNameLabelText);
                    vmDetailsPanel.Controls.Add(vhdFilePathLabel);

                    Label avgDiskReadNameLabelText = new Label();
                    avgDiskReadNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    avgDiskReadNameLabelText.Location = new Point(10, getRelativeHeight(61));
                    avgDiskReadNameLabelText.Text = "Avg Disk Read";
                    avgDiskReadNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    avgDiskReadNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    // The read rate sits on the third line, at scaled y = 61.
                    diskReadLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(61));
                    diskReadLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    vmDetailsPanel.Controls.Add(avgDiskReadNameLabelText);
                    vmDetailsPanel.Controls.Add(diskReadLabel);

                    Label avgDiskWriteNameLabelText = new Label();
                    avgDiskWriteNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    avgDiskWriteNameLabelText.Location = new Point(10, getRelativeHeight(80));
                    avgDiskWriteNameLabelText.Text = "Avg Disk Write";
                    avgDiskWriteNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    avgDiskWriteNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    // The write rate follows at scaled y = 80 and the VHD size at 99.
                    diskWriteLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(80));
                    diskWriteLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    vmDetailsPanel.Controls.Add(avgDiskWriteNameLabelText);
                    vmDetailsPanel.Controls.Add(diskWriteLabel);  

                    Label vhdFileSizeNameLabelText = new Label();
                    vhdFileSizeNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    vhdFileSizeNameLabelText.Location = new Point(10, getRelativeHeight(99));
                    vhdFileSizeNameLabelText.Text = "VHD File Size";
                    vhdFileSizeNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    vhdFileSizeNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    vhdFileSizeLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(99));
                    vhdFileSizeLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    vmDetailsPanel.Controls.Add(vhdFileSizeNameLabelText);
                    vmDetailsPanel.Controls.Add(vhdFileSizeLabel);

                    //Disk space
                    double driveCapacity = 0, driveUsedSpace = 0, driveFreeSpace=0;
                    // Every diskInfo entry is checked with no early exit, so the last matching
                    // entry wins. List elements 0, 1 and 2 are read as capacity, used space and
                    // free space. With no match all three stay 0, which selects the empty-chart
                    // branch below.
                    foreach (DictionaryEntry diskInfoEntry in ((HyperVClass)hyperVObjHash[serverNameWithDomain]).diskInfo)
                    {
                        if (diskInfoEntry.Key.Equals(vhdFilePathDriveName))
                        {
                            driveCapacity = Convert.ToDouble(((List<long>)diskInfoEntry.Value)[0]);
                            driveUsedSpace = Convert.ToDouble(((List<long>)diskInfoEntry.Value)[1]);
                            driveFreeSpace = Convert.ToDouble(((List<long>)diskInfoEntry.Value)[2]);
                        }
                    }
                    Label driveCapcityNameLabelText = new Label();
                    driveCapcityNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    driveCapcityNameLabelText.Location = new Point(10, getRelativeHeight(118));
                    driveCapcityNameLabelText.Text = "Disk Capacity";
                    driveCapcityNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    driveCapcityNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    Label driveCapcityLabel = new Label();
                    driveCapcityLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    driveCapcityLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(118));
                    // Capacity is formatted from the whole number of bytes; when no drive matched,
                    // it is formatted from 0.
                    commnObj.populateSizeLabel(driveCapcityLabel, (ulong)driveCapacity);
                    driveCapcityLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    driveCapcityLabel.TextAlign = ContentAlignment.MiddleLeft;
                    vmDetailsPanel.Controls.Add(driveCapcityNameLabelText);
                    vmDetailsPanel.Controls.Add(driveCapcityLabel);

                    Label driveFreeSpaceNameLabelText = new Label();
                    driveFreeSpaceNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    driveFreeSpaceNameLabelText.Location = new Point(10, getRelativeHeight(137));
                    driveFreeSpaceNameLabelText.Text = "Disk Free Space";
                    driveFreeSpaceNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    driveFreeSpaceNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    Label driveFreeSpaceLabel = new Label();
                    driveFreeSpaceLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    driveFreeSpaceLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(137));
                    commnObj.populateSizeLabel(driveFreeSpaceLabel, (ulong)driveFreeSpace);
                    // The percentage is added only for a known drive, which avoids dividing by
                    // zero. Example: 40 GB free on a 100 GB drive gives "(40%)".
                    if (driveCapacity != 0)
                    {
                        driveFreeSpaceLabel.Text = driveFreeSpaceLabel.Text + " (" + Math.Round(driveFreeSpace * 100 / driveCapacity, 2) + "%)";
                    }
                    driveFreeSpaceLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    driveFreeSpaceLabel.TextAlign = ContentAlignment.MiddleLeft;
                    vmDetailsPanel.Controls.Add(driveFreeSpaceNameLabelText);
                    vmDetailsPanel.Controls.Add(driveFreeSpaceLabel);


                    Label driveUsedSpaceNameLabelText = new Label();
                    driveUsedSpaceNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    driveUsedSpaceNameLabelText.Location = new Point(10, getRelativeHeight(156));
                    driveUsedSpaceNameLabelText.Text = "Disk Used Space";
                    driveUsedSpaceNameLabelText.Size = new Size(getRelativeWidth(140), getRelativeHeight(15));
                    driveUsedSpaceNameLabelText.TextAlign = ContentAlignment.MiddleLeft;
                    Label driveUsedSpaceLabel = new Label();
                    driveUsedSpaceLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9);
                    driveUsedSpaceLabel.Location = new Point(getRelativeWidth(150), getRelativeHeight(156));
                    commnObj.populateSizeLabel(driveUsedSpaceLabel, (ulong)driveUsedSpace);
                    // Used space gets the same guarded percentage. Example: 60 GB used on 100 GB
                    // gives "(60%)".
                    if (driveCapacity != 0)
                    {
                        driveUsedSpaceLabel.Text = driveUsedSpaceLabel.Text + " (" + Math.Round((driveUsedSpace) * 100 / driveCapacity, 2) + "%)";
                    }
                    driveUsedSpaceLabel.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[0].Width - getRelativeWidth(150), getRelativeHeight(15));
                    driveUsedSpaceLabel.TextAlign = ContentAlignment.MiddleLeft;
                    vmDetailsPanel.Controls.Add(driveUsedSpaceNameLabelText);
                    vmDetailsPanel.Controls.Add(driveUsedSpaceLabel);

                    // The text panel goes into column 0 of this VM's row.
                    hyperVVMDetailsTable.Controls.Add(vmDetailsPanel, 0, hyperVRowIndex);

                    Panel diskDetailsParentPanel = new Panel();
                    // A second panel fills column 1 and stacks a blank header strip above the
                    // chart, matching the VM caption strip in column 0.
                    diskDetailsParentPanel.Dock = DockStyle.Fill;
                    diskDetailsParentPanel.Margin = new Padding(0, 0, 0, 0);


                    ChartDirector.WinChartViewer pieChartViewer = new ChartDirector.WinChartViewer();
                    // The chart viewer is as wide as column 1 and as tall as the row minus the
                    // 20-unit header. It is placed directly under that header.
                    pieChartViewer.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[1].Width, (int)hyperVVMDetailsTable.RowStyles[hyperVRowIndex].Height - getRelativeHeight(20));
                    pieChartViewer.Location = new Point(0, getRelativeHeight(20));
                    // vhdFileSize stays 0 when the entry has no VHDSize key.
                    double vhdFileSize = 0;
                    if (((Dictionary<string, string>)hyperVInfoObj.Value).ContainsKey("VHDSize"))
                    {
                        vhdFileSize = Convert.ToUInt64(((Dictionary<string, string>)hyperVInfoObj.Value)["VHDSize"]);
                    }
                    // Three sectors: the VHD, the rest of the drive's used space, and free space.
                    // Example: VHD 20 GB, used 60 GB, free 40 GB gives 20, 40 and 40.
                    double[] diskData = new double[]{vhdFileSize,driveUsedSpace-vhdFileSize,driveFreeSpace};
                    string[] dataLabels=new string[3];
                    int[] pieSectorsColors=new int[3];
                    Color disksectorColor,freeSectorColor;
                    // With no drive data, the labels are blanked and all three sectors share one
                    // color, so the chart shows no captions and no separate slices.
                    if (driveCapacity == 0)
                    {
                        dataLabels[0]= "";
                        dataLabels[1] = "";
                        dataLabels[2] = "";
                        disksectorColor = ColorTranslator.FromHtml("0xF0F0F0");
                        freeSectorColor = ColorTranslator.FromHtml("0xF0F0F0");
                        
                    }
                    else
                    {
                        dataLabels[0] ="Disk Space occupired by VM";
                        dataLabels[1] = "Disk Space occupied by others";
                        dataLabels[2] ="Disk Free Space";
                        // The VM sector and the other used space share one color. Sector 0 is set
                        // apart only by its explode offset and the white edges set below, while
                        // free space gets its own gray.
                        disksectorColor = Color.FromArgb(150, 106, 172, 188);
                        freeSectorColor = Color.FromArgb(220, 225, 225);
                    }
                    
                    // Indexes 0 to 2 of this palette match the three data values.
                    pieSectorsColors[0] = ChartDirector.Chart.CColor(disksectorColor);
                    pieSectorsColors[1] = ChartDirector.Chart.CColor(disksectorColor);
                    pieSectorsColors[2] = ChartDirector.Chart.CColor(freeSectorColor);
                    // The chart image matches the viewer size: column 1 wide and the row height
                    // minus the header strip tall, with a WhiteSmoke background and a black edge
                    // color.
                    ChartDirector.PieChart c = new ChartDirector.PieChart((int)hyperVVMDetailsTable.ColumnStyles[1].Width, (int)hyperVVMDetailsTable.RowStyles[hyperVRowIndex].Height - getRelativeHeight(20),
                        ChartDirector.Chart.CColor(Color.WhiteSmoke), unchecked((int)0xFF000000), 0);
                    // The pie is centered in the chart with a scaled radius of 60.
                    c.setPieSize(((int)hyperVVMDetailsTable.ColumnStyles[1].Width) / 2, c.getHeight() / 2, getRelativeWidth(60));
                    c.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), getRelativeHeight(7), unchecked((int)0xFF000000));
                    c.setSectorStyle(0);
                    // Values and labels are paired by index: VM, others, free.
                    c.setData(diskData,dataLabels);
                    
                    c.setBackground(0xFFFFFF);
                    // setColors2 with DataColor places this palette where the chart takes its data
                    // colors, so sector i draws with pieSectorsColors[i].
                    c.setColors2(ChartDirector.Chart.DataColor, pieSectorsColors);
                    
                    if (driveCapacity != 0)
                    {
                        if (c.sector(0) != null)
                        {
                            // A VM share above 20 percent is pulled out by 5, and a smaller one by
                            // 15 so a thin slice is still visible. Example: 20 of 100 is exactly
                            // 20 percent, not above it, so the offset is 15.
                            if (((diskData[0]) * 100 / (diskData[0] + diskData[1] + diskData[2])) > 20)
                                c.setExplode(0, 5);
                            else
                                c.setExplode(0, 15);
                          

                            // The VM sector is redrawn with white edge and join lines around its
                            // fill.
                            c.sector(0).setColor(ChartDirector.Chart.CColor(disksectorColor), ChartDirector.Chart.CColor(Color.White), ChartDirector.Chart.CColor(Color.White));
                        }
                    }
                    // The chart is rendered once into the viewer's image; changes made to the
                    // chart afterwards would not appear.
                    pieChartViewer.Image = c.makeImage();
                    if (driveCapacity != 0)
                    {
                        // The image map gives each sector a hover title with its label and
                        // percentage. It is skipped for the empty chart, whose labels are blank.
                        pieChartViewer.ImageMap = c.getHTMLImageMap("", "", "title='{label} ({percent} %)'");
                    }
                    Label diskDetailsNameLabelText = new Label();
                    diskDetailsNameLabelText.Font = new Font(SystemFonts.DefaultFont.FontFamily.ToString(), 9); 
                    diskDetailsNameLabelText.BackColor = Color.FromArgb(247, 247, 247);                    
                    diskDetailsNameLabelText.Text = "";
                    // The blank strip spans column 1 at the same 20-unit height as the VM caption
                    // strip.
                    diskDetailsNameLabelText.Size = new Size((int)hyperVVMDetailsTable.ColumnStyles[1].Width, getRelativeHeight(20));
                    diskDetailsNameLabelText.Location = new Point(0, 0);
                    diskDetailsParentPanel.Controls.Add(diskDetailsNameLabelText);
                    
                    diskDetailsParentPanel.Controls.Add(pieChartViewer);

                    // The chart cell is added at (1, row); the row index then advances so the next
                    // VM uses the next row and its row style.
                    hyperVVMDetailsTable.Controls.Add(diskDetailsParentPanel, 1, hyperVRowIndex);
                    hyperVRowIndex++;
                }
            }
            catch (Exception e)
            {
                // Errors are logged to the console only; nothing is shown to the user.
                Console.WriteLine(e.Message + " at " + e.StackTrace);
            }
        }
        /// <summary>
        /// Opens the remote disk details view for the server currently selected in the tree, not
        /// for a server stored on the label. It scrolls to the drive position held in the label's
        /// Tag. It does nothing for the NA path, when driveInfoLabelEnabled is false, or when the
        /// tree is empty or has no selection.
        /// </summary>
        private void vhdFileLocationLabel_Click(Object sender, EventArgs e)
        {
            string location = (sender as Control).Text;
            if (!location.Equals("NA"))
            {
                // The Tag was set as a boxed int in populateHyperVTableMethod, so this unboxing
                // cast assumes the label came from that method.
                int companyLogoArrayIndex = (int)(sender as Control).Tag;
                if (driveInfoLabelEnabled)
                {
                    if (serverNamesTree.Nodes.Count != 0)
                    {
                        if (serverNamesTree.SelectedNode != null)
                        {
                            // Tree nodes store the server key, in the form domain\server or
                            // server, in their Tag.
                            String serverNameWithDomain = serverNamesTree.SelectedNode.Tag.ToString();
                            if (((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ != null)
                            {
                                ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).SELECTED_TAB = 1;
                                // Both panels are added to rightPanel and brought to front in this
                                // order, so the details panel ends up above the navigation panel.
                                rightPanel.Controls.Add(navigationPanel);
                                navigationPanel.BringToFront();
                                rightPanel.Controls.Add(remoteDiskDetailsPanel);
                                remoteDiskDetailsPanel.BringToFront();
                                // Drives are spaced 190 scaled units apart in the details panel.
                                // Example: drive position 2 scrolls to 380 units.
                                remoteDiskDetailsPanel.AutoScrollPosition = new Point(0, companyLogoArrayIndex * getRelativeHeight(190));
                                // The drive label is disabled while the drive view is shown. The
                                // VM and datastore labels are then enabled to match the server
                                // type: VM only for Hyper-V, VM and datastore for VMWare, and none
                                // otherwise.
                                disableDriveLabel();
                                if (hyperVObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    enableVMLabel();
                                }
                                else if (vmWareObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    enableVMLabel();
                                    enableDataStoreLabel();
                                }
                                else
                                {
                                    VMInfoLabel.Visible = false;
                                }
                                if (diskInfoObjHash.ContainsKey(serverNameWithDomain))
                                {
                                    // The folder label is offered only for the local machine, and
                                    // only while localFolderFileInfoThread exists.
                                    if (((diskInfoClass)diskInfoObjHash[serverNameWithDomain]).DISKDATAOBJ.LOCALHOST && localFolderFileInfoThread != null)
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
                   
                    
                }
                
            }
        }
        /// <summary>
        /// Fills the header from the HyperVClass entry for serverNameWithDomain. The server name is
        /// upper-cased and padded with leading spaces on the same label that carries the image
        /// returned by selectServerImage.
        /// </summary>
        public void setHyperVLabels(hyperVDataClass hvDataObj, string serverNameWithDomain)
        {
            serverNameLabel.Text = "        " + ((HyperVClass)hyperVObjHash[serverNameWithDomain]).HVDATAOBJ.HYPERV_SERVERNAME.ToUpper();
            serverNameLabel.Image = selectServerImage(serverNameWithDomain);
            // The version line shows the Hyper-V host's OS name in brackets.
            versionLabel.Text = "Hyper-V Server (" + ((HyperVClass)hyperVObjHash[serverNameWithDomain]).HVDATAOBJ.HYPERV_OSNAME + ")";
        }
        /// <summary>
        /// Empties the Hyper-V table so populateHyperVTableMethod starts again at row 0.
        /// </summary>
        public void clearHyperV()
        {

            hyperVVMDetailsTable.Controls.Clear();
            // RowStyles must be cleared together with the controls: the populate method adds one
            // style per VM and reads RowStyles[row], which only lines up when the list starts
            // empty.
            hyperVVMDetailsTable.RowStyles.Clear();
            // The table is reset to a scaled 527 by 30, and column 1 to a width of 211.
            hyperVVMDetailsTable.Size = new Size(getRelativeWidth(527), getRelativeHeight(30));
            hyperVVMDetailsTable.ColumnStyles[1].Width = getRelativeWidth(211);

        }

        #endregion

        #region VMWare
        /// <summary>
        /// Resets the VMWare table the same way: controls and row styles are removed, and the size
        /// and column 1 width are restored.
        /// </summary>
        private void clearVMWare()
        {

            VMWareVMDetailsTable.Controls.Clear();
            VMWareVMDetailsTable.RowStyles.Clear();
            VMWareVMDetailsTable.Size = new Size(getRelativeWidth(527), getRelativeHeight(30));
            VMWareVMDetailsTable.ColumnStyles[1].Width = getRelativeWidth(211);

        }
        #endregion

        #region Control Methods
        /// <summary>
        /// Opens the product web page with the default handler. A Win32Exception, raised when no
        /// handler can start, is reported with a message box.
        /// </summary>
        private void  bottomRightPictBox_Click(Object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.tools.example/free-tools.html?plink=diskmonitor");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                CustomMessage("Error in launching the browser");
            }
        }
        private void feedbackLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the feedback page; only Win32Exception is caught here.
                System.Diagnostics.Process.Start("http://www.tools.example/disk-monitor-lite/feedback.html");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                CustomMessage("Error in launching the browser");
            }
        }
        /// <summary>
        /// Starts the default mail client with a prefilled subject. Any exception is caught, and
        /// the message tells the user where to write instead.
        /// </summary>
        private void supportLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("mailto:support@tools.example?subject=Free Disk Monitor lite Support");
            }
            catch (Exception)
            {
                CustomMessage("\t     Error in launching the mail client \r\n Please send your support to support@tools.example");
            }
        }
        /// <summary>
        /// Switches to the settings view. Other panels and toolbar icons are hidden, and the text
        /// boxes are loaded with the current values.
        /// </summary>
        private void settingsLabel_Click(Object sender, EventArgs e)
        {
            rightPanel.Hide();
            serverListPanel.Hide();
            addServerNameLabel.Focus();
            addServerPanel.Visible = false;
            refreshPictBox.Visible = false;
            reportPictBox.Visible = false;
            // The timer interval is in milliseconds and is shown in whole minutes using integer
            // division. Example: 300000 shows 5, and 90000 shows 1.
            refreshIntervalTextBox.Text = (refreshTimer.Interval/60000).ToString();
            warningTextBox.Text = warningThreshold.ToString();
            criticalTextBox.Text = criticalThreshold.ToString();
            settingsPanel.Visible = true;
            refreshIntervalTextBox.Focus();
        }
        #endregion

        #region AddServer Methods
        /// <summary>
        /// Clears all fields of the add-server form.
        /// </summary>
        private void clearServerDetails()
        {

            ServerNameTextBox.Text = "";
            domainNameTextBox.Text = "";
            UserNameTextBox.Text = "";
            PortTextBox.Text = "";
            PasswordTextBox.Text = "";
        }

        /// <summary>
        /// Acts only while the add-server panel is visible. The key is the trimmed server name,
        /// prefixed with domain\ when a domain is entered; for example, domain corp and server db1
        /// give corp\db1.
        /// </summary>
        void addServerSubmitButton_Click(Object sender, EventArgs e)
        {
            if (addServerPanel.Visible)
            {
                if (validateServerDetails())
                {
                    String serverNameWithDomain = ServerNameTextBox.Text.Trim();
                    if (!domainNameTextBox.Text.Trim().Equals(string.Empty))
                        serverNameWithDomain = domainNameTextBox.Text.Trim() + "\\" + serverNameWithDomain;

                    bool isAlreadyPresent = false;
                        // A local name (localhost, the local IP or the machine name) counts as a
                        // duplicate when any disk entry is marked LOCALHOST, whatever key that
                        // entry was added under.
                        if (String.Equals("localhost", ServerNameTextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase) || String.Equals(commnObj.LocalIPAddress(), ServerNameTextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase) || String.Equals(ServerNameTextBox.Text.Trim(), Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (var tempDiskInfoObj in diskInfoObjHash.Values)
                            {
                                if (((diskInfoClass)tempDiskInfoObj).DISKDATAOBJ != null)
                                {
                                    if (((diskInfoClass)tempDiskInfoObj).DISKDATAOBJ.LOCALHOST == true)
                                    {
                                        isAlreadyPresent = true;                                    
                                        break;
                                    }
                                }
                                
                            }

                        }
                        else
                        {
                            // For other names, the key is compared with existing connection keys,
                            // ignoring case.
                            foreach (var cred in connectionDetailsHash.Keys)
                            {
                                if (String.Equals((string)cred, serverNameWithDomain, StringComparison.OrdinalIgnoreCase))
                                {
                                    isAlreadyPresent = true;
                                    break;
                                }
                            }

                        }
                        
                    if (isAlreadyPresent)
                    {
                        CustomMessage("Server " + ServerNameTextBox.Text.Trim() + " already present");
                        ServerNameTextBox.Focus();                    
                    }
                    else
                    {
                        refreshPictBox.Visible = true;
                        reportPictBox.Visible = true;
                        addServerNameLabel.Focus();
                        addServerPanel.Visible = false;
                        serverNamesTree.Focus();
                        // The first server triggers loadingFirst. Otherwise the loading panel is
                        // shown only while the tree has no nodes.
                        if (connectionDetailsHash.Count == 0)
                        {
                            loadingFirst();
                        }
                        else
                        {
                            if (serverNamesTree.Nodes.Count == 0)
                            {
                                serverLoadingPanel.BringToFront();
                            }
                        }
                        // Drops an entry with exactly the same key so that Add below does not
                        // throw on a duplicate. This can happen with a local name whose earlier
                        // entry has no LOCALHOST disk data yet.
                        if (connectionDetailsHash.ContainsKey(serverNameWithDomain))
                        {
                            connectionDetailsHash[serverNameWithDomain] = null;
                            connectionDetailsHash.Remove(serverNameWithDomain);
                        }
                        connectionDetails connDetails = new connectionDetails();
                        connDetails.USERNAME = UserNameTextBox.Text.Trim();
                        // The password is stored trimmed, as typed.
                        connDetails.PASSWORD = PasswordTextBox.Text.Trim();
                        connDetails.DOMAIN = domainNameTextBox.Text.Trim();
                        if (!(connDetails.DOMAIN.Equals(string.Empty)))
                        {
                            connDetails.USERNAME = connDetails.DOMAIN + "\\" + connDetails.USERNAME;
                        }
                        // The port is set only when one is entered; otherwise the field keeps its
                        // default from connectionDetails.
                        if (PortTextBox.Text.Trim() != "")
                        {
                            connDetails.PORTNO = PortTextBox.Text.Trim();
                        }

                        // A new entry starts with no failures, on tab 1, and flagged as first
                        // time.
                        connDetails.FAIL_COUNT = 0;
                        connDetails.SELECTED_TAB = 1;                        
                        connDetails.FIRST_TIME = true;
                        connectionDetailsHash.Add(serverNameWithDomain, connDetails);
                        rightPanel.Show();
                        navigationPanel.Show();
                        serverListPanel.Show();
                        ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).FROM_FILE = false;
                        ((connectionDetails)connectionDetailsHash[serverNameWithDomain]).AUTO_REFRESH = false;
                        // Connection work starts only after the entry and its flags are stored
                        // under this key.
                        sendConnectionThreads(serverNameWithDomain);

                    }
                }
                else
                {
                    // When validation fails, the panel stays open and focus returns to the server
                    // name box.
                    ServerNameTextBox.Focus();
                }
            }
        }
        #endregion


    }
}
