/*
 * Builds the dashboard page for one tab. Load checks access and the first-run flag, picks the tab
 * from the query string or the first row of dsTabs, and rejects a tab that belongs to another page
 * unless it is global. On postback it also applies a layout chosen in the template list.
 * loadWidgets then creates up to four column divs sized by the tab's template, gets a framed box
 * for each widget row from LoadControl, and adds a jQuery fetch to loadertext for each box not
 * rendered on the server. UpdateTemplate reflows widget positions for a new column count, and
 * loadAvailableWidgets binds the widget catalogue to a DataList.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace GARTATRO.WS
{
    public static class Default
    {
        public static void Load(object sender, EventArgs e,
            ref int tabID,  
            ref int templateID,
            out int numberOfWidgets,
            ref string loadertext,
            ref DataTable dsTabs,
            RadioButtonList template,
            HtmlGenericControl pageHeader,
            HtmlGenericControl mainWidgets,
            DataList listDiv,
            ref bool isGlobal)
        {
            Page thisPage = System.Web.HttpContext.Current.Handler as Page;
            HttpContext context = System.Web.HttpContext.Current;
            WebUser tUser = User.Current();
            tUser.CheckWebsiteAccess();
		#region First run check		
            // The first-run flag is read from the database only until the session holds "OK".
            // While Firstrun parses as true, every request is redirected to firstrun.aspx. A value
            // that fails to parse leaves firstrun false, so the page loads normally.
            if (context.Session["firstrun"] == null)
            {
                DataTable dt = DB.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig");
                bool firstrun;
                bool.TryParse(dt.Rows[0]["Firstrun"].ToString(), out firstrun);
                if (firstrun) { context.Response.Redirect(General.PathPrefix() + "firstrun.aspx"); }
                else
                {
                    context.Session["firstrun"] = "OK";
                }
            }
            #endregion

            #region QueryString
            // A tabID in the query string overrides the value passed in. With neither, the first
            // row of dsTabs is used; if dsTabs is empty, tabID stays 0 and the existence check
            // below throws.
            if (context.Request.QueryString["tabID"] != null)
            {
                tabID = Convert.ToInt32(context.Request.QueryString["tabID"]);

            }
            if (tabID == 0 && dsTabs.Rows.Count > 0)
            {
                tabID = Convert.ToInt32(dsTabs.Rows[0]["tabid"]);
            }
            #endregion
            string isglobal = DB.ExecuteScalar("select GlobalTabs from TsysWebTabs where TabID = @tabid", DB.NewDBParameter("@tabid", tabID)).ToString();


            // An empty GlobalTabs value counts as not global. Any other value is queried a second
            // time and must parse as a boolean, or bool.Parse throws.
            if (isglobal.Equals("")) isGlobal = false;
            else isGlobal = bool.Parse(DB.ExecuteScalar("select GlobalTabs from TsysWebTabs where TabID = @tabid", DB.NewDBParameter("@tabid", tabID)).ToString());

		#region Template
            DataTable dsTemplate = DB.ExecuteDataset("select templateID,PageID from TsysWebTabs where tabid = @p1", DB.NewDBParameter("@p1", tabID));

            if (dsTemplate.Rows.Count == 0)
            {
                throw new Exception("The tab you requested does not exist.");
            }

            // Only a tab whose PageID matches the current user's page is shown, unless the tab is
            // global.
            if ((int)dsTemplate.Rows[0]["PageID"] != User.Current().PageID && !isGlobal)
            {
                throw new Exception("This user is not allowed to see this tab.");
            }

            if (dsTemplate.Rows.Count > 0)
            {
                templateID = (int)dsTemplate.Rows[0]["templateID"];
            }
            dsTemplate = null;
			#endregion
			
		#region Set template
            // On the first request the radio list shows the stored template. On postback, a
            // different selection becomes the new template and is saved before loadWidgets runs,
            // because loadWidgets reads templateID back from TsysWebTabs rather than from this
            // variable.
            if (!thisPage.IsPostBack)
            {
                template.SelectedValue = templateID.ToString();
            }
            else
            {
                if (template.SelectedValue != templateID.ToString())
                {
                    templateID = Convert.ToInt32(template.SelectedValue);
                    UpdateTemplate(tabID, templateID);
                    pageHeader.Style.Clear();
                }
            }
            #endregion

            // The catalogue is bound on every request, postbacks included. The tab's widgets are
            // built after the template has been saved.
            loadAvailableWidgets(listDiv);
            loadWidgets(tabID, thisPage, out numberOfWidgets, mainWidgets, ref loadertext);

                    BusinessUnitsAPI.AddObjectsToUserGroup("Inno Setup CodeFile: DE", "1");
        }

        /// <summary>
        /// Changes layout
        /// </summary>
        /// <param name="tabid"></param>
        /// <param name="templateID"></param>
        private static void UpdateTemplate(int tabid, int templateID)
        {
            // col and row hold the last position written; starting at column 0, row 1 makes the
            // first widget land in column 1 of row 1.
            int num;
            int col = 0;
            int row = 1;

            string mytabid = tabid.ToString();
            string myTemplateID = templateID.ToString();

				#region Arrange templates
		        // Widgets are read in their current row-then-column order, so the reflow keeps
		        // their reading order.
		        DataTable dt = DB.ExecuteDataset("SELECT * FROM tsysWebTabControls WHERE TabID=@tid ORDER BY RowID,ColumnID", DB.NewDBParameter("@tid", tabid));
		
		        // num is the column count of the template: 1 for template 1, 2 for templates 2 to
		        // 4, 3 for templates 5 to 7 and 4 for template 8. Any other id throws before any
		        // widget row is updated.
		        switch (templateID)
		        {
		            case 1:
		                num = 1;
		                break;
		
		            case 2:
		            case 3:
		            case 4:
		                num = 2;
		                break;
		
		            case 5:
		            case 6:
		            case 7:
		                num = 3;
		                break;
		
		            case 8:
		                num = 4;
		                break;
		            default:
		                throw new Exception("This template id doesn't exists");
		        }
		
		        // Widgets fill each row left to right and wrap after num columns. With num = 2:
		        // the first widget gets col 1, row 1 (0 >= 2 is false); the second gets col 2, row
		        // 1; for the third, 2 >= 2 is true, so col resets to 1 and row becomes 2.
		        foreach (DataRow dr in dt.Rows)
		        {
		            if (col++ >= num)
		            {
		                col = 1;
		                row++;
		            }
		            DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID=@col, RowID=@row WHERE TabControlID=@tabcontid",
		                DB.NewDBParameter("@tabcontid", (int)dr["TabControlID"]),
		                DB.NewDBParameter("@col", col),
		                DB.NewDBParameter("@row", row));
		        }
		        #endregion
		
		        // The tab's template is saved only after every widget fits the new column count,
		        // so no widget is left in a column the layout does not show.
		        DB.ExecuteNonQuery("update tsysWebTabs set templateID=@templateid where tabid=@tabid",
		            DB.NewDBParameter("@templateid", myTemplateID),
		            DB.NewDBParameter("@tabid", mytabid)
		        );

            }

        /// <summary>
        /// Builds the columns of the tab and places its widgets
        /// </summary>
        /// <param name="tabid"></param>
        /// <param name="thisPage"></param>
        /// <param name="numberOfWidgets"></param>
        private static void loadWidgets(int tabid, Page thisPage, out int numberOfWidgets, HtmlGenericControl mainWidgets, ref string loadertext)
        {
            HttpContext context = System.Web.HttpContext.Current;

            // Rows[0] relies on Load having already confirmed that the tab exists. The page title
            // is the tab name with a fixed suffix.
            DataTable dtTab = DB.ExecuteDataset("select * from tsysWebTabs where TabID=@p1", DB.NewDBParameter("@p1", tabid));
            thisPage.Header.Title = dtTab.Rows[0]["tabname"] + " - Ralvorix";

            int templateID = Convert.ToInt32(dtTab.Rows[0]["templateID"]);

            DataTable dt = DB.ExecuteDataset("select * from TsysWebTabControls where tabID=@p1 order by RowID,columnID", DB.NewDBParameter("@p1", tabid));
            // numberOfWidgets counts every widget row, including those whose box LoadControl fails
            // to build.
            numberOfWidgets = dt.Rows.Count;

            // Each column div carries its column number in xml:lang. LoadControl puts the widget's
            // TabControlID in the same attribute on each widget box.
            HtmlGenericControl column1 = new HtmlGenericControl("div");
            column1.ID = "column1";
            column1.Attributes.Add("class", "column");
            column1.Attributes.Add("xml:lang", "1");

            HtmlGenericControl column2 = new HtmlGenericControl("div");
            column2.ID = "column2";
            column2.Attributes.Add("class", "column");
            column2.Attributes.Add("xml:lang", "2");

            HtmlGenericControl column3 = new HtmlGenericControl("div");
            column3.ID = "column3";
            column3.Attributes.Add("class", "column");
            column3.Attributes.Add("xml:lang", "3");

            HtmlGenericControl column4 = new HtmlGenericControl("div");
            column4.ID = "column4";
            column4.Attributes.Add("class", "column");
            column4.Attributes.Add("xml:lang", "4");

            #region Add columns controls

            // The template decides which columns are attached to mainWidgets and how wide they
            // are; in every case the widths add up to 100%. A column that is not attached for the
            // current template is never rendered, even if widgets are added to it.
            if (templateID.Equals(1))
            {
                column1.Attributes.Add("style", "width:100%;float:left");
                mainWidgets.Controls.Add(column1);
            }
            else if (templateID.Equals(2))
            {
                column1.Attributes.Add("style", "width:50%;float:left");
                column2.Attributes.Add("style", "width:50%;float:left;*width:48%;");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);

            }
            else if (templateID.Equals(3))
            {
                column1.Attributes.Add("style", "width:25%;float:left");
                column2.Attributes.Add("style", "width:75%;float:left");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);

            }
            else if (templateID.Equals(4))
            {
                column1.Attributes.Add("style", "width:75%;float:left");
                column2.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);
            }
            else if (templateID.Equals(5))
            {
                column1.Attributes.Add("style", "width:33%;float:left");
                column2.Attributes.Add("style", "width:34%;float:left");
                column3.Attributes.Add("style", "width:33%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);
                mainWidgets.Controls.Add(column3);
            }
            else if (templateID.Equals(6))
            {
                column1.Attributes.Add("style", "width:25%;float:left");
                column2.Attributes.Add("style", "width:50%;float:left");
                column3.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);
                mainWidgets.Controls.Add(column3);
            }
            else if (templateID == 7)
            {
                column1.Attributes.Add("style", "width:50%;float:left");
                column2.Attributes.Add("style", "width:25%;float:left");
                column3.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);
                mainWidgets.Controls.Add(column3);
            }
            else if (templateID == 8)
            {
                column1.Attributes.Add("style", "width:25%;float:left");
                column2.Attributes.Add("style", "width:25%;float:left");
                column3.Attributes.Add("style", "width:25%;float:left");
                column4.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1);
                mainWidgets.Controls.Add(column2);
                mainWidgets.Controls.Add(column3);
                mainWidgets.Controls.Add(column4);
            }
            #endregion

            if (dt.Rows.Count > 0)
            {
                // loadertext is cleared only when the tab has widgets; otherwise the caller's
                // value is left as it was.
                loadertext = "";
                foreach (DataRow dr in dt.Rows)
                {
                    bool added = false;

                    Control control = LoadControl(dr["TabControlID"].ToString(), Convert.ToInt32(dr["ControlID"]), dr["RowID"].ToString());

                    // The widget goes into the column matching its columnID. A null box or a
                    // columnID outside 1 to 4 leaves added false, so no loader script is generated
                    // for that widget.
                    if (dr["columnID"].Equals(1))
                    {
                        if (!(control == null))
                        {
                            column1.Controls.Add(control);
                            added = true;
                        }
                    }
                    else if (dr["columnID"].Equals(2))
                    {
                        if (!(control == null))
                        {
                            column2.Controls.Add(control);
                            added = true;

                        }
                    }
                    else if (dr["columnID"].Equals(3))
                    {
                        if (!(control == null))
                        {
                            column3.Controls.Add(control);
                            added = true;
                        }
                    }
                    else if (dr["columnID"].Equals(4))
                    {
                        if (!(control == null))
                        {
                            column4.Controls.Add(control);
                            added = true;
                        }

                    }

                    if (added)
                    {
                        DataTable dtControl = DB.ExecuteDataset("select * from TsysWebControls where ControlID=@p1", DB.NewDBParameter("@p1", dr["ControlID"].ToString()));

                        // Browsers reported as IE below version 11 are treated as non-preloaded
                        // here, as in LoadControl. As a result, every box that LoadControl fills
                        // with a spinner also gets a fetch script.
                        if (context.Request.Browser.Browser == "IE" && context.Request.Browser.MajorVersion < 11)
                        {
                            dtControl.Rows[0]["Preload"] = false;
                        }

                        if (dtControl.Rows.Count > 0 && (!(bool)dtControl.Rows[0]["Preload"]))
                        {
                            // For a TabControlID of 12, the script requests the widget's Path
                            // (passed through Strings.StripLeftSlash) with TabControlID 12,
                            // empties and refills #drbox12, and calls WidgetLoaded(12). On
                            // failure, the response text is written into the box.
                            loadertext += "$.get('" + Strings.StripLeftSlash(dtControl.Rows[0]["Path"].ToString()) + "', { TabControlID : " + dr["TabControlID"] + "}, function(data) {\r\n";
                            loadertext += "$('#drbox" + dr["TabControlID"] + "').html('');\r\n";
                            loadertext += "$('#drbox" + dr["TabControlID"] + "').append(data);\r\n";
                            loadertext += "WidgetLoaded(" + dr["TabControlID"] + ");\r\n";
                            loadertext += "}).fail(function (xhr, status, error) {$('#drbox" + dr["TabControlID"] + "').html(xhr.responseText);});;\r\n";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// loads the available widgets in the middle of the screen
        /// </summary>
        /// <param name="listDiv"></param>
        private static void loadAvailableWidgets(DataList listDiv)
        {

            // Icon paths go through Strings.StripLeftSlash in the in-memory table only, before it
            // is bound to the list; the database is not changed.
            DataTable dt = DB.ExecuteDataset("select * from TsysWebControls order by ControlName");
            foreach (DataRow dr in dt.Rows)
            {
                dr["icon"] = Strings.StripLeftSlash(dr["icon"].ToString());
            }

            listDiv.DataSource = dt;
            listDiv.DataBind();
        }

        private static Control LoadControl(string tabControlID, int controlID, string rowID)
        {
            DataTable dt;
            HtmlGenericControl controlMain;
            HtmlGenericControl boxTop;
            HtmlGenericControl boxMain;
            string tempID = "";
            Page page = (Page)HttpContext.Current.Handler;

            // The widget definition is read by ControlID. Preload is forced off for IE below 11 in
            // the in-memory row, matching the check in loadWidgets.
            dt = DB.ExecuteDataset("select * from TsysWebControls where ControlID=@p1", DB.NewDBParameter("@p1",controlID));

            if (dt.Rows.Count > 0 && HttpContext.Current.Request.Browser.Browser == "IE" && HttpContext.Current.Request.Browser.MajorVersion < 11)
            {
                dt.Rows[0]["Preload"] = false;
            }

            if (dt.Rows.Count > 0)
            {
                try
                {
                    // The trimmed ControlName becomes the box title. The outer div stores the
                    // TabControlID in xml:lang and the row in lang.
                    tempID = dt.Rows[0]["ControlName"].ToString().Trim();
                    controlMain = new HtmlGenericControl("div");
                    controlMain.Attributes.Add("class", "dragbox drbox");
                    controlMain.Attributes.Add("xml:lang", tabControlID);
                    controlMain.Attributes.Add("lang", rowID);


                    boxTop = new HtmlGenericControl("div");
                    boxTop.Attributes.Add("class", "box_top");
                    boxTop.Attributes.Add("style", "padding-left:4px;");

                    // Every header has delete and move icons; only widgets with CanEdit set also
                    // get the edit icon.
                    if ((bool)dt.Rows[0]["CanEdit"])
                    {
                        boxTop.InnerHtml = " <div><img id='WIcon" + tabControlID + "' src='" + Strings.StripLeftSlash(dt.Rows[0]["Icon"].ToString()) + "' style='margin-bottom:-4px;' height='16' width='16'/></div><span id='WTitle" + tabControlID + "'> " + tempID + " </span>" +
                            "<img class='DeleteWidget' src='images/close.png' height='16' width='16' title='Delete'/>" +
                            "<img class='arrow-4' src='images/move.png'  title='Move' height='16' width='16' />" +
                            "<img class='editb' src='images/edit.png' title='Edit' height='16' width='16'/>";

                    }
                    else
                    {
                        boxTop.InnerHtml = " <div><img id='WIcon" + tabControlID + "' src='" + Strings.StripLeftSlash(dt.Rows[0]["Icon"].ToString()) + "' style='margin-bottom:-4px;' height='16' width='16'/></div><span id='WTitle" + tabControlID + "'> " + tempID + " </span>" +
                            "<img class='DeleteWidget' src='images/close.png' height='16' width='16' title='Delete'/>" +
                            "<img class='arrow-4' src='images/move.png'  title='Move' height='16' width='16'/>";
                    }


                    controlMain.Controls.Add(boxTop);

                    boxMain = new HtmlGenericControl("div");
                    boxMain.Attributes.Add("class", "box_main");
                    // The id drbox plus the TabControlID is the element that the loadertext script
                    // empties and fills.
                    boxMain.Attributes.Add("id", "drbox" + tabControlID);

                    // A preloaded widget page runs inside the current request through
                    // Server.Execute, with TabControlID on its query string, and its output
                    // becomes the box body. If it fails, the box shows "ERROR:" with the exception
                    // message instead of the widget being dropped.
                    if ((bool)dt.Rows[0]["Preload"])
                    {
                        try
                        {
                            StringWriter sw = new StringWriter();
                            HttpContext.Current.Server.Execute(Strings.StripLeftSlash(dt.Rows[0]["Path"].ToString()) + "?TabControlID=" + tabControlID, sw, true);
                            boxMain.InnerHtml = sw.ToString();

                        }
                        catch (Exception ex)
                        {
                            boxMain.InnerHtml = "ERROR: " + ex.Message.ToString();
                        }


                    }
                    else
                    {
                        // A non-preloaded box starts with a spinner, which the loadertext script
                        // replaces once the widget page responds.
                        boxMain.InnerHtml = "<div style='text-align:center'><img src='" + General.PathPrefix() + "images/loading.gif' width='32' heigth='32'/></div>";
                    }

                   
                    controlMain.Controls.Add(boxMain);

                    HtmlGenericControl inner = new HtmlGenericControl("div");
                    inner.Attributes.Add("class", "shad");
                    inner.InnerHtml = "<div class='shad2'></div>";
                    controlMain.Controls.Add(inner);


                    return controlMain;
                }
                catch (Exception)
                {

                    // Any other failure while building the box returns null. loadWidgets then
                    // skips the widget and writes no script for it.
                    return null;
                }

            }
            else
            {
                // An unknown ControlID also returns null.
                return null;
            }

        }
    }
}
