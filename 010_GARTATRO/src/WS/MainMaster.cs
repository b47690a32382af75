/*
 * Gathers, on each request, the data the master page needs and hands it back through out and ref
 * parameters: the page's tabs, domain and device summaries, asset groups, asset counts per state,
 * the report list and the scan server rows. It also runs checks whose results are kept in Session
 * keys, so each runs once per session: an old Internet Explorer check, an update check, and a
 * count of assets measured against the Professional or Standard250 license limit. When that limit
 * is exceeded, BuildLicenseWarningScript produces a jQuery UI dialog script, which is registered
 * as a startup script on the current page. RemoveDuplicateRows drops repeated tab names, so a
 * global tab and a page tab with the same name show only once.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARTATRO.WS
{
    public static class MainMaster
    {
        /// <summary>
        /// Must run inside a request that has a session and whose handler is a Page with a master
        /// page, since both are read below; every out and ref value is assigned before returning.
        /// </summary>
        public static void Init(object sender, EventArgs e,
            out DataTable dsTabs,
            out DataTable dsdomains,
            out DataTable dsdevices,
            out DataTable dsassetgroups,
            ref bool browsercheck,
            out bool updatecheck,
            out string webversion,
            out string serviceversion,
            ref DataTable dsstates,
            ref DataTable dsreports,
            ref DataTable dsassetgroupsDynamic,
            ref DataTable scanServers)
        {
            HttpContext context = HttpContext.Current;
            // The flags and version strings are cleared first, so a caller sees false and empty
            // text whenever the session checks below already ran earlier in the session.
            updatecheck = false;
            browsercheck = false;
            webversion = "";
            serviceversion = "";

            // Global tabs (GlobalTabs '1') are joined with the tabs of the current user's page.
            // Globals sort first, then by Sortorder. UNION removes only rows that match in every
            // column, so a global and a page tab sharing a TabName both survive this query.
            string tabsSql = "select TabID, TabName, TemplateID, GlobalTabs, Sortorder FROM tsysWebTabs where GlobalTabs = '1' \r\n"
                             + "                                                 union \r\n"
                             + "                                                 SELECT TabID, TabName, TemplateID, GlobalTabs, Sortorder FROM tsysWebTabs WHERE PageID = @pageID and GlobalTabs = '0' ORDER BY GlobalTabs DESC, Sortorder";
            dsTabs = DB.ExecuteDataset(tabsSql, DB.NewDBParameter("@pageID", User.Current().PageID));

            // The copy fixes how many times the loop runs, since dsTabs is reassigned and loses
            // rows inside it; the first pass removes every repeat and later passes find none.
            DataTable tabsCopy = dsTabs.Copy();
            foreach (DataRow row in tabsCopy.Rows)
            {
                dsTabs = RemoveDuplicateRows(dsTabs, "TabName");
            }

            dsdomains = DB.GetDataFromCache(true, 30, "web50domaincount", "web50domaincount");
            // dsdevices is later summed for the license asset count, so its rows are read for
            // AssetType and Total columns.
            dsdevices = DB.GetDataFromCache(true, 30, "web50assetoverview", "web50assetoverview");
            // Counts active (State = 1) assets per non-dynamic group. Because the WHERE tests a
            // column from the LEFT JOIN, groups with no active asset drop out rather than showing
            // zero.
            dsassetgroups = DB.GetDataFromCache(false, 30, "web50AssetGroups",
                "SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, COUNT(tblAssetGroupLink.AssetID) AS Total\r\n"
                + "                                                            FROM tblAssetGroupLink \r\n"
                + "                                                            INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID \r\n"
                + "                                                            LEFT OUTER JOIN tblAssetCustom ON tblAssetGroupLink.AssetID = tblAssetCustom.AssetID\r\n"
                + "                                                            WHERE (tblAssetCustom.State = 1) AND (tblAssetGroups.Dynamic <> 1)\r\n"
                + "                                                            GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup\r\n"
                + "                                                            ORDER BY tblAssetGroups.AssetGroupID");
            // Dynamic groups are returned without counts, ordered by name.
            dsassetgroupsDynamic = DB.GetDataFromCache(false, 30, "web50AssetGroupsDynamic",
                "SELECT AssetGroupID, AssetGroup\r\n"
                + "                                                            FROM tblAssetGroups\r\n"
                + "                                                            WHERE (Dynamic = 1)\r\n"
                + "                                                            ORDER BY AssetGroup");
            // The inner join means only states that at least one asset holds appear in dsstates.
            dsstates = DB.ExecuteDataset(
                "SELECT COUNT(tblAssetCustom.AssetID) AS Total, tblState.State, tblState.Statename\r\n"
                + "                                            FROM tblState INNER JOIN tblAssetCustom ON tblState.State = tblAssetCustom.State\r\n"
                + "                                            GROUP BY tblState.State, tblState.Statename");

            // The session key is set before the test, so the browser warning is reported at most
            // once per session. IE with a major version below 8 is flagged only when the user
            // agent lacks the Trident token, which newer IE keeps even while reporting an older
            // version.
            if (context.Session["brows"] == null)
            {
                context.Session["brows"] = "1";
                if (context.Request.Browser.Browser == "IE" && context.Request.Browser.MajorVersion < 8 && !context.Request.UserAgent.Contains("Trident"))
                {
                    browsercheck = true;
                }
            }

            if (context.Session["updatecheck"] == null)
            {
                context.Session["updatecheck"] = "1";
                // In SQL Server getdate()-1 is one day earlier, so a row comes back only when the
                // last update check is more than a day old; the version lookup then runs only if
                // its UpdateCheck flag is true.
                DataTable dsUpdate = DB.ExecuteDataset("select UpdateCheck from tsysconfig where LastUpdateCheck < getdate()-1");
                if (dsUpdate.Rows.Count > 0 && (bool)dsUpdate.Rows[0]["updatecheck"])
                {
                    General.GetCurrentVersion(out webversion, out serviceversion);
                    updatecheck = true;
                }
            }

            if (User.Current().License.Edition == LicenseType.Professional || User.Current().License.Edition == LicenseType.Standard250)
            {
                // maxAssets only feeds the warning text; the limits themselves are the literals in
                // the comparisons below.
                string maxAssets = "";
                if (User.Current().License.Edition == LicenseType.Professional)
                {
                    maxAssets = "1000";
                }
                else
                {
                    maxAssets = "250";
                }

                int assetCount = 0;
                // The asset count is summed once per session and cached in Session["assetcount"].
                // Rows of AssetType 208 are left out, and rows whose Total does not cast to int
                // are skipped by the empty catch. Example: Totals 600 and 500 plus a type-208 row
                // of 50 give 1100, over the Professional limit of 1000.
                if (context.Session["assetcount"] == null)
                {
                    foreach (DataRow row in dsdevices.Rows)
                    {
                        try
                        {
                            if (row["AssetType"].ToString() != "208")
                            {
                                assetCount += (int)row["Total"];
                            }
                        }
                        catch
                        {
                        }
                    }
                    context.Session["assetcount"] = assetCount;
                }
                else
                {
                    assetCount = (int)context.Session["assetcount"];
                }

                // && binds tighter than ||, so each limit is paired with its own edition.
                if (assetCount > 1000 && User.Current().License.Edition == LicenseType.Professional || assetCount > 250 && User.Current().License.Edition == LicenseType.Standard250)
                {
                    // Session["maxassets"] keeps the time the warning first fired; the dialog is
                    // shown only while now is under 30 seconds past that time. Example: stored at
                    // time t, a request at t+20s shows it again, one at t+31s does not.
                    if (context.Session["maxassets"] == null)
                    {
                        if (assetCount > 1000 && User.Current().License.Edition == LicenseType.Professional || assetCount > 250 && User.Current().License.Edition == LicenseType.Standard250)
                        {
                            context.Session["maxassets"] = DateTime.Now;
                        }
                        else
                        {
                            context.Session["maxassets"] = DateTime.Now.AddSeconds(-3600d);
                        }
                    }

                    DateTime warningUntil = (DateTime)context.Session["maxassets"];
                    warningUntil = warningUntil.AddSeconds(30d);
                    if (warningUntil > DateTime.Now)
                    {
                        Page page = (Page)HttpContext.Current.Handler;
                        ContentPlaceHolder mainContent = (ContentPlaceHolder)page.Master.FindControl("MainContent");
                        // With the key "script" the block is registered once per page type, and
                        // the true flag has ASP.NET add the script tags.
                        page.ClientScript.RegisterStartupScript(page.GetType(), "script",
                            BuildLicenseWarningScript("The standard License of ralvorix is limited to " + maxAssets + " assets.", "Standard License maximum Assets exeeded"), true);
                    }
                }
            }

            // The report list comes back sorted by title.
            dsreports = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc");
            scanServers = DB.ExecuteDataset("SELECT * FROM tsysASServers");
            if (dsdevices != null)
            {
                // The device row count is formatted with the invariant culture, so the text does
                // not vary with the server locale.
                bu.ado("Inno Setup CodeFile: AS", dsdevices.Rows.Count.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Builds a modal jQuery UI dialog whose Ok button stays disabled for 30 seconds. A
        /// one-second interval counts window.teller up and shows the remaining time in #teller. At
        /// 30 ticks it re-enables the buttons and stops itself. Escape and the title bar close
        /// button are disabled, so Ok is the only way out, and it also removes the dialog markup.
        /// </summary>
        private static string BuildLicenseWarningScript(string message, string title)
        {
            StringBuilder script = new StringBuilder(" window.teller = 0;");
            script.Append("window.fn = setInterval(function () {      ");
            // After the first tick teller is 1, so the text reads "after 29 seconds"; it counts
            // down to "after 0 seconds" before the check below replaces it with "now".
            script.Append(" $(\"#teller\").text('after ' +(30- (++window.teller)+' seconds'));");
            script.Append("   if (window.teller == 30) {");
            script.Append("     $(\".ui-button\").removeClass(\"ui-state-disabled\");");
            script.Append("    $(\".ui-button\").prop(\"disabled\",false);     ");
            script.Append("   $(\"#teller\").text('now');    ");
            script.Append("    clearInterval(window.fn);     ");
            script.Append('}');
            script.Append("}, 1000);");
            script.Append(" $('body').append(\"<div id='DialogLoader2'><img src='"
                          + General.PathPrefix()
                          + "images/p2.png' style='float:left; margin-right: 5px; margin-top: 15px;' /><div style='float:left; margin-top: 10px;' id='dialog2text'>"
                          + message
                          + "<br /> Please Upgrade your license... <br /><a style='color: #0084B4;' href='http://www.licensing-store.example/purchase.aspx' target='_blank'>click here to upgrade</a><br /> You can close this warning <span id='teller'>after 30  seconds</span>.</div></div>\");");
            script.Append(" window.dialogD = $(\"#DialogLoader2\").dialog({");
            script.Append("  maxHeight: $(window).height(),");
            script.Append(" modal: \"true\",autoOpen: true,");
            script.Append("  width: \"auto\", closeOnEscape: false,");
            script.Append("  title: \"" + title + "\",");
            script.Append("  resizable: false,");
            script.Append("   buttons: { \"Ok\": function () { $(this).dialog(\"close\"); $(\"#DialogLoader2\").remove(); }},");
            script.Append("  open: function (event, ui) {");
            // Buttons are disabled on open so the countdown governs when the dialog can close.
            script.Append("    $(\".ui-button\").addClass(\"ui-state-disabled\");");
            script.Append("    $(\".ui-button\").prop(\"disabled\", true);");
            script.Append("   $(\".ui-dialog-titlebar-close\").hide();");
            // For IE 7 or lower the dialog gets a fixed 740 pixel width and is recentred in the
            // window.
            script.Append("      if ($.browser.msie && $.browser.version <= 7) {");
            script.Append("          $(\"#DialogLoader2\").dialog('option', 'width', 740);");
            script.Append("         $(\"#DialogLoader2\").dialog(\"widget\").position({");
            script.Append("         my: 'center',");
            script.Append("          at: 'center',");
            script.Append("        of: $(window)");
            script.Append("    });");
            script.Append("}}});");
            return script.ToString();
        }

        /// <summary>
        /// Keeps the first row for each value of the column in table order and removes later ones,
        /// changing and returning the same table. Example: tab rows A (global), B, A (page) lose
        /// the page A, since globals are sorted first.
        /// </summary>
        private static DataTable RemoveDuplicateRows(DataTable table, string columnName)
        {
            Hashtable seenValues = new Hashtable();
            ArrayList duplicates = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                // Hashtable keys compare by the boxed value's Equals, so text differing only in
                // case counts as distinct.
                if (seenValues.Contains(row[columnName]))
                {
                    duplicates.Add(row);
                }
                else
                {
                    seenValues.Add(row[columnName], string.Empty);
                }
            }
            // Rows are collected first and removed after the scan, because removing from
            // table.Rows while enumerating it would break the enumeration.
            foreach (DataRow row in duplicates)
            {
                table.Rows.Remove(row);
            }
            return table;
        }
    }
}
