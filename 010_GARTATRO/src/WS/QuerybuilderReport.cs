/*
 * Backs a report editor page built on Active Query Builder. It loads the SQL to edit, sets up the
 * builder's syntax and metadata providers for SQL Server or SQL Server Compact, and saves, runs or
 * copies the edited query as a report. A report is a tsysreports row whose Reportquery names the
 * underlying object: a dbo view when Application["IsSqlServer"] is true, or otherwise a
 * tsysDBObjects row holding the query text. SaveQuery and ExecuteQuery both go through SaveReport,
 * which caps the row count, checks the title and checksum, and test-runs the SQL before writing
 * anything. On failure it returns false with an error script.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using ActiveDatabaseSoftware.ActiveQueryBuilder;
using ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control;

namespace GARTATRO.WS
{
    public static class QuerybuilderReport
    {
        /// <summary>
        /// Only the first GET fills the editor; postbacks keep what the builder already holds. A
        /// det value loads that report's SQL or a tsysDBObjects query and returns. Without det the
        /// editor starts with active assets, capped at 1,000,000 rows.
        /// </summary>
        public static void Page_Load(object sender, EventArgs e, ref QueryBuilderControl queryBuilderControl, ref SqlEditor SQLEditor1)
        {
            HttpContext context = HttpContext.Current;
            Page page = (Page)HttpContext.Current.Handler;
            if (!page.Page.IsPostBack)
            {
                string reportTitle = "";
                string sql = "";
                if (context.Request["det"] != null)
                {
                    if (General.IsReport(context.Server.UrlDecode(context.Request["det"])))
                    {
                        sql = DB.GetReportSQL(context.Server.UrlDecode(context.Request["det"]), out reportTitle);
                    }
                    else
                    {
                        string querySql = "select query from tsysDBObjects where DBobjName=@DBobjName";
                        // With no tsysDBObjects row for det, Rows[0] throws
                        // IndexOutOfRangeException.
                        sql = DB.ExecuteDataset(querySql, DB.NewDBParameter("@DBobjName", context.Server.UrlDecode(context.Request["det"]))).Rows[0]["query"].ToString();
                    }
                    SQLEditor1.SQL = sql;
                    return;
                }
                SQLEditor1.SQL = "Select Top 1000000 tblassets.AssetID,tblassets.AssetName,tsysassettypes.AssetTypename,tsysassettypes.AssetTypeIcon10 As icon, tblassets.IPAddress,tblassets.Lastseen, tblassets.Lasttried From tblassets Inner Join tblassetcustom On tblassets.AssetID = tblassetcustom.AssetID Inner Join tsysassettypes On tsysassettypes.AssetType = tblassets.Assettype Where tblassetcustom.State = 1";
            }
        }

        /// <summary>
        /// Must run before the builder parses SQL. The provider pair is chosen by
        /// Application["IsSqlServer"], and an unset value makes the bool cast throw, which is only
        /// logged. The Application-level connection is created once per application lifetime, while
        /// each metadata provider gets its own new connection built from the same connection
        /// string.
        /// </summary>
        public static void Init(ref QueryBuilderControl queryBuilderControl, ref string sql)
        {
            QueryBuilder queryBuilder = queryBuilderControl.QueryBuilder;
            try
            {
                if ((bool)HttpContext.Current.Application["IsSqlServer"])
                {
                    queryBuilder.SyntaxProvider = new MSSQLSyntaxProvider();
                    if (HttpContext.Current.Application["sqlConn"] == null)
                    {
                        HttpContext.Current.Application["sqlConn"] = new SqlConnection();
                        ((SqlConnection)HttpContext.Current.Application["sqlConn"]).ConnectionString = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;
                    }
                    MSSQLMetadataProvider metadataProvider = new MSSQLMetadataProvider();
                    metadataProvider.Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString);
                    queryBuilder.MetadataProvider = metadataProvider;
                }
                else
                {
                    queryBuilder.SyntaxProvider = new MSSQLCESyntaxProvider();
                    if (HttpContext.Current.Application["sqlceConnAQB"] == null)
                    {
                        HttpContext.Current.Application["sqlceConnAQB"] = new SqlCeConnection();
                        ((SqlCeConnection)HttpContext.Current.Application["sqlceConnAQB"]).ConnectionString = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;
                    }
                    MSSQLCEMetadataProvider metadataProvider = new MSSQLCEMetadataProvider();
                    metadataProvider.Connection = new SqlCeConnection(ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString);
                    queryBuilder.MetadataProvider = metadataProvider;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error-MetaDataProvidor: " + ex);
            }

            try
            {
                // Errors raised here are logged and not rethrown.
                queryBuilder.ParsingErrorOnUnknownObjects = true;
                // The masks exclude, case-insensitively, objects matching tsys%Credentials (% as
                // wildcard) and tsysconfig from the metadata; RefreshMetadata runs after the
                // filters are added so they apply to what it loads.
                MetadataFilterItem credentialsFilter = queryBuilder.MetadataFilter.Add();
                credentialsFilter.Exclude = true;
                credentialsFilter.ObjectMaskCaseSensitive = false;
                credentialsFilter.ObjectMask = "tsys%Credentials";
                MetadataFilterItem configFilter = queryBuilder.MetadataFilter.Add();
                configFilter.Exclude = true;
                configFilter.ObjectMaskCaseSensitive = false;
                configFilter.ObjectMask = "tsysconfig";
                queryBuilder.RefreshMetadata();
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading metadata from the database..", ex);
            }
        }

        /// <summary>
        /// Saves through SaveReport with the caller's run flag. When run is false and the page had
        /// no det, a successful save sends the browser to editreport.aspx with the new name, title
        /// and dbParams. Otherwise a status bar script reports success or the error text.
        /// </summary>
        public static void SaveQuery(ref string currenterror, ref string dbParams, ref string javascript, ref string repname, ref string reptitle, ref bool run, ref QueryBuilderControl queryBuilderControl, Type thetype)
        {
            bool saved = SaveReport(ref queryBuilderControl, ref javascript, ref repname, ref reptitle, ref run, ref currenterror);
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string det = context.Server.UrlDecode(context.Request["det"] ?? "");
            if (!run)
            {
                if (saved && det == "")
                {
                    context.Response.Redirect(General.PathPrefix() + "editreport.aspx?det=" + HttpContext.Current.Server.UrlEncode(repname) + "&title=" + HttpContext.Current.Server.UrlEncode(reptitle) + dbParams);
                }
            }
            if (saved)
            {
                string displayName = User.Current().Displayname;
                // displayName is HTML-encoded for .html() and then JavaScript-encoded because it
                // sits inside a single-quoted string literal.
                ScriptManager.RegisterStartupScript(page.Page, thetype, "temp",
                    "<script type='text/javascript'>$('#qb-ui-editor-statusbar-message').html('<span style=\"color:black;\">Report saved...</span>').fadeIn().delay(2000).fadeOut('slow'); ;$('#lastsaved').html('"
                    + DateTime.Now.ToString(User.Current().DateFormatTime)
                    + "');$('#lastsavedby').html('"
                    + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(displayName))
                    + "');</script>", false);
                return;
            }
            // currenterror holds the message SaveReport caught.
            ScriptManager.RegisterStartupScript(page.Page, thetype, "temp", "<script type='text/javascript'>$('#qb-ui-editor-statusbar-message').html('Error while saving: " + JSONHelper.ToJSON(currenterror) + "');</script>", false);
        }

        /// <summary>
        /// run is set to true before saving, so SaveReport does not redirect to the editor. A
        /// successful save opens report.aspx for the saved name with dbParams appended; a failed
        /// one clears the builder's SQL.
        /// </summary>
        public static void ExecuteQuery(ref string dbParams, ref string javascript, ref string repname, ref string reptitle, ref bool run, ref QueryBuilderControl QueryBuilderControl1, ref string currenterror)
        {
            run = true;
            bool saved = SaveReport(ref QueryBuilderControl1, ref javascript, ref repname, ref reptitle, ref run, ref currenterror);
            if (saved)
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "report.aspx?det=" + HttpContext.Current.Server.UrlEncode(repname) + dbParams);
                return;
            }
            QueryBuilderControl1.QueryBuilder.SQL = "";
        }

        /// <summary>
        /// repname comes from det (URL-decoded, empty when absent) and reptitle from the
        /// reporttitle request value. Validation failures are thrown so that every error goes
        /// through one catch. That catch sets currenterror, builds an alert script and returns
        /// false.
        /// </summary>
        private static bool SaveReport(ref QueryBuilderControl queryBuilderControl, ref string javascript, ref string repname, ref string reptitle, ref bool run, ref string currenterror)
        {
            bool success = true;
            repname = HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request["det"] ?? "");
            reptitle = HttpContext.Current.Request["reporttitle"];
            string sql = queryBuilderControl.QueryBuilder.SQL;
            // Row limiting happens before the test run and the write, so the stored SQL carries
            // the TOP clause.
            sql = LimitRows(sql);
            try
            {
                if (reptitle == "")
                {
                    throw new Exception("Report title is required...");
                }
                if (!General.ValidChecksum(HttpContext.Current.Request["chksm"], reptitle))
                {
                    throw new Exception("Invalid checksum.");
                }
                // The SQL is test-run before any write; if it throws, the catch handles it and no
                // stored object has been touched.
                DB.TestCommand(sql);
                string displayName = User.Current().Displayname;
                if (repname != "")
                {
                    // An existing report gets its title, change time and editor updated plus its
                    // view or stored query; a det that is not a report only has its tsysDBObjects
                    // query replaced.
                    if (General.IsReport(repname))
                    {
                        string updateSql = "UPDATE tsysreports SET Reporttitle=@p2,Lastchanged=getdate(),ChangedBy=@p3 WHERE Reportquery=@p1";
                        DB.ExecuteNonQuery(updateSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p2", reptitle), DB.NewDBParameter("@p3", displayName));
                        // hh is the 12-hour clock, so 15:45 shows as 03:45 after the date.
                        javascript = "$('#lastsaved').html('" + DateTime.Now.ToString(User.Current().DateFormat + "-hh:mm") + "');";
                        javascript = javascript + "$('#lastsavedby').html('" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(displayName)) + "');";
                        javascript = javascript + "$('#reporttitle').attr('value','" + HttpUtility.JavaScriptStringEncode(reptitle) + "');";
                        if ((bool)HttpContext.Current.Application["IsSqlServer"])
                        {
                            // The name and SQL are placed inside EXEC('...') string literals, so
                            // single quotes are doubled. Example: WHERE x = 'a' becomes WHERE x =
                            // ''a'' inside the EXEC text. The existence test uses the name as a
                            // parameter.
                            string viewSql = "IF EXISTS (SELECT * FROM dbo.sysobjects WHERE name = @p1) EXEC('ALTER VIEW dbo."
                                             + repname.Replace("'", "''")
                                             + " AS "
                                             + sql.Replace("'", "''")
                                             + "')ELSE EXEC('CREATE VIEW dbo."
                                             + repname.Replace("'", "''")
                                             + " AS "
                                             + sql.Replace("'", "''")
                                             + "')";
                            DB.ExecuteNonQuery(viewSql, DB.NewDBParameter("@p1", repname));
                        }
                        else
                        {
                            // Without SQL Server the query text is stored in tsysDBObjects instead
                            // of in a view.
                            string objectSql = "UPDATE tsysDBObjects SET Query=@p3 WHERE DBobjName=@p1";
                            DB.ExecuteNonQuery(objectSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p3", sql));
                        }
                    }
                    else
                    {
                        string objectSql = "UPDATE tsysDBObjects SET Query=@p3 WHERE DBobjName=@p1";
                        DB.ExecuteNonQuery(objectSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p3", sql));
                    }
                }
                else
                {
                    // Guid.ToString() gives 32 hex digits separated by hyphens, so stripping them
                    // yields "web50rep" followed by 32 hex characters; the name holds only letters
                    // and digits and is concatenated directly into CREATE VIEW.
                    repname = "web50rep" + Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");
                    if ((bool)HttpContext.Current.Application["IsSqlServer"])
                    {
                        DB.ExecuteNonQuery("CREATE VIEW dbo." + repname + " AS " + sql);
                    }
                    else
                    {
                        string objectSql = "INSERT INTO tsysDBObjects(Query,DBobjName) VALUES(@p3,@p1)";
                        DB.ExecuteNonQuery(objectSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p3", sql));
                    }
                    // A new report records the current user as both creator and last changer.
                    string insertSql = "INSERT INTO tsysreports(Reporttitle,Reportquery,Lastchanged,ChangedBy,Created,CreatedBy) VALUES(@p2,@p1,getdate(),@p3,getdate(),@p3)";
                    DB.ExecuteNonQuery(insertSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p2", reptitle), DB.NewDBParameter("@p3", displayName));
                    javascript = "$('#lastsaved').html('" + JSONHelper.ToJSON(DateTime.Now.ToString(User.Current().DateFormat + "-hh:mm")) + "');";
                    javascript = javascript + "$('#lastsavedby').html('" + JSONHelper.ToJSON(displayName) + "');";
                    // When only saving, the browser moves on to editreport.aspx for the new
                    // report.
                    if (!run)
                    {
                        HttpContext.Current.Response.Redirect(General.PathPrefix() + "editreport.aspx?det=" + HttpContext.Current.Server.UrlEncode(repname));
                    }
                }
            }
            catch (Exception ex)
            {
                // The alert shows the error, and the user's SQL is put back into #sql-code and
                // refreshed once the page is ready, so the edit is not lost.
                javascript = "alert('Error while saving report: "
                             + JSONHelper.ToJSON(ex.Message)
                             + "'); $(document).ready(function () {$(\"#sql-code\").val(\""
                             + HttpUtility.JavaScriptStringEncode(sql)
                             + "\"); QB.Web.Application.refreshSql();});";
                success = false;
                currenterror = ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Caps a SELECT at 1,000,000 rows. Line breaks and tabs become spaces, then " top 100
        /// percent " becomes TOP 1000000. If the text after the leading SELECT (and any DISTINCT)
        /// does not begin with TOP, TOP 1000000 is inserted. Examples: "select a from t" becomes
        /// "SELECT TOP 1000000  a from t"; "select distinct a from t" becomes "select distinct TOP
        /// 1000000 a from t"; "SELECT TOP 10 a FROM t" is unchanged.
        /// </summary>
        private static string LimitRows(string sql)
        {
            string result = "";
            sql = sql.Replace('\n', ' ');
            sql = sql.Replace('\r', ' ');
            sql = sql.Replace('\t', ' ');
            sql = sql.Trim();
            // The pattern needs a space on both sides, so "SELECT TOP 100 PERCENT a" matches and
            // becomes "SELECT TOP 1000000 a".
            Regex topPercent = new Regex(" top 100 percent ", RegexOptions.IgnoreCase);
            sql = topPercent.Replace(sql, " TOP 1000000 ");
            string afterSelect = Strings.Mid(sql, 7, sql.Length - 7).Trim();
            bool isDistinct = false;
            if (Strings.Left(afterSelect.ToLower(), 9) == "distinct ")
            {
                isDistinct = true;
                afterSelect = Strings.Mid(afterSelect, 9, afterSelect.Length - 9).Trim();
            }
            if (Strings.Left(afterSelect.ToLower(), 4) != "top ")
            {
                if (isDistinct)
                {
                    result = Strings.ReplaceFirst(sql, "distinct ", "distinct TOP 1000000 ", StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    result = Strings.ReplaceFirst(sql, "SELECT", "SELECT TOP 1000000 ", StringComparison.InvariantCultureIgnoreCase);
                }
            }
            else
            {
                result = sql;
            }
            return result;
        }

        /// <summary>
        /// Test-runs non-empty builder SQL after each update. A failure shows its message as an
        /// error in the status bar, and success leaves the status bar as it was.
        /// </summary>
        public static void OnSQLUpdated(object sender, EventArgs e, ref StatusBar statbar)
        {
            QueryBuilder queryBuilder = (QueryBuilder)sender;
            try
            {
                if (queryBuilder.SQL.Trim() != "")
                {
                    DB.TestCommand(queryBuilder.Query.SQL);
                }
            }
            catch (Exception ex)
            {
                statbar.Message.Text = ex.Message;
                statbar.Message.Type = MessageObjectType.Error;
            }
        }

        public static void OnSQLError(object sender, string sql, string error, string errorToken, Pos errorTokenPos, ref StatusBar statbar)
        {
            string position = string.Format("Unexpected token \"{0}\" at line {1}, column {2}", errorToken, errorTokenPos.line, errorTokenPos.col);
            statbar.Message.Text = error + ": " + position;
            statbar.Message.Type = MessageObjectType.Error;
        }

        /// <summary>
        /// Copies the current builder SQL into a new report with a fresh web50rep name and the
        /// given title, then opens it in the editor. Title and checksum failures throw to the
        /// caller instead of building a script, and the SQL is stored without LimitRows or a test
        /// run.
        /// </summary>
        public static void SaveAs(ref QueryBuilderControl queryBuilderControl, ref string reptitle)
        {
            if (reptitle == "")
            {
                throw new Exception("Report title is required...");
            }
            if (!General.ValidChecksum(HttpContext.Current.Request["chksm"], reptitle))
            {
                throw new Exception("Invalid checksum.");
            }
            string repname = "web50rep" + Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");
            string sql = queryBuilderControl.QueryBuilder.SQL;
            string displayName = User.Current().Displayname;
            if ((bool)HttpContext.Current.Application["IsSqlServer"])
            {
                DB.ExecuteNonQuery("CREATE VIEW dbo." + repname + " AS " + sql);
            }
            else
            {
                string objectSql = "INSERT INTO tsysDBObjects(Query,DBobjName) VALUES(@p3,@p1)";
                DB.ExecuteNonQuery(objectSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p3", sql));
            }
            string insertSql = "INSERT INTO tsysreports(Reporttitle,Reportquery,Lastchanged,ChangedBy,Created,CreatedBy) VALUES(@p2,@p1,GETDATE(),@p3,GETDATE(),@p3)";
            DB.ExecuteNonQuery(insertSql, DB.NewDBParameter("@p1", repname), DB.NewDBParameter("@p2", reptitle), DB.NewDBParameter("@p3", displayName));
            HttpContext.Current.Response.Redirect(General.PathPrefix() + "editreport.aspx?det=" + HttpContext.Current.Server.UrlEncode(repname) + "&title=" + HttpContext.Current.Server.UrlEncode(reptitle));
        }
    }
}
