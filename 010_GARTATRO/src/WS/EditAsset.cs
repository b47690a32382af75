/*
 * Serves an asset edit page: a first view fills the caller's ref tables with lookup data, and a
 * postback writes the form to the database and redirects. A postback with "new=1" goes to the
 * SaveData overload with a ref id, which inserts tblAssets and tblAssetCustom rows plus group
 * links, relations and a picture. Any other postback goes to the one-argument SaveData, which
 * edits the posted AssetID in place. Both paths build the AssetUnique key with MakeAssetUnique and
 * turn user-format dates into database values with FixDate. AssetPicturePath confines picture
 * files to ~/assetpictures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Web.UI;

namespace GARTATRO.WS
{
    /// <summary>
    /// Holds no state of its own: every input comes from HttpContext.Current and the database, and
    /// results reach the page only through Load's ref parameters or redirects.
    /// </summary>
    public static class EditAsset
    {
        /// <summary>
        /// sender and e are not read. Each ref table is replaced by a fresh query result, except
        /// dsGroups, which is set only when editing an existing asset, and asid, which changes only
        /// after a successful new-asset save.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable dsGroups, ref DataTable dsStatelist, ref DataTable dsAllGroups, ref DataTable dsAssetTypes, ref DataTable dsScanservers, ref int asid, ref DataTable dsRelationTypes, ref List<string> dsManufacturers, ref List<string> dsModels)
        {
            // The page is taken from the current handler so this static method can read IsPostBack
            // without a page reference being passed in.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // Runs before both save branches, so the EditData role check covers writes as well as
            // the lookup reads below.
            User.Current().CheckRoleRedirect(WebRole.EditData);
            // Request["new"] reads the combined query string, form, cookie and server variable
            // collections, so a missing value is null and counts as "not new".
            if (page.IsPostBack && context.Request["new"] != "1")
            {
                // Errors from the edit save are not caught here; they propagate out of Load and
                // the redirect is skipped.
                SaveData(context);
                // Response.Redirect ends the current response, so after a save none of the lookup
                // queries below run; the reloaded URL fetches them with a plain GET.
                context.Response.Redirect(context.Request.RawUrl);
            }

            if (page.IsPostBack && context.Request["new"] == "1")
            {
                // asid receives the newly inserted AssetID only when saved is true; on false it
                // keeps its incoming value.
                bool saved = SaveData(context, ref asid);
                if (saved)
                {
                    // Sends the browser to the new asset's page using the id just written by
                    // SaveData.
                    context.Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + asid);
                }
                else
                {
                    // SaveData returns false for an existing AssetUnique, a MAC that fails the
                    // pattern, or an empty name, and each of those cases reaches this exception.
                    throw new Exception("error while saving: AssetUnique already exists! (domain/assetname or ipaddress)");
                }
            }
            // Asset types for the type list, sorted by name; rows with AssetType 66 are left out.
            dsAssetTypes = DB.ExecuteDataset("select * from tsysassettypes where AssetType <> 66 order by AssetTypename");
            // All states, sorted by name, for the state list.
            dsStatelist = DB.ExecuteDataset("select * from tblstate order by state");
            dsScanservers = DB.ExecuteDataset("select Servername from tsysASServers");

            // DISTINCT with the empty-string filter gives each non-empty manufacturer once;
            // GetManufacturer maps each row to its string.
            dsManufacturers = DB.ExecuteDataset("SELECT DISTINCT Manufacturer FROM tblAssetCustom WHERE Manufacturer <> ''").AsEnumerable().Select(GetManufacturer).ToList();
            // Same pattern as the manufacturer list, applied to the Model column through GetModel.
            dsModels = DB.ExecuteDataset("SELECT DISTINCT Model FROM tblAssetCustom WHERE Model <> ''").AsEnumerable().Select(GetModel).ToList();

            // Used for loading assets in different groups
            if (context.Request["new"] == "1")
            {
                // A new asset has no links yet, so every static group (Dynamic = 0) is offered and
                // dsGroups is left as passed in.
                dsAllGroups = DB.ExecuteDataset("select * from tblassetgroups WHERE Dynamic = 0 order by AssetGroup");
            }
            else
            {
                // Groups already linked to the posted AssetID, joined to tblAssetGroups for their
                // details and ordered by group id.
                dsGroups = DB.ExecuteDataset("SELECT * FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID WHERE (tblAssetGroupLink.AssetID = @assetid) ORDER BY tblAssetGroups.AssetGroupID", DB.NewDBParameter("@assetid", context.Request["AssetID"]));
                // The NOT IN subquery leaves out groups already linked, so this list and dsGroups
                // never overlap; dynamic groups are excluded from both offers.
                dsAllGroups = DB.ExecuteDataset("select * from tblassetgroups WHERE AssetGroupID NOT IN(SELECT AssetGroupID FROM tblAssetGroupLink WHERE AssetID = @assetid) AND Dynamic = 0 order by AssetGroup", DB.NewDBParameter("@assetid", context.Request["AssetID"]));
            }
            // Relation types for the relation picker with RelationTypeID 14 left out; the 16-pixel
            // icon column is renamed iconType.
            dsRelationTypes = DB.ExecuteDataset("SELECT RelationTypeID, Name, RelationTypeIcon16 AS iconType FROM tsysAssetRelationTypes WHERE RelationTypeID <> 14 ORDER BY Name");
            if (context.Request["new"] != "1")
            {
                // An upload leaves "<AssetID>(temp).jpg" beside the picture; on a fresh view of an
                // existing asset any such leftover is removed. AssetPicturePath returns null for
                // ids outside the picture folder, and then nothing is touched.
                string demo = AssetPicturePath(context, context.Request["AssetID"]);


                //check if there is a temp image, delete when exists. Image is stored here when uploading a new image
                if (demo != null && File.Exists(demo + "(temp).jpg"))
                    File.Delete(demo + "(temp).jpg");
            }
        }
        /// <summary>
        /// Creates one asset in this order: duplicate-key check, IP and MAC normalisation, name
        /// check, checksum, tblAssets insert, group links, relations and picture, then the
        /// tblAssetCustom insert. It returns false with nothing written for three input cases,
        /// throws on a bad checksum or IP, and returns true only after both main inserts succeed.
        /// </summary>
        private static bool SaveData(HttpContext context, ref int assetId)
        {
            //Check MD value to prevent duplicates
            DataTable ds = DB.ExecuteDataset("SELECT * FROM tblAssets WHERE Assetunique=@p1", DB.NewDBParameter("@p1", MakeAssetUnique(context)));
            // A row with the same AssetUnique means the asset already exists. When MakeAssetUnique
            // falls through to a GUID, each call yields a new value, so the key checked here and
            // the key inserted below differ.
            if (ds.Rows.Count > 0)
            {
                return false;
            }

            // The regex strips leading zeros from each run of digits, so an octet written "007"
            // becomes "7" and "000" becomes "0". IPAddress.Parse then checks and re-formats the
            // result, and a malformed address throws FormatException out of SaveData. An empty
            // field stays empty.
            string ipAddress = context.Request["IPAddress"] == "" ? "" : System.Net.IPAddress.Parse(Regex.Replace(context.Request["IPAddress"], @"0*([0-9]+)", @"${1}")).ToString();
            // A missing form field becomes an empty string so the later checks can compare against
            // "".
            string macAddress = context.Request["macaddress"] ?? "";
            if (macAddress != "")
            {
                // Six groups of two hex digits, either case, joined by ':' or '-'; the separators
                // may be mixed. Any other shape rejects the whole save.
                Regex macRegex = new Regex("^([0-9A-F]{2}[:-]){5}([0-9A-F]{2})$", RegexOptions.IgnoreCase);
                if (!macRegex.IsMatch(macAddress))
                {
                    return false;
                }
            }

            // The name is compared after HTML decoding; only an exactly empty result is rejected,
            // so a name of spaces passes.
            if (context.Server.HtmlDecode(context.Request["AssetName"]) == "")
            {
                return false;
            }

            // The checksum is checked only for keys built from the domain and name (type -1), the
            // MAC or the IP. These are the MakeAssetUnique branches whose value is fixed by the
            // form, while the GUID branch changes on every call.
            if (context.Request["Assettype"] == "-1" || ipAddress != "" || macAddress != "")
            {
                if (!General.ValidChecksum(context.Request["chksm"], MakeAssetUnique(context)))
                {
                    // Thrown before any insert, so a failed checksum leaves the database
                    // unchanged.
                    throw new Exception("Invalid checksum");
                }
            }
            int newid;
            // Checkbox fields post "on" when ticked, stored as 1, and otherwise 0. newid is the
            // new row's AssetID, which every later row in this method links to. The MAC is stored
            // here as typed; tblAssetMacAddress gets an upper-cased copy.
            DB.ExecuteInsert("INSERT INTO tblAssets(Description,Descriptionlock,IPAddress,Ipnumeric,Assettype,AssetTypeLock,AssetName,AssetNameLock,AssetUnique,Domain,Scanserver,Mac) VALUES(@description, @descriptionlock, @ipaddress, @ipnumeric, @assettype, @assettypelock,  @assetname, @assetnamelock,@assetunique,@domain,@server,@mac)", out newid
                , DB.NewDBParameter("@description", context.Server.HtmlDecode(context.Request["description"])),
                            DB.NewDBParameter("@descriptionlock", context.Request["descriptionlock"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@ipaddress", ipAddress),
                            DB.NewDBParameter("@ipnumeric", General.IPtoIPnumeric(ipAddress)),
                            DB.NewDBParameter("@assettype", context.Request["Assettype"]),
                            DB.NewDBParameter("@assettypelock", context.Request["AssetTypeLock"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@assetname", context.Server.HtmlDecode(context.Request["AssetName"])),
                            DB.NewDBParameter("@assetnamelock", context.Request["AssetNameLock"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@assetunique", MakeAssetUnique(context)),
                            DB.NewDBParameter("@domain", context.Server.HtmlDecode(context.Request["domain"])),
                            DB.NewDBParameter("@server", context.Server.HtmlDecode(context.Request["scanserver"])),
                            DB.NewDBParameter("@mac", macAddress));
            // assetId is set right after the insert so the rollback in the final catch can delete
            // by it even if later steps fail.
            assetId = newid;
            if (context.Request["assetgroups"] != null)
            {
                // The group list is comma-separated ids. A piece that fails int.Parse, or whose
                // insert fails, is skipped by the empty catch and the rest continue; "3,x,7" links
                // groups 3 and 7.
                string[] groups = context.Server.HtmlDecode(context.Request["assetgroups"]).Split(new char[] { ',' });
                foreach (string g in groups)
                {
                    try
                    {
                        int gid = int.Parse(g);
                        DB.ExecuteNonQuery("INSERT INTO tblAssetGroupLink(AssetID,AssetGroupID) VALUES(@p1,@p2)", DB.NewDBParameter("@p1", newid), DB.NewDBParameter("@p2", gid));
                    }
                    catch (Exception) { }
                }
            }

            // A missing or empty field gives an empty array, so the loops below do nothing.
            var newAssetRelations = context.Request["newAssetRelations"] != null && context.Request["newAssetRelations"] != "" ? context.Request["newAssetRelations"].Split(new char[] { ',' }) : new string[0];
            var newUserRelations = context.Request["newUserRelations"] != null && context.Request["newUserRelations"] != "" ? context.Request["newUserRelations"].Split(new char[] { ',' }) : new string[0];

            // For a new asset these lists hold client-side entry keys; a new relation whose first
            // field is listed here is not inserted.
            var removeAssetRelations = context.Request["removeAssetRelations"] != null && context.Request["removeAssetRelations"] != "" ? context.Request["removeAssetRelations"].Split(new char[] { ',' }) : new string[0];
            var removeUserRelations = context.Request["removeUserRelations"] != null && context.Request["removeUserRelations"] != "" ? context.Request["removeUserRelations"].Split(new char[] { ',' }) : new string[0];

            // Failures anywhere in this block stop the remaining relations and the picture step
            // but are swallowed, so the asset row stays and the method continues to the
            // custom-field insert.
            try
            {
                if (newAssetRelations.Length > 0)
                {
                    foreach (var relation in newAssetRelations)
                    {
                        // Each entry has ';'-separated fields: [0] entry key (also used for the
                        // "comments"+key field and the removal match), [1] parent id, [2] child
                        // id, [3] type, [4] start date. An id of "0" stands for the new asset, so
                        // "k;0;42;t;d" makes newid the parent of 42.
                        var relationData = relation.Split(new char[] { ';' });

                        if (relationData.Length >= 4)
                        {
                            DateTime startDate = DateTime.Now;
                            // The start date must match the user's DateFormat exactly; any other
                            // text falls back to the current time.
                            if (!DateTime.TryParseExact(relationData[4], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                                startDate = DateTime.Now;
                            if (!removeAssetRelations.Contains(relationData[0]))
                            {
                                // The "0" placeholders are replaced by newid rendered with the
                                // invariant culture, and the comment comes from the separate form
                                // field named "comments" plus the entry key.
                                DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments,StartDate) VALUES (@PID, @CID, @type, @comm,@StartDate)", DB.NewDBParameter("@PID", relationData[1] == "0" ? newid.ToString(CultureInfo.InvariantCulture) : relationData[1]), DB.NewDBParameter("@CID", relationData[2] == "0" ? newid.ToString(CultureInfo.InvariantCulture) : relationData[2]), DB.NewDBParameter("@type", relationData[3]), DB.NewDBParameter("@comm", context.Request["comments" + relationData[0]]), DB.NewDBParameter("@StartDate", startDate));
                            }
                        }

                    }
                }
                if (newUserRelations.Length > 0)
                {
                    foreach (var relation in newUserRelations)
                    {
                        // User relations use the fields [0] entry key, [1] user name, [2] user
                        // domain, [3] type and [4] start date. The asset side is always newid, and
                        // comments come from "usercomments" plus the key.
                        var relationData = relation.Split(new char[] { ';' });
                        if (relationData.Length >= 4)
                        {
                            DateTime startDate = DateTime.Now;
                            if (!DateTime.TryParseExact(relationData[4], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                                startDate = DateTime.Now;

                            if (!removeUserRelations.Contains(relationData[0]))
                            {
                                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (Username, Userdomain, AssetID, Type, Comments, StartDate) VALUES (@UN, @domain, @AID, @type, @comm, @StartDate)", DB.NewDBParameter("@UN", relationData[1]), DB.NewDBParameter("@domain", relationData[2]), DB.NewDBParameter("@AID", newid), DB.NewDBParameter("@type", relationData[3]), DB.NewDBParameter("@comm", context.Request["usercomments" + relationData[0]]), DB.NewDBParameter("@StartDate", startDate));
                            }
                        }
                    }

                }
                // A picture uploaded before the asset existed is stored under the tempid name. It
                // is moved to "<newid>.jpg", and the temp file is removed only after the copy is
                // written.
                string demo = AssetPicturePath(context, context.Request["tempid"]);
                if (demo != null && File.Exists(demo + "(temp).jpg"))
                {
                    // Image.FromFile keeps the source file locked until Dispose, so Dispose must
                    // run before File.Delete on the temp file.
                    System.Drawing.Image demoimg = System.Drawing.Image.FromFile(demo + "(temp).jpg");
                    demoimg.Save(context.Server.MapPath("~/assetpictures/" + '\\' + newid + ".jpg"));
                    demoimg.Dispose();
                    File.Delete(demo + "(temp).jpg");
                }
            }
            catch (Exception)
            {

            }

            #region create query
            // The column list and the VALUES list are in the same order; parameters are matched by
            // name, so their order in the call below does not matter.
            string st = @"INSERT INTO tblAssetCustom(State,PurchaseDate,Warrantydate,LastPatched,LastFullbackup,LastFullimage,OrderNumber,Comments,Location,LocationLock,Building,Department,Branchoffice,BarCode,Custom1,Custom2,Custom3,Custom4,Custom5,Custom6,Custom7,Custom8,Custom9,Custom10,Manufacturer,ManufacturerLock,Contact,ContactLock,Model,ModelLock,Serialnumber,SerialnumberLock,Custom11,Custom12,Custom13,Custom14,Custom15,Custom16,Custom17,Custom18,Custom19,Custom20,AssetID, PurchaseDateLock, WarrantyDateLock, PreventCleanup, SystemSKU, LockSystemSKU) VALUES(";
            st += " @state,@purchasedate,@warrantydate,@lastpatched,@lastfullbackup,@lastfullimage,@ordernumber,@comments,@location,@locationlock,@building,@department,@branchoffice,@barcode,@custom1,@custom2,@custom3,@custom4,@custom5,@custom6,@custom7,@custom8,@custom9,@custom10,@manufacturer,@manufacturerlock,@contact,@contactlock,@model,@modellock,@serialnumber,@serialnumberlock,@custom11,@custom12,@custom13,@custom14,@custom15,@custom16,@custom17,@custom18,@custom19,@custom20, @p1, @pdl, @wdl, @preventcleanup, @SystemSKU, @lockSystemSKU)";
            #endregion
            // If anything in this block throws, the catch deletes the tblAssets and tblAssetCustom
            // rows for assetId and rethrows the message. Group links, relations and the picture
            // written earlier are not removed there.
            try
            {
                // Row i of tsysCustomNames describes Custom(i+1), so the table must return at
                // least 20 rows; fewer makes Rows[i] throw, which triggers the rollback.
                DataTable customNames = DB.ExecuteDataset("SELECT Type FROM tsysCustomNames");

                string[] customFields = new string[20];
                for (int i = 0; i < 20; i++)
                {
                    // For a posted field: Type "3" is a checkbox, giving "yes" for "on" and "no"
                    // otherwise. Type "2" is a date passed through FixDate, giving the DateTime's
                    // text or "" for DBNull. Any other type stores the raw value, HTML-decoded. A
                    // missing field gives "no" for checkboxes and "" otherwise, so an unticked box
                    // 4 stores "no".
                    customFields[i] = (context.Request["customfield" + (i + 1)] != null ? context.Server.HtmlDecode(customNames.Rows[i]["Type"].ToString() == "3" ? (context.Request["customfield" + (i + 1)].ToString(CultureInfo.InvariantCulture) == "on" ? "yes" : "no") : customNames.Rows[i]["Type"].ToString() == "2" ? FixDate(context.Request["customfield" + (i + 1)].ToString(CultureInfo.InvariantCulture)).ToString() : context.Request["customfield" + (i + 1)]) : (customNames.Rows[i]["Type"].ToString() == "3" ? "no" : ""));

                }

                int customId;
                // @p1 ties the custom row to the new asset. The date fields use FixDate, so a
                // blank or wrongly formatted date is stored as NULL.
                DB.ExecuteInsert(st, out customId,
                    DB.NewDBParameter("@p1", newid),
                    DB.NewDBParameter("@assettype", context.Request["assettype"]),
                    DB.NewDBParameter("@barcode", context.Server.HtmlDecode(context.Request["barcode"])),
                    DB.NewDBParameter("@branchoffice", context.Server.HtmlDecode(context.Request["branchoffice"])),
                    DB.NewDBParameter("@building", context.Server.HtmlDecode(context.Request["building"])),
                    DB.NewDBParameter("@comments", context.Server.HtmlDecode(context.Request["comments"])),
                    DB.NewDBParameter("@contact", context.Server.HtmlDecode(context.Request["contact"])),
                    DB.NewDBParameter("@custom1", customFields[0]),
                    DB.NewDBParameter("@custom10", customFields[9]),
                    DB.NewDBParameter("@custom11", customFields[10]),
                    DB.NewDBParameter("@custom12", customFields[11]),
                    DB.NewDBParameter("@custom13", customFields[12]),
                    DB.NewDBParameter("@custom14", customFields[13]),
                    DB.NewDBParameter("@custom15", customFields[14]),
                    DB.NewDBParameter("@custom16", customFields[15]),
                    DB.NewDBParameter("@custom17", customFields[16]),
                    DB.NewDBParameter("@custom18", customFields[17]),
                    DB.NewDBParameter("@custom19", customFields[18]),
                    DB.NewDBParameter("@custom2", customFields[1]),
                    DB.NewDBParameter("@custom20", customFields[19]),
                    DB.NewDBParameter("@custom3", customFields[2]),
                    DB.NewDBParameter("@custom4", customFields[3]),
                    DB.NewDBParameter("@custom5", customFields[4]),
                    DB.NewDBParameter("@custom6", customFields[5]),
                    DB.NewDBParameter("@custom7", customFields[6]),
                    DB.NewDBParameter("@custom8", customFields[7]),
                    DB.NewDBParameter("@custom9", customFields[8]),
                    DB.NewDBParameter("@department", context.Server.HtmlDecode(context.Request["department"])),
                    DB.NewDBParameter("@description", context.Server.HtmlDecode(context.Request["description"])),
                    DB.NewDBParameter("@domain", context.Server.HtmlDecode(context.Request["domain"])),
                    DB.NewDBParameter("@ipaddress", ipAddress),
                    DB.NewDBParameter("@lastfullbackup", FixDate(context.Request["lastbackup"])),
                    DB.NewDBParameter("@lastfullimage", FixDate(context.Request["lastimage"])),
                    DB.NewDBParameter("@lastpatched", FixDate(context.Request["lastpatched"])),
                    DB.NewDBParameter("@location", context.Server.HtmlDecode(context.Request["location"])),
                    DB.NewDBParameter("@manufacturer", context.Server.HtmlDecode(context.Request["manufacturer"])),
                    DB.NewDBParameter("@model", context.Server.HtmlDecode(context.Request["model"])),
                    DB.NewDBParameter("@ordernumber", context.Request["order"]),
                    DB.NewDBParameter("@purchasedate", FixDate(context.Request["purchased"])),
                    DB.NewDBParameter("@serialnumber", context.Server.HtmlDecode(context.Request["serial"])),
                    DB.NewDBParameter("@state", context.Server.HtmlDecode(context.Request["state"])),
                    DB.NewDBParameter("@warrantydate", FixDate(context.Request["warranty"])),
                    DB.NewDBParameter("@locationlock", context.Request["locationlock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@manufacturerlock", context.Request["manufacturerlock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@contactlock", context.Request["contactlock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@modellock", context.Request["modellock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@serialnumberlock", context.Request["SerialnumberLock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@pdl", context.Request["PurchaseDateLock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@wdl", context.Request["WarrantyDateLock"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@preventcleanup", context.Request["PreventCleanup"] == "on" ? 1 : 0),
                    DB.NewDBParameter("@SystemSKU", context.Request["SystemSKU"]),
                    DB.NewDBParameter("@lockSystemSKU", context.Request["LockSystemSKU"] == "on" ? 1 : 0)
                    );

                if (macAddress != "")
                {
                    // Only a non-empty MAC gets a tblAssetMacAddress row, upper-cased so lookups
                    // see one form.
                    DB.ExecuteNonQuery("INSERT tblAssetMacAddress (Mac, AssetID) VALUES (@p1, @p2)", DB.NewDBParameter("@p1", macAddress.ToUpper()), DB.NewDBParameter("@p2", newid));
                }
            }
            catch (Exception e)
            {
                // Deletes the asset row and any custom row for assetId, then rethrows with the
                // original message so the caller still sees the failure.
                DB.ExecuteNonQuery("DELETE FROM tblAssets WHERE AssetID=@p1", DB.NewDBParameter("@p1", assetId));
                DB.ExecuteNonQuery("DELETE FROM tblAssetCustom WHERE AssetID=@p1", DB.NewDBParameter("@p1", assetId));
                throw new Exception(e.Message);
            }
            // Reached only when both tblAssets and tblAssetCustom rows were written.
            return true;
        }

        /// <summary>
        /// Parses with the current culture's rules, then formats with the user's DateFormat as a
        /// custom format string. Text that cannot be parsed yields "", so it can be bound to a
        /// field without a null check.
        /// </summary>
        public static string FormatDateTime(string date)
        {
            DateTime dt;
            if (DateTime.TryParse(date, out dt))
            {
                return String.Format("{0:" + User.Current().DateFormat + "}", dt);
            }
            return "";
        }

        /// <summary>
        /// Returns a boxed DateTime or DBNull.Value so the result can be bound directly as a
        /// parameter. A null, blank or differently formatted string stores NULL instead of failing
        /// the save.
        /// </summary>
        private static object FixDate(string dateString)
        {
            // Checks if value is date, if not return null
            DateTime date;
            // The string must match the user's DateFormat exactly and is read with invariant
            // culture names and AdjustToUniversal.
            if (DateTime.TryParseExact(dateString, User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out date))
            {
                return date;
            }
            else
            {
                return DBNull.Value;
            }

        }
        /// <summary>
        /// Saves an edit of the posted assetid. It adds and removes group links, checks the MAC and
        /// the checksum, updates relations and the picture in a swallowed try, then updates
        /// tblAssetCustom and tblAssets, syncs tblAssetMacAddress and rewrites AssetUnique.
        /// Failures throw rather than return false, and nothing is rolled back; the group link
        /// changes run before the checksum check, so they are already written if it throws.
        /// </summary>
        private static void SaveData(HttpContext context)
        {
            // Assign Groups
            if (context.Request["assetgroups"] != null)
            {
                // The added-groups list is comma-separated ids; id 0 is skipped, and a piece that
                // fails to parse or insert is ignored without stopping the loop.
                string[] groups = context.Server.HtmlDecode(context.Request["assetgroups"]).Split(new char[] { ',' });
                foreach (string g in groups)
                {
                    try
                    {
                        // The asset id is parsed on each pass, so a non-numeric assetid makes
                        // every group insert fail silently instead of stopping the save.
                        int assetid = int.Parse(context.Request["assetid"]);
                        int gid = int.Parse(g);
                        if (gid != 0)
                        {
                            DB.ExecuteNonQuery("INSERT INTO tblAssetGroupLink(AssetID,AssetGroupID) VALUES(@p1,@p2)", DB.NewDBParameter("@p1", assetid), DB.NewDBParameter("@p2", gid));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (context.Request["assetgroupsavailable"] != null)
            {
                // Ids in assetgroupsavailable are groups moved back to the available list; each
                // link is deleted, with parse or delete failures ignored. Unlike the added list,
                // this one is not HTML-decoded.
                string[] groups = context.Request["assetgroupsavailable"].Split(new char[] { ',' });
                foreach (string g in groups)
                {
                    try
                    {
                        int assetid = int.Parse(context.Request["assetid"]);
                        int gid = int.Parse(g);
                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetID=@p1 AND AssetGroupID=@p2", DB.NewDBParameter("@p1", assetid), DB.NewDBParameter("@p2", gid));
                    }
                    catch (Exception) { }
                }
            }
            // The Mac stored before this save is read first so that, when the MAC field is
            // cleared, the matching tblAssetMacAddress row can be deleted near the end.
            string mac = DB.ExecuteScalar("SELECT TOP 1 Mac FROM tblAssets WHERE AssetID = @p1", DB.NewDBParameter("@p1", context.Request["assetid"])).ToString();
            // Same normalisation as the insert path: leading zeros are stripped from each digit
            // run and IPAddress.Parse checks the result, throwing on a malformed address.
            string ipAddress = context.Request["IPAddress"] == "" ? "" : System.Net.IPAddress.Parse(Regex.Replace(context.Request["IPAddress"], @"0*([0-9]+)", @"${1}")).ToString();
            string macAddress = context.Request["macaddress"] ?? "";
            // The MAC pattern is not enforced for asset type -1; for other types a bad MAC throws
            // here, before any relation or field update.
            if (context.Request["assettype"] != "-1" && macAddress != "")
            {
                Regex macRegex = new Regex("^([0-9A-F]{2}[:-]){5}([0-9A-F]{2})$", RegexOptions.IgnoreCase);
                if (!macRegex.IsMatch(macAddress))
                {
                    throw new Exception("Invalid MAC address");
                }
            }

            string chksum = context.Request["chksm"];
            string query = "SELECT AssetUnique FROM tblAssets WHERE AssetID = @p1";
            // The checksum is checked against the AssetUnique stored in the database, not the key
            // this form would build, so it ties the post to the asset as last saved.
            if (!General.ValidChecksum(chksum, DB.ExecuteScalar(query, DB.NewDBParameter("@p1", context.Request["AssetID"])).ToString()))
            {
                throw new Exception("Invalid checksum");
            }
            
                #region Existing relations
                // Same entry lists as the insert path; a missing or empty field gives an empty
                // array.
                var newAssetRelations = context.Request["newAssetRelations"] != null && context.Request["newAssetRelations"] != "" ? context.Request["newAssetRelations"].Split(new char[] { ',' }) : new string[0];
                var newUserRelations = context.Request["newUserRelations"] != null && context.Request["newUserRelations"] != "" ? context.Request["newUserRelations"].Split(new char[] { ',' }) : new string[0];

                var removeAssetRelations = context.Request["removeAssetRelations"] != null && context.Request["removeAssetRelations"] != "" ? context.Request["removeAssetRelations"].Split(new char[] { ',' }) : new string[0];
                var removeUserRelations = context.Request["removeUserRelations"] != null && context.Request["removeUserRelations"] != "" ? context.Request["removeUserRelations"].Split(new char[] { ',' }) : new string[0];

            // Relation and picture errors inside this block are swallowed, so the field updates
            // below still run after a partial failure here.
            try
            {

                int result;
                // Here the removal lists carry saved RelationIDs; entries that are not integers
                // are skipped by TryParse. The same list also filters new entries by their key
                // below.
                if (removeAssetRelations.Length > 0)
                {
                    foreach (var relation in removeAssetRelations)
                    {
                        if (Int32.TryParse(relation, out result))
                        {
                            DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE RelationID = @RID", DB.NewDBParameter("@RID", result));
                        }
                    }
                }


                // Loaded after the deletions, so removed relations are not updated. The asset may
                // be either child or parent, so the id is bound twice.
                DataTable comments = DB.ExecuteDataset("SELECT RelationID FROM tblAssetRelations WHERE ChildAssetID=@id OR ParentAssetID=@idd", DB.NewDBParameter("@id", context.Request["AssetID"]), DB.NewDBParameter("@idd", context.Request["AssetID"]));

                foreach (DataRow item in comments.Rows)
                {
                    // A comment is updated only when its "comments"+RelationID field was posted; a
                    // posted empty string clears it, an absent field leaves it as is.
                    if (context.Request["comments" + item["RelationID"]] != null)
                    {
                        DB.ExecuteNonQuery("UPDATE tblAssetRelations SET Comments=@comm WHERE RelationID=@rid", DB.NewDBParameter("@comm", context.Request["comments" + item["RelationID"]]), DB.NewDBParameter("@rid", item["RelationID"]));
                    }
                }

                foreach (DataRow item in comments.Rows)
                {
                    // The start date is updated only when "startdateasset"+RelationID is
                    // non-empty; text not in the user's DateFormat becomes the current time.
                    if ((context.Request["startdateasset" + item["RelationID"]] != null) && (context.Request["startdateasset" + item["RelationID"]] != ""))
                    {
                        DateTime startDate = DateTime.Now;
                        if (!DateTime.TryParseExact(context.Request["startdateasset" + item["RelationID"]], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                            startDate = DateTime.Now;
                        DB.ExecuteNonQuery("UPDATE tblAssetRelations SET StartDate=@comm WHERE RelationID=@rid", DB.NewDBParameter("@comm", startDate), DB.NewDBParameter("@rid", item["RelationID"]));
                    }
                }

                // New relations use the same five-field entries as the insert path, with "0"
                // standing for the asset being edited, taken as the raw assetid string.
                if (newAssetRelations.Length > 0)
                {
                    foreach (var relation in newAssetRelations)
                    {
                        var relationData = relation.Split(new char[] { ';' });

                        if (relationData.Length >= 4)
                        {
                            DateTime startDate = DateTime.Now;
                            if (!DateTime.TryParseExact(relationData[4], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                                startDate = DateTime.Now;
                            if (!removeAssetRelations.Contains(relationData[0]))
                            {
                                string exists = "SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID=@PID AND ChildAssetID=@CID AND Type=@type AND Comments = @comm AND StartDate = @StartDate";
                                // The insert is skipped when a row with the same parent, child,
                                // type, comment and start date exists, so posting the same entry
                                // twice adds one row.
                                if (DB.ExecuteDataset(exists, DB.NewDBParameter("@PID", relationData[1] == "0" ? context.Request["assetid"] : relationData[1]), DB.NewDBParameter("@CID", relationData[2] == "0" ? context.Request["assetid"] : relationData[2]), DB.NewDBParameter("@type", relationData[3]), DB.NewDBParameter("@StartDate", startDate), DB.NewDBParameter("@comm", context.Request["comments" + relationData[0]])).Rows.Count == 0)
                                {
                                    DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments,StartDate) VALUES (@PID, @CID, @type, @comm,@StartDate)", DB.NewDBParameter("@PID", relationData[1] == "0" ? context.Request["assetid"] : relationData[1]), DB.NewDBParameter("@CID", relationData[2] == "0" ? context.Request["assetid"] : relationData[2]), DB.NewDBParameter("@type", relationData[3]), DB.NewDBParameter("@StartDate", startDate), DB.NewDBParameter("@comm", context.Request["comments" + relationData[0]]));
                                }
                            }
                        }

                    }
                }
                #endregion

                #region Existing User relations

                // User relations are removed by numeric RelationID before their comments and dates
                // are updated, as with asset relations.
                if (removeUserRelations.Length > 0)
                {
                    foreach (var relation in removeUserRelations)
                    {
                        if (Int32.TryParse(relation, out result))
                        {
                            DB.ExecuteNonQuery("DELETE FROM tblAssetUserRelations WHERE RelationID = @RID", DB.NewDBParameter("@RID", result));
                        }
                    }
                }
                // All user relations of this asset, read after the removals so deleted rows are
                // not updated.
                DataTable userComments = DB.ExecuteDataset("SELECT RelationID FROM tblAssetUserRelations WHERE AssetID=@id", DB.NewDBParameter("@id", context.Request["AssetID"]));

                foreach (DataRow item in userComments.Rows)
                {
                    if (context.Request["usercomments" + item["RelationID"]] != null)
                    {
                        DB.ExecuteNonQuery("UPDATE tblAssetUserRelations SET Comments=@comm WHERE RelationID=@rid", DB.NewDBParameter("@comm", context.Request["usercomments" + item["RelationID"]]), DB.NewDBParameter("@rid", item["RelationID"]));
                    }
                }

                // Unlike the asset-relation dates, a posted empty string is not skipped here; it
                // fails to parse and sets the start date to the current time.
                foreach (DataRow item in userComments.Rows)
                {
                    if (context.Request["startdate" + item["RelationID"]] != null)
                    {
                        DateTime startDate = DateTime.Now;
                        if (!DateTime.TryParseExact(context.Request["startdate" + item["RelationID"]], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                            startDate = DateTime.Now;
                        DB.ExecuteNonQuery("UPDATE tblAssetUserRelations SET StartDate=@comm WHERE RelationID=@rid", DB.NewDBParameter("@comm", startDate), DB.NewDBParameter("@rid", item["RelationID"]));
                    }
                }

                if (newUserRelations.Length > 0)
                {
                    foreach (var relation in newUserRelations)
                    {
                        var relationData = relation.Split(new char[] { ';' });
                        if (relationData.Length >= 4)
                        {
                            DateTime startDate = DateTime.Now;
                            if (!DateTime.TryParseExact(relationData[4], User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                                startDate = DateTime.Now;

                            if (!removeUserRelations.Contains(relationData[0]))
                            {
                                string exists = "SELECT RelationID FROM tblAssetUserRelations WHERE Username=@UN AND Userdomain=@domain AND AssetID=@AID AND Type=@type AND Comments = @comm AND StartDate = @StartDate";
                                // The existence check matches user, domain, asset, type, comment
                                // and start date; an identical row means the entry is not inserted
                                // again.
                                if (DB.ExecuteDataset(exists, DB.NewDBParameter("@UN", relationData[1]), DB.NewDBParameter("@domain", relationData[2]), DB.NewDBParameter("@AID", context.Request["assetid"]), DB.NewDBParameter("@type", relationData[3]), DB.NewDBParameter("@comm", context.Request["usercomments" + relationData[0]]), DB.NewDBParameter("@StartDate", startDate)).Rows.Count == 0)
                                {
                                    DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (Username, Userdomain, AssetID, Type, Comments,StartDate) VALUES (@UN, @domain, @AID, @type, @comm,@StartDate)", DB.NewDBParameter("@UN", relationData[1]), DB.NewDBParameter("@domain", relationData[2]), DB.NewDBParameter("@AID", context.Request["assetid"]), DB.NewDBParameter("@type", relationData[3]), DB.NewDBParameter("@comm", context.Request["usercomments" + relationData[0]]), DB.NewDBParameter("@StartDate", startDate));
                                }
                            }
                        }
                    }
                }
                #endregion

                // Save image if changed
                string assetid = context.Request["assetid"];
                // The picture file name is the asset id; a null path means the id would resolve
                // outside the picture folder and the picture is left alone.
                string demo = AssetPicturePath(context, assetid);
                if (demo == null)
                {
                    // no picture handling for an id outside the picture folder
                }
                else if (context.Request["delimg"] == "1")
                {
                    // delimg=1 takes precedence over a pending upload: the current picture is
                    // deleted and any temp file stays until the next Load removes it.
                    if (File.Exists(demo + ".jpg"))
                        File.Delete(demo + ".jpg");
                    AssetActions.UpdateThumbnailVersion(int.Parse(assetid));
                }
                else if (File.Exists(demo + "(temp).jpg"))
                {
                    // The old picture is deleted first, then the temp image is re-saved under the
                    // final name and the temp file removed.
                    if (File.Exists(demo + ".jpg"))
                        File.Delete(demo + ".jpg");
                    System.Drawing.Image demoimg = System.Drawing.Image.FromFile(demo + "(temp).jpg");
                    demoimg.Save(demo + ".jpg");
                    // Dispose releases the lock that Image.FromFile holds, which the following
                    // File.Delete needs.
                    demoimg.Dispose();
                    File.Delete(demo + "(temp).jpg");
                    AssetActions.UpdateThumbnailVersion(int.Parse(assetid));
                }

            }
            catch (Exception) { }

            // Create query
            string st = @"UPDATE [tblAssetCustom] SET " + 
                @"[State]=@state,[PurchaseDate]=@purchasedate,[Warrantydate]=@warrantydate,[LastPatched]=@lastpatched,
                [LastFullbackup]=@lastfullbackup,[LastFullimage]=@lastfullimage,[OrderNumber]=@ordernumber,[Comments]=@comments,
                [Location]=@location,[LocationLock]=@locationlock,[Building]=@building,[Department]=@department,[Branchoffice]=@branchoffice,
                [BarCode]=@barcode,[Custom1]=@custom1,[Custom2]=@custom2,[Custom3]=@custom3,[Custom4]=@custom4,[Custom5]=@custom5,
                [Custom6]=@custom6,[Custom7]=@custom7,[Custom8]=@custom8,[Custom9]=@custom9,[Custom10]=@custom10,[Manufacturer]=@manufacturer,
                [ManufacturerLock]=@manufacturerlock,[Contact]=@contact,[ContactLock]=@contactlock,[Model]=@model,[ModelLock]=@modellock,
                [Serialnumber]=@serialnumber,[SerialnumberLock]=@serialnumberlock,
                [Custom11]=@custom11,[Custom12]=@custom12,[Custom13]=@custom13,[Custom14]=@custom14,[Custom15]=@custom15,
                [Custom16]=@custom16,[Custom17]=@custom17,[Custom18]=@custom18,[Custom19]=@custom19,[Custom20]=@custom20,
                [DNSName]=@dns,PurchaseDateLock=@pdl,WarrantyDateLock=@wdl,PreventCleanup=@preventcleanup,
                SystemSKU = @SystemSKU ,LockSystemSKU=@LockSystemSKU" +
            @" WHERE [AssetID]=@p1";

            // The UPDATE above also sets DNSName, which the insert path never writes. The custom
            // field values are built exactly as in the insert path, with the same need for 20
            // tsysCustomNames rows.
            DataTable customNames = DB.ExecuteDataset("SELECT Type FROM tsysCustomNames");

            string[] customFields = new string[20];
            for (int i = 0; i < 20; i++)
            {
                customFields[i] = (context.Request["customfield" + (i + 1)] != null ? context.Server.HtmlDecode(customNames.Rows[i]["Type"].ToString() == "3" ? (context.Request["customfield" + (i + 1)].ToString(CultureInfo.InvariantCulture) == "on" ? "yes" : "no") : customNames.Rows[i]["Type"].ToString() == "2" ? FixDate(context.Request["customfield" + (i + 1)].ToString(CultureInfo.InvariantCulture)).ToString() : context.Request["customfield" + (i + 1)]) : (customNames.Rows[i]["Type"].ToString() == "3" ? "no" : ""));

            }
            // Runs outside the try, so a non-numeric assetid or a database error throws out of
            // SaveData after the earlier steps have already been written.
            DB.ExecuteNonQuery(st,
                DB.NewDBParameter("@p1", int.Parse(context.Request["assetid"])),
                DB.NewDBParameter("@assettype", context.Request["assettype"]),
                DB.NewDBParameter("@barcode", context.Server.HtmlDecode(context.Request["barcode"])),
                DB.NewDBParameter("@branchoffice", context.Server.HtmlDecode(context.Request["branchoffice"])),
                DB.NewDBParameter("@building", context.Server.HtmlDecode(context.Request["building"])),
                DB.NewDBParameter("@comments", context.Server.HtmlDecode(context.Request["comments"])),
                DB.NewDBParameter("@contact", context.Server.HtmlDecode(context.Request["contact"])),
                DB.NewDBParameter("@custom1", customFields[0]),
                DB.NewDBParameter("@custom10", customFields[9]),
                DB.NewDBParameter("@custom11", customFields[10]),
                DB.NewDBParameter("@custom12", customFields[11]),
                DB.NewDBParameter("@custom13", customFields[12]),
                DB.NewDBParameter("@custom14", customFields[13]),
                DB.NewDBParameter("@custom15", customFields[14]),
                DB.NewDBParameter("@custom16", customFields[15]),
                DB.NewDBParameter("@custom17", customFields[16]),
                DB.NewDBParameter("@custom18", customFields[17]),
                DB.NewDBParameter("@custom19", customFields[18]),
                DB.NewDBParameter("@custom2", customFields[1]),
                DB.NewDBParameter("@custom20", customFields[19]),
                DB.NewDBParameter("@custom3", customFields[2]),
                DB.NewDBParameter("@custom4", customFields[3]),
                DB.NewDBParameter("@custom5", customFields[4]),
                DB.NewDBParameter("@custom6", customFields[5]),
                DB.NewDBParameter("@custom7", customFields[6]),
                DB.NewDBParameter("@custom8", customFields[7]),
                DB.NewDBParameter("@custom9", customFields[8]),
                DB.NewDBParameter("@department", context.Server.HtmlDecode(context.Request["department"])),
                DB.NewDBParameter("@description", context.Server.HtmlDecode(context.Request["description"])),
                DB.NewDBParameter("@domain", context.Server.HtmlDecode(context.Request["domain"])),
                DB.NewDBParameter("@ipaddress", ipAddress),
                DB.NewDBParameter("@lastfullbackup", FixDate(context.Request["lastbackup"])),
                DB.NewDBParameter("@lastfullimage", FixDate(context.Request["lastimage"])),
                DB.NewDBParameter("@lastpatched", FixDate(context.Request["lastpatched"])),
                DB.NewDBParameter("@location", context.Server.HtmlDecode(context.Request["location"])),
                DB.NewDBParameter("@manufacturer", context.Server.HtmlDecode(context.Request["manufacturer"])),
                DB.NewDBParameter("@model", context.Server.HtmlDecode(context.Request["model"])),
                DB.NewDBParameter("@ordernumber", context.Server.HtmlDecode(context.Request["order"])),
                DB.NewDBParameter("@purchasedate", FixDate(context.Request["purchased"])),
                DB.NewDBParameter("@serialnumber", context.Server.HtmlDecode(context.Request["serial"])),
                DB.NewDBParameter("@state", context.Server.HtmlDecode(context.Request["state"])),
                DB.NewDBParameter("@warrantydate", FixDate(context.Request["warranty"])),
                DB.NewDBParameter("@locationlock", context.Request["locationlock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@manufacturerlock", context.Request["manufacturerlock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@contactlock", context.Request["contactlock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@modellock", context.Request["modellock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@serialnumberlock", context.Request["SerialnumberLock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@dns", context.Server.HtmlDecode(context.Request["DNSName"])),
                DB.NewDBParameter("@pdl", context.Request["PurchaseDateLock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@wdl", context.Request["WarrantyDateLock"] == "on" ? 1 : 0),
                DB.NewDBParameter("@preventcleanup", context.Request["PreventCleanup"] == "on" ? 1 : 0),
                DB.NewDBParameter("@SystemSKU", context.Request["SystemSKU"]),
                DB.NewDBParameter("@LockSystemSKU", context.Request["LockSystemSKU"] == "on" ? 1 : 0)
                );

            // Unlike the insert path, this also writes FQDN and stores the MAC upper-cased.
            // AssetUnique is left to the step at the end of the method.
            string query2 = "UPDATE tblAssets SET Description=@description, Descriptionlock=@descriptionlock, IPAddress=@ipaddress, Ipnumeric=@ipnumeric, Assettype=@assettype, AssetTypeLock=@assettypelock,  AssetName=@assetname, AssetNameLock=@assetnamelock, Domain=@domain, Scanserver=@server, [FQDN]=@fqdn, Mac=@mac WHERE AssetID=@p1";
            DB.ExecuteNonQuery(query2, DB.NewDBParameter("@description", context.Server.HtmlDecode(context.Request["description"])),
                            DB.NewDBParameter("@descriptionlock", context.Request["descriptionlock"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@ipaddress", ipAddress),
                            DB.NewDBParameter("@ipnumeric", General.IPtoIPnumeric(ipAddress)),
                            DB.NewDBParameter("@assettype", context.Request["Assettype"]),
                            DB.NewDBParameter("@assettypelock", context.Request["AssetTypeLock"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@assetname", context.Server.HtmlDecode(context.Request["AssetName"])),
                            DB.NewDBParameter("@assetnamelock", context.Request["AssetNameLock"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@p1", int.Parse(context.Request["assetid"])),
                            DB.NewDBParameter("@domain", context.Server.HtmlDecode(context.Request["domain"])),
                            DB.NewDBParameter("@server", context.Server.HtmlDecode(context.Request["scanserver"])),
                            DB.NewDBParameter("@fqdn", context.Server.HtmlDecode(context.Request["FQDN"])),
                            DB.NewDBParameter("@mac", macAddress.ToUpper()));

            // A non-empty MAC updates the asset's tblAssetMacAddress row when exactly one exists
            // and inserts a new row otherwise.
            if (macAddress != "")
            {
                const string assetIdExists = "SELECT AssetID FROM tblAssetMacAddress WHERE AssetID = @p2";
                if (DB.ExecuteDataset(assetIdExists, DB.NewDBParameter("@p2", context.Request["assetid"])).Rows.Count == 1)
                {
                    DB.ExecuteNonQuery("UPDATE tblAssetMacAddress SET Mac = @p1 WHERE AssetID = @p2", DB.NewDBParameter("@p1", macAddress.ToUpper()), DB.NewDBParameter("@p2", context.Request["assetid"]));
                }
                else
                {
                    DB.ExecuteNonQuery("INSERT tblAssetMacAddress (Mac, AssetID) VALUES (@p1, @p2)", DB.NewDBParameter("@p1", macAddress.ToUpper()), DB.NewDBParameter("@p2", context.Request["assetid"]));
                }
            }
            else
            {
                // A cleared MAC deletes only the row whose Mac equals the value stored before this
                // save, read at the start of the method.
                DB.ExecuteNonQuery("DELETE FROM tblAssetMacAddress WHERE AssetID = @p1 AND Mac = @p2", DB.NewDBParameter("@p1", context.Request["assetid"]), DB.NewDBParameter("@p2", mac));
            }



            // "^Mon:*" matches any text starting with "Mon" followed by zero or more colons. If
            // the form would build a non-Mon key but the stored key starts with "Mon", the stored
            // key is kept; e.g. an IP-based key never replaces a stored "Mon:" key.
            bool keepUnique = false;
            if (!new Regex("^Mon:*").IsMatch(MakeAssetUnique(context)))
            {
                Regex temp = new Regex("^Mon:*");
                keepUnique = temp.IsMatch(DB.ExecuteScalar("SELECT AssetUnique FROM tblAssets WHERE AssetID= @p1", DB.NewDBParameter("@p1", int.Parse(context.Request["assetid"]))).ToString());
            }
            if (!keepUnique)
            {
                // Otherwise the stored AssetUnique is replaced with the key this form builds,
                // which may be a new GUID when no other rule applies.
                string query1 = "UPDATE tblAssets SET AssetUnique=@assetunique WHERE AssetID=@p1";
                DB.ExecuteNonQuery(query1, DB.NewDBParameter("@assetunique", MakeAssetUnique(context)), DB.NewDBParameter("@p1", int.Parse(context.Request["assetid"])));
            }
        }

        /// <summary>
        /// Rules are tried in order: type -1 gives domain, "\" name, "\1"; a non-empty MAC gives it
        /// upper-cased; an IP gives it plus "\1"; type 208 with a manufacturer over two characters
        /// and a serial gives "Mon:manufacturer:serial". Anything else gets a new GUID on every
        /// call. Raw form values are used, so "CORP" and "PC7" give "CORP\PC7\1".
        /// </summary>
        private static string MakeAssetUnique(HttpContext context)
        {
            if (context.Request["Assettype"] == "-1")
            {
                return context.Request["domain"] + "\\" + context.Request["AssetName"] + "\\1";
            }
            if (context.Request["macaddress"] != "")
            {
                return context.Request["macaddress"].ToUpper();
            }
            if (context.Request["IPAddress"] != "")
            {
                return context.Request["IPAddress"] + "\\1";
            }
            if (context.Request["Assettype"] == "208" && context.Request["manufacturer"] != "" && context.Request["manufacturer"].Length > 2 && context.Request["serial"] != "")
            {
                return "Mon:" + context.Request["manufacturer"] + ":" + context.Request["serial"];
            }
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns the full path of a file named name directly inside ~/assetpictures, or null when
        /// the result would land elsewhere. Callers append ".jpg" or "(temp).jpg" to the result.
        /// </summary>
        private static string AssetPicturePath(HttpContext context, string name)
        {
            string folder = Path.GetFullPath(context.Server.MapPath("~/assetpictures/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // A null name becomes "", which resolves to the folder itself; its parent is then the
            // folder's parent, so the check below returns null.
            string path = Path.GetFullPath(Path.Combine(folder, name ?? ""));
            string parent = Path.GetDirectoryName(path);
            // The resolved file must sit directly in the picture folder, compared
            // case-insensitively. Names holding "..", a subfolder or a rooted path resolve
            // elsewhere and give null.
            if (parent == null || !string.Equals(parent.TrimEnd(Path.DirectorySeparatorChar), folder, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return path;
        }

        /// <summary>
        /// Row selector for the manufacturer list in Load; a DBNull value becomes "" through
        /// ToString.
        /// </summary>
        private static string GetManufacturer(DataRow r)
        {
            return r["Manufacturer"].ToString();
        }
        /// <summary>
        /// Row selector for the model list in Load, with the same DBNull-to-"" behaviour.
        /// </summary>
        private static string GetModel(DataRow r)
        {
            return r["Model"].ToString();
        }
    }
}
