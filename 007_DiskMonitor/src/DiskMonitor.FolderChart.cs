/*
 * Renders the disk-usage view for one folder as two ChartDirector pie charts, one for its
 * subfolders and one for its files, each with a legend table beside it and clickable hotspots. The
 * form's charting method takes a prepared folder data object, rebuilds both charts from scratch on
 * every call and stacks the file chart below the folder chart. It then sizes the containing panels
 * to fit the tables. Click and hover handlers for the form's picture-box buttons only swap images
 * or minimize the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ChartDirector;

namespace Disk_Monitor
{
	public partial class DiskMonitor : Form
	{
		/// <summary>
		/// Rebuilds both charts for folderDataObj. title is a hotspot title; when it equals a file
		/// row's title, that file's sector is exploded. fileSectorToExplode uses 100 to mean no
		/// file sector, and explodeFolderSector highlights the "Other" legend row.
		/// </summary>
		public void populateFolderChartMethod(FolderChartDataClass folderDataObj, string title, int fileSectorToExplode, bool explodeFolderSector)
		{
			folderChartViewer.Tag = true;
			fileChartViewer.Tag = true;
			currentPathPanel.Tag = true;
			panel1.Tag = true;
			// Detaches the header labels and both viewers from the panel; they are re-added near
			// the end, so the order of the panel's children follows the Add calls below.
			folderChartPanel.Controls.Clear();
			// Each call adds two new size labels to folderChartViewer, so the previous call's
			// labels are disposed here to stop them piling up. The list is a snapshot because
			// disposing a child removes it from the collection being walked.
			foreach (var control in folderChartViewer.Controls.Cast<Control>().ToList())
			{
				((Control)control).Dispose();
			}
			folderChartViewer.Controls.Clear();
			foreach (var control in fileChartViewer.Controls)
			{
				((Control)control).Dispose();
			}
			fileChartViewer.Controls.Clear();
			int FullFolderCount = folderDataObj.FOLDERINFO_FOLDERCOUNT;
			int FullFileCount = folderDataObj.FOLDERINFO_FILECOUNT;
			double totalFolderSizes = 0;
			for (int i = 0; i < FullFolderCount; i++)
			{
				totalFolderSizes += folderDataObj.FOLDERINFO_FOLDERSIZES[i];
			}
			// Names and sizes get one extra slot at index FullFolderCount for the combined "Other"
			// sector.
			string[] folderNameValues = new string[FullFolderCount + 1];
			var k = 0;
			for (int j = 0; j < FullFolderCount; j++)
			{
				folderNameValues[k] = folderDataObj.FOLDERINFO_FOLDERNAMES[j];
				k++;
			}
			folderNameValues[FullFolderCount] = "Other Files & Folders";

			double[] folderSizeValues = new double[FullFolderCount + 1];
			var l = 0;
			for (int i = 0; i < FullFolderCount; i++)
			{
				folderSizeValues[l] = folderDataObj.FOLDERINFO_FOLDERSIZES[i];
				l++;
			}
			// The "Other" slice is whatever the parent's size leaves after the listed folders,
			// e.g. PARENT_SIZE 1000 with folders of 300 and 200 gives 500.
			folderSizeValues[FullFolderCount] = folderDataObj.PARENT_SIZE - totalFolderSizes;
			// Ten semi-transparent colours for data sectors plus a light grey, eleven entries in
			// all.
			var colorCodes = new[] { Chart.CColor(Color.FromArgb(150, 42, 184, 238)),
																Chart.CColor(Color.FromArgb(150 , 232, 220, 98)),
																Chart.CColor(Color.FromArgb(150 , 123, 169, 206)),
																Chart.CColor(Color.FromArgb(150 , 252, 242, 0)),
																Chart.CColor(Color.FromArgb(150 , 169, 113, 111)),
																Chart.CColor(Color.FromArgb(150 , 237, 158, 73)),
																Chart.CColor(Color.FromArgb(150 , 231, 85, 178)),
																Chart.CColor(Color.FromArgb(150 , 244, 201, 210)),
																Chart.CColor(Color.FromArgb(150 , 110, 191, 84)),
																Chart.CColor(Color.FromArgb(150 , 204, 214, 241)),
																0x00E6E6E6};
			// All-grey palette used when a chart has nothing to show.
			var colorCodes1 = new[] { 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0, 0x00F0F0F0 };
			// Takes one colour per folder from the palette and forces the "Other" sector to grey,
			// whatever the folder count.
			var colorCode3 = new int[FullFolderCount + 1];
			Array.Copy(colorCodes, colorCode3, FullFolderCount);
			colorCode3[FullFolderCount] = 0x00E6E6E6;
			PieChart c = new PieChart(getRelativeWidth(464), getRelativeHeight(180), Chart.CColor(Color.FromArgb(255, 255, 255)), Chart.Transparent, 1);
			// Pie centre is shifted right of the chart's middle, leaving the left side free for
			// the legend table.
			c.setPieSize(getRelativeWidth(232) + c.getWidth() / 4, c.getHeight() / 2, getRelativeWidth(60));
			c.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), getRelativeHeight(7), Chart.Transparent);
			c.setSectorStyle(Chart.DefaultShading);
			c.setStartAngle(225);

			c.setData(folderSizeValues, folderNameValues);
			c.setBackground(0x00FFFFFF);
			c.setColors2(Chart.DataColor, colorCode3);
			// Pulls the "Other" sector out by 15 pixels, marking it apart from the named folders.
			c.setExplode(FullFolderCount, 15);
			if (FullFolderCount == 0)
			{
				c.setColors2(Chart.DataColor, colorCodes1);
			}
			folderChartViewer.BackColor = Color.Transparent;

			folderChartViewer.HotSpotCursor = Cursors.Hand;
			folderChartViewer.Location = new Point(getRelativeWidth(0), getRelativeWidth(25));
			folderChartViewer.Size = new Size(getRelativeWidth(464), getRelativeHeight(200));
			folderChartViewer.Name = "folderChartViewer";
			fileChartViewer.BackColor = Color.Transparent;
			fileChartViewer.HotSpotCursor = Cursors.Hand;
			fileChartViewer.Location = new Point(getRelativeWidth(0), getRelativeHeight(250));
			fileChartViewer.Size = new Size(getRelativeWidth(464), getRelativeHeight(200));

			fileSizeChart = new PieChart(getRelativeWidth(464), getRelativeHeight(180), Chart.CColor(Color.FromArgb(255, 255, 255)), Chart.Transparent, 1);
			fileSizeChart.setPieSize(getRelativeWidth(232) + fileSizeChart.getWidth() / 4, fileSizeChart.getHeight() / 2, getRelativeWidth(60));
			fileSizeChart.setLabelStyle(SystemFonts.DefaultFont.FontFamily.ToString(), getRelativeHeight(7), Chart.Transparent);
			fileSizeChart.setSectorStyle(Chart.DefaultShading);
			fileSizeChart.setStartAngle(225);

			// File chart has no "Other" sector; it shows exactly the file sizes and names
			// supplied.
			fileSizeChart.setData(folderDataObj.FOLDERINFO_FILESIZES.ToArray(), folderDataObj.FOLDERINFO_FILENAMES.ToArray());
			fileSizeChart.setBackground(0x00FFFFFF);
			fileSizeChart.setColors2(Chart.DataColor, colorCodes);
			if (FullFileCount == 0)
			{
				fileSizeChart.setColors2(Chart.DataColor, colorCodes1);
			}

			// Legend tables with 3 columns (name, size, colour swatch); the folder table has 11
			// rows (up to ten folders plus "Other"), the file table 10.
			CDMLTable pieTable = c.addTable(getRelativeWidth(8), getRelativeHeight(0), 7, 3, 11);
			fileTable = fileSizeChart.addTable(getRelativeWidth(8), getRelativeHeight(0), 7, 3, 10);
			pieTable.getStyle().setFontStyle(SystemFonts.DefaultFont.FontFamily.ToString());
			pieTable.getStyle().setFontSize(getRelativeHeight(9));
			pieTable.getStyle().setAlignment(Chart.Left);
			// Only the name column gets padding, which sets the row height used later when
			// building hotspots.
			pieTable.getColStyle(0).setMargin(getRelativeWidth(5), getRelativeWidth(5), getRelativeHeight(5), getRelativeHeight(5));
			pieTable.getColStyle(1).setMargin(0, 0, 0, 0);
			pieTable.getColStyle(2).setMargin(0, getRelativeWidth(5), 0, 0);
			pieTable.getStyle().setBackground(Chart.Transparent, Chart.Transparent);
			fileTable.getStyle().setFontStyle(SystemFonts.DefaultFont.FontFamily.ToString());
			fileTable.getStyle().setFontSize(getRelativeHeight(9));
			fileTable.getStyle().setAlignment(Chart.Left);
			fileTable.getColStyle(0).setMargin(getRelativeWidth(5), getRelativeWidth(5), getRelativeHeight(5), getRelativeHeight(5));
			fileTable.getColStyle(1).setMargin(0, 0, 0, 0);
			fileTable.getColStyle(2).setMargin(0, getRelativeWidth(5), 0, 0);
			fileTable.getStyle().setBackground(Chart.Transparent, Chart.Transparent);


			string[] unitDeterm = new string[FullFolderCount + 1];
			string[] fileUnitDeterm = new string[FullFileCount];
			// Lays out the folder chart so its table's width and row heights can be read when
			// hotspots are built.
			c.layout();
			String lineareaCoords = "";
			String lineareaCoordsFile = "";
			// Working copies of the sizes that the loop below overwrites with display numbers;
			// unitDeterm and fileUnitDeterm hold the matching unit text per row.
			List<double> unitConvert = new List<double>();
			foreach (var unit in folderDataObj.FOLDERINFO_FOLDERSIZES)
			{
				var cow = (double)unit;
				unitConvert.Add(cow);
			}
			unitConvert.Add(folderDataObj.PARENT_SIZE - totalFolderSizes);
			double[] fileUnitConvert = new double[folderDataObj.FOLDERINFO_FILESIZES.Count()];
			int index = 0;
			foreach (var unit in folderDataObj.FOLDERINFO_FILESIZES)
			{
				var cow = (double)unit;
				fileUnitConvert[index] = cow;
				index++;
			}

			//Checking for the size of each and every folders and converting into respective unit(TB/GB/MB/KB/B).
			int lineAreaY = getRelativeHeight(0);
			int lineareaCoordsFilY = getRelativeHeight(0);
			// Fills at most eleven legend rows. An ArgumentOutOfRangeException, such as indexing
			// past the end of a list, ends the loop early.
			for (int i = 0; i < 11; i++)
			{
				try
				{
					if (folderDataObj.FOLDERINFO_FOLDERNAMES != null)
					{
						// Rows 0 to FullFolderCount-1 are folders and row FullFolderCount is
						// "Other"; nothing is converted when there are no folders.
						if ((FullFolderCount != 0) && (i <= FullFolderCount))
						{
							if (unitConvert.Count > 0)
							{
								// Picks a unit from binary thresholds. A value of 100 or more in a
								// unit is shown in the next unit up after dividing by 1000. E.g.
								// 2.5e9 bytes is 2.33 GiB, under 100, so "2.33 GB"; 300 MiB
								// becomes "0.3 GB"; 512 bytes becomes "0.51 KB".
								if (unitConvert[i] > 1.073741824e+9)
								{
									double cow = ConvertBytesToGigabytes(unitConvert[i]);
									// Above 1024 GB divides by 1024; 100 to 1024 GB divides by
									// 1000, so 150 GB shows as "0.15 TB".
									if ((cow > 1024))
									{
										unitConvert[i] = Math.Round((cow / 1024), 2);
										unitDeterm[i] = "TB";
									}
									else if (cow / 1000 >= 0.1)
									{
										unitConvert[i] = Math.Round((cow / 1000), 2);
										unitDeterm[i] = "TB";
									}
									else
									{
										unitConvert[i] = Math.Round(cow, 2);
										unitDeterm[i] = "GB";
									}
								}
								else if (unitConvert[i] > 1.048576e+6)
								{
									double cow = ConvertBytesToMegabytes(unitConvert[i]);
									if ((cow / 1000 >= 0.1))
									{
										unitConvert[i] = Math.Round((cow / 1000), 2);
										unitDeterm[i] = "GB";
									}
									else
									{
										unitConvert[i] = Math.Round(cow, 2);
										unitDeterm[i] = "MB";
									}
								}
								else if (unitConvert[i] > 1024)
								{
									double cow = ConvertBytesToKilobytes(unitConvert[i]);
									if ((cow / 1000 >= 0.1))
									{
										unitConvert[i] = Math.Round((cow / 1000), 2);
										unitDeterm[i] = "MB";
									}
									else
									{
										unitConvert[i] = Math.Round(cow, 2);
										unitDeterm[i] = "KB";
									}
								}
								else
								{
									var cow = unitConvert[i];
									if ((cow / 1000 >= 0.1))
									{
										unitConvert[i] = Math.Round((cow / 1000), 2);
										unitDeterm[i] = "KB";
									}
									else
									{
										unitConvert[i] = Math.Round((unitConvert[i]), 2);
										unitDeterm[i] = "B";
									}
								}
							}
							if (i != FullFolderCount)
							{
								// Name cell with folder icon in blue, cut to a fixed width by
								// truncate=1.
								pieTable.setText(0, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(130) + ",truncate=1*><*img=" + Application.StartupPath + "\\folder_10x8.png*><*font,color=" + Chart.CColor(Color.Blue).ToString("X8") + "*>   " + folderDataObj.FOLDERINFO_FOLDERNAMES[i] + "<*/font*><*/*>");
							}
							else
							{
								pieTable.setText(0, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(130) + ",truncate=1*><*img=" + Application.StartupPath + "\\others_10x10.png*>   Other Folders & Files<*/*>");
							}
							pieTable.setText(1, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(60) + ",truncate=1*>" + unitConvert[i] + " " + unitDeterm[i] + "<*/*>");
							// Chart.DataColor + i refers to the i-th colour set by setColors2, so
							// the swatch matches that row's sector; CDML needs it as eight hex
							// digits.
							pieTable.setText(2, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(10) + ",truncate=1*><*font,color=" + (Chart.DataColor + i).ToString("X8") + "*>■<*/font*><*/*>");
						}
						// With no folders, row 0 shows a placeholder message instead of a folder.
						if ((i == 0) && (FullFolderCount == 0))
						{
							pieTable.setText(0, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(200) + ",truncate=1*> No Folders found <*/*>");
						}

						// File rows use the same unit rules as folders, applied to
						// fileUnitConvert.
						if (i < FullFileCount)
						{
							if (fileUnitConvert[i] > 1.073741824e+9)
							{
								double cow = ConvertBytesToGigabytes(fileUnitConvert[i]);
								if ((cow > 1024))
								{
									fileUnitConvert[i] = Math.Round((cow / 1024), 2);
									fileUnitDeterm[i] = "TB";
								}
								else if (cow / 1000 >= 0.1)
								{
									fileUnitConvert[i] = Math.Round((cow / 1000), 2);
									fileUnitDeterm[i] = "TB";
								}
								else
								{
									fileUnitConvert[i] = Math.Round(cow, 2);
									fileUnitDeterm[i] = "GB";
								}
							}
							else if (fileUnitConvert[i] > 1.048576e+6)
							{
								double cow = ConvertBytesToMegabytes(fileUnitConvert[i]);
								if ((cow / 1000 >= 0.1))
								{
									fileUnitConvert[i] = Math.Round((cow / 1000), 2);
									fileUnitDeterm[i] = "GB";
								}
								else
								{
									fileUnitConvert[i] = Math.Round(cow, 2);
									fileUnitDeterm[i] = "MB";
								}
							}
							else if (fileUnitConvert[i] > 1024)
							{
								double cow = ConvertBytesToKilobytes(fileUnitConvert[i]);
								if ((cow / 1000 >= 0.1))
								{
									fileUnitConvert[i] = Math.Round((cow / 1000), 2);
									fileUnitDeterm[i] = "MB";
								}
								else
								{
									fileUnitConvert[i] = Math.Round(cow, 2);
									fileUnitDeterm[i] = "KB";
								}
							}
							else
							{
								var cow = fileUnitConvert[i];
								if ((cow / 1000 >= 0.1))
								{
									fileUnitConvert[i] = Math.Round((cow / 1000), 2);
									fileUnitDeterm[i] = "KB";
								}
								else
								{
									fileUnitConvert[i] = Math.Round((fileUnitConvert[i]), 2);
									fileUnitDeterm[i] = "B";
								}
							}
							fileTable.setText(0, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(130) + ",truncate=1*><*img=" + Application.StartupPath + "\\file_10x10.png*>   " + folderDataObj.FOLDERINFO_FILENAMES[i] + "<*/*>");
							fileTable.setText(1, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(60) + ",truncate=1*>" + fileUnitConvert[i] + " " + fileUnitDeterm[i] + "<*/*>");
							fileTable.setText(2, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(10) + ",truncate=1*><*font,color=" + (Chart.DataColor + i).ToString("X8") + "*>■<*/font*><*/*>");
						}
						// With no files, row 0 shows a placeholder message.
						if ((FullFileCount == 0) && (i == 0))
						{
							fileTable.setText(0, i, "<*block,valign=absmiddle,width=" + getRelativeWidth(200) + ",truncate=1*> No Files found <*/*>");
						}
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					break;
				}
			}

			// Builds one rectangular image-map area per legend row, stacking rows downward by
			// their heights. Each area's title is "name (size unit)" and its href is "clickable",
			// the same as the pie sectors.
			for (int i = 0; i < 10; i++)
			{
				try
				{
					if (i < FullFolderCount)
					{
						lineareaCoords = lineareaCoords + "<area shape='rect' coords='" + getRelativeWidth(8) + "," + lineAreaY + "," + (getRelativeWidth(8) + pieTable.getWidth()) + "," +
						(lineAreaY + pieTable.getRowHeight(i)) + "' href='clickable' title=\"" + folderDataObj.FOLDERINFO_FOLDERNAMES[i] + " (" + unitConvert[i] + " " + unitDeterm[i] + ")\"/>";
						lineAreaY = lineAreaY + pieTable.getRowHeight(i);
					}
					if (i < FullFileCount)
					{
						lineareaCoordsFile = lineareaCoordsFile + "<area shape='rect' coords='" + getRelativeWidth(8) + "," + lineareaCoordsFilY + "," + (getRelativeWidth(8) + fileTable.getWidth()) + "," +
						(lineareaCoordsFilY + fileTable.getRowHeight(i)) + "' href='clickable' title=\"" + folderDataObj.FOLDERINFO_FILENAMES[i] + " (" + fileUnitConvert[i] + " " + fileUnitDeterm[i] + ")\"/>";
						// When the caller passes a title matching a file row's hotspot title, that
						// row's index becomes the file sector to explode.
						if (title != "")
						{
							if (title.Equals(folderDataObj.FOLDERINFO_FILENAMES[i] + " (" + fileUnitConvert[i] + " " + fileUnitDeterm[i] + ")"))
							{
								fileSectorToExplode = i;
							}
						}
						lineareaCoordsFilY = lineareaCoordsFilY + fileTable.getRowHeight(i);
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					break;
				}
			}
			// Adds the hotspot for the "Other" row directly below the last folder row. When there
			// are no folders, this entry is never used because the image map is cleared below.
			lineareaCoords = lineareaCoords + "<area shape='rect' coords='" + getRelativeWidth(8) + "," + lineAreaY + "," + (getRelativeWidth(8) +
			pieTable.getWidth()) + "," + (lineAreaY + pieTable.getRowHeight(FullFolderCount)) + "' href='clickable' title='Other Folders & Files" +
			" (" + unitConvert[FullFolderCount] + " " + unitDeterm[FullFolderCount] + ")'/>";

			// 100 marks "no exploded file"; explodedFileSector records the choice, and an exploded
			// file also gets a grey background on its legend row.
			if (fileSectorToExplode != 100)
			{
				fileSizeChart.setExplode(fileSectorToExplode, 15);
				explodedFileSector = fileSectorToExplode;
				fileTable.getRowStyle(fileSectorToExplode).setBackground(Chart.CColor(Color.FromArgb(240, 240, 240)));
			}
			else
			{
				explodedFileSector = 100;
			}

			// Highlights the "Other" legend row when the folder sector is marked as exploded.
			if (explodeFolderSector)
			{
				pieTable.getRowStyle(FullFolderCount).setBackground(Chart.CColor(Color.FromArgb(240, 240, 240)));
			}
			/*Moving the labels dynamically*/
			if (pieTable.getHeight() > 180)
			{
				// A table taller than 180 pixels sets the viewer height so no row is cut off;
				// otherwise a scaled 180 is used.
				folderChartViewer.Height = pieTable.getHeight();
			}
			else
			{
				folderChartViewer.Height = getRelativeHeight(180);
			}
			// The file header and file chart are placed from the folder viewer's final height, so
			// they move down when the folder table grows.
			fileHeaderLabel.Location = new Point(0, folderChartViewer.Height + getRelativeHeight(30));
			fileChartViewer.Location = new Point(0, folderChartViewer.Height + getRelativeHeight(50));
			if (fileTable.getHeight() > 180)
			{
				fileChartViewer.Height = fileTable.getHeight();
			}
			else
			{
				fileChartViewer.Height = getRelativeHeight(180);
			}
			// Charts are resized to match their viewers so the images fill them exactly.
			c.setSize(folderChartViewer.Width, folderChartViewer.Height);
			fileSizeChart.setSize(fileChartViewer.Width, fileChartViewer.Height);
			folderChartViewer.SizeMode = PictureBoxSizeMode.Normal;
			fileChartViewer.SizeMode = PictureBoxSizeMode.Normal;
			// With no data, the placeholder table is moved down to sit near the chart's middle.
			if (FullFolderCount == 0)
			{
				pieTable.setPos(10, getRelativeHeight(60));
			}
			if (FullFileCount == 0)
			{
				fileTable.setPos(10, getRelativeHeight(60));
			}
			folderChartViewer.Image = c.makeImage();
			fileChartViewer.Image = fileSizeChart.makeImage();
			if (FullFolderCount != 0)
			{
				// Combines the pie sector hotspots, titled with label and percent, with the legend
				// row hotspots; charts without data get no hotspots.
				folderChartViewer.ImageMap = c.getHTMLImageMap("clickable", "", "title=\"{label} ({percent} %)\"") + lineareaCoords;
			}
			else
			{
				folderChartViewer.ImageMap = "";
			}
			if (FullFileCount != 0)
			{
				fileChartViewer.ImageMap = fileSizeChart.getHTMLImageMap("clickable", "", "title=\"{label}\"") + lineareaCoordsFile;
			}
			else
			{
				fileChartViewer.ImageMap = "";
			}
			//File and folder chart headers and folder location, total size captions.
			Label folderInfoLabel3 = new Label();
			folderInfoLabel3.Location = new Point(getRelativeWidth(285), getRelativeHeight(5));
			folderInfoLabel3.AutoSize = false;
			folderInfoLabel3.Size = new Size(getRelativeWidth(70), getRelativeHeight(15));
			folderInfoLabel3.Text = "Total Size: ";
			Label folderInfoLabel4 = new Label();
			folderInfoLabel4.Location = new Point(getRelativeWidth(285) + folderInfoLabel3.Width, getRelativeHeight(5));
			commnObj.populateSizeLabel(folderInfoLabel4, (ulong)folderDataObj.PARENT_SIZE);

			folderChartPanel.Controls.Add(folderHeaderLabel);
			folderChartPanel.Controls.Add(fileHeaderLabel);
			folderSizePanel.Controls.Add(locationCaptionLabel);
			folderChartViewer.Controls.Add(folderInfoLabel3);
			folderChartViewer.Controls.Add(folderInfoLabel4);
			folderChartPanel.Controls.Add(folderChartViewer);
			folderChartPanel.Controls.Add(fileChartViewer);
			// Restores the saved scroll offset so a redraw does not jump back to the top.
			FolderChartScrollPanel.AutoScrollPosition = new Point(0, folderScrollPos);
			folderChartPanel.Refresh();
			// Makes the outer panel 20 scaled pixels taller than the chart panel so the scroll
			// area covers both charts.
			panel1.Height = folderChartPanel.Height + getRelativeHeight(20); /*Setting up the scrollbar for folder and file charts section*/
		}

		/// <summary>
		/// Binary gigabytes: divides by 1024 three times, e.g. 1073741824 bytes gives 1.0.
		/// </summary>
		private double ConvertBytesToGigabytes(double bytes)
		{
			return (bytes / 1024 / 1024 / 1024);
		}

		/// <summary>
		/// Binary megabytes: divides by 1024 twice.
		/// </summary>
		private double ConvertBytesToMegabytes(double bytes)
		{
			return (bytes / 1024 / 1024);
		}

		/// <summary>
		/// Binary kilobytes: divides by 1024 once.
		/// </summary>
		private double ConvertBytesToKilobytes(double bytes)
		{
			return (bytes / 1024);
		}

		/// <summary>
		/// Puts back the refresh button's default image when the pointer leaves it.
		/// </summary>
		private void refreshPictBox_MouseLeave(object sender, EventArgs e)
		{
			refreshPictBox.Image = Properties.Resources.refresh1_default_15x15;
		}

		/// <summary>
		/// Shows the pressed image, then minimizes the form.
		/// </summary>
		private void minimizeButtonPictBox_Click(object sender, EventArgs e)
		{
			minimizeButtonPictBox.Image = Properties.Resources.min_click;
			WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Shows the rollover image while the pointer is over the minimize button.
		/// </summary>
		private void minimizeButtonPictBox_MouseEnter(object sender, EventArgs e)
		{
			minimizeButtonPictBox.Image = Properties.Resources.min_rollover;
		}
	}
}
