/*
 * Handles the asynchronous requests of an asset settings page that maintains the tsysactions,
 * tsysassetlinks, tsysCustomNames, tblState and tsysConfig tables. Load reads the "action" request
 * value and routes it to one handler: edit, delete and save actions when the request is not a
 * postback, add actions when it is. Most handlers read their inputs from the current HttpContext,
 * run parameterised statements through DB, and write a WS.Exclude.JsReturnObject back as JSON.
 * That object carries either the new cell values in AddedRows or an error flag, a message and the
 * original value. Load then clears four application-level cache entries that some handlers fill.
 */
using System.Data;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
namespace GARTATRO.CF
{
    /// <summary>
    /// Holds no state of its own; every handler reaches the request, the response and the
    /// application cache through HttpContext.Current.
    /// </summary>
    public static class AssetpagesActions
    {      
        /// <summary>
        /// Has the shape of an event handler, but it ignores its arguments and takes the page from
        /// HttpContext.Current.Handler, so it only works while that handler is a Page.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // Non-postback requests carry the inline edit, delete and save actions; postbacks
            // carry the three add forms. An action name that matches no case does nothing except
            // clear the caches below.
            if (!p.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "edittsysactions":
                        Edittsysactions();
                        break;
                    case "SELECTedittsysactions":
                        EditSelecttsysactions();
                        break;
                    case "CHKedittsysactions":
                        EditCHKtsysactions();
                        break;
                    case "deltsysactions":
                        Deltsysactions();
                        break;
                    case "SELECTtsysCustomNames":
                        tsysCustomNamesSelect();
                        break;
                    case "tsysCustomNames":
                        tsysCustomNames();
                        break;
                    case "tsysassetlinks":
                        Edittsysassetlinks();
                        break;
                    case "deltsysassetlinks":
                        Deltsysassetlinks();
                        break;
                    case "save":
                        saveconfig();
                        break;
                    case "delstates":
                        deleteAssetState();
                        break;
                    case "tblstates":
                        editAssetState();
                        break;
                }
            }
            else
            {
                switch (context.Request["action"])
                {
                    case "addtsysassetlinks":
                        Addtsysassetlinks();
                        break;
                    case "addassetaction":
                        Addtsysactions();
                        break;
                    case "addassetstate":
                        AddAssetState();
                        break;
                }
            }
            // This runs after every dispatched action, so it also clears any DsBasic, DsAdvanced
            // or DsCustomNames table, or actionpath value, that the handler just stored.
            context.Application["actionpath"] = null;
            context.Application["DsBasic"] = null;
            context.Application["DsAdvanced"] = null;
            context.Application["DsCustomNames"] = null;
        }

        /// <summary>
        /// Writes one tsysConfig setting, chosen by the "id" request value, into the row whose
        /// Config is 'LSW'. An id that matches no case changes nothing, and nothing is written to
        /// the response in any case.
        /// </summary>
        static void saveconfig()
        {
            HttpContext context = System.Web.HttpContext.Current;
            string id = context.Request["id"];
            string val = context.Request["val"];

            switch (id)
            {
                case "txtactionpath":
                    {
                        // The new value is passed as a parameter, so text such as "C:\a'b" is
                        // stored as typed.
                        string query = "UPDATE tsysConfig SET Actionpath=@val WHERE Config='LSW'";
                        DB.ExecuteDataset(query, DB.NewDBParameter("@val", val));
                        // Load clears this cached value again right after this method returns.
                        System.Web.HttpContext.Current.Application["actionpath"] = val;
                        // Records the change time in the tsysupdate row with Config=1, using the
                        // database server's getdate().
                        DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
                        return;
                    }
                   
                case "txtwolport":
                    {
                        string query = "UPDATE tsysConfig SET wolport=@val WHERE Config='LSW'";
                        DB.ExecuteDataset(query, DB.NewDBParameter("@val", val));
                        DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
                        return;
                    }
                   
                case "Qrcodehostname":
                    {
                        string query = "UPDATE tsysConfig SET Qrcodehostname=@val WHERE Config='LSW'";
                        DB.ExecuteDataset(query, DB.NewDBParameter("@val", val));
                        DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
                        return;
                    }
            }
            
          
        }
        /// <summary>
        /// Inserts a new action row from the add form and answers with a nine-cell row (icon image,
        /// description, action, icon picker, sort order and four checkboxes) for the client to
        /// show.
        /// </summary>
        static void Addtsysactions()
        {
            
            Page p = (Page)HttpContext.Current.Handler;
           
            HttpContext context = HttpContext.Current;
            
            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
            try
            {
                string Icon = context.Request["Icon"];
                string action =context.Request.Form["action"];
                string description =context.Request["description"];
                // Parsed before the checksum test, so a non-numeric sort order raises
                // FormatException, which the general catch reports.
                int sortOrder = int.Parse(context.Request["sortorder"]);
                // The checksum covers description, action and sort order joined as text: "Ping",
                // "ping.exe" and 3 give "Pingping.exe3". If it does not match, nothing is inserted
                // and the JSON returns with no rows and no error.
                if (General.ValidChecksum(context.Request["chksm"],description+action+sortOrder))
                {
                    // Each checkbox counts as 1 only when its form value is exactly "on"; when it
                    // is missing or has any other value it becomes 0.
                    int enabled = context.Request["enabled"] == "on" ? 1 : 0;
                    int advanced = context.Request["advanced"] == "on" ? 1 : 0;
                    int confirmation = context.Request["Confirmation"] == "on" ? 1 : 0;
                    int ishyperlink = context.Request["ishyperlink"] == "on" ? 1 : 0;

                    string query = "INSERT INTO tsysactions(Icon,Action,Description,sortorder,enabled,confirmation,Advanced,ishyperlink) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)";
                    DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", Icon), DB.NewDBParameter("@p2", action), DB.NewDBParameter("@p3", description), DB.NewDBParameter("@p4", sortOrder), DB.NewDBParameter("@p5", enabled), DB.NewDBParameter("@p6", confirmation), DB.NewDBParameter("@p7", advanced), DB.NewDBParameter("@p8", ishyperlink));
                    // Asset actions menu
                    DataTable ds = DB.ExecuteDataset("SELECT     Description, Action, Icon, confirmation,ishyperlink   FROM         tsysactions   WHERE     (enabled = 1) AND (Advanced IS NULL OR  Advanced = 0)   ORDER BY sortorder");
                    // Rebuilds the cached basic menu: enabled actions whose Advanced flag is null
                    // or 0, in sort order.
                    System.Web.HttpContext.Current.Application["DsBasic"] = ds;
                    // Advanced actions menu
                    DataTable ds1 = DB.ExecuteDataset("SELECT Description, Action, Icon, confirmation,ishyperlink   FROM  tsysactions   WHERE     (enabled = 1) AND (Advanced = 1)   ORDER BY sortorder");
                    // Rebuilds the cached advanced menu: enabled actions with Advanced = 1.
                    System.Web.HttpContext.Current.Application["DsAdvanced"] = ds1;

                    string selectIcons = "<select title='Icon' name='Icon'>";
                    // Server_MapPath /actions
                    DirectoryInfo Dactions = new DirectoryInfo(context.Server.MapPath("~/actions"));
                    // Every file in the site's actions folder except Thumbs.db becomes an option
                    // in the icon picker. The file whose name equals the submitted Icon is marked
                    // selected.
                    FileInfo[] actions = Dactions.GetFiles();

                    foreach (FileInfo subfile in actions)
                    {
                        //windows thumbs.db
                        if (subfile.Name != "Thumbs.db")
                        {
                            selectIcons += "<option value='" + subfile.Name + "' ";
                            if (Icon == subfile.Name)
                            {
                                selectIcons += "selected='selected' ";
                            }
                            selectIcons += ">" + subfile.Name + "</option>";
                        }
                    }
                    selectIcons += "</select>";
                    string[] arr = new string[9];
                    // The icon name is attribute-encoded before it goes into the image src. The
                    // description and action cells are returned as given.
                    arr[0] = "<img width='16' height='16' src='" + General.PathPrefix() + "actions/" + HttpUtility.HtmlAttributeEncode(Icon) + "'>";
                    arr[1] =description;
                    arr[2] = action;
                    arr[3] = selectIcons;
                    arr[4] = sortOrder.ToString();
                    arr[5] = "<input type='checkbox' " + setCheckedCHK(enabled) + " title='Enabled'/>";
                    arr[6] = "<input type='checkbox' " + setCheckedCHK(confirmation) + " title='confirmation'/>";
                    arr[7] = "<input type='checkbox' " + setCheckedCHK(advanced) + " title='Advanced'/>";
                    arr[8] = "<input type='checkbox' " + setCheckedCHK(ishyperlink) + " title='ishyperlink'/>";
                    // The cells follow the column order of the client's action table.
                    o.AddedRows.Add(arr);

                }
                }
            catch (SqlException sqlex)
            {
                o.Error = true;
                // SQL Server errors 2601 and 2627 are unique index and primary key violations.
                // They get a duplicate-Description message, and any other SQL error shows its code
                // and text.
                if (sqlex.Errors[0].Number == 2601 || sqlex.Errors[0].Number == 2627)
                {
                    o.Emsg = "This Description exists! \n Please enter a unique Description.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }

            catch (SqlCeException sqlex)
            {
                o.Error = true;
                // SQL Server Compact native error 25016 is handled as a duplicate key here,
                // matching the message it gets.
                if (sqlex.Errors[0].NativeError == 25016)
                {
                    o.Emsg = "This Description exists! \n Please enter a unique Description.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                // Only this catch returns the original value; the two SQL catches above return no
                // row.
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }
            
          p.Response.Write(o.GetJson());
            
        }
        /// <summary>
        /// Inserts a vendor and asset link pair and returns both as a two-cell row.
        /// </summary>
        static void Addtsysassetlinks()
        {

            Page p = (Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;

            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
            try
            {
                string assetlink = context.Request["assetlink"];
                string vendor=context.Request["vendor"];
                // An empty assetlink or a checksum mismatch over vendor followed by assetlink
                // skips the insert, and the response has no row and no error. A missing assetlink
                // (null) is not caught by the empty test.
                if (assetlink != "" && General.ValidChecksum(context.Request["chksm"], vendor + assetlink))
                {
                    string query = "INSERT INTO tsysassetlinks(Assetlink,Vendor) VALUES(@p1,@p2)";
                    DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", assetlink),DB.NewDBParameter("@p2", vendor));
                    string[] arr = new string[2];
                    arr[0] = vendor;
                    arr[1] = assetlink;
                    o.AddedRows.Add(arr);
                }
            }
            catch (SqlException sqlex)
            {
                o.Error = true;
                // Duplicate-key errors are reported as a duplicate Vendor, the key this table is
                // updated and deleted by.
                if (sqlex.Errors[0].Number == 2601 || sqlex.Errors[0].Number == 2627)
                {
                    o.Emsg = "This Vendor already exists! \n Please enter a unique Vendor.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }

            catch (SqlCeException sqlex)
            {
                o.Error = true;
                if (sqlex.Errors[0].NativeError == 25016)
                {
                    o.Emsg = "This Vendor already exists! \n Please enter a unique Vendor.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                o.AddedRows.Add(
                    new string[] { context.Request["originalvalue"] });
            }

            p.Response.Write(o.GetJson());
           
        }
        /// <summary>
        /// Deletes the asset link rows with the given Vendor and writes no response body. A vendor
        /// that matches no row changes nothing.
        /// </summary>
        static void Deltsysassetlinks()
        {
            Page p = (Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;

            
            string Vendor = context.Request["Vendor"];   
            string query = "DELETE FROM tsysassetlinks WHERE Vendor=@p1";
            DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", Vendor));   
        }
        /// <summary>
        /// Saves an edit to one asset link row, keyed by its current vendor, and echoes the posted
        /// "value".
        /// </summary>
        static void Edittsysassetlinks()
        {
            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
            Page p = (Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;
            try
            {
                // When the Vendor field is posted, it serves as both the old key and the new
                // vendor, so only Assetlink can change. Without it, the key comes from
                // "originalvalue" and the new vendor from "value".
                string originalvendor = context.Request["Vendor"] ?? context.Request["originalvalue"];
                string Vendor = context.Request["Vendor"] ?? context.Request["value"];
                string assetlink = context.Request["Assetlink"] ?? context.Request["value"];
                string query = "UPDATE tsysassetlinks SET Vendor=@p2,Assetlink=@p3 WHERE Vendor=@p1";
                DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", originalvendor), DB.NewDBParameter("@p2", Vendor), DB.NewDBParameter("@p3", assetlink));
                // Echoes "value" even when the named fields were used.
                o.AddedRows.Add(new string[] { context.Request["value"] });

            }
            catch (SqlException sqlex)
            {
                // On failure the original value is returned, so the client can restore the cell.
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                o.Error = true;
                if (sqlex.Errors[0].Number == 2601 || sqlex.Errors[0].Number == 2627)
                {
                    o.Emsg = "This Vendor already exists! \n Please enter a unique Vendor.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }
            catch (SqlCeException sqlex)
            {
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                o.Error = true;
                if (sqlex.Errors[0].NativeError == 25016)
                {
                    o.Emsg = "This Vendor already exists! \n Please enter a unique Vendor.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }

            p.Response.Write(o.GetJson());
          
        }
        /// <summary>
        /// Updates the display name, values and info of the tsysCustomNames row whose CustomName
        /// was posted, then reloads the cached custom names table.
        /// </summary>
        static void tsysCustomNames()
        {
            Page p = (Page)HttpContext.Current.Handler;
          
            HttpContext context = HttpContext.Current;
            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
         
            try
            {

                // Each column takes its named field when present and otherwise the single
                // inline-edit "value". A request carrying only "value" writes it to all three
                // columns.
                string displayname = context.Request["Displayname"] ?? context.Request["value"];
                string Customname =context.Request["Customname"];
                string Values =context.Request["Values"] ?? context.Request["value"];
                string Info =context.Request["Info"] ?? context.Request["value"];
                string query = "UPDATE tsysCustomNames SET DisplayName=@p3,[Values]=@p5, [Info]=@p6 WHERE CustomName=@p2";
                               // CustomName has no fallback; a request without it has a null key.
                               DB.ExecuteNonQuery(query, DB.NewDBParameter("@p2", Customname),DB.NewDBParameter("@p3", displayname),DB.NewDBParameter("@p5", Values), DB.NewDBParameter("@p6", Info));
                o.AddedRows.Add(new string[] { context.Request["value"] });
                //Update application variable / value boxes
                DataTable ds = DB.ExecuteDataset("select * from tsyscustomnames order by customname");
                System.Web.HttpContext.Current.Application["DsCustomNames"] = ds;
            }
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });


            }

            p.Response.Write(o.GetJson());


        }
        /// <summary>
        /// Changes only the Type of a custom name, matching the row on both DisplayName and
        /// CustomName.
        /// </summary>
        static void tsysCustomNamesSelect()
        {
            Page p = (Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;
            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
         
            try
            {
                // When the named fields are missing, both keys fall back to the same
                // "originalvalue", so a row matches only if its display name and custom name are
                // equal to it.
                string displayname = context.Request["DisplayName"] ?? context.Request["originalvalue"];  
                string Customname = context.Request["Customname"] ?? context.Request["originalvalue"];
                string type =context.Request["Type"] ?? context.Request["value"];
                string query = "UPDATE tsysCustomNames SET [Type]=@p5 WHERE DisplayName=@p1 AND CustomName=@p2";
                DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", displayname), DB.NewDBParameter("@p2", Customname), DB.NewDBParameter("@p5", type));
                o.AddedRows.Add(new string[] { context.Request["value"] });

                //Update application variable / value boxes
                DataTable ds = DB.ExecuteDataset("select * from tsyscustomnames order by customname");
                System.Web.HttpContext.Current.Application["DsCustomNames"] = ds;
            }
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                o.AddedRows.Add(new string[]{context.Request["originalvalue"]});


            }

            p.Response.Write(o.GetJson());


        }

        /// <summary>
        /// Deletes actions by description and writes no response body.
        /// </summary>
        static void Deltsysactions()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // The description is HTML-decoded before matching, so a posted "A &amp; B" deletes the
            // row stored as "A & B".
            string description=HttpUtility.HtmlDecode(context.Request["Description"]);
            string query = "DELETE FROM tsysactions WHERE Description=@p1";         
            DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", description));   
        }
        /// <summary>
        /// Sets one flag column of an action. The first present field among confirmation, enabled,
        /// advanced and ishyperlink, in that order, chooses both the column and the value.
        /// </summary>
        static void EditCHKtsysactions()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
          
            string Description = context.Request["Description"];
         
            string query="";
            if (context.Request["confirmation"] != null)
            {   
              query = "UPDATE tsysactions SET Confirmation=@p2 WHERE Description=@p1";
            }
            else if (context.Request["enabled"] != null)
            {
              query = "UPDATE tsysactions SET enabled=@p2 WHERE Description=@p1";
            }
            else if (context.Request["advanced"] != null)
            {
              query = "UPDATE tsysactions SET advanced=@p2 WHERE Description=@p1";
            }
            else if (context.Request["ishyperlink"] != null)
            {
              query = "UPDATE tsysactions SET ishyperlink=@p2 WHERE Description=@p1";
            }
            // The same fallback order picks the value, so it always belongs to the column chosen
            // above; "enabled=0" gives enabled=0 for the given description.
            int value = int.Parse(context.Request["confirmation"] ??
                                  context.Request["enabled"] ??
                                  context.Request["advanced"] ?? context.Request["ishyperlink"]);
            DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", Description),DB.NewDBParameter("@p2", value)); 
        }

        /// <summary>
        /// Stores the icon file name chosen in the picker for the action with the given
        /// description. It writes no response.
        /// </summary>
        static void EditSelecttsysactions()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string Description = context.Request["Description"];
            string icon = context.Request["icon"];
            string query = "UPDATE tsysactions SET Icon=@p2 WHERE Description=@p1";
            DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", Description),DB.NewDBParameter("@p2", icon)); 
        }

        /// <summary>
        /// Saves an inline or form edit of an action's description, action text and sort order,
        /// keyed by its old description, then reloads both cached menus.
        /// </summary>
        static void Edittsysactions()
        {
            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
          
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                // Each value uses its named field when present, otherwise "value". With
                // Description="Ping", aAction absent, value="ping.exe" and Sortorder="3", the row
                // for "Ping" keeps its name, gets action "ping.exe" and sort order 3.
                string description = context.Request["Description"] ?? context.Request["value"];
                // When Description is posted it is also the key, so the description itself stays
                // unchanged and only the other columns move.
                string originalvalue = context.Request["Description"] ?? context.Request["originalvalue"];
                string action = context.Request["aAction"] ?? context.Request["value"];
                // If "value" is used here and is not an integer, int.Parse throws before any
                // update runs.
                int sortorder = int.Parse(context.Request["Sortorder"] ?? context.Request["value"]);
                
                    string query =
                        "UPDATE tsysactions SET Description=@p2,Action=@p3,sortorder=@p4 WHERE Description=@p1";
                    DB.ExecuteNonQuery(query, DB.NewDBParameter("@p1", originalvalue),DB.NewDBParameter("@p2", description),DB.NewDBParameter("@p3", action),DB.NewDBParameter("@p4", sortorder)); 
                    // Asset actions menu
                    DataTable ds = DB.ExecuteDataset("SELECT     Description, Action, Icon, confirmation,ishyperlink   FROM         tsysactions   WHERE     (enabled = 1) AND (Advanced IS NULL OR  Advanced = 0)   ORDER BY sortorder");
                    System.Web.HttpContext.Current.Application["DsBasic"] = ds;
                    // Advanced actions menu
                    DataTable ds1 = DB.ExecuteDataset("SELECT Description, Action, Icon, confirmation,ishyperlink   FROM  tsysactions   WHERE     (enabled = 1) AND (Advanced = 1)   ORDER BY sortorder");
                    System.Web.HttpContext.Current.Application["DsAdvanced"] = ds1;
                    // The client receives the posted "value" on success and "originalvalue" in
                    // every catch below.
                    o.AddedRows.Add(new string[]{context.Request["value"]});
            
            
            }
            catch (SqlException sqlex)
            {
                o.Error = true;
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                if (sqlex.Errors[0].Number == 2601 || sqlex.Errors[0].Number == 2627)
                {
                    o.Emsg = "This Description already exists! \n Please enter a unique Description.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }
            catch (SqlCeException sqlex)
            {
                o.Error = true;
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                if (sqlex.Errors[0].NativeError == 25016)
                {
                    
                    o.Emsg = "This Description already exists! \n Please enter a unique Description.";
                }
                else
                {
                    o.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                }
            }
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                o.AddedRows.Add(new string[]{context.Request["originalvalue"]});
            }

            p.Response.Write(o.GetJson());
           
        }

        /// <summary>
        /// Gives the checked attribute text for 1 and an empty string for any other number,
        /// including values other than 0.
        /// </summary>
        static string setCheckedCHK(int value)
        {
            if (value == 1)
                return "checked='checked'";
            return "";
        }

        /// <summary>
        /// Deletes a state only when no asset in tblAssetCustom uses it. Success writes nothing; a
        /// refusal or a database error sets status 500 and writes the message as plain text, not
        /// JSON.
        /// </summary>
        static void deleteAssetState()
        {
          Page p = (Page)HttpContext.Current.Handler;  
          HttpContext context = HttpContext.Current;
          // The posted state is HTML-decoded before use, the same way action descriptions are.
          string state=HttpUtility.HtmlDecode(context.Request["State"]);
          try
          {
              string query = "SELECT AssetID FROM tblAssetCustom WHERE State=@state";
              DataTable ds = DB.ExecuteDataset(query, DB.NewDBParameter("@state", state));
              // Any tblAssetCustom row with this State, even one, blocks the delete through the
              // exception below.
              if (ds.Rows.Count == 0)
              {
                  string query1 = "DELETE FROM tblState WHERE State=@p1";

                  DB.ExecuteNonQuery(query1, DB.NewDBParameter("@p1", state));
                
              }
              else
              {
                  throw new Exception("There are some assets which use this state!");
              }
           }
          catch (Exception ex)
          {
              p.Response.StatusCode = 500;
              p.Response.Write(ex.Message);                   
          }
        }

        /// <summary>
        /// Adds a new state with the next number after the current highest, after checking that the
        /// name is not empty, that the checksum holds and that the name is not taken.
        /// </summary>
        static void AddAssetState()
        {
         
            Page p = (Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;

            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
            try
            {
                string statename = context.Request["statename"];
                // A checksum mismatch raises the same "State name is empty." message as an empty
                // name.
                if (statename == "" || General.ValidChecksum(context.Request["chksm"], statename) == false)
                {
                    throw new Exception("State name is empty.");
                }
                //check if the name is valid
                string query = "SELECT State FROM tblState WHERE Statename=@st";
                // Names are compared by the database's equality rules, so whether case counts
                // depends on its collation.
                if (DB.ExecuteDataset(query, DB.NewDBParameter("@st", statename)).Rows.Count > 0)
                {
                    throw new Exception("This State name already exists!");
                }
                string query1 = "SELECT MAX(State) FROM tblState";
                
                // The new number is MAX(State)+1: with states 1, 2 and 5 the new one is 6. If the
                // query yields no number, int.Parse throws and the catch reports it. The read and
                // the insert are two separate statements.
                int state = int.Parse(DB.ExecuteDataset(query1).Rows[0][0].ToString()) + 1;
                string query2 = "INSERT INTO tblState(State,Statename) VALUES(@p1,@p2)";
                DB.ExecuteNonQuery(query2,DB.NewDBParameter("@p1", state),DB.NewDBParameter("@p2", statename));

          
                // Returns the name and the new number as a two-cell row.
                string[] arr = new string[2];
                arr[0] = statename;
                arr[1] = state.ToString();
                o.AddedRows.Add(arr);
                
              
            }
           
            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                o.AddedRows.Add(new string[]{context.Request["originalvalue"]});
            }
            p.Response.Write(o.GetJson());
           
        }
        /// <summary>
        /// Renames the state whose number is posted as "State" to the posted "value", after
        /// checking that no other state already uses that name.
        /// </summary>
        static void editAssetState()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
          
            WS.Exclude.JsReturnObject o = new WS.Exclude.JsReturnObject();
            try
            {
              
                string statename = context.Request["value"];
                //check if the name is valid
                string query = "SELECT State FROM tblState WHERE Statename=@st AND State<>@st1";
                // "State<>@st1" leaves out the row being edited, so saving state 3 under its own
                // name passes. A missing or non-numeric State makes int.Parse throw, which the
                // catch reports.
                if (DB.ExecuteDataset(query, DB.NewDBParameter("@st", statename), DB.NewDBParameter("@st1", int.Parse(context.Request["State"].ToString()))).Rows.Count > 0)
                {
                    throw new Exception("This State name already exists!");
                }

                string query1 = "UPDATE tblState SET Statename=@st WHERE State=@st1";

                // State is parsed a second time here from the same request value.
                DB.ExecuteNonQuery(query1,DB.NewDBParameter("@st", statename),DB.NewDBParameter("@st1", int.Parse(context.Request["State"].ToString())));                

                o.AddedRows.Add(new string[] { context.Request["value"] });
            }

            catch (Exception ex)
            {
                o.Error = true;
                o.Emsg = ex.Message;
                // Every failure, including the duplicate-name check, returns the original value
                // for the client to restore.
                o.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                
            }

            p.Response.Write(o.GetJson());

        }
    }
       
}
