/*
 * Handles admin requests for custom widgets stored in tsysWebControls. Load dispatches on
 * "action": requests that are not postbacks edit a widget's name and path, icon or CanEdit flag,
 * delete a widget, or fill the icon list for the add form. A postback with "addWidget" inserts a
 * widget. The caller's icons list is passed by ref, LoadIcons appends image file names to it, and
 * AddWidget reloads it to build its icon select. Paths and icons are stored with "/WidgetsCustom/"
 * and "/WidgetsCustom/images/" prefixes, while requests carry bare names.
 */
using System;
using System.Collections.Generic;
using GARTATRO.WS.Exclude;
using System.Web;
using System.Web.UI;
using System.IO;

namespace GARTATRO.CF
{
    public static class WidgetActions
    {
        public static void Load(ref List<string> icons)
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            if (!webpage.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "widgettable":
						UpdateWidget();
                        break;
                    case "SELECTwidgettable":
                        UpdateWidgetIcon();
                        break;
                    case "delwidgets":
                        DeleteWidget();
                        break;
                    case "CHKwidgettable":
                        UpdateWidgetCanEdit();
                        break;
                    case "addWidget":
                        LoadIcons(ref icons);
                        break;
                }
            }
            else
            {
				if(context.Request["action"] == "addWidget")
				{
					AddWidget(ref icons);
                }
            }
        }

        /// <summary>
        /// Stores the parsed Canedit integer as the CanEdit value without limiting it to 0 or 1.
        /// Parse failures escape Load, and no response is written.
        /// </summary>
        private static void UpdateWidgetCanEdit()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
                        int canEdit = int.Parse(context.Request["Canedit"]);
                        int controlID = int.Parse(context.Request["rid"]);

                        string query = "UPDATE tsyswebcontrols SET CanEdit=@val WHERE controlID=@id";
                        object[] param = new object[2];
		                 param[0] = DB.NewDBParameter("@id", controlID);
		                 param[1] = DB.NewDBParameter("@val", canEdit);
                        DB.ExecuteNonQuery(query, param);
        }

        /// <summary>
        /// Deletes the widget whose controlID equals the integer in "rid".
        /// </summary>
        private static void DeleteWidget()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int controlID = int.Parse(context.Request["rid"]);

                        string query = "DELETE FROM tsyswebcontrols WHERE controlID=@p1";
                        object[] param = new object[1];
                         
                         param[0] = DB.NewDBParameter("@p1", controlID);
                        DB.ExecuteNonQuery(query, param);
        }

		/// <summary>
		/// Adds a custom widget after checking that controlname and pagename are non-empty and that
		/// the checksum over controlname followed by pagename validates. The JSON response is
		/// written even when that check fails, in which case it has no rows and no error. On
		/// success it returns a rendered row with the new ID.
		/// </summary>
		private static void AddWidget(ref List<string> icons)
		{
            JsReturnObject jsRet;
                    string iconComboBox = "";


                    Page webpage = (Page)HttpContext.Current.Handler;
                    HttpContext context = HttpContext.Current;
                   jsRet = new JsReturnObject();

            if (context.Request["controlname"] != "" && context.Request["pagename"] != "" && General.ValidChecksum(context.Request["chksm"], context.Request["controlname"] + context.Request["pagename"]))
                    {

						string icon = context.Request["icon"];
						string controlname = context.Request["controlname"];
                        string pagepath = context.Request["pagename"];
						int controlID = 0;

						try
						{
							// The new ID is the current maximum plus one, raised to at least 1000.
							// A maximum of 42 gives 1000, and a maximum of 1005 gives 1006.
							controlID = (int)DB.ExecuteScalar("SELECT MAX(ControlID) FROM tsysWebControls", new object[0]);


				
							controlID++;

							if (controlID < 1000) controlID = 1000;

							// Isdefault is set to 0, so Widgets.Load lists the widget with the
							// custom widgets and not the standard ones.
							string query = "INSERT INTO tsysWebControls(ControlID,ControlName, Path, Icon, Isdefault) VALUES(@ControlID,@p1,@p2,@p3,0)";
                            object[] param = new object[4];
                             
                             param[0] = DB.NewDBParameter("@ControlID", controlID);
                             param[1] = DB.NewDBParameter("@p1", controlname);
                             param[2] = DB.NewDBParameter("@p2", "/WidgetsCustom/" + pagepath);
                             param[3] = DB.NewDBParameter("@p3", "/WidgetsCustom/images/" + icon);
                            DB.ExecuteNonQuery(query, param);

							//now reload icons
							LoadIcons(ref icons);

                            // The select lists the reloaded icons with HTML-encoded names and
                            // marks the posted icon as selected.
                            iconComboBox = "<select  title='icon'>";
                            foreach (string iconname in icons)
                            {
                                string selected = "";
                                if (iconname == icon) selected = "selected='selected'";

                                iconComboBox = iconComboBox + "<option value='" + HttpUtility.HtmlEncode(iconname) + "' " + selected + " >" + HttpUtility.HtmlEncode(iconname) + "</option>";
                            }
                            iconComboBox += "</select>";

                            string canEditBox = "<input type='checkbox' title='Canedit' />";
                            // The row cells are the icon image, an unchecked CanEdit box, the
                            // encoded name, the encoded path, the icon select and the new ID.
                            string[] newRow = new[] {"<img src='" + General.PathPrefix() + "WidgetsCustom/images/" + HttpUtility.HtmlEncode(icon) + "'/>" , 
														canEditBox, 
														HttpUtility.HtmlEncode(controlname),
														HttpUtility.HtmlEncode(pagepath), 
														iconComboBox,
														controlID.ToString()};
                            jsRet.AddedRows.Add(newRow);
						}
						catch (Exception ex)
						{
							jsRet.Error = true;
                            jsRet.Emsg = ex.Message;
							jsRet.AddedRows.Add(new[] {context.Request["originalvalue"]}  );
						}


					}




                    webpage.Response.Write(jsRet.GetJson());
		}

        /// <summary>
        /// Prefixes the bare icon name before storing it. For example, "a.png" is stored as
        /// "/WidgetsCustom/images/a.png".
        /// </summary>
        private static void UpdateWidgetIcon()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
                        int controlID = int.Parse(context.Request["rid"]);
                        string icon = context.Request["icon"];

                        string query = "UPDATE tsysWebControls SET Icon=@p2 WHERE ControlID=@p1";
                        object[] param = new object[2];
                         
                         param[0] = DB.NewDBParameter("@p1", controlID);
                         param[1] = DB.NewDBParameter("@p2", "/WidgetsCustom/images/" + icon);
                        DB.ExecuteNonQuery(query, param);
        }

		/// <summary>
		/// Appends the name of every file in ~/WidgetsCustom/images except Thumbs.db to the given
		/// list without clearing it first.
		/// </summary>
		private static void LoadIcons(ref List<string> icons)
		{
			Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

			DirectoryInfo iconsdirectory = new DirectoryInfo(context.Server.MapPath("~/WidgetsCustom/images"));
			FileInfo[] files = iconsdirectory.GetFiles();
			foreach (FileInfo ficon in files)
			{
				if (ficon.Name != "Thumbs.db")
				{
					icons.Add(ficon.Name);
				}
			}
		}
		
        /// <summary>
        /// Updates Path and ControlName of the widget identified by "rid". Each field falls back to
        /// "value" when absent, so a request that sends only "value" writes it to both. The stored
        /// path gets the "/WidgetsCustom/" prefix.
        /// </summary>
        private static void UpdateWidget()
        {
            JsReturnObject jsRet;

                    Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            jsRet = new JsReturnObject();
                    try
                    {

                        string path = context.Request["path"] ?? context.Request["value"];

				        string controlname = context.Request["controlname"] ?? context.Request["value"];

				        int controlID = int.Parse(context.Request["rid"]);

                        string query = "UPDATE tsysWebControls SET Path=@p2, ControlName=@p3 WHERE ControlID=@p1";
                        object[] param = new object[3];
                         
                         param[0] = DB.NewDBParameter("@p1", controlID);
                         param[1] = DB.NewDBParameter("@p2", "/WidgetsCustom/" + path);
                         param[2] = DB.NewDBParameter("@p3", controlname);
                        DB.ExecuteNonQuery(query, param);
                        // Echoes "value" on success. On failure the catch returns "originalvalue"
                        // with the error message so the client can restore the cell.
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
    }
}
