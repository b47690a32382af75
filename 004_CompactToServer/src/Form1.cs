/*
 * Copies the user tables of a SQL Server Compact .sdf file into a SQL Server database. The
 * constructor fills in the server or the Compact path from a service config file next to the
 * executable and reads the schema versions; the two browse buttons re-pick either side and compare
 * the versions again. The Migrate button starts a BackgroundWorker whose DoWork switches the
 * server database to single-user mode, checks that the schemas match, empties the destination
 * tables, drops all views, copies rows in pages through Transfer, recreates views and the config
 * table, and then restores multi-user mode. Progress values 0 and 1 double as phase markers that
 * ProgressChanged turns into status text. Completed prints the collected messages, and the
 * window's Close command is grayed through the Win32 system menu while the copy runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace CompactToServer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Win32 system-command id of the window menu's Close item, passed to EnableMenuItem.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        /// <summary>
        /// Because this flag is zero, passing MF_GRAYED or MF_ENABLED on their own already means
        /// the item is found by command id (SC_CLOSE) rather than by position.
        /// </summary>
        private const int MF_BYCOMMAND = 0x0;
        private const int MF_GRAYED = 0x1;
        private const int MF_ENABLED = 0x0;

        #region " =========== Properties & Settings =========== "

        /// <summary>
        /// Server connection string used by the worker and by Form1_Closed. It is set from the
        /// config file in the constructor or from the server dialog, and stays empty if neither
        /// succeeds.
        /// </summary>
        public string connectionstring = "";

        /// <summary>
        /// An empty string means the version has not been read yet. Each browse handler compares
        /// versions only when the other side is non-empty, so a mismatch is reported only once both
        /// sides are known.
        /// </summary>
        private string serverschema = "";
        private string compactschema = "";

        /// <summary>
        /// Stays null if TaskbarManager.Instance throws. Every later use is wrapped in its own try,
        /// so a null here only skips taskbar progress.
        /// </summary>
        private TaskbarManager prog;

        /// <summary>
        /// Set to true when the delete phase starts (progress marker 1) and back to false in the
        /// Completed handler. Form1_Resize reads it to decide whether the Close item stays grayed.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Created and opened by the worker, then reused by Form1_Closed. It is null until a
        /// migration has run, and Form1_Closed swallows the resulting exception.
        /// </summary>
        private SqlConnection sqlconn;

        #endregion

        #region " =========== Controls windows functions =========== "

        /// <summary>
        /// Returns the handle of the form's window menu. Passing false gets the live menu, so
        /// changes to it affect the title-bar Close button.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Enables or grays a window-menu item; DisableCloseButton and EnableCloseButton use it to
        /// toggle the Close command.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        #endregion

        #region " =========== Constructor =========== "

        public Form1()
        {
            InitializeComponent();

            // Shows the assembly version in the small label at the bottom right.
            lblVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            Text = "Copy from SQL Compact to SQL Server";
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Maximum = 100;
            progressBar1.Value = 0;

            // Must be true before ReportProgress is called; otherwise BackgroundWorker throws
            // InvalidOperationException on the first progress report in DoWork.
            backgroundWorker1.WorkerReportsProgress = true;

            try
            {
                // Can throw where taskbar features are not supported. The empty catch leaves prog
                // null, and the form still works without taskbar progress.
                prog = TaskbarManager.Instance;
            }
            catch (Exception)
            {
            }

            MaximizeBox = false;

            try
            {
                // The config file name below is appended straight to FullName, so this relies on
                // the base directory path ending with a separator.
                DirectoryInfo path = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

                String content = "";

                //read RalvorixService.exe.config to get the connection string
                using (StreamReader sr = new StreamReader(path.FullName + "RalvorixService.exe.config"))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines are joined without newlines, so the searches below work on one
                        // long string.
                        content += line;
                    }
                }

                // Searches for the add element of the named connection. If it is missing, IndexOf
                // returns -1 and Substring throws; the outer catch then leaves every field and
                // text box at its default.
                content = content.Substring(content.IndexOf("<add name=\"ralvorix\"", StringComparison.Ordinal));
                // Cuts the text after the first '>', so the attribute searches below cannot match
                // a later element.
                content = content.Remove(content.IndexOf(">", StringComparison.Ordinal) + 1);

                // Takes the value between the first pair of quotes after connectionString=. For
                // example, connectionString="Data Source=HOST;Initial Catalog=db" yields Data
                // Source=HOST;Initial Catalog=db.
                string connstring = content.Substring(content.IndexOf("connectionString=\"", StringComparison.Ordinal));
                connstring = connstring.Substring(connstring.IndexOf("\"", StringComparison.Ordinal) + 1);
                connstring = connstring.Remove(connstring.IndexOf("\"", StringComparison.Ordinal));

                string provider = "";

                try
                {
                    // providerName is optional. If it is absent, the Substring throws, the inner
                    // catch keeps provider empty, and the Compact branch below runs.
                    provider = content.Substring(content.IndexOf("providerName=\"", StringComparison.Ordinal));
                    provider = provider.Substring(provider.IndexOf("\"", StringComparison.Ordinal) + 1);
                    provider = provider.Remove(provider.IndexOf("\"", StringComparison.Ordinal));
                }
                catch (Exception ex)
                {
                }

                // Compared in lower case, so any casing of the SqlClient provider name selects the
                // SQL Server branch; every other provider, including none, falls to the Compact
                // branch.
                if (provider.ToLower() == "system.data.sqlclient")
                {
                    // Stored before the server name is parsed, so the connection string is kept
                    // even if the parsing below throws.
                    connectionstring = connstring;

                    // Reads the text between the first '=' after "Data Source" and the next ';'.
                    // For example, Data Source=HOST\INST;Initial Catalog=db gives HOST\INST. A
                    // missing ';' or a differently cased key makes this throw into the outer
                    // catch.
                    string server = connstring.Substring(connstring.IndexOf("Data Source", StringComparison.Ordinal));
                    server = server.Substring(server.IndexOf("=", StringComparison.Ordinal) + 1);
                    server = server.Substring(0, server.IndexOf(";", StringComparison.Ordinal));

                    txtServer.Text = server;

                    SqlConnection conn1 = new SqlConnection(connectionstring);

                    //SQL SERVER SCHEMA
                    conn1.Open();

                    SqlCommand sqlcomm1 = new SqlCommand("SELECT Schemaversion FROM TsysConfig", conn1);

                    try
                    {
                        // If the table is empty, ExecuteScalar returns null and ToString throws.
                        // The catch then clears the server text box, while serverschema stays
                        // empty.
                        serverschema = sqlcomm1.ExecuteScalar().ToString();
                        lblSchema2.Text = "Schema version: " + serverschema;
                    }
                    catch (Exception ex)
                    {
                        txtServer.Text = "";
                    }

                    // The server version text is appended on a new line under the schema version
                    // in the same label.
                    sqlcomm1 = new SqlCommand("select  @@Version", conn1);

                    try
                    {
                        string srv_version = sqlcomm1.ExecuteScalar().ToString();

                        lblSchema2.Text += " \n" + srv_version;
                    }
                    catch (Exception ex)
                    {
                    }

                    conn1.Close();

                    conn1.Dispose();
                }
                else
                {
                    // Builds the default .sdf location from the parent directories of the
                    // executable's base directory plus a SQLData subfolder.
                    string complactpath = Directory.GetParent(Directory.GetParent(path.FullName).FullName).FullName +
                                          "\\SQLData\\lansweeperdb.sdf";

                    if (File.Exists(complactpath))
                    {
                        // The text box is filled only when the file exists. The connection below
                        // is still attempted, and if it fails the outer catch swallows the error.
                        txtCompact.Text = complactpath;
                    }

                    // Max Database Size and temp file max size are in megabytes, and default lock
                    // timeout is in milliseconds. The same option string is rebuilt in the browse
                    // handler and in DoWork.
                    SqlCeConnection conn = new SqlCeConnection("Data Source=" + complactpath +
                                                               ";Max Database Size=4090;temp file max size=4090;default lock timeout=10000");
                    //COMPACT SCHEMA
                    conn.Open();

                    SqlCeCommand sqlcomm = new SqlCeCommand("SELECT Schemaversion FROM TsysConfig", conn);

                    // A null scalar throws here and lands in the outer catch, leaving
                    // compactschema empty and the label blank.
                    compactschema = sqlcomm.ExecuteScalar().ToString();

                    conn.Close();

                    conn.Dispose();

                    lblSchema1.Text = "Schema version: " + compactschema;
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region " =========== Control Events =========== "

        /// <summary>
        /// Clears earlier messages, locks the buttons until the Completed handler re-enables them,
        /// and hands the whole migration to the worker. Schema checks happen again inside DoWork,
        /// not here.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            txtErrors.Text = "";

            btnExecute.Enabled = false;
            btnCompactBrowse.Enabled = false;
            btnServerBrowse.Enabled = false;

            try
            {
                // Switches the taskbar button into normal progress mode. The percentage itself is
                // only pushed once the copy phase starts.
                prog.SetProgressState(TaskbarProgressBarState.Normal);
            }
            catch (Exception ex1)
            {
            }

            Cursor = Cursors.WaitCursor;

            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Writes one page of rows (dt) into dbo.tablename on conn. Only the source columns whose
        /// names match, case-insensitively, a value in the first column of sqlcols are mapped. A
        /// duplicate-key failure falls back to row-by-row parameterized INSERTs; any other failure
        /// is rethrown with only its message.
        /// </summary>
        private static void Transfer(DataTable dt, string tablename, DataTable sqlcols, SqlConnection conn)
        {
            try
            {
                // SQL Server allows IDENTITY_INSERT ON for only one table per session at a time,
                // so it is switched off for every table first. Errors are ignored.
                SqlCommand cm = new SqlCommand("EXEC sp_MSforeachtable @command1='SET IDENTITY_INSERT ? OFF'", conn);
                cm.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
            }


            // KeepIdentity keeps the source identity values instead of letting the server generate
            // new ones.
            using (SqlBulkCopy sqlbulk = new SqlBulkCopy(conn, SqlBulkCopyOptions.KeepIdentity, null))
            {
                sqlbulk.BulkCopyTimeout = 100;
                // The whole page goes as one batch. For an empty page the size is 0, which
                // SqlBulkCopy also treats as a single batch.
                sqlbulk.BatchSize = dt.Rows.Count;

                sqlbulk.DestinationTableName = "dbo." + tablename;

                // Once mappings are given, source columns with no match in sqlcols are not sent at
                // all. The maps dictionary records the same pairs for the fallback INSERT below.
                sqlbulk.ColumnMappings.Clear();

                Dictionary<string, string> maps = new Dictionary<string, string>();

                foreach (DataColumn dc in dt.Columns)
                {
                    String colname = dc.ColumnName;

                    foreach (DataRow dr in sqlcols.Rows)
                    {
                        // The comparison ignores case, and only the first matching destination
                        // name is used, because of the break.
                        if (colname.ToLower() == dr[0].ToString().ToLower())
                        {
                            sqlbulk.ColumnMappings.Add(dc.ColumnName, dr[0].ToString());
                            maps.Add(dc.ColumnName, dr[0].ToString());
                            break;
                        }
                    }
                }

                Boolean found = false;

                try
                {
                    sqlbulk.WriteToServer(dt);
                }
                catch (Exception e1)
                {
                    // Only a message containing "duplicate key" after its first character switches
                    // to the fallback. Every other error, including a timeout, is rethrown and
                    // ends this table in DoWork's per-table catch.
                    if (e1.Message.IndexOf("duplicate key") > 0)
                    {
                        found = true;
                    }
                    else
                    {
                        // A new Exception is thrown carrying only the message, so the original
                        // exception type and inner details are not kept.
                        throw new Exception(e1.Message);
                    }
                }

                if (found)
                {
                    //Since bulkcopy fails if there is data in the table, we need to do a parameterized result service query.
                    //This is because otherwise we will loose our date and time formatting in EN/US cultures.
                    string colstring = "";
                    string questions = "";

                    // Parameter names are numbered from 1 in map order. The same dictionary is
                    // walked again per row without being changed, so @pN always lines up with the
                    // N-th column. For example, two mapped columns give INSERT t (a,b)
                    // VALUES(@p1,@p2).
                    Int32 i = 1;

                    foreach (KeyValuePair<string, string> kvp in maps)
                    {
                        if (colstring != "")
                        {
                            colstring += ",";
                        }

                        colstring += kvp.Value;

                        if (questions != "")
                        {
                            questions += ",";
                        }

                        questions += "@p" + i;

                        i++;
                    }

                    colstring = "INSERT " + tablename + " (" + colstring + ") VALUES(" + questions + ")";

                    foreach (DataRow dr in dt.Rows)
                    {
                        i = 1;

                        // A new command is built per row, with values taken by the source column
                        // name stored as each map key.
                        SqlCommand comm = new SqlCommand(colstring, conn);

                        foreach (KeyValuePair<string, string> kvp in maps)
                        {
                            comm.Parameters.Add(new SqlParameter("@p" + i, dr[kvp.Key]));
                            i++;
                        }

                        try
                        {
                            try
                            {
                                // Identity insert is switched on for this table right before each
                                // row so that the explicit identity values in the row are
                                // accepted. It is switched off again in finally.
                                SqlCommand comm3 = new SqlCommand("SET IDENTITY_INSERT " + tablename + " ON", conn);
                                comm3.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                            }

                            // A failing row, for example a real duplicate, is skipped silently,
                            // and the loop goes on with the next row.
                            comm.ExecuteNonQuery();
                        }
                        catch (Exception exception)
                        {
                        }
                        finally
                        {
                            try
                            {
                                // Runs even when the insert failed, so that the next Transfer call
                                // or the next table can turn identity insert on.
                                SqlCommand comm2 = new SqlCommand("SET IDENTITY_INSERT " + tablename + " OFF", conn);
                                comm2.ExecuteNonQuery();
                            }
                            catch (Exception exc)
                            {
                                //Failed to turn off Identity_insert but procede normal
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick an .sdf file, reads its schema version, and compares it with the
        /// server's. The path is written to the text box only after the file has been opened and
        /// read successfully.
        /// </summary>
        private void btnCompactBrowse_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "SDF files (*.sdf)|*.sdf";
            // The filter string holds one entry only.
            openFileDialog1.FilterIndex = 2;
            
            openFileDialog1.FileName = "";
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    //COMPACT SCHEMA
                    SqlCeConnection conn =
                        new SqlCeConnection("Data Source=" + openFileDialog1.FileName +
                                            ";Max Database Size=4090;temp file max size=4090;default lock timeout=10000");

                    conn.Open();

                    // A null result or a missing TsysConfig table throws, and the catch reports it
                    // as a file read error. In that case the text box keeps its previous path.
                    SqlCeCommand sqlcomm = new SqlCeCommand("SELECT Schemaversion FROM TsysConfig", conn);

                    compactschema = sqlcomm.ExecuteScalar().ToString();

                    conn.Close();
                    
                    conn.Dispose();

                    lblSchema1.Text = "Schema version: " + compactschema;

                    // The versions are compared only when the server side is known. A match clears
                    // any earlier mismatch message.
                    if (serverschema != "")
                    {
                        if (compactschema != serverschema)
                        {
                            txtErrors.Text = "Database schemas need to be the same, please update accordingly.";
                        }
                        else
                        {
                            txtErrors.Text = "";
                        }
                    }

                    txtCompact.Text = openFileDialog1.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                }
                finally
                {
                    // The wait cursor is reset on both the success and the error paths. The else
                    // branch covers a cancelled dialog.
                    Cursor = Cursors.Default;
                }
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the server selection dialog. If it returns a connection string, this handler
        /// connects, reads the schema version and server version, and compares them with the
        /// Compact side.
        /// </summary>
        private void btnServerBrowse_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // The current connection string is passed by reference together with the server text
            // box. Afterwards the dialog's own connectionstring field is what gets read.
            using (SelectServer connform = new SelectServer(txtServer, ref connectionstring))
            {
                connform.ShowDialog(this);

                // An empty result, for example after cancelling, leaves the current connection
                // string and labels unchanged.
                if (connform.connectionstring != "")
                {
                    connectionstring = connform.connectionstring;

                    SqlConnection conn1 = new SqlConnection(connectionstring);

                    //SQL SERVER SCHEMA
                    try
                    {
                        // On a failed connection this returns early, after disposing the
                        // connection and resetting the cursor, so the schema fields keep their old
                        // values.
                        conn1.Open();
                    }
                    catch (Exception ex)
                    {
                        conn1.Dispose();
                        Cursor = Cursors.Default;
                        MessageBox.Show("Error: Could not connect to server. Original error: " + ex.Message);
                        return;
                    }

                    SqlCommand sqlcomm1 = new SqlCommand("SELECT Schemaversion FROM TsysConfig", conn1);
                    // The label is cleared first, so a failed schema read leaves at most the
                    // server version text. serverschema then keeps any earlier value.
                    lblSchema2.Text = "";

                    try
                    {
                        serverschema = sqlcomm1.ExecuteScalar().ToString();
                        lblSchema2.Text = "Schema version: " + serverschema;
                    }
                    catch (Exception ex)
                    {
                    }

                    sqlcomm1 = new SqlCommand("select  @@Version", conn1);

                    try
                    {
                        string srv_version = sqlcomm1.ExecuteScalar().ToString();
                        
                        lblSchema2.Text += " \n" + srv_version;
                    }
                    catch (Exception ex)
                    {
                    }

                    conn1.Close();

                    conn1.Dispose();

                    // Compared only when a Compact schema has already been read, mirroring the
                    // check in btnCompactBrowse_Click.
                    if (compactschema != "")
                    {
                        if (compactschema != serverschema)
                        {
                            txtErrors.Text = "Database schemas need to be the same, please update accordingly.";
                        }
                        else
                        {
                            txtErrors.Text = "";
                        }
                    }
                }
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs on the worker thread. Everything happens inside one try: single-user mode, schema
        /// check, table list, delete phase, view drop, copy phase, then views and TsysConfig.
        /// Afterwards multi-user mode is always attempted. Messages collect in errors and are
        /// returned through e.Result.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string connstring = "Data Source=" + txtCompact.Text +
                                 ";Max Database Size=4090;temp file max size=4090;default lock timeout=10000";

            List<string> errors = new List<string>();

            DataTable names = new DataTable();

            // Counts tables during the delete phase and copied rows during the copy phase. It is
            // reset to 0 between the two phases.
            int migrated = 0;
            Boolean errored = false;

            DateTime start = DateTime.Now;

            // Total source row count over the copied tables. It is the denominator for copy-phase
            // progress.
            int amount = 0;

            sqlconn = new SqlConnection(connectionstring);

            using (SqlCeConnection conn = new SqlCeConnection(connstring))
            {
                using (SqlDataAdapter sqldap = new SqlDataAdapter())
                {
                    using (SqlCeDataAdapter sqlceda = new SqlCeDataAdapter())
                    {
                        try
                        {
                            //SQL SERVER
                            sqlconn.Open();

                            // Forces every other session off the database and rolls back their
                            // open work, so nothing else writes during the migration. Multi-user
                            // mode is restored after the try block.
                            SqlCommand sqlcomm =
                                new SqlCommand("Alter database ralvorixdb set single_user with rollback immediate",
                                    sqlconn);

                            sqlcomm.ExecuteNonQuery();

                            // Marker 0 makes ProgressChanged show "Checking schemas...".
                            backgroundWorker1.ReportProgress(0);

                            //COMPACT SCHEMA
                            SqlCeCommand sqlcomm1 = new SqlCeCommand("SELECT Schemaversion FROM TsysConfig", conn);
                            // sqlcomm1.Connection is conn, the Compact connection, which is opened
                            // and closed around each query here and below.
                            sqlcomm1.Connection.Open();

                            compactschema = sqlcomm1.ExecuteScalar().ToString();

                            sqlcomm1.Connection.Close();

                            //SQL SERVER SCHEMA
                            sqlcomm = new SqlCommand("SELECT Schemaversion FROM TsysConfig", sqlconn);

                            serverschema = sqlcomm.ExecuteScalar().ToString();

                            // A mismatch throws into the outer catch. The database is then
                            // switched back to multi-user without any table having been changed.
                            if (compactschema != serverschema)
                            {
                                throw new Exception("Database schemas need to be the same, please update accordingly.");
                            }

                            // Lists user tables, excluding sysdiagrams. The indid < 2 filter keeps
                            // one sysindexes row per table, for either the heap or the clustered
                            // index.
                            sqlcomm = sqldap.SelectCommand = new SqlCommand(@"SELECT sysobjects.name FROM sysobjects INNER JOIN
                                sysindexes ON sysobjects.id = sysindexes.id 
                                WHERE (sysobjects.type = 'U') AND (sysindexes.indid < 2) AND 
                                sysobjects.name <> 'sysdiagrams'", sqlconn);

                            sqldap.Fill(names);

                            // Marker 1 starts the delete phase in ProgressChanged, which also
                            // grays the Close button and sets busy.
                            backgroundWorker1.ReportProgress(1);

                            //DO DELETE FROM AND CALC AMOUNT OF DATA

                            foreach (DataRow dr1 in names.Rows)
                            {
                                // TsysConfig and the two log tables are left out of the row total
                                // because they are not copied below. The log tables are still
                                // emptied by the next block.
                                if (dr1["name"].ToString() != "TsysConfig" && dr1["name"].ToString() != "tblNtlog" &&
                                    dr1["name"].ToString() != "tblNtlogMessage")
                                {
                                    sqlcomm1 = new SqlCeCommand(@"SELECT COUNT(*) FROM " + dr1["name"], conn);
                                    sqlcomm1.Connection.Open();

                                    try
                                    {
                                        // Tables missing from the Compact file throw here and add
                                        // nothing to the total.
                                        amount += Int32.Parse(sqlcomm1.ExecuteScalar().ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                    }

                                    sqlcomm1.Connection.Close();
                                }

                                // TsysConfig is kept here and only truncated at the end, after all
                                // other tables copied without an error.
                                if (dr1["name"].ToString() != "TsysConfig")
                                {
                                    try
                                    {
                                        // TRUNCATE fails on tables that a foreign key references.
                                        // The catch then turns off constraint checks on all
                                        // tables, deletes the rows, and turns checks back on.
                                        sqlcomm = new SqlCommand(@"TRUNCATE TABLE " + dr1["name"], sqlconn);
                                        sqlcomm.CommandTimeout = 6000;

                                        sqlcomm.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        sqlcomm =
                                            new SqlCommand(
                                                @"exec sp_MSforeachtable 'ALTER TABLE ? NOCHECK CONSTRAINT ALL'" +
                                                "DELETE FROM " + dr1["name"] +
                                                ";exec sp_MSforeachtable 'ALTER TABLE ? CHECK CONSTRAINT ALL'",
                                                sqlconn);

                                        sqlcomm.CommandTimeout = 6000;

                                        sqlcomm.ExecuteNonQuery();
                                    }
                                }

                                migrated++;

                                // Delete-phase percentage by table count. For example, with 40
                                // tables the 10th table gives 10*100/40 = 25. Lower or equal
                                // values are not reported again.
                                int full = (migrated*100)/names.Rows.Count;

                                if (full > progressBar1.Value)
                                {
                                    backgroundWorker1.ReportProgress(full);
                                }
                            }

                            //delete all views
                            sqlcomm = new SqlCommand(@"Declare @viewName varchar(500) 
                                        Declare cur Cursor For Select [name] From sys.objects where type = 'v' 
                                        Open cur 
                                        Fetch Next From cur Into @viewName 
                                        While @@fetch_status = 0 
                                        Begin 
                                         Exec('drop view ' + @viewName) 
                                         Fetch Next From cur Into @viewName 
                                        End
                                        Close cur 
                                        Deallocate cur", sqlconn);

                            // All views are dropped before the copy. Further down they are created
                            // again from the definitions stored in the Compact tsysDBobjects
                            // table.
                            sqlcomm.ExecuteNonQuery();

                            migrated = 0;

                            // Marker 1 a second time. With the delete message already shown,
                            // ProgressChanged now appends "Copying to database...".
                            backgroundWorker1.ReportProgress(1);

                            Int32 tries = 0;

                            //DO INSERT FROM
                            foreach (DataRow dr in names.Rows)
                            {
                                // Checked before each table, so after the third failed table the
                                // remaining tables are skipped.
                                if (tries > 2)
                                {
                                    break;
                                }

                                if (dr["name"].ToString() != "TsysConfig" && dr["name"].ToString() != "tblNtlog" &&
                                    dr["name"].ToString() != "tblNtlogMessage")
                                {
                                    try
                                    {
                                        string whereclause = "";

                                        // For tsysDBobjects, only rows that are not report view
                                        // definitions are copied, plus the two chart names that
                                        // are named in the pattern. The opposite filter is used
                                        // later to rebuild views.
                                        if (dr["name"].ToString() == "tsysDBobjects")
                                        {
                                            whereclause +=
                                                " WHERE DBobjName LIKE '%web50repchartHD%' OR DBobjName LIKE '%web50reptimechartHD%' OR (DBobjName NOT LIKE '%web30rep%' AND DBobjName NOT LIKE '%web40rep%' AND DBobjName NOT LIKE '%web50rep%')";
                                        }


                                        // The row count uses the same WHERE clause as the page
                                        // queries, so the paging loop covers exactly the filtered
                                        // rows.
                                        sqlcomm1 =
                                            new SqlCeCommand(
                                                @"SELECT count(1) FROM " + dr["name"] + whereclause, conn);

                                        sqlcomm1.Connection.Open();

                                        Int32 count = Int32.Parse(sqlcomm1.ExecuteScalar().ToString());

                                        sqlcomm1.Connection.Close();

                                        Boolean error = false;

                                        DataTable rows1 = new DataTable();
                                        DataTable sqlcols = new DataTable();

                                        // The destination column list drives both the ORDER BY
                                        // column and the column mappings in Transfer.
                                        try
                                        {
                                            SqlCommand colcomm =
                                                new SqlCommand(
                                                    "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.Columns WHERE TABLE_NAME = @table",
                                                    sqlconn);
                                            colcomm.Parameters.AddWithValue("@table", dr["name"].ToString());
                                            sqldap.SelectCommand = colcomm;

                                            sqldap.Fill(sqlcols);
                                        }
                                        catch
                                        {
                                            // If the server column list cannot be read, the
                                            // Compact table's own column list is used instead.
                                            // error selects that list for both ORDER BY and
                                            // Transfer.
                                            error = true;

                                            SqlCeCommand cecolcomm =
                                                new SqlCeCommand(
                                                    "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.Columns WHERE TABLE_NAME = @table",
                                                    conn);
                                            cecolcomm.Parameters.AddWithValue("@table", dr["name"].ToString());
                                            sqlceda.SelectCommand = cecolcomm;

                                            conn.Open();

                                            sqlceda.Fill(rows1);

                                            conn.Close();
                                        }

                                        // Pages of 10000 rows. For example, count 25000 gives
                                        // pages starting at 0, 10000 and 20000, with sizes 10000,
                                        // 10000 and 5000.
                                        for (int i = 0; i < count; i += 10000)
                                        {
                                            // Ordering by the first listed column keeps row order
                                            // stable from page to page, so the start offsets do
                                            // not skip or repeat rows.
                                            sqlceda.SelectCommand =
                                                new SqlCeCommand(
                                                    "SELECT * FROM " + dr["name"] + whereclause + " ORDER BY " +
                                                    (error ? rows1.Rows[0][0] : sqlcols.Rows[0][0]), conn);

                                            DataSet rows = new DataSet();

                                            conn.Open();

                                            // The adapter skips the first i rows of the ordered
                                            // result and loads at most the page size into a table
                                            // named "results".
                                            sqlceda.Fill(rows, i, (i + 10000) >= count ? count - i : 10000, "results");
                                            
                                            conn.Close();

                                            Transfer(rows.Tables["results"], dr["name"].ToString(), (error ? rows1 : sqlcols), sqlconn);

                                            // Adds this page's size to the running row total. For
                                            // example, 25000 rows after 30000 earlier rows out of
                                            // 110000 total gives 55000*100/110000 = 50 percent.
                                            migrated += ((i + 10000) >= count ? count - i : 10000);

                                            int full = (migrated*100)/amount;
                                            
                                            if (full > progressBar1.Value)
                                            {
                                                backgroundWorker1.ReportProgress(full);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure ends this table only. The Compact connection
                                        // is closed, the failure is counted toward the
                                        // three-failure limit, and the message is recorded with
                                        // the table name.
                                        conn.Close();

                                        errored = true;

                                        tries++;

                                        errors.Add(ex.Message + " (table: " + dr["name"] + ")");

                                        try
                                        {
                                            // Tries to switch off identity insert for this table
                                            // in case Transfer's fallback left it on.
                                            SqlCommand comm = new SqlCommand(@"SET IDENTITY_INSERT [dbo]." + dr["name"] + " OFF", sqlconn);
                                            comm.ExecuteNonQuery();
                                        }
                                        catch (Exception e1)
                                        {
                                        }
                                    }

                                    conn.Close();
                                }
                            }

                            // Views and TsysConfig are written back only if no table failed.
                            // Otherwise the destination has no views and no TsysConfig row.
                            if (!errored)
                            {
                                //recreate views
                                sqlceda.SelectCommand =
                                    new SqlCeCommand(
                                        "SELECT * FROM tsysDBobjects WHERE (DBobjName LIKE '%web30rep%' OR DBobjName LIKE '%web40rep%' OR DBobjName LIKE '%web50rep%') AND DBobjName NOT LIKE '%web50repchartHD%' AND DBobjName NOT LIKE '%web50reptimechartHD%'",
                                        conn);

                                // The query just above selects the view definitions excluded from
                                // the tsysDBobjects copy: each row gives a view name and its
                                // SELECT text in the query column.
                                DataTable views = new DataTable();

                                conn.Open();

                                sqlceda.Fill(views);

                                conn.Close();

                                foreach (DataRow dr in views.Rows)
                                {
                                    // This one view is not recreated.
                                    if (dr["DBobjName"].ToString() == "web40repdeviceHDspace")
                                    {
                                        continue;
                                    }

                                    try
                                    {
                                        // The stored query text becomes the body of CREATE VIEW
                                        // under dbo. A failing view is recorded and the rest are
                                        // still tried.
                                        String viewval = "CREATE VIEW [dbo].[" + dr["DBobjName"] + @"] AS " + dr["query"].ToString();

                                        sqlcomm = new SqlCommand(viewval, sqlconn);
                                        
                                        sqlcomm.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        errors.Add(ex.Message + " (view: " + dr["DBobjName"] + ")");
                                    }
                                }

                                //finish off for TsysConfig
                                sqlcomm = new SqlCommand(@"TRUNCATE TABLE TsysConfig", sqlconn);
                                // TsysConfig was skipped in the delete loop; it is emptied and
                                // refilled only now, as the last step.
                                sqlcomm.CommandTimeout = 6000;

                                sqlcomm.ExecuteNonQuery();

                                sqlceda.SelectCommand = new SqlCeCommand(@"SELECT * FROM TsysConfig", conn);

                                DataTable rows2 = new DataTable();

                                conn.Open();

                                sqlceda.Fill(rows2);

                                // Reads the first Compact config row and sets MassEditInfo to 1
                                // when it is empty. An empty TsysConfig throws here into the outer
                                // catch.
                                if (rows2.Rows[0]["MassEditInfo"].ToString() == "")
                                {
                                    rows2.Rows[0]["MassEditInfo"] = 1;
                                }

                                conn.Close();
                                
                                DataTable sqlcols = new DataTable();
                                sqldap.SelectCommand =
                                    new SqlCommand(
                                        "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.Columns WHERE TABLE_NAME = 'TsysConfig'",
                                        sqlconn);

                                sqldap.Fill(sqlcols);

                                // The single config row goes through the same Transfer path as the
                                // other tables.
                                Transfer(rows2, "TsysConfig", sqlcols, sqlconn);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches the schema mismatch and any failure outside the per-table
                            // and per-view catches. The message is recorded and the run is marked
                            // as failed.
                            errored = true;

                            errors.Add(ex.Message);

                            conn.Close();
                        }

                        try
                        {
                            // Runs whether or not the migration failed, so the database does not
                            // stay in single-user mode. A failure here is ignored.
                            SqlCommand comm = new SqlCommand(@"Alter database [ralvorixdb] SET MULTI_USER WITH NO_WAIT", sqlconn);
                            comm.ExecuteNonQuery();
                        }
                        catch (Exception e1)
                        {
                        }

                        sqlconn.Close();
                    }
                }
            }

            List<string> errs = new List<string>();

            foreach (string ent in errors)
            {
                // A full transaction log message marks the run as failed even if it came from a
                // caught per-table or per-view error.
                if (ent.IndexOf("The transaction log for database") > -1)
                {
                    errored = true;
                }
            }

            // The header depends on errored. A run with only view errors still reads "Done." and
            // lists them as minor errors.
            errs.Add(errored
                ? "\r\nOne or more errors prevented correct data transfer:"
                : "\r\nDone." + (errors.Count > 0 ? "\r\nMinor errors:" : ""));
            foreach (string ent in errors)
            {
                errs.Add(ent);
            }
            // The execution time is formatted as hours, minutes and seconds.
            errs.Add("Execution time was " + (start - DateTime.Now).ToString(@"hh\:mm\:ss"));

            e.Cancel = false;
            // This list is what backgroundWorker1_Completed casts and prints. e.Cancel stays
            // false, so the Completed handler reads Result without error.
            e.Result = errs;
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Whether the delete message has been shown decides what markers 0 and 1 mean. After
            // it appears, marker 1 means the copy phase has started.
            bool found = txtErrors.Text.IndexOf("Deleting data from destination") != -1;

            // Markers 0 and 1 also set the bar, so the bar shows 0 or 1 percent at each phase
            // start.
            progressBar1.Value = e.ProgressPercentage;

            // The taskbar shows only copy-phase progress; during deletion it stays at its start
            // value.
            if (txtErrors.Text.IndexOf("Copying to database...") != -1)
            {
                try
                {
                    prog.SetProgressValue(e.ProgressPercentage, 100);
                }
                catch (Exception ex)
                {
                }
            }

            switch (e.ProgressPercentage)
            {
                case 0:
                    if (!found)
                    {
                        txtErrors.Text = "Checking schemas...";
                    }
                    break;
                case 1:
                    // Set on both uses of marker 1. The Resize handler reads it to keep Close
                    // grayed.
                    busy = true;

                    if (!found)
                    {
                        // The Close command is grayed only at the start of the delete phase, when
                        // the database is already in single-user mode.
                        DisableCloseButton(this);

                        txtErrors.Text += "\r\nDeleting data from destination database...";
                    }
                    else
                    {
                        txtErrors.Text += "\r\nCopying to database...";
                    }
                    break;
            }
        }

        private void backgroundWorker1_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // The bar briefly shows 100 and is reset to 0 a few lines below, once the messages
            // have been appended.
            progressBar1.Value = 100;

            // Distinct drops repeated messages, for example the same error reported for several
            // pages or tables.
            List<string> mylist = ((List<string>) e.Result).Distinct().ToList();

            foreach (string ent in mylist)
            {
                txtErrors.Text += "\r\n" + ent;
            }

            progressBar1.Value = 0;

            try
            {
                prog.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
            catch (Exception ex1)
            {
            }

            btnExecute.Enabled = true;
            btnCompactBrowse.Enabled = true;
            btnServerBrowse.Enabled = true;

            // The Close command is enabled again whether the run succeeded or failed.
            EnableCloseButton(this);

            busy = false;

            Cursor = Cursors.Default;
        }

        private void DisableCloseButton(Form form)
        {
            try
            {
                // Grays the Close item on the live window menu. Errors are ignored because the
                // form still works without this.
                EnableMenuItem(GetSystemMenu(form.Handle, false), SC_CLOSE, MF_GRAYED);
            }
            catch (Exception ex)
            {
            }
        }

        private void EnableCloseButton(Form form)
        {
            try
            {
                // MF_ENABLED restores the Close item that DisableCloseButton grayed.
                EnableMenuItem(GetSystemMenu(form.Handle, false), SC_CLOSE, MF_ENABLED);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// When the window returns to its normal state, the Close item is set again from busy.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                if (busy)
                {
                    DisableCloseButton(this);
                }
                else
                {
                    EnableCloseButton(this);
                }
            }
        }

        /// <summary>
        /// When the form closes, it tries once more to put the database back into multi-user mode.
        /// A null or closed sqlconn throws, and the empty catch ignores it.
        /// </summary>
        private void Form1_Closed(object sender, EventArgs e)
        {
            try
            {
                SqlCommand comm = new SqlCommand(@"Alter database [ralvorixdb] SET MULTI_USER WITH NO_WAIT", sqlconn);
                comm.ExecuteNonQuery();
                sqlconn.Close();
            }
            catch (Exception e1)
            {
            }
        }
        
        private void Form1_Load(object sender, EventArgs e)
        {
 
        }

        #endregion
    }
}
