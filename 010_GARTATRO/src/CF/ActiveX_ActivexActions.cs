/*
 * Maintains the ActiveX safe-GUID list in tblSafeguids for the current page, dispatching on the
 * request's 'action' value. On postback, 'frmaddactivex' inserts a GUID with a remark. Otherwise
 * 'deltblSafeguid' deletes by GUID and 'edittblSafeguid' updates a row. Add and edit answer with a
 * JsReturnObject written as JSON, carrying the affected row, or on failure the original value plus
 * an error message. Delete writes no reply, and any other action value does nothing.
 */
using System;
using System.Web;
using GARTATRO.WS;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GARTATRO;

namespace GARTATRO.CF
{
    public static class ActiveX_ActivexActions
    {
        public static void Load(object sender, EventArgs e)
        {
            // Everything is read from HttpContext.Current, so the cast needs the current handler
            // to be a Page.
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            if (page.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "frmaddactivex":
                        PostFormAction_AddActiveX();
                        break;
                }
            }
            else
            {
                switch (context.Request["action"])
                {
                    case "deltblSafeguid":
                        DatagridAction_deltblSafeguid();
                        break;
                    case "edittblSafeguid":
                        DatagridAction_edittblSafeguid();
                        break;

                }
            }
        }

        private static void DatagridAction_deltblSafeguid()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string guid;

            guid = context.Request["guid"];
            // A GUID that isn't in the table deletes nothing and raises no error.
            DB.ExecuteNonQuery("DELETE FROM tblSafeguids WHERE guid=@p1", DB.NewDBParameter("@p1", guid));

        }

        private static void DatagridAction_edittblSafeguid()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            GARTATRO.WS.Exclude.JsReturnObject Data = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                // When 'guid' is sent, the old and new GUID are both that value and the remark
                // comes from 'Remark', or else from 'value'. For example, guid=G and value=R
                // changes only G's remark to R. Without 'guid', 'originalvalue' and 'value' give
                // the old and new GUID, and the remark stays null unless 'Remark' is sent.
                string remark = context.Request["Remark"] ?? (context.Request["guid"] != null ? context.Request["value"] : null);
                string origGUID = context.Request["guid"] ?? context.Request["originalvalue"];
                string newGUID = context.Request["guid"] ?? context.Request["value"];

                // A null remark leaves Remark untouched and changes only the GUID.
                if (remark == null)
                    DB.ExecuteNonQuery("UPDATE tblSafeguids SET guid=@p2 WHERE guid=@p1", DB.NewDBParameter("@p1", origGUID), DB.NewDBParameter("@p2", newGUID));
                else
                    DB.ExecuteNonQuery("UPDATE tblSafeguids SET guid=@p2, Remark=@p3 WHERE guid=@p1", DB.NewDBParameter("@p1", origGUID), DB.NewDBParameter("@p2", newGUID), DB.NewDBParameter("@p3", remark));
                // On success the reply echoes 'value' as a one-cell row.
                Data.AddedRows.Add(new string[] { context.Request["value"] });
            }
            catch (SqlException SQLe)
            {
                // On failure the reply row falls back to 'originalvalue'.
                Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                Data.Error = true;
                // SQL Server numbers 2601 and 2627 are unique-index and primary-key violations and
                // get the duplicate message. Only the first error in the collection is checked.
                if (SQLe.Errors[0].Number == 2601 || SQLe.Errors[0].Number == 2627)
                    Data.Emsg = "This ActiveX already exists! \n Please enter a unique ActiveX.";
                else
                    Data.Emsg = (SQLe.ErrorCode).ToString() + ": " + SQLe.Message;
            }
            catch (SqlCeException SQLe)
            {
                Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                Data.Error = true;
                // On SQL Server Compact, native error 25016 gets the same duplicate message.
                if (SQLe.Errors[0].NativeError == 25016)
                    Data.Emsg = "This ActiveX already exists! \n Please enter a unique ActiveX.";
                else
                    Data.Emsg = (SQLe.ErrorCode).ToString() + ": " + SQLe.Message;
            }
            catch (Exception e)
            {
                Data.Error = true;
                Data.Emsg = e.Message;
                Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }

            page.Response.Write(Data.GetJson());

        }

        private static void PostFormAction_AddActiveX()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            GARTATRO.WS.Exclude.JsReturnObject Data = new GARTATRO.WS.Exclude.JsReturnObject();

            string guid = context.Request["guid"];
            string remark = context.Request["remark"];
            // A null 'guid' passes this check. An empty one sends no reply at all.
            if (guid != "")
            {
                try
                {
                    // The checksum covers guid followed by remark. If it doesn't match, nothing is
                    // inserted and the reply has no rows and no error.
                    if (General.ValidChecksum(context.Request["chksm"], guid + remark))
                    {
                        DB.ExecuteNonQuery("INSERT INTO tblSafeguids(guid,Remark) VALUES(@p1,@p2)",
                            DB.NewDBParameter("@p1", guid),
                            DB.NewDBParameter("@p2", remark));

                        string[] __row = new string[] { guid, remark };
                        Data.AddedRows.Add(__row);
                    }

                }
                catch (SqlException SQLe)
                {
                    Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                    Data.Error = true;
                    if (SQLe.Errors[0].Number == 2601 || SQLe.Errors[0].Number == 2627)
                        Data.Emsg = "This ActiveX GUID already exists! \n Please enter a unique ActiveX GUID.";
                    else
                        Data.Emsg = (SQLe.ErrorCode).ToString() + ": " + SQLe.Message;
                }
                catch (SqlCeException SQLe)
                {
                    Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                    Data.Error = true;
                    if (SQLe.Errors[0].NativeError == 25016)
                        Data.Emsg = "This ActiveX GUID already exists! \n Please enter a unique ActiveX GUID.";
                    else
                        Data.Emsg = (SQLe.ErrorCode).ToString() + ": " + SQLe.Message;
                }
                catch (Exception e)
                {
                    Data.Error = true;
                    Data.Emsg = e.Message;
                    Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                }

                page.Response.Write(Data.GetJson());
            }

        }

    }
}
