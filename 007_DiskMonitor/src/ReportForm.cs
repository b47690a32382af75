using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Disk_Monitor
{
    /// <summary>
    /// The report of one server: its drives, Hyper-V host and virtual machines, VMware hosts,
    /// virtual machines and datastores, each used share coloured by the warning and critical
    /// thresholds. It saves the report as a PDF and mails that PDF through pingEmail.
    /// </summary>
    public class ReportForm : Form
    {
        private string serverName;
        private connectionDetails cd;
        private diskInfoClass dc;
        private HyperVClass hc;
        private VMWareClass vc;
        private ulong criticalThreshold;
        private ulong warningThreshold;
        private commonMethods commObj = new commonMethods();

        private Panel headerPanel = new Panel();
        private Label titleLabel = new Label();
        private Button pdfButton = new Button();
        private Button emailButton = new Button();
        private TableLayoutPanel reportTable = new TableLayoutPanel();

        public ReportForm(string serverName, connectionDetails cd, diskInfoClass dc, HyperVClass hc, VMWareClass vc, ulong criticalThreshold, ulong warningThreshold)
        {
            this.serverName = serverName;
            this.cd = cd;
            this.dc = dc;
            this.hc = hc;
            this.vc = vc;
            this.criticalThreshold = criticalThreshold;
            this.warningThreshold = warningThreshold;

            Text = "Server Report - " + serverName;
            ClientSize = new Size(640, 480);
            BackColor = Color.White;
            headerPanel.Dock = DockStyle.Top;
            headerPanel.Height = 40;
            headerPanel.BackColor = commonMethods.selectBaseColor(DiskMonitor.colorCode);
            titleLabel.SetBounds(10, 10, 400, 20);
            titleLabel.ForeColor = Color.White;
            titleLabel.Text = "Server Report - " + serverName;
            pdfButton.SetBounds(445, 8, 90, 24);
            pdfButton.Text = "Save as PDF";
            pdfButton.Click += new EventHandler(pdfButton_Click);
            emailButton.SetBounds(540, 8, 90, 24);
            emailButton.Text = "E-mail";
            emailButton.Click += new EventHandler(emailButton_Click);
            headerPanel.Controls.AddRange(new Control[] { titleLabel, pdfButton, emailButton });
            reportTable.Dock = DockStyle.Fill;
            reportTable.AutoScroll = true;
            reportTable.ColumnCount = 6;
            Controls.Add(reportTable);
            Controls.Add(headerPanel);
        }

        /// <summary>
        /// Fills the report with a row for each drive, Hyper-V virtual machine, VMware host,
        /// virtual machine and datastore the server's classes hold.
        /// </summary>
        public void addPanels()
        {
            addRow(Color.Empty, true, "Name", "Type", "Total / VMDK", "Used / file", "Free / datastore", "Used %");
            if (dc != null)
            {
                foreach (string driveName in dc.DISKDATAOBJ.DISK_DRIVENAMES)
                {
                    string[] details = (string[])dc.DISKDATAOBJ.DISK_DRIVEDETAILS[driveName];
                    addSizeRow(driveName, "Drive", Convert.ToUInt64(details[2]), Convert.ToUInt64(details[3]), Convert.ToUInt64(details[4]));
                }
            }
            if (hc != null)
            {
                addSizeRow(hc.HVDATAOBJ.HYPERV_SERVERNAME, "Hyper-V " + hc.HVDATAOBJ.HYPERV_OSNAME, hc.HVDATAOBJ.HYPERV_TOTALSIZE, hc.HVDATAOBJ.HYPERV_USEDSIZE, hc.HVDATAOBJ.HYPERV_FREESIZE);
                foreach (DictionaryEntry de in hc.HVDATAOBJ.HYPERV_HASHTABLE)
                {
                    addRow(Color.Empty, false, ((System.Collections.Generic.Dictionary<string, string>)de.Value)["VMName"], "Hyper-V VM", "", "", "", "");
                }
            }
            if (vc != null)
            {
                addRow(Color.Empty, false, vc.VMDATAOBJ.DnsName, vc.VMDATAOBJ.VMServerName + " " + vc.VMDATAOBJ.VMServerVersion, "", "", "", "");
                foreach (VMDataClass vm in vc.VMDATAOBJ.vmList)
                {
                    Label size = new Label();
                    commObj.populateSizeLabel(size, Convert.ToUInt64(vm.VMWARE_DISKFILESIZE));
                    addRow(Color.Empty, false, vm.VMWARE_VMNAME, (vm.PowerOn ? "VM on, " : "VM off, ") + vm.GuestOSName, size.Text, vm.VMWARE_DISKFILENAME, vm.VMWARE_DISKFILELOCATION, "");
                }
                foreach (dataStoreClass ds in vc.VMDATAOBJ.dsList)
                {
                    addSizeRow(ds.DS_NAME, "Datastore", ds.DS_CAPACITY, ds.DS_USEDSPACE, ds.DS_FREESPACE);
                }
            }
        }

        /// <summary>
        /// A row with sizes: red at or above the critical threshold, orange at or above the
        /// warning threshold, green below both.
        /// </summary>
        private void addSizeRow(string name, string type, ulong total, ulong used, ulong free)
        {
            Label totalLabel = new Label();
            Label usedLabel = new Label();
            Label freeLabel = new Label();
            commObj.populateSizeLabel(totalLabel, total);
            commObj.populateSizeLabel(usedLabel, used);
            commObj.populateSizeLabel(freeLabel, free);
            ulong usedPercent = total == 0 ? 0 : used * 100 / total;
            Color color = usedPercent >= criticalThreshold ? Color.FromArgb(217, 83, 79)
                : usedPercent >= warningThreshold ? Color.FromArgb(240, 173, 78) : Color.FromArgb(92, 184, 92);
            addRow(total == 0 ? Color.Empty : color, false, name, type, totalLabel.Text, usedLabel.Text, freeLabel.Text, total == 0 ? "" : usedPercent + " %");
        }

        private void addRow(Color statusColor, bool heading, params string[] cells)
        {
            int row = reportTable.RowCount++;
            reportTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
            for (int i = 0; i < cells.Length; i++)
            {
                Label cell = new Label();
                cell.AutoSize = true;
                cell.Text = cells[i];
                cell.Font = new Font(SystemFonts.DefaultFont, heading ? FontStyle.Bold : FontStyle.Regular);
                if (i == 5 && statusColor != Color.Empty)
                {
                    cell.BackColor = statusColor;
                }
                reportTable.Controls.Add(cell, i, row);
            }
        }

        /// <summary>
        /// Writes the report rows to a PDF file, one line per row and a new page when one is full.
        /// </summary>
        public void savePdf(string path)
        {
            if (GlobalFontSettings.FontResolver == null && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                GlobalFontSettings.FontResolver = new UnixFontResolver();
            }
            PdfDocument document = new PdfDocument();
            document.Info.Title = "Server Report - " + serverName;
            XFont titleFont = new XFont("Arial", 14, XFontStyle.Bold);
            XFont font = new XFont("Arial", 9, XFontStyle.Regular);
            XGraphics gfx = null;
            double y = 0;
            for (int row = 0; row < reportTable.RowCount; row++)
            {
                if (gfx == null || y > 800)
                {
                    gfx = XGraphics.FromPdfPage(document.AddPage());
                    gfx.DrawString("Server Report - " + serverName + "  (" + DateTime.Now + ")", titleFont, XBrushes.Black, 40, 50);
                    y = 80;
                }
                for (int col = 0; col < reportTable.ColumnCount; col++)
                {
                    Control cell = reportTable.GetControlFromPosition(col, row);
                    if (cell != null)
                    {
                        if (cell.BackColor != Color.Transparent && cell.BackColor != reportTable.BackColor && cell.BackColor != BackColor)
                        {
                            gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(cell.BackColor.ToArgb())), 40 + col * 90, y - 10, 88, 14);
                        }
                        gfx.DrawString(cell.Text, font, XBrushes.Black, 40 + col * 90, y);
                    }
                }
                y += 16;
            }
            document.Save(path);
        }

        private void pdfButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "PDF files (*.pdf)|*.pdf";
            saveDialog.FileName = serverName + "_Report.pdf";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                savePdf(saveDialog.FileName);
            }
        }

        /// <summary>
        /// Saves the report as a PDF in the temp folder and opens the e-mail form with it attached.
        /// </summary>
        private void emailButton_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(Path.GetTempPath(), serverName + "_Report.pdf");
            savePdf(path);
            pingEmail mailForm = new pingEmail();
            mailForm.addAttachments(path);
            mailForm.Show();
        }

        /// <summary>
        /// Hands PDFsharp the DejaVu Sans TrueType files for every font of the report where it
        /// cannot read font bytes through GDI (Mono on Linux).
        /// </summary>
        private class UnixFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
            }
        }
    }
}
