/*
 * Serves the asset mapping page's data as JSON written straight to the HTTP response. Load either
 * answers a "getassettypes" request with type name and code pairs sorted by name, or, after an
 * EditConfiguration role check, reads the OID lookup rows joined to their type names plus the full
 * type list and passes both to BuildString. BuildString assembles by hand one JSON object holding
 * the grid rows, a name-to-code map of asset types and the column titles that match the row cells.
 */
using System;
using System.Text;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// Functions that are used in the Asset Mapping Page
    /// </summary>
	public static class AssetMapping
	{
        /// <summary>
        /// tsysAssetTypes.AssetType codes of the built-in types.
        /// </summary>
        public enum AssetType
        {
            /// <summary>
            /// Member values are the numeric AssetType codes held in tsysAssetTypes, so casting a
            /// member to int gives the stored code.
            /// </summary>
            Firewall = 2, NAS = 3, Router = 4, Switch = 6, Ipphone = 10, Printer = 16, PrinterProtected = 17, Radiolink = 21,
            Pc = 34, Server = 35, Laptop = 36, Display = 208, UniFiAP = 209, iPad = 210, iPhone = 211
        }

        /// <summary>
        /// Loads mapping data
        /// </summary>
        public static void Load()
        {
            HttpContext ctx = HttpContext.Current;

            // This branch writes its reply and returns before the role check further down, so the
            // EditConfiguration check does not apply to it.
            if (ctx.Request["action"] == "getassettypes")
            {
                var dtASsettypes = DB.ExecuteDataset("SELECT AssetTypename,AssetType FROM TsysAssetTypes order by AssetTypename ASC");
                GARTATRO.WS.Exclude.JsReturnObject JO = new GARTATRO.WS.Exclude.JsReturnObject();
                foreach (System.Data.DataRow item in dtASsettypes.Rows)
                {
                    // Each row becomes a two-element array with the name first and the numeric
                    // code second, as a string.
                    JO.AddedRows.Add(new string[] { item["AssetTypename"].ToString(), item["AssetType"].ToString() });
                }
                ctx.Response.Write(JSONHelper.ToJSON(JO));
                return;
            }

            User.Current().CheckRoleRedirect(WebRole.EditConfiguration);

            var dt = DB.ExecuteDataset("SELECT AssetTypename,AssetType FROM TsysAssetTypes");
            // The inner join keeps only OID rows whose Itemtype matches an existing asset type;
            // this table supplies the grid rows, while dt supplies the type map.
            var dtOID = DB.ExecuteDataset("SELECT OID,Model,Assettypename FROM tsysOIDlookup INNER JOIN tsysAssetTypes ON tsysOIDlookup.Itemtype=tsysAssetTypes.AssetType");
            ctx.Response.Write(BuildString(dtOID,dt));
        }

        private static string BuildString(System.Data.DataTable Data, System.Data.DataTable dtOS)
        {
            StringBuilder sb = new StringBuilder();

            // Both totals are the full row count, because no filtering or paging happens here.
            string strCommonval = Data.Rows.Count.ToString();

            sb.Append('{');

            sb.Append("\"iTotalDisplayRecords\": ");
            sb.Append(strCommonval);
            sb.Append(',');

            sb.Append("\"iTotalRecords\": ");
            sb.Append(strCommonval);
            sb.Append(',');
            sb.Append("\"aaData\": [");

            foreach (System.Data.DataRow row in Data.Rows)
            {
                sb.Append('[');
                foreach (System.Data.DataColumn col in Data.Columns)
                {
                    if (col.ColumnName.ToLower() == "assettypename")
                    {
                        // The type name cell is a select holding only the current name,
                        // HTML-encoded first, and the whole markup is then JSON-encoded as one
                        // string.
                        sb.Append( string.Format("{0},", (JSONHelper.ToJSON("<select class='SLassetType'><option>" + HttpUtility.HtmlEncode(row[col.ColumnName].ToString()) + "</option></select>"))));
                        continue;
                    }
                    sb.Append( string.Format("{0},", (JSONHelper.ToJSON(row[col.ColumnName].ToString()))));
                }
                // An extra empty cell ends every row to match the blank last column added to
                // aoColumns; the Remove drops the comma after it, so a row with columns A and B
                // becomes ["a","b",""].
                sb.Append("\"\",");
                sb.Remove(sb.Length - 1, 1);
                sb.Append("],");
            }
            // Drops the comma after the last row; with no rows there is none to drop and aaData
            // stays [].
            if (Data.Rows.Count > 0)
                sb.Remove(sb.Length - 1, 1);
            sb.Append("],");

            //Asset types
            sb.Append("\"assettypes\": {");
            foreach (System.Data.DataRow row in dtOS.Rows)
            {
                // Names and codes are written as given without JSON escaping, giving pairs such as
                // "Printer": "16".
                sb.AppendFormat("\"{0}\": \"{1}\",", row["AssetTypename"], row["AssetType"]);
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append("},");

            sb.Append("\"aoColumns\": [");
            foreach (System.Data.DataColumn col in Data.Columns)
            {
                // Titles follow Data's column order, so they line up with the cells written for
                // each row.
                sb.Append("{ \"sTitle\":\"" + col.ColumnName + "\"},");
            }
            sb.Append("{ \"sWidth\":\"100%\", \"sTitle\":\"\"},");
            sb.Remove(sb.Length - 1, 1);
            sb.Append("]");
            sb.Append("}");


            return sb.ToString();
        }
    }
}
