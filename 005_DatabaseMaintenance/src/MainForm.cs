using System;
using System.Windows.Forms;

namespace DatabaseMaintenance {
    /// <summary>
    /// Offers the operations of the Database interface and shows their results in the log box.
    /// </summary>
    public partial class MainForm : Form {
        private readonly Database db;

        public MainForm(Database db) {
            InitializeComponent();
            this.db = db;
        }

        private void MainForm_Load(object sender, EventArgs e) {
            run("Info", () => {
                btnVerify.Enabled = btnRepair.Enabled = db.canVerifyAndRepair();
                btnCompact.Enabled = db.canCompact();
                showInfo();
            });
        }

        private void showInfo() {
            DatabaseInfo info = db.getInfo();
            lblConnection.Text = info.connection;
            lblSize.Text = info.size;
            log("Database " + info.connection + ", size " + info.size);
        }

        /// <summary>
        /// Runs one operation with the wait cursor; a failure is shown in the log, not thrown.
        /// </summary>
        private void run(string name, Action action) {
            Cursor = Cursors.WaitCursor;
            try {
                action();
            }
            catch (Exception ex) {
                log(name + " failed: " + ex.Message);
            }
            finally {
                Cursor = Cursors.Default;
            }
        }

        private void log(string line) {
            txtLog.AppendText(DateTime.Now.ToString("HH:mm:ss") + "  " + line + Environment.NewLine);
        }

        private void btnInfo_Click(object sender, EventArgs e) {
            run("Info", showInfo);
        }

        private void btnVerify_Click(object sender, EventArgs e) {
            run("Verify", () => log(db.verify() ? "Verify: the database is valid." : "Verify: the database is damaged; repair it."));
        }

        private void btnRepair_Click(object sender, EventArgs e) {
            run("Repair", () => { db.repair(); log("Repair done."); showInfo(); });
        }

        private void btnShrink_Click(object sender, EventArgs e) {
            run("Shrink", () => { db.shrink(); log("Shrink done."); showInfo(); });
        }

        private void btnCompact_Click(object sender, EventArgs e) {
            run("Compact", () => { db.compact(); log("Compact done."); showInfo(); });
        }

        private void btnBackup_Click(object sender, EventArgs e) {
            string ext = db.getBackupFileExtension();
            saveFileDialog1.Filter = ext.ToUpper() + " files (*." + ext + ")|*." + ext;
            saveFileDialog1.DefaultExt = ext;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK) {
                run("Backup", () => { db.backup(saveFileDialog1.FileName); log("Backup written to " + saveFileDialog1.FileName); });
            }
        }

        private void btnTruncate_Click(object sender, EventArgs e) {
            run("Empty event log", () => { db.truncateLogs(); log("Event log tables emptied."); showInfo(); });
        }
    }
}
