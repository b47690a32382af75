/*
 * Handles requests that change wait-time settings in TsysWaittime, choosing the work by the
 * request's "action" field. Load takes the current HttpContext and calls one of two private
 * handlers. Both update TsysWaittime rows by CFGCode and then stamp tsysupdate.Waittime with
 * getdate() where Config=1. itemwaittime writes a JSON reply built by JsReturnObject, while
 * CHKitemwaittime writes no response body.
 */
using System;
using System.Web;
using System.Web.UI;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    public static class ItemwaitTimeActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var p = (Page) HttpContext.Current.Handler;
            HttpContext u = HttpContext.Current;

            // A missing or unrecognised action matches no case, so nothing is done.
            switch (u.Request["action"])
            {
                case "itemwaittime":
                    {
                        itemwaittime();
                        break;
                    }
                case "CHKitemwaittime":
                    {
                        CHKitemwaittime();
                        break;
                    }
            }
        }

        static void CHKitemwaittime()
        {
            var p = (Page)HttpContext.Current.Handler;
            HttpContext u = HttpContext.Current;


           // There is no catch in this method, so a missing or non-numeric idd throws to the
           // caller before anything is written.
           int idd = Int32.Parse(u.Request["idd"]);
         

            // The branches are tested in order: a TrackChanges value wins, then enabled=0, then
            // waitdays; only one update runs.
            if (u.Request["TrackChanges"]!=null)
            {
                int Track = Int32.Parse(u.Request["TrackChanges"]);
                string query = "UPDATE TsysWaittime SET Trackchanges=@track WHERE CFGCode=@cfgcode";
                
                    DB.ExecuteNonQuery(query,
                 DB.NewDBParameter("@cfgcode", idd),
                 DB.NewDBParameter("@track", Track));
            }
            else
            if (u.Request["enabled"] == "0")
            {
                // enabled=0 writes -1 to Waitdays.
                string query = "UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode";

                DB.ExecuteNonQuery(query,
                    DB.NewDBParameter("@cfgcode", idd),
                    DB.NewDBParameter("@waittime", -1));
            }
            else if (u.Request["waitdays"] != "")
            {
                // A waitdays value that is absent (null) also reaches this branch, since null
                // differs from "", and Int32.Parse then throws.
                string query = "UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode";

                    DB.ExecuteNonQuery(query,
                 DB.NewDBParameter("@cfgcode", idd),
                 DB.NewDBParameter("@waittime", Int32.Parse(u.Request["waitdays"])));
            }
            else
            {
                // An empty waitdays string stores 5.
                string query = "UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode";

                DB.ExecuteNonQuery(query,
                 DB.NewDBParameter("@cfgcode", idd),
                 DB.NewDBParameter("@waittime", 5));

            }

            // Runs after whichever branch was taken, including the TrackChanges one.
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Waittime=getdate() WHERE Config=1");
        }

        static void itemwaittime()
        {

            var com = new JsReturnObject();
            var p = (Page) HttpContext.Current.Handler;
            HttpContext u = HttpContext.Current;

            try
            {
                int item=Int32.Parse(u.Request["id"]);
                int value = Int32.Parse(u.Request["value"]);

                // A negative value sets status 500 and writes plain text, but the tsysupdate stamp
                // below still runs and the JSON is still appended at the end.
                if (value < 0)
                {
                    p.Response.StatusCode = 500;
                    p.Response.Write("this value can't be negative");
                }
                else
                {
                    string query = "UPDATE TsysWaittime SET Waitdays=@waittime WHERE CFGCode=@cfgcode";

                    DB.ExecuteNonQuery(query,
                     DB.NewDBParameter("@cfgcode", item),
                     DB.NewDBParameter("@waittime", value));

                    // Echoes the stored value as one row, e.g. value 7 gives AddedRows [["7"]].
                    com.AddedRows.Add(new[] { value.ToString() });
                }

                DB.ExecuteNonQuery("UPDATE tsysupdate SET Waittime=getdate() WHERE Config=1");
            }
            catch (Exception ex)
            {
                com.Error = true;
                com.Emsg = ex.Message;
                // On a parse or database error, the reply carries the request's originalvalue as
                // its row instead of a new value.
                com.AddedRows.Add(new[] { u.Request["originalvalue"] });
            }
            
            p.Response.Write(com.GetJson());
        }

    }
}
