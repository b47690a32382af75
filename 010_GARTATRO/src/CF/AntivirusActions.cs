/*
 * Maintains the list of anti-virus product names in tsysantivirus, dispatching on the request's
 * 'action' value. On postback, 'frmaddantivirus' inserts a name. Otherwise 'deltsysantivirus'
 * deletes one and 'edittsysantivirus' renames one. Add and edit write a JsReturnObject as JSON
 * holding either the resulting name or, on failure, the original value with an error message.
 * Delete writes no reply, and any other action value does nothing.
 */
using System;
using System.Web;
using GARTATRO.WS;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace GARTATRO.CF
{
    public static class AntivirusActions
    {
        public static void Load(object sender, EventArgs e)
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            if (page.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "frmaddantivirus":
                        PostFormAction_AddAntivirus();
                        break;
                }
            }
            else
            {
                switch (context.Request["action"])
                {
                    case "deltsysantivirus":
                        DatagridAction_deltsysantivirus();
                        break;
                    case "edittsysantivirus":
                        DatagridAction_edittsysantivirus();
                        break;

                }
            }
        }

        private static void DatagridAction_edittsysantivirus()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            GARTATRO.WS.Exclude.JsReturnObject Data = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                // 'originalvalue' picks the row and 'value' becomes its new name, so
                // originalvalue=A and value=B renames A to B. If no row matches A, nothing
                // changes, yet B is still echoed.
                string origAntivirus = context.Request["originalvalue"];
                string newAntivirus = context.Request["value"];
                DB.ExecuteNonQuery("UPDATE tsysantivirus SET Software=@p2 WHERE Software=@p1", DB.NewDBParameter("@p1", origAntivirus), DB.NewDBParameter("@p2", newAntivirus));
                Data.AddedRows.Add(new string[] { newAntivirus });
            }
            catch (SqlException SQLe)
            {
                Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                Data.Error = true;
                // SQL Server numbers 2601 and 2627 are unique-index and primary-key violations and
                // get the duplicate message. Only the first error is checked.
                if (SQLe.Errors[0].Number == 2601 || SQLe.Errors[0].Number == 2627)
                    Data.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
                else
                    Data.Emsg = (SQLe.ErrorCode).ToString() + ": " + SQLe.Message;
            }
            catch (SqlCeException SQLe)
            {
                Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                Data.Error = true;
                // On SQL Server Compact, native error 25016 gets the same duplicate message.
                if (SQLe.Errors[0].NativeError == 25016)
                    Data.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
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

        private static void DatagridAction_deltsysantivirus()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string softwareName;

            // Delete reads the 'Software' parameter, not 'value' or 'originalvalue'. A name that
            // isn't in the table deletes nothing.
            softwareName = context.Request["Software"];
            DB.ExecuteNonQuery("DELETE FROM tsysantivirus WHERE Software=@p1", DB.NewDBParameter("@p1", softwareName));
        }

        private static void PostFormAction_AddAntivirus()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            GARTATRO.WS.Exclude.JsReturnObject Data = new GARTATRO.WS.Exclude.JsReturnObject();

            string swName = context.Request["name"];
            // A null name passes this check. An empty one sends no reply.
            if (swName != "")
            {
                try
                {
                    // The checksum covers the name alone. A mismatch inserts nothing and replies
                    // with no rows and no error.
                    if (General.ValidChecksum(context.Request["chksm"], swName))
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysantivirus(Software) VALUES(@p1)", DB.NewDBParameter("@p1", swName));
                        string[] __row = new string[] { swName };
                        Data.AddedRows.Add(__row);
                    }

                }
                catch (SqlException SQLe)
                {
                    Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                    Data.Error = true;
                    if (SQLe.Errors[0].Number == 2601 || SQLe.Errors[0].Number == 2627)
                        Data.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
                    else
                        Data.Emsg = (SQLe.ErrorCode).ToString() + ": " + SQLe.Message;
                }
                catch (SqlCeException SQLe)
                {
                    Data.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                    Data.Error = true;
                    if (SQLe.Errors[0].NativeError == 25016)
                        Data.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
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
