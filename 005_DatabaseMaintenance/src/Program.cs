/*
 * Reads the config file beside the executable and finds the "ralvorix" connection entry by plain
 * text search rather than by parsing XML. It pulls out that entry's connection string and
 * provider, and chooses a database class from the provider. Main passes the result to the main
 * form. If anything fails, the error is shown and null is returned, so Main ends without opening a
 * window.
 */
using System;
using System.Windows.Forms;
using System.IO;
using DatabaseMaintenance;


namespace DatabaseMaintenance {
    static class Program {

        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var db = Program.init();
            // A null result means init has already shown the error to the user.
            if (db == null) return;
            Application.Run(new MainForm(db));
        }

        /// <summary>
        /// Main -> init
        /// </summary>
        /// <returns>database instance</returns>
        private static DatabaseMaintenance.Database init() {

            try {
                var credentialsString = "";
                var dInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                using (StreamReader s = new StreamReader(dInfo.FullName + @"RalvorixService.exe.config")) {
                    string line;
                    while ((line = s.ReadLine()) != null) {
                        credentialsString += line;
                    }
                }
                // Lines were joined with no separator, so an entry split across lines still
                // matches. This keeps only the text from the start of the "ralvorix" entry onward.
                credentialsString = credentialsString.Substring(credentialsString.IndexOf("<add name=\"ralvorix\"", StringComparison.Ordinal));
                // The text is cut after the first ">" so the attribute searches below stay inside
                // this one element and cannot match a later entry.
                credentialsString = credentialsString.Remove(credentialsString.IndexOf(">", StringComparison.Ordinal) + 1);

                var connection = credentialsString.Substring(credentialsString.IndexOf("connectionString=\"", StringComparison.Ordinal));
                // The text between the opening quote and the next quote is the value, e.g.
                // connectionString="Data Source=x" gives Data Source=x.
                connection = connection.Substring(connection.IndexOf("\"", StringComparison.Ordinal) + 1);
                connection = connection.Remove(connection.IndexOf("\"", StringComparison.Ordinal));

                var provider = credentialsString.Substring(credentialsString.IndexOf("providerName=\"", StringComparison.Ordinal));
                provider = provider.Substring(provider.IndexOf("\"", StringComparison.Ordinal) + 1);
                provider = provider.Remove(provider.IndexOf("\"", StringComparison.Ordinal));

                // The match ignores case because of ToLower. Any other provider value falls back
                // to DatabaseSqlCe.
                var database = provider.ToLower() == "system.data.sqlclient" ?
                                            new DatabaseSqlServer(connection) as DatabaseMaintenance.Database :
                                            new DatabaseSqlCe(connection) as DatabaseMaintenance.Database;



                return database;
            }
            catch (Exception ex) {
                // A missing file, entry or attribute ends up here. A missing entry or attribute
                // makes IndexOf return -1, which makes Substring throw.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return null;
            }
        }
    }
}
