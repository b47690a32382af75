/*
 * Handles a database-settings page request according to its "action" request value: table sizes,
 * ad-hoc SQL scripts, asset CSV validation and import, and the log-shrink setting. Results go back
 * through the ref parameters, through the Literal "litData" on the current page, or straight into
 * the response. Validation and import share the parsed CSV in Session["IACSV"]; validation keeps
 * it only when it passes, and import clears it after running. ExecuteSQL splits script text on
 * lines reading GO and runs each batch on its own, so one failing batch does not stop the rest.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// Summary description for Databaseoptions
    /// Database options class handles all function pertaining to database settings.
    /// </summary>
    public static class Databaseoptions
    {
        /// <summary>
        /// Load database options.
        /// </summary>
        /// <param name="dsTableSpace">The ds table space.</param>
        /// <param name="size">The size.</param>
        public static void Load(ref DataTable dsTableSpace, ref Dictionary<string, long> size)
        {
            var context = HttpContext.Current;

            // Only one of the two ref parameters is filled: on SQL Server dsTableSpace gets the
            // stored procedure's result, otherwise size gets per-table row counts. The other
            // parameter is left as the caller passed it.
            if (context.Request["action"] == "getsizes")
            {
                if ((bool)HttpContext.Current.Application["IsSqlServer"])
                {
                    dsTableSpace = DB.ExecuteDataset("execute psystablesizes");
                }
                else
                {
                    size = getSqlCompactinfo();
                }
            }
            if (context.Request["action"] == "execsql")
            {
                // CheckRoleRedirect runs first; the IsInRole test then guards the script execution
                // a second time.
                User.Current().CheckRoleRedirect(WebRole.ExecuteDBscripts);
                if (User.Current().IsInRole(WebRole.ExecuteDBscripts))
                {
                    executeSQLCommand();
                }
            }
            if (context.Request["action"] == "assetimports")
            {
                if (HttpContext.Current.Request["type"] == "import")
                {
                    try
                    {
                        // Import receives the list that a validate request left in the session.
                        if (AssetImports.Import((List<string[]>)HttpContext.Current.Session["IACSV"]))
                        {
                            var literal = (Literal)((Page)HttpContext.Current.Handler).FindControl("litData");
                            literal.Text = "Everything imported.";
                        }
                        else
                        {
                            var literal = (Literal)((Page)HttpContext.Current.Handler).FindControl("litData");
                            literal.Text = "An unknown error occurred.";
                        }

                        // The parsed CSV is dropped after either outcome so it cannot be imported
                        // twice. If Import throws, the empty catch skips this line, so the session
                        // value stays and litData keeps its old text.
                        HttpContext.Current.Session["IACSV"] = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (HttpContext.Current.Request["type"] == "validate")
                {
                    try
                    {
                        if (HttpContext.Current.Session["IACSV"] == null)
                        {
                            var literal = (Literal)((Page)HttpContext.Current.Handler).FindControl("litData");
                            literal.Text = "No file selected!";
                        }
                        else
                        {
                            var literal = (Literal)((Page)HttpContext.Current.Handler).FindControl("litData");
                            literal.Text = AssetImports.Validate((List<string[]>)HttpContext.Current.Session["IACSV"]);
                            // Only this exact text counts as success. Any other text is kept as an
                            // error report in AssetImportErrors, and the parsed CSV is dropped, so
                            // a later import has nothing valid to work on.
                            if (literal.Text != "Everything checked out.")
                            {
                                HttpContext.Current.Session["AssetImportErrors"] = literal.Text;
                                HttpContext.Current.Session["IACSV"] = null;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (context.Request["action"] == "shrinkLog")
            {
                // bool.Parse throws when "shrink" is missing or is not true or false. The column
                // stores the inverse: shrink=true writes DoNotShrinkLogFiles=false.
                var shrinklog = bool.Parse(context.Request["shrink"]);
                const string sql = "UPDATE tsysConfig SET DoNotShrinkLogFiles = @DontShrink";
                object[] pars = { DB.NewDBParameter("@DontShrink", !shrinklog) };
                DB.ExecuteNonQuery(sql, pars);
                // Stamps the current time in the TsysConfig column of the tsysupdate row with
                // Config=1, recording that the configuration changed.
                DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
            }
        }

        /// <summary>
        /// Takes the row count from the CARDINALITY of the table's primary-key index in
        /// INFORMATION_SCHEMA.INDEXES. A table with no primary-key row there gives -1 instead of a
        /// count.
        /// </summary>
        public static long GetRowCount(string tableName)
        {
            object[] pars = { DB.NewDBParameter("@tablename", tableName) };
            var rowCount = DB.ExecuteScalar("SELECT CARDINALITY FROM INFORMATION_SCHEMA.INDEXES WHERE PRIMARY_KEY = 1 AND TABLE_NAME = @tablename", pars);
            if (rowCount != null)
            {
                return Convert.ToInt64(rowCount);
            }
            return -1;
        }

        /// <summary>
        /// Used on the non-SQL-Server path. It lists every table in information_schema.tables and
        /// asks GetRowCount for each one, so it runs one extra query per table.
        /// </summary>
        public static Dictionary<string, long> getSqlCompactinfo()
        {
            const string query = "SELECT * from information_schema.tables";
            Dictionary<string, long> tables;
            DataTable ds = DB.ExecuteDataset(query);
            tables = new Dictionary<string, long>();
            foreach (DataRow t in ds.Rows)
            {
                var listcount = GetRowCount(t["TABLE_NAME"].ToString());
                // Dictionary.Add throws if the same TABLE_NAME comes back twice.
                tables.Add(t["TABLE_NAME"].ToString(), listcount);
            }

            IOrderedEnumerable<KeyValuePair<string, long>> sortdict = tables.OrderByDescending(t => t.Value);
            // The map is rebuilt from the descending sort, so the largest tables are inserted
            // first.
            tables = sortdict.ToDictionary(t => t.Key, t => t.Value);
            return tables;
        }

        /// <summary>
        /// Executes the SQL command.
        /// </summary>
        private static void executeSQLCommand()
        {
            var Page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var SQLText = context.Request["sqltext"];

            string sOutput = ExecuteSQL(SQLText);

            // The HTML fragment built by ExecuteSQL is written directly into the page response.
            Page.Response.Write(sOutput);
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        public static string ExecuteSQL(string sql)
        {
            String line = "";
            UInt32 commandCount = 0;
            String cmd = "";
            String sOutput = "";

            // Trimming and then appending a final GO line makes the last batch run even when the
            // script has no closing GO. For example, "SELECT 1\nGO\nSELECT 2" runs as two batches.
            sql = sql.Trim();
            sql += "\n GO";
            using (System.IO.StringReader txtReader = new System.IO.StringReader(sql))
            {
                while ((line = txtReader.ReadLine()) != null)
                {
                    // A separator is a line that is exactly GO after trimming, in any letter case.
                    // Repeated GO lines with no text between them do not run an empty command.
                    if ((line.ToUpperInvariant().Trim() == "GO") && (cmd != ""))
                    {
                        commandCount++;
                        try
                        {
                            DB.ExecuteNonQuery(cmd);
                            sOutput += "<span>- Command completed successfully</span>";
                        }
                        catch (Exception er)
                        {
                            // A failing batch adds its error message in a span with class rred.
                            // The loop goes on with the next batch.
                            sOutput += "<span class='rred'>- " + er.Message + "</span>";
                            cmd = "";
                        }
                        cmd = "";
                    }
                    else
                    {
                        // Each line is trimmed and joined with a newline, so the batch keeps its
                        // line breaks but loses indentation.
                        cmd += "\n" + line.Trim();
                    }
                }
            }


            // The result holds one span per batch that was run, in script order.
            return sOutput;
        }
    }

}
