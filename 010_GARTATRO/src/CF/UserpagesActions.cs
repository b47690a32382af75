/*
 * Handles the admin requests that edit two tables: user actions (tsysuseractions) and allowed
 * admins (tsysadmins). Load reads the "action" request value and dispatches on it. Requests that
 * are not postbacks run the in-place edits, deletes, checkbox toggles and icon changes, and
 * postbacks run the two inserts. Each handler reads its inputs from HttpContext.Current.Request,
 * binds them through DB.NewDBParameter and runs one statement through DB. The edit and insert
 * handlers answer by writing a JsReturnObject as JSON, while the delete, toggle and icon handlers
 * write no response body.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GARTATRO.WS.Exclude;
using System.Web;
using System.Web.UI;


namespace GARTATRO.CF
{
    public static class UserpagesActions
    {


        /// <summary>
        /// Matches an event-handler signature but ignores sender and e, taking the page and request
        /// from HttpContext.Current. An action value that matches no case in the active branch does
        /// nothing.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // Inserts run only on postback and the other operations only without one, so an action
            // name arriving the other way is ignored.
            if (!webpage.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "editTsysuseractions":
                        EditUserAction();
                        break;
                    case "editallowedadmin":
                        EditAllowedAdmin();
                        break;
                    case "CHKeditTsysuseractions":
                        ToggleUserActionOption();
                        break;
                    case "delTsysuseractions":
                        DeleteUserAction();
                        break;
                    case "deltsysadmin":
                        DeleteAdmin();
                        break;
                    case "SELECTeditTsysuseractions": UpdateUserActionIcon();
                        break;
                }
            }
            else
            {
                switch (context.Request["action"])
                {

                    case "actallowedadminadd":
                        AddAllowedAdmin();
                        break;
                    case "adduseraction":
                        AddUserAction();
                        break;
                }
            }
        }

        /// <summary>
        /// Sets Icon on every row whose Description equals the posted text. This class uses
        /// Description as the row key for user actions instead of a numeric ID.
        /// </summary>
        private static void UpdateUserActionIcon()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string description = context.Request["Description"];
                        string icon = context.Request["Icon"];

                        string query = "UPDATE tsysuseractions SET Icon=@p1 WHERE Description=@p2";
                        object[] param = new object[2];
                         
                         param[0] = DB.NewDBParameter("@p1", icon);
                         param[1] = DB.NewDBParameter("@p2", description);
                        DB.ExecuteNonQuery(query, param);
        }

        /// <summary>
        /// int.Parse throws on a missing or non-numeric IDdom, and nothing here catches it, so the
        /// exception leaves Load.
        /// </summary>
        private static void DeleteAdmin()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int ID = int.Parse(context.Request["IDdom"]);
                        string query = "DELETE FROM tsysadmins WHERE ID=@p1";
                        object[] param = new object[1];
                         
                         param[0] = DB.NewDBParameter("@p1", ID);
                        DB.ExecuteNonQuery(query, param);
        }

        /// <summary>
        /// Removes every user action row whose Description matches the posted value and writes no
        /// response.
        /// </summary>
        private static void DeleteUserAction()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string description = context.Request["Description"];

                        string query = "DELETE FROM tsysuseractions WHERE Description=@p1";
                        object[] param = new object[1];
                         
                         param[0] = DB.NewDBParameter("@p1", description);
                        DB.ExecuteNonQuery(query, param);
        }

        /// <summary>
        /// Expects one of the confirmation, advanced or enabled fields and checks them in that
        /// order, so the first one present wins. The stored value is 1 only for the exact string
        /// "1", and anything else, including "true", stores 0. For example,
        /// confirmation=1&amp;enabled=0 updates only confirmation, setting it to 1.
        /// </summary>
        private static void ToggleUserActionOption()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string description = context.Request["Description"];

                        int value = 0;
                        string query = "";
                        if(context.Request["confirmation"] != null)
                        {
                            query = "UPDATE tsysuseractions SET confirmation=@p1 WHERE Description=@p2";
                            value = (context.Request["confirmation"] == "1") ? 1 : 0;
                        }
                        else if(context.Request["advanced"] != null)
                        {
                            query = "UPDATE tsysuseractions SET Advanced=@p1 WHERE Description=@p2";
                            value = (context.Request["advanced"] == "1") ? 1 : 0;
                        }
                        else if(context.Request["enabled"] != null)
                        {
                            query = "UPDATE tsysuseractions SET enabled=@p1 WHERE Description=@p2";
                            value = (context.Request["enabled"] == "1") ? 1 : 0;
                        }
                         object[] param = new object[2];
                         param[0] = DB.NewDBParameter("@p1", value);
                         param[1] = DB.NewDBParameter("@p2", description);
                        DB.ExecuteNonQuery(query, param);

        }

        /// <summary>
        /// Updates Domain and AdminName of the admin row with ID IDdom. The response carries the
        /// edited value on success, or the original value and the error message on failure.
        /// </summary>
        private static void EditAllowedAdmin()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject jsRet = new JsReturnObject();
                    // Each column falls back to the generic "value" field when its named field is
                    // absent. If neither AdminName nor Domain is sent, both columns receive the
                    // same "value" text.
                    string adminName = context.Request["AdminName"] ?? context.Request["value"];

                    string domain = context.Request["Domain"] ?? context.Request["value"];



            try
            {
                // The ID is parsed inside the try, so a bad IDdom is reported in the JSON instead
                // of escaping Load.
                int idD = int.Parse(context.Request["IDdom"]);

                string query = "UPDATE tsysadmins SET Domain=@p2,AdminName=@p3 WHERE ID=@p1";
                object[] param = new object[3];
                 
                 param[0] = DB.NewDBParameter("@p1", idD);
                 param[1] = DB.NewDBParameter("@p2", domain);
                 param[2] = DB.NewDBParameter("@p3", adminName);
                DB.ExecuteNonQuery(query, param);
                // Echoing "value" lets the client keep the edited cell, while the catch echoes
                // "originalvalue" so the client can restore the cell.
                jsRet.AddedRows.Add(new[] { context.Request["value"] });
            }
            catch (Exception ex)
            {
                jsRet.Error = true;
                jsRet.Emsg = ex.Message;
                jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
            }
            webpage.Response.Write(jsRet.GetJson());
        }

        /// <summary>
        /// Renames or edits a user action, locating the row by its old Description. When
        /// Description is posted, it serves as both the WHERE key and the new text. Otherwise
        /// "originalvalue" finds the row and "value" fills every field that was not sent. Failures
        /// are turned into a JSON error that carries "originalvalue".
        /// </summary>
        private static void EditUserAction() 
        {
            JsReturnObject jsRet;
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            jsRet = new JsReturnObject();
                    try
                    {
                    string originalDescription = context.Request["Description"] ?? context.Request["originalvalue"];

                    string description = context.Request["Description"] ?? context.Request["value"];

                    string action = context.Request["aAction"] ?? context.Request["value"];


                    int sortorder = 1000;
                    // int.TryParse sets its out argument to 0 when parsing fails, so a missing or
                    // non-numeric sort order stores 0. For example, "abc" stores 0 and "25" stores
                    // 25.
                    int.TryParse(context.Request["Sortorder"] ?? context.Request["value"], out sortorder);

                    string query = "UPDATE tsysuseractions SET Description=@p2,Action=@p3,sortorder=@p5 WHERE Description=@p1";
                    object[] param = new object[4];
                     
                     param[0] = DB.NewDBParameter("@p1", originalDescription);
                     param[1] = DB.NewDBParameter("@p2", description);
                     param[2] = DB.NewDBParameter("@p3", action);
                     param[3] = DB.NewDBParameter("@p5", sortorder);

		            DB.ExecuteNonQuery(query, param);
                    jsRet.AddedRows.Add(new[] { context.Request["value"] });
                    }
                    catch (SqlException sqle)
                    {
                    jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
                    jsRet.Error = true;

                    // 2601 and 2627 are SQL Server's unique-index and unique-constraint violation
                    // numbers, which is how a duplicate Description shows up.
                    if (sqle.Errors[0].Number == 2601 || sqle.Errors[0].Number == 2627)
                    {
                        jsRet.Emsg = "This Description already exists! \n Please enter a unique Description.";
                    }
                    else
                    {
                        jsRet.Emsg = sqle.ErrorCode + ": " + sqle.Message;
                    }
                }
                catch(SqlCeException sqle)
                {
                    jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
                    jsRet.Error = true;

                    // This native error number receives the same duplicate-Description message as
                    // the SqlClient branch. Only the first error in the collection is inspected.
                    if (sqle.Errors[0].NativeError == 25016)
                    {
                        jsRet.Emsg = "This Description already exists! \n Please enter a unique Description.";
                    }
                    else
                    {
                        jsRet.Emsg = sqle.ErrorCode + ": " + sqle.Message;
                    }
                }
                catch (Exception ee)
                {
                    jsRet.Error = true;
                    jsRet.Emsg = ee.Message;
                    jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
                }

                    webpage.Response.Write(jsRet.GetJson());

        }

        /// <summary>
        /// Inserts a user action, then returns a fully rendered table row for the client to append.
        /// If aAction is the empty string, no response is written at all. If the checksum does not
        /// validate, nothing is inserted and the JSON holds no rows and no error.
        /// </summary>
        private static void AddUserAction()
        {
            JsReturnObject jsRet;
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            string actions;
            string desc;
            string icon;
            jsRet = new JsReturnObject();
            actions = context.Request["aAction"];
            desc = context.Request["Description"];
            icon = context.Request["Icon"];
            if (actions != "")
            {
                try
                {
                    // Checkbox fields count as set only when posted as "on". A checkbox that is
                    // absent or has any other value stores 0.
                    int advanced = (context.Request["Advanced"] == "on") ? 1 : 0;
                    int confirmation = (context.Request["Confirmation"] == "on") ? 1 : 0;
                    int enabled = (context.Request["Enabled"] == "on") ? 1 : 0;
                    // Sortorder must parse, and a failure lands in the general catch. The checksum
                    // input uses the parsed number, so desc "Open", aAction "run" and Sortorder
                    // "010" are checked as "Openrun10".
                    int sortorder = int.Parse(context.Request["Sortorder"]);
                    if (General.ValidChecksum(context.Request["chksm"], desc + actions + sortorder))
                    {
                        string query = "INSERT INTO tsysuseractions(Action,Description,Icon,Sortorder,Advanced,Confirmation,Enabled) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                        object[] param = new object[7];
                         
                         param[0] = DB.NewDBParameter("@p1", actions);
                         param[1] = DB.NewDBParameter("@p2", desc);
                         param[2] = DB.NewDBParameter("@p3", icon);
                         param[3] = DB.NewDBParameter("@p4", sortorder);
                         param[4] = DB.NewDBParameter("@p5", advanced);
                         param[5] = DB.NewDBParameter("@p6", confirmation);
                         param[6] = DB.NewDBParameter("@p7", enabled);
                        DB.ExecuteDataset(query, param);

                        #region express

                        string IconpathComboBox = "<select title='Icon' name='Icon'>";
                        // Builds the icon select from every file in ~/actions except Thumbs.db. It
                        // preselects the file whose name equals the posted Icon, using an exact,
                        // case-sensitive comparison.
                        System.IO.DirectoryInfo Icons = new System.IO.DirectoryInfo(context.Server.MapPath("~/actions"));
                        System.IO.FileInfo[] IconFiles = Icons.GetFiles();
                        foreach (System.IO.FileInfo Ficon in IconFiles)
                        {
                            if (Ficon.Name != "Thumbs.db")
                            {
                                IconpathComboBox += "<option value='" + HttpUtility.HtmlEncode(Ficon.Name) + "' ";
                                if  (icon == Ficon.Name)
                                    IconpathComboBox += "selected='selected' ";
                                IconpathComboBox += ">" + HttpUtility.HtmlEncode(Ficon.Name) + "</option>";

                            }
                        }
                        IconpathComboBox += "</select>";

                        // Text taken from the request is HTML-encoded before it goes into the
                        // cells. The select and checkbox markup are generated here, and getChecked
                        // marks each checkbox from the stored 0/1 value.
                        string[] newRow = new string[] {"<img width='16' height='16' src='" + General.PathPrefix() + "actions/" + HttpUtility.HtmlEncode(icon)  + "'> ",
							HttpUtility.HtmlEncode(desc),
							HttpUtility.HtmlEncode(actions) ,
							IconpathComboBox,
							sortorder.ToString(),
							"<input type='checkbox' " + getChecked(enabled) + " title='Enabled'/>",
							"<input type='checkbox' " + getChecked(confirmation) + " title='Confirmation'/>",
							"<input type='checkbox' " + getChecked(advanced) + " title='Advanced'/>"
							};

                        jsRet.AddedRows.Add(newRow);
                        #endregion

                    }
                }
                catch (SqlException sqle)
                {
                    // For database errors the row placeholder is a single space. The general catch
                    // below echoes "originalvalue" instead.
                    jsRet.AddedRows.Add(new[] { " " });

                    jsRet.Error = true;
                    if (sqle.Errors[0].Number == 2601 || sqle.Errors[0].Number == 2627)
                    {
                        jsRet.Emsg = "This Description already exists! \n Please enter a unique Description.";
                    }
                    else
                    {
                        jsRet.Emsg = sqle.ErrorCode + ": " + sqle.Message;
                    }
                }
                catch (SqlCeException sqle) 
                {
                    jsRet.AddedRows.Add(new[] { " " });

                    jsRet.Error = true;
                    if (sqle.Errors[0].NativeError == 25016)
                    {
                        jsRet.Emsg = "This Description already exists! \n Please enter a unique Description.";
                    }
                    else
                    {
                        jsRet.Emsg = sqle.ErrorCode + ": " + sqle.Message;
                    }
                }
                catch (Exception ex)
                {
                    jsRet.Error = true;
                    jsRet.Emsg = ex.Message;
                    jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
                }

                webpage.Response.Write(jsRet.GetJson());
            }
        }

        /// <summary>
        /// Inserts an allowed admin only when AdminName and Domain are both non-empty and the
        /// checksum over domain followed by adminname validates. When either field is empty, no
        /// response is written. When the checksum fails, the JSON holds no rows.
        /// </summary>
        private static void AddAllowedAdmin()
        {
            JsReturnObject jsRet;
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            string adminname;
            string domain;
            jsRet = new JsReturnObject();
                    adminname = context.Request["AdminName"];
                    domain = context.Request["Domain"];
                    if (adminname != "" && domain != "")
                    {
                        try
                        {
                            if (General.ValidChecksum(context.Request["chksm"], domain + adminname))
                            {
                                string query = "INSERT INTO tsysadmins(Domain,AdminName) VALUES(@p1,@p2)";
                                object[] param = new object[2];
                                 
                                 param[0] = DB.NewDBParameter("@p1", domain);
                                 param[1] = DB.NewDBParameter("@p2", adminname);
                                int newId;
// DB.ExecuteInsert returns the new row's ID through newId, and that ID becomes the first cell of
// the row sent back to the client.
DB.ExecuteInsert(query, out newId, param);
                                string[] newRow = new string[] { newId.ToString(), HttpUtility.HtmlEncode(domain), HttpUtility.HtmlEncode(adminname) };
                                jsRet.AddedRows.Add(newRow);
                            }
                        }
                        catch (Exception ex)
                        {
                            jsRet.Error = true;
                            jsRet.Emsg = ex.Message;
                            jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
                        }

                        webpage.Response.Write(jsRet.GetJson());
                    }
        }



		/// <summary>
		/// Produces the checked attribute for a rendered checkbox. Only exactly 1 yields
		/// "checked='checked'", and 0 or any other number yields an empty string.
		/// </summary>
		private static string getChecked(int i)
		{
			if (i == 1)
			{
				return "checked='checked'";
			}
			else
			{
				return "";
			}
		}
		
    }
}
