/*
 * Answers the asset mapping page's requests, which manage a table that maps OIDs to models and
 * asset types, plus the list of asset types itself. Load reads the "action" request value and
 * dispatches to one handler, running addassettype only on postback. Each handler reads its inputs
 * from HttpContext.Current.Request and runs parameterized SQL through DB. Most handlers reply with
 * JsReturnObject JSON (Error, Emsg, AddedRows), while getassetmapping builds its own JSON page of
 * grid rows. Every handler that changes tsysOIDlookup then stamps tsysupdate.OidLookup with the
 * current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using GARTATRO.CF;

namespace GARTATRO.CF
{
    /// <summary>
    /// Holds no fields, so every call takes its state only from the current request and the
    /// database, and nothing carries over between requests.
    /// </summary>
    public static class AssetmappingActions
    {

        // method definitions
        public static void Load(object sender, EventArgs e)
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;

            // An action that is missing or matches no case does nothing here. The actions listed
            // run on both first load and postback.
            switch (context.Request["action"])
            {
                case "getassetmapping":
                    getassetmapping();
                    break;
                case "SaveAsset":
                    SaveAsset();
                    break;
                case "adddevice":
                    adddevice();
                    break;
                case "SelectDevice":
                    SelectDevice();
                    break;
                case "edittsysassettypes":
                    Edittsysassettypes();
                    break;
                case "removeassettype":
                    Removeassettype();
                    break;
                case "removesnmp":
                    Removesnmp();
                    break;
                default:
                    break;

            }



            // addassettype is reached only on postback, so a plain GET with action=addassettype is
            // ignored. adddevice does its own first-load and postback split instead.
            if (page.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "addassettype":
                        addassettype();
                        break;
                    default:
                        break;

                }

            }
        }

        /// <summary>
        /// Deletes the OID mapping whose OID equals the "id" field. The affected-row count is not
        /// checked, so an id that matches no row still gets a success reply.
        /// </summary>
        private static void Removesnmp()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            string id = context.Request["id"];

            WS.Exclude.JsReturnObject ret = new WS.Exclude.JsReturnObject();

            try
            {
                string sql = "DELETE FROM tsysOIDlookup WHERE OID=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", id));
                // Sits inside the same try as the delete, so the timestamp moves only when the
                // delete did not throw.
                DB.ExecuteDataset("UPDATE tsysupdate SET OidLookup=getdate() WHERE Config=1");
            }
            catch (Exception ex)
            {
                ret.Error = true;
                ret.Emsg = ex.Message;
            }

            // Written on both paths; the caller tells success from failure by the Error flag, not
            // by the HTTP status.
            page.Response.Write(ret.GetJson());
        }

        private static void Removeassettype()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            {
                WS.Exclude.JsReturnObject ret = new WS.Exclude.JsReturnObject();

                try
                {
                    // A missing or non-numeric AssetType makes int.Parse throw. The catch below
                    // turns that into an Emsg reply.
                    int assettype = int.Parse(context.Request["AssetType"]);
                    // Types under 900 are refused before any query runs: 12 is rejected, while 905
                    // goes on to the usage check.
                    if (assettype < 900)
                        throw new Exception("Assettypes below 900 are reserved for the system and can't be deleted");


                    string sql = "SELECT Count(AssetType) As cou FROM tblAssets WHERE Assettype=@p1";
                    // Counts assets still on this type so the delete never leaves tblAssets
                    // pointing at a missing type. For example, a count of 3 aborts with a message
                    // naming 3 assets.
                    int count = (int)DB.ExecuteScalar(sql, DB.NewDBParameter("@p1", assettype));
                    if (count != 0)
                        throw new Exception("There are still " + count + " Assets using this asset type. Please assign another assettype to these Assets first.");


                    // Reached only when the count was 0.
                    sql = "DELETE FROM tsysAssetTypes WHERE AssetType=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", assettype));
                }
                catch (Exception ex)
                {
                    ret.Error = true;
                    ret.Emsg = ex.Message;
                }

                page.Response.Write(ret.GetJson());
            }
        }

        /// <summary>
        /// Creates a new user asset type from the name and three icon file names. On success it
        /// returns the new row in grid column order.
        /// </summary>
        private static void addassettype()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            {
                WS.Exclude.JsReturnObject ret = new WS.Exclude.JsReturnObject();

                string icon10 = context.Request["icon10"];
                string icon16 = context.Request["icon16"];
                string icon48 = context.Request["icon48"];
                string assettypename = context.Request["name"];
                // An empty name returns without writing any reply. A missing name (null) does not
                // match "" and carries on.
                if (assettypename == "") return;

                try
                {
                    // The checksum covers the name and the three icons, joined in that order. When
                    // it does not match, nothing is inserted and the reply has Error false and no
                    // rows.
                    if (General.ValidChecksum(context.Request["chksm"], assettypename + icon10 + icon16 + icon48))
                    {
                        {
                            // The new id is the current maximum plus one, but never below 900. A
                            // maximum of 905 gives 906, and a maximum of 30 gives 900, keeping
                            // user types out of the reserved range checked in Removeassettype.
                            int assettype = (int)DB.ExecuteScalar("SELECT Max(AssetType) As max FROM tsysAssetTypes");
                            if (assettype < 900)
                                assettype = 900;
                            else
                                assettype += 1;

                            string sql = "INSERT INTO tsysAssetTypes(AssetType, AssetTypename, AssetTypeIcon10,AssetTypeIcon16,AssetTypeIcon48) VALUES(@p1,@p2,@p3,@p4,@p5)";
                            DB.ExecuteNonQuery(sql
                                            , DB.NewDBParameter("@p1", assettype)
                                            , DB.NewDBParameter("@p2", assettypename)
                                            , DB.NewDBParameter("@p3", icon10)
                                            , DB.NewDBParameter("@p4", icon16)
                                            , DB.NewDBParameter("@p5", icon48)
                                          );

                            // The six cells are the 16-pixel icon image, name, id and the three
                            // icon names, in the order the grid shows them.
                            string[] row = new string[6];
                            row[0] = "<img src='" + General.PathPrefix() + @"images/" + icon16 + "'/>";
                            row[1] = assettypename;
                            row[2] = assettype.ToString();
                            row[3] = icon10;
                            row[4] = icon16;
                            row[5] = icon48;

                            ret.AddedRows.Add(row);
                        }
                    }
                }

                catch (Exception ex)
                {
                    ret.Error = true;
                    ret.Emsg = ex.Message;

                    // On failure, the caller gets back the value it sent as "originalvalue" in
                    // place of a new row.
                    ret.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                }
                page.Response.Write(ret.GetJson());
            }
        }

        private static void Edittsysassettypes()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            // These are -1 and the built-in types from the AssetMapping.AssetType enum, whose rows
            // cannot be edited here.
            int[] lockedrows = new int[] { -1, (int)AssetMapping.AssetType.Radiolink, (int)AssetMapping.AssetType.PrinterProtected, (int)AssetMapping.AssetType.Pc, (int)AssetMapping.AssetType.Server, (int)AssetMapping.AssetType.Laptop, (int)AssetMapping.AssetType.Display, (int)AssetMapping.AssetType.Printer, (int)AssetMapping.AssetType.Router, (int)AssetMapping.AssetType.Switch, (int)AssetMapping.AssetType.Firewall, (int)AssetMapping.AssetType.Ipphone, (int)AssetMapping.AssetType.NAS, (int)AssetMapping.AssetType.iPad, (int)AssetMapping.AssetType.iPhone, (int)AssetMapping.AssetType.UniFiAP };
            {
                WS.Exclude.JsReturnObject ret = new WS.Exclude.JsReturnObject();

                try
                {
                    int assettype = int.Parse(context.Request["AssetType"]);
                    // Each column falls back to the generic "value" field only when its own field
                    // is absent (null, not empty). All four columns are written on every update,
                    // so an absent field with no "value" writes null.
                    string assettypename = context.Request["AssetTypename"] == null ? context.Request["value"] : context.Request["AssetTypename"];
                    string icon10 = context.Request["AssetTypeIcon10"] == null ? context.Request["value"] : context.Request["AssetTypeIcon10"];
                    string icon16 = context.Request["AssetTypeIcon16"] == null ? context.Request["value"] : context.Request["AssetTypeIcon16"];
                    string icon48 = context.Request["AssetTypeIcon48"] == null ? context.Request["value"] : context.Request["AssetTypeIcon48"];


                    // Checked before the UPDATE, so a locked type is never touched and the caller
                    // gets its original value back from the catch.
                    if (lockedrows.Contains(assettype))
                        throw new Exception("This item is locked!!!");

                    string sql = "UPDATE tsysAssetTypes SET AssetTypename=@p2,AssetTypeIcon10=@p3,AssetTypeIcon16=@p4,AssetTypeIcon48=@p5  WHERE AssetType=@p1";
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", assettype), DB.NewDBParameter("@p2", assettypename), DB.NewDBParameter("@p3", icon10), DB.NewDBParameter("@p4", icon16), DB.NewDBParameter("@p5", icon48));


                    // On success the submitted "value" is echoed as the single cell.
                    ret.AddedRows.Add(new string[] { context.Request["value"] }); ;
                }
                catch (Exception ex)
                {
                    ret.Error = true;
                    ret.Emsg = ex.Message;

                    ret.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                }

                page.Response.Write(ret.GetJson());
            }

        }

        private static void adddevice()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            WS.Exclude.JsReturnObject ret = new WS.Exclude.JsReturnObject();

            // On first load, fills the assetType drop-down with every type above 0, sorted by
            // name. On postback, it inserts a new OID mapping instead.
            if (!page.IsPostBack)
            {
                DropDownList assetType = (DropDownList)page.FindControl("assetType");
                assetType.DataSource = DB.ExecuteDataset("SELECT AssetTypename,AssetType FROM TsysAssetTypes WHERE AssetType > 0 ORDER BY AssetTypename ASC");
                assetType.DataValueField = "AssetType";
                assetType.DataTextField = "AssetTypename";
                assetType.DataBind();
            }
            else
            {
                string OID = context.Request["OID"];
                string model = context.Request["model"];


                // Both OID and model must be non-empty, or the method writes no reply at all.
                if (OID != "" && model != "")
                {

                    int AssetType = int.Parse(context.Request["assetType"]);

                    try
                    {
                        // The comparison is made on the trimmed OID, so surrounding spaces do not
                        // get past the reserved value.
                        if (OID.Trim() == "1.3.6.1.4.1.2.3.1.2.1.1.3")
                            throw new Exception("OID 1.3.6.1.4.1.2.3.1.2.1.1.3 is reserved for Linux systems");

                        // The checksum covers OID followed by model. On mismatch nothing is
                        // inserted and the reply carries no error and no rows.
                        if (General.ValidChecksum(context.Request["chksm"], OID + model))
                        {
                            string sql = "INSERT INTO tsysOIDlookup(OID,Itemtype, Model) values(@OID,@Itemtype,@Model)";
                            DB.ExecuteNonQuery(sql
                                                , DB.NewDBParameter("@OID", OID)
                                                , DB.NewDBParameter("@Itemtype", AssetType)
                                                , DB.NewDBParameter("@Model", model)
                                              );

                            // Runs only after a successful insert, marking the OID lookup data as
                            // changed.
                            DB.ExecuteDataset("UPDATE tsysupdate SET OidLookup=getdate() WHERE Config=1");
                            // A success reply carries one empty cell.
                            ret.AddedRows.Add(new string[] { "" });
                        }
                    }
                    catch (SqlException ex)
                    {
                        // The SQL Server path maps error numbers 2601 and 2627 to the "already
                        // exists" message. Any other SQL error is shown as its code and text.
                        ret.AddedRows.Add(new string[] { " " });
                        ret.Error = true;
                        if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                            ret.Emsg = "This OID already exists! \n Please enter a unique OID.";
                        else
                            ret.Emsg = ex.ErrorCode + ": " + ex.Message;

                    }
                    catch (SqlCeException ex)
                    {
                        // The same duplicate handling for the SQL Server Compact engine, where
                        // native error 25016 means the OID already exists.
                        ret.AddedRows.Add(new string[] { " " });
                        ret.Error = true;
                        if (ex.Errors[0].NativeError == 25016)
                            ret.Emsg = "This OID already exists! \n Please enter a unique OID.";
                        else
                            ret.Emsg = ex.ErrorCode + ": " + ex.Message;

                    }
                    catch (Exception ex)
                    {
                        // Any other failure, such as the reserved OID, reports the exception text
                        // and echoes "originalvalue".
                        ret.Error = true;
                        ret.Emsg = ex.Message;
                        ret.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                    }
                    page.Response.Write(ret.GetJson());
                }
            }
        }

        /// <summary>
        /// Updates the OID and model of one mapping, keyed by the row's current OID in "row_id", so
        /// the OID itself can be renamed.
        /// </summary>
        private static void SaveAsset()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            {
                WS.Exclude.JsReturnObject ret = new WS.Exclude.JsReturnObject();

                try
                {
                    string row_id = context.Request["row_id"];
                    // Unlike Edittsysassettypes, the fallback to "value" happens when the field is
                    // empty, not absent. With model="", oid="1.2.3" and value="X", the model
                    // becomes X and the OID stays 1.2.3.
                    string model = context.Request["model"] == "" ? context.Request["value"] : context.Request["model"];
                    string oid = context.Request["oid"] == "" ? context.Request["value"] : context.Request["oid"];

                    string sql = "UPDATE tsysOIDlookup SET OID=@p3,Model=@p2  WHERE OID=@p1";
                    // @p1 is the old OID used to find the row, and @p3 is the new OID written into
                    // it.
                    DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", row_id), DB.NewDBParameter("@p2", model), DB.NewDBParameter("@p3", oid));

                    DB.ExecuteDataset("UPDATE tsysupdate SET OidLookup=getdate() WHERE Config=1");
                    ret.AddedRows.Add(new string[] { context.Request["value"] });
                }
                catch (SqlException ex)
                {
                    // Duplicate handling matches adddevice, but the submitted "value" is echoed
                    // rather than a blank cell.
                    ret.AddedRows.Add(new string[] { context.Request["value"] });
                    ret.Error = true;
                    if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                        ret.Emsg = "This OID already exists! \n Please enter a unique OID.";
                    else
                        ret.Emsg = ex.ErrorCode + ": " + ex.Message;

                }
                catch (SqlCeException ex)
                {
                    ret.AddedRows.Add(new string[] { context.Request["value"] });
                    ret.Error = true;
                    if (ex.Errors[0].NativeError == 25016)
                        ret.Emsg = "This OID already exists! \n Please enter a unique OID.";
                    else
                        ret.Emsg = ex.ErrorCode + ": " + ex.Message;

                }
                catch (Exception ex)
                {
                    ret.Error = true;
                    ret.Emsg = ex.Message;

                    // Non-database failures echo "originalvalue" so the caller can show the
                    // previous cell content.
                    ret.AddedRows.Add(new string[] { context.Request["originalvalue"] });

                }
                page.Response.Write(ret.GetJson());
            }
        }

        /// <summary>
        /// Sets the asset type of one OID mapping from "val". It writes no reply body.
        /// </summary>
        private static void SelectDevice()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;

            string OID = context.Request["id"];

            // An empty "val" leaves the mapping untouched.
            if (context.Request["val"] == "") return;
            int AssetType = int.Parse(context.Request["val"]);

            string sql = "UPDATE tsysOIDlookup SET Itemtype=@p2 WHERE OID=@p1";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", OID), DB.NewDBParameter("@p2", AssetType));
            DB.ExecuteDataset("UPDATE tsysupdate SET OidLookup=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Returns one page of OID mappings, filtered and sorted, with the full list of asset types
        /// appended for the grid's type drop-downs.
        /// </summary>
        private static void getassetmapping()
        {
            Page page = ((Page)(HttpContext.Current.Handler));
            HttpContext context = HttpContext.Current;
            String cc = "";
            // Holds the sEcho value, which is written back unchanged as "sEcho" at the end of the
            // reply.
            Int32 iDataDisplayStart = Int32.Parse(context.Request.Params["sEcho"]);
            Int32 displayResult = Int32.Parse(context.Request.Params["iDisplayLength"]);
            Int32 index = Int32.Parse(context.Request.Params["iDisplayStart"]);
            // Wrapping in % makes each search a contains-match, so "cisco" becomes "%cisco%". An
            // absent field gives "%%", which matches every non-null value.
            String searchrequest = "%" + context.Request.Params["sSearch"] + "%"; ;
            String searchrequest_0 = "%" + context.Request["sSearch_0"] + "%"; ;
            String searchrequest_1 = "%" + context.Request["sSearch_1"] + "%"; ;
            String searchrequest_2 = "%" + context.Request["sSearch_2"] + "%"; ;
            string sortc1 = "softwareName";
            String sortdir = context.Request["sSortDir_0"];

            String filterif = "";
            String advancedfilter = "";
            // The ORDER BY column comes only from this fixed list chosen by index, and any other
            // value falls back to OID. The initial "softwareName" is therefore always replaced.
            switch (context.Request["iSortCol_0"])
            {
                case "0":
                    sortc1 = "OID";
                    break;
                case "1":
                    sortc1 = "Assettypename";
                    break;
                case "2":
                    sortc1 = "Model";
                    break;
                default:
                    sortc1 = "OID";
                    break;
            };



            StringBuilder sb = new StringBuilder();


            sb.Clear();
            cc += filterif;
            cc += advancedfilter;
            // The global search must hit OID or Model. Each per-column search must also match its
            // own column.
            cc += " ((OID LIKE @p1) OR (Model LIKE @p1))" + "AND OID LIKE @p11 AND  Assettypename LIKE @p12 AND  Model LIKE @p13  ";

            cc = "SELECT OID,Model,Assettypename FROM tsysOIDlookup INNER JOIN tsysAssetTypes ON tsysOIDlookup.Itemtype=tsysAssetTypes.AssetType WHERE " + cc;
            // Only an exact "desc" sorts descending; anything else, including a missing value,
            // sorts ascending.
            cc += sortdir == "desc" ? " ORDER BY " + sortc1 + " DESC" : " ORDER BY " + sortc1 + " ASC";




            // Fetches only the requested page, starting at iDisplayStart and taking iDisplayLength
            // rows.
            DataTable dt = DB.ExecuteDataset(cc, index, displayResult, DB.NewDBParameter("@p1", searchrequest) , DB.NewDBParameter("@p11", searchrequest_0) 
                                                        , DB.NewDBParameter("@p12", searchrequest_1) , DB.NewDBParameter("@p13", searchrequest_2));
            // Runs the same filtered query without paging to count its matches. Both totals below
            // use this filtered count, not the size of the whole table.
            int resultcount2 = DB.ExecuteDataset(cc, DB.NewDBParameter("@p1", searchrequest), DB.NewDBParameter("@p11", searchrequest_0)
                                            , DB.NewDBParameter("@p12", searchrequest_1), DB.NewDBParameter("@p13", searchrequest_2)).Rows.Count;

            // Every asset type is sent, not just those on this page, so each row's drop-down can
            // offer all choices.
            DataTable dtassettype = DB.ExecuteDataset("SELECT AssetTypename,AssetType FROM TsysAssetTypes");

            sb.Clear();
            string result = string.Empty;
            int iTotalRecords = resultcount2;
            int iTotalDisplayRecords = resultcount2;

            foreach (DataRow r in dt.Rows)
            {
                sb.Append('{');

                //adding the objects property
                sb.Append("\"DT_RowId\":\"" + r["OID"] + "\",");
                sb.Append("\"0\":\"" + r["OID"] + "\",");
                // Column 1 is a select holding only the current type name. The name is
                // HTML-encoded before the whole markup is JSON-encoded.
                sb.Append("\"1\":" + JSONHelper.ToJSON(@"<select class=""SLassetType""><option selected='selected'>" + HttpUtility.HtmlEncode(r["Assettypename"].ToString()) + "</option></select>") + ",");
                sb.Append(@"""2"":" + JSONHelper.ToJSON(r["Model"].ToString()) + ",");
                // Column 3 is a delete link with the removesnmp class pointing at the removesnmp
                // action. The row's OID travels separately as DT_RowId.
                sb.Append("\"3\":\" <a href='" + General.PathPrefix() + @"configuration/AssetMapping/AssetMappingActions.aspx?action=removesnmp' class='removesnmp'><img src='" + General.PathPrefix() + @"images/delete16.png'></a>""");

                sb.Append("},");
            }

            // Drops the trailing comma after the last row object. The length check leaves an empty
            // page as an empty string.
            result = sb.ToString(); if (result.Length > 1) { result = result.Remove(result.Length - 1); }; sb.Clear();

            foreach (DataRow r in dtassettype.Rows)
            {
                // Each asset type becomes a one-key object, such as {"905":"Camera"}, inside the
                // assettypes array.
                sb.Append("{\"" + r["AssetType"] + "\":" + JSONHelper.ToJSON(r["AssetTypename"]) + "},");
            }
            // Drops the trailing comma after the last asset type object.
            string atresult = sb.ToString(); atresult = atresult.Remove(atresult.Length - 1);


            sb.Clear();
            sb.Append('{');
            sb.Append("\"sEcho\": ");
            sb.Append(iDataDisplayStart);
            sb.Append(',');
            sb.Append("\"iTotalRecords\": ");
            sb.Append(iTotalRecords);
            sb.Append(',');
            sb.Append("\"iTotalDisplayRecords\": ");
            sb.Append(iTotalDisplayRecords);
            sb.Append(',');
            sb.Append("\"aaData\": [");
            sb.Append(result);
            sb.Append("],");
            sb.Append("\"assettypes\": [");
            sb.Append(atresult);
            sb.Append("]}");


            result = sb.ToString();
            // Clears anything already buffered and ends the response, so only this JSON reaches
            // the caller and no page markup follows.
            page.Response.Clear();
            page.Response.Write(result);
            page.Response.End();
        }

    }
}
