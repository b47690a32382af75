/*
 * Handles the requests behind the asset group editing page. Load dispatches on the "action"
 * request value: a postback with "addassets" links posted asset IDs to a group, while other
 * requests either write nothing for "addassets" or answer with JSON listing assets in a group or
 * assets not yet in it, or delete group links. Both listing methods share one pattern: eight LIKE
 * filters named s0 to s7, a fixed set of sort columns and a direction, one full query, then paging
 * done in memory with the total count sent in Emsg. Rows from the in-group listing start with
 * AssetGroupLinkID, the same key GroupDelete deletes by.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace GARTATRO.CF
{
    /// <summary>
    /// Functions used on assetgroupjson page
    /// </summary>
    public static class Assetgroupjson
    {
        /// <summary>
        /// Loads the Assetgroup page
        /// </summary>
        public static void Load()
        {
            HttpContext ctx = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;

            // Postbacks only accept "addassets"; any other action leaves the switch and throws.
            if (p.IsPostBack)
            {
                switch (ctx.Request["action"])
                {
                    case "addassets":
                        {
                            Save_Addassets();
                            return;
                        }
                }
                throw new Exception("Server-Save-action not found");
            }
            else
            {
                switch (ctx.Request["action"])
                {
                    case "addassets":
                        {
                            // Writes no response for this action, unlike the other actions below.
                            return;
                        }
                    case "getassetsingroup":
                        {
                            //Return tabledata in json format
                            Return_getassetsingroup();
                            return;
                        }
                    case "getassets":
                        {
                            //Return tabledata in json format
                            Return_getallassets();
                            return;
                        }
                    case "deletefromgroup":
                        {
                            GroupDelete();
                            return;
                        }
                }
                // A missing or unknown action on a non-postback request throws.
                throw new Exception("Server-action not found");
            }
        }

        /// <summary>
        /// Adds the posted assets to the asset group
        /// </summary>
        private static void Save_Addassets()
        {
            HttpContext ctx = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;

            // "to" holds the target group ID, and a missing or non-numeric value throws before any
            // insert; "addingassets" is a comma-separated list of asset IDs such as "12,15,40".
            int groupID = int.Parse(ctx.Request["to"]);
            string assets = ctx.Request["addingassets"];

            foreach (string i in assets.Split(','))
            {
                try
                {
                    // The parse result is discarded; it only makes a non-numeric entry throw so
                    // that the catch skips it. A failing insert is skipped the same way, and the
                    // remaining IDs are still processed.
                    int.Parse(i);
                    DB.ExecuteNonQuery(@"insert into tblAssetGroupLink(AssetID, AssetGroupID) VALUES(@assid, @gid)", DB.NewDBParameter("@assid", i), DB.NewDBParameter("@gid", groupID));
                }
                catch
                {

                }
            }

        }

        private static void Return_getallassets()
        {
            HttpContext ctx = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            GARTATRO.WS.Exclude.JsReturnObject JO = new GARTATRO.WS.Exclude.JsReturnObject();
            // Any failure while parsing parameters or querying is caught below and sent back as a
            // JSON error.
            try
            {
                // The group to exclude comes from "to", as in Save_Addassets, while
                // Return_getassetsingroup reads its group from "id".
                int AssetGroupId = int.Parse(ctx.Request["to"]);

                // top is the page size, capped at 5000; page is 1-based, so page 3 with top 50
                // starts at row 100.
                int top = int.Parse(ctx.Request["top"]);
                if (top > 5000)
                {
                    top = 5000;
                }
                int start = (int.Parse(ctx.Request["page"]) - 1) * top;
                // A missing filter gives "%%", which matches every value, including NULL columns,
                // because the query wraps each column in COALESCE with ''. Filters apply in order:
                // s0 AssetName, s1 Domain, s2 AssetTypename, s3 OU, s4 IPAddress, s5 Model, s6
                // Manufacturer, s7 OSname.
                string s1 = "%" + ctx.Request["s0"] + "%";
                string s2 = "%" + ctx.Request["s1"] + "%";
                string s4 = "%" + ctx.Request["s2"] + "%";
                string s5 = "%" + ctx.Request["s3"] + "%";
                string s6 = "%" + ctx.Request["s4"] + "%";
                string s7 = "%" + ctx.Request["s5"] + "%";
                string s8 = "%" + ctx.Request["s6"] + "%";
                string s9 = "%" + ctx.Request["s7"] + "%";
                // Assets already linked to the group are excluded by the NOT IN subquery; the
                // inner joins drop assets without a matching asset type or tblAssetCustom row.
                string sql = "SELECT  tblAssets.AssetID, tsysAssetTypes.AssetTypename, tblAssets.IPAddress, tblAssetCustom.Model, tblAssetCustom.Manufacturer, tsysOS.OSname, tsysAssetTypes.AssetTypeIcon16, tblAssets.Domain,COALESCE(tblADComputers.OU,'') as OU, tblAssets.AssetName " +
                    " FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType LEFT OUTER JOIN tblADComputers ON tblAssets.AssetID = tblADComputers.AssetID " +
                    " INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode " +
                    " WHERE tblAssets.AssetID NOT IN (SELECT AssetID FROM tblAssetGroupLink WHERE tblAssetGroupLink.AssetGroupID=@id)" +
                    " AND (COALESCE(tblAssets.AssetName,'') LIKE @s1) AND (COALESCE(tblAssets.Domain,'') LIKE @s2)" +
                    " AND (COALESCE(tsysAssetTypes.AssetTypename,'') LIKE @s3) AND (COALESCE (tblADComputers.OU,'') LIKE @s4)" +
                    " AND (COALESCE(tblAssets.IPAddress,'') LIKE @s5) AND (COALESCE(tblAssetCustom.Model,'') LIKE @s6)" +
                    " AND (COALESCE(tblAssetCustom.Manufacturer,'') LIKE @s7) AND (COALESCE(tsysOS.OSname,'') LIKE @s8) ";
                // Only fixed column names are appended: codes 2 to 9 pick a column, and anything
                // else, including a missing value, sorts by AssetName.
                switch (ctx.Request["orderby"])
                {
                    case "2":
                        {
                            sql += " ORDER BY AssetName";
                            break;
                        }
                    case "3":
                        {
                            sql += " ORDER BY Domain";
                            break;
                        }
                    case "4":
                        {
                            sql += " ORDER BY AssetTypename";
                            break;
                        }
                    case "5":
                        {
                            sql += " ORDER BY OU";
                            break;
                        }
                    case "6":
                        {
                            sql += " ORDER BY IPAddress";
                            break;
                        }
                    case "7":
                        {
                            sql += " ORDER BY Model";
                            break;
                        }
                    case "8":
                        {
                            sql += " ORDER BY Manufacturer";
                            break;
                        }
                    case "9":
                        {
                            sql += " ORDER BY OSname";
                            break;
                        }
                    default:
                        {
                            sql += " ORDER BY AssetName";
                            break;
                        }
                }

                // Any dir other than "desc", including none, sorts ascending.
                if (ctx.Request["dir"] == "desc")
                {
                    sql += " DESC";
                }
                else
                {
                    sql += " ASC";
                }

                // The local names are offset from the SQL names: s4 binds @s3, s5 binds @s4 and so
                // on up to s9 binding @s8, keeping the s0 to s7 order above.
                DataTable dt = DB.ExecuteDataset(sql,
                     DB.NewDBParameter("@s1", s1),
                     DB.NewDBParameter("@s2", s2),
                     DB.NewDBParameter("@s3", s4),
                     DB.NewDBParameter("@s4", s5),
                     DB.NewDBParameter("@s5", s6),
                     DB.NewDBParameter("@s6", s7),
                     DB.NewDBParameter("@s7", s8),
                     DB.NewDBParameter("@s8", s9),
                     DB.NewDBParameter("@id", AssetGroupId));

                // The whole filtered result is fetched and sliced here; end is clipped to the row
                // count, so a page past the end returns no rows. With page 0, start is negative
                // and the row lookup throws, which ends in the error reply.
                int end = start + top;
                if (end > dt.Rows.Count)
                {
                    end = dt.Rows.Count;
                }
                for (int i = start; i < end; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // AssetID is sent as is, and every other cell, the icon name included, is
                    // HTML-encoded.
                    JO.AddedRows.Add(new string[] { 
                                        dr["AssetID"].ToString() ,
                                        ctx.Server.HtmlEncode(dr["AssetTypeIcon16"].ToString()),
                                        ctx.Server.HtmlEncode(dr["AssetName"].ToString()),
                                        ctx.Server.HtmlEncode(dr["Domain"].ToString()),
                                        ctx.Server.HtmlEncode(dr["AssetTypename"].ToString()) ,
                                        ctx.Server.HtmlEncode(dr["OU"].ToString()) ,
                                        ctx.Server.HtmlEncode(dr["IPAddress"].ToString()),
                                        ctx.Server.HtmlEncode(dr["Model"].ToString()),
                                        ctx.Server.HtmlEncode(dr["Manufacturer"].ToString()),
                                        ctx.Server.HtmlEncode(dr["OSname"].ToString())});
                }
                // On success Emsg carries the total filtered row count, not the number of rows on
                // this page.
                JO.Emsg = dt.Rows.Count.ToString();
            }
            catch (Exception ex)
            {
                // On failure Emsg holds the exception message and Error is set; rows added before
                // the failure stay in AddedRows.
                JO.Emsg = ex.Message;
                JO.Error = true;
            }
            p.Response.Write(JO.GetJson());

        }

        private static void GroupDelete()
        {
            HttpContext ctx = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            // "id" is a comma-separated list of AssetGroupLinkID values, the same values
            // Return_getassetsingroup returns in the first cell of each row.
            string assets = ctx.Request["id"];

            foreach (string i in assets.Split(','))
            {
                try
                {
                    int.Parse(i);
                    // Entries that fail to parse or delete are skipped silently, and the rest are
                    // still processed. The AssetGroupID<>0 condition means links in group 0 are
                    // never removed here.
                    DB.ExecuteNonQuery(@"DELETE FROM tblAssetGroupLink WHERE AssetGroupLinkID=@gid AND AssetGroupID<>0", DB.NewDBParameter("@gid", i));
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Gets the distinct asset type names of all assets
        /// </summary>
        public static DataTable Addassets()
        {
            // The RIGHT OUTER JOIN keeps every asset, so the list holds only types in use; assets
            // whose Assettype has no match yield a NULL name, which DISTINCT keeps once.
            DataTable dtTypes = DB.ExecuteDataset("SELECT DISTINCT tsysAssetTypes.AssetTypename FROM         tsysAssetTypes RIGHT OUTER JOIN tblAssets ON tsysAssetTypes.AssetType = tblAssets.Assettype ORDER BY AssetTypename ASC");
            return dtTypes;
        }

        private static void Return_getassetsingroup()
        {
            HttpContext ctx = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            GARTATRO.WS.Exclude.JsReturnObject JO = new GARTATRO.WS.Exclude.JsReturnObject();
            try
            {
                // Unlike Return_getallassets, the group comes from "id"; the paging, filter and
                // sort rules are the same.
                int AssetGroupId = int.Parse(ctx.Request["id"]);

                int top = int.Parse(ctx.Request["top"]);
                if (top > 5000)
                {
                    top = 5000;
                }
                int start = (int.Parse(ctx.Request["page"]) - 1) * top;
                string s1 = "%" + ctx.Request["s0"] + "%";
                string s2 = "%" + ctx.Request["s1"] + "%";
                string s4 = "%" + ctx.Request["s2"] + "%";
                string s5 = "%" + ctx.Request["s3"] + "%";
                string s6 = "%" + ctx.Request["s4"] + "%";
                string s7 = "%" + ctx.Request["s5"] + "%";
                string s8 = "%" + ctx.Request["s6"] + "%";
                string s9 = "%" + ctx.Request["s7"] + "%";
                // The query starts from tblAssetGroupLink, so each link row gives one result row;
                // the LEFT joins keep assets without an OS or AD computer row.
                string sql = "SELECT     tblAssetGroupLink.AssetGroupLinkID, tblAssets.AssetID, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16, tblAssets.Domain, COALESCE (tblADComputers.OU, '') AS OU, tblAssets.AssetName, tblAssets.IPAddress, tblAssetCustom.Model, tblAssetCustom.Manufacturer, tsysOS.OSname FROM         tblAssetGroupLink INNER JOIN tblAssets ON tblAssetGroupLink.AssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode LEFT OUTER JOIN tblADComputers ON tblAssets.AssetID = tblADComputers.AssetID WHERE     (tblAssetGroupLink.AssetGroupID = @id)" +
                    " AND (COALESCE(tblAssets.AssetName,'') LIKE @s1) AND (COALESCE(tblAssets.Domain,'') LIKE @s2)" +
                    " AND (COALESCE(tsysAssetTypes.AssetTypename,'') LIKE @s3) AND (COALESCE (tblADComputers.OU,'') LIKE @s4)" +
                    " AND (COALESCE(tblAssets.IPAddress,'') LIKE @s5) AND (COALESCE(tblAssetCustom.Model,'') LIKE @s6)" +
                    " AND (COALESCE(tblAssetCustom.Manufacturer,'') LIKE @s7) AND (COALESCE(tsysOS.OSname,'') LIKE @s8)";
                // Same sort codes and AssetName default as in Return_getallassets.
                switch (ctx.Request["orderby"])
                {
                    case "2":
                        {
                            sql += " ORDER BY AssetName";
                            break;
                        }
                    case "3":
                        {
                            sql += " ORDER BY Domain";
                            break;
                        }
                    case "4":
                        {
                            sql += " ORDER BY AssetTypename";
                            break;
                        }
                    case "5":
                        {
                            sql += " ORDER BY OU";
                            break;
                        }
                    case "6":
                        {
                            sql += " ORDER BY IPAddress";
                            break;
                        }
                    case "7":
                        {
                            sql += " ORDER BY Model";
                            break;
                        }
                    case "8":
                        {
                            sql += " ORDER BY Manufacturer";
                            break;
                        }
                    case "9":
                        {
                            sql += " ORDER BY OSname";
                            break;
                        }
                    default:
                        {
                            sql += " ORDER BY AssetName";
                            break;
                        }
                }

                if (ctx.Request["dir"] == "desc")
                {
                    sql += " DESC";
                }
                else
                {
                    sql += " ASC";
                }


                // Same offset binding as above: s4 to s9 fill @s3 to @s8.
                DataTable dt = DB.ExecuteDataset(sql,
                     DB.NewDBParameter("@s1", s1),
                     DB.NewDBParameter("@s2", s2),
                     DB.NewDBParameter("@s3", s4),
                     DB.NewDBParameter("@s4", s5),
                     DB.NewDBParameter("@s5", s6),
                     DB.NewDBParameter("@s6", s7),
                     DB.NewDBParameter("@s7", s8),
                     DB.NewDBParameter("@s8", s9),
                     DB.NewDBParameter("@id", AssetGroupId));

                // Same in-memory slice as the other listing: rows from start to end-1 of the
                // sorted result.
                int end = start + top;
                if (end > dt.Rows.Count)
                {
                    end = dt.Rows.Count;
                }
                for (int i = start; i < end; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // The first cell is AssetGroupLinkID rather than AssetID, which is the key
                    // GroupDelete reads from "id".
                    JO.AddedRows.Add(new string[] { 
                                        dr["AssetGroupLinkID"].ToString()   ,
                                        ctx.Server.HtmlEncode(dr["AssetTypeIcon16"].ToString()),
                                        ctx.Server.HtmlEncode(dr["AssetName"].ToString()),
                                        ctx.Server.HtmlEncode(dr["Domain"].ToString()),
                                        ctx.Server.HtmlEncode(dr["AssetTypename"].ToString()) ,
                                        ctx.Server.HtmlEncode(dr["OU"].ToString()) ,
                                        ctx.Server.HtmlEncode(dr["IPAddress"].ToString()),
                                        ctx.Server.HtmlEncode(dr["Model"].ToString()),
                                        ctx.Server.HtmlEncode(dr["Manufacturer"].ToString()),
                                        ctx.Server.HtmlEncode(dr["OSname"].ToString())});
                }
                // Emsg again carries the total filtered count, or the exception message with Error
                // set when something failed.
                JO.Emsg = dt.Rows.Count.ToString();
            }
            catch (Exception ex)
            {
                JO.Emsg = ex.Message;
                JO.Error = true;
            }
            p.Response.Write(JO.GetJson());
        }
    }
}
