/*
 * Reports where a scan stands through its out and ref parameters. Inprogress becomes true when
 * tsyscurrentscans has the target under the next scan type. Placeinqueue becomes the number of
 * same-server, same-type scans counted before it. serverdown becomes true when the service check
 * fails. Apart from resetting Inprogress, nothing is assigned when assettype is absent or no row
 * matches, so the caller's ref values pass through unchanged.
 */
using System;
using System.Web;
using System.Data;

namespace GARTATRO.WS
{
    public static class Scanstatus
    {
        public static void Load(object sender, EventArgs e, out bool Inprogress, ref int Placeinqueue, ref bool serverdown)
        {
            Inprogress = false;
            HttpContext context = HttpContext.Current;

            if (context.Request["assettype"] != null)
            {
                // scantype is 3, or 1 when assettype is -1. The in-progress lookup below uses
                // scantype+1, which gives 4 or 2.
                int scantype = 3;

                if (context.Request["assettype"].ToString() == "-1") { scantype = 1; }
                // serverdown is only ever set to true, never reset, so a true value passed in
                // stays true.
                if (!General.ServiceDown(context.Request["scanserver"]))
                {
                    //This one is being processed
                    object ok;
                    // The target matched is the assetunique request value. Finding any scanid ends
                    // the check with Inprogress set.
                    ok = DB.ExecuteScalar("select scanid from tsyscurrentscans  where target=@target and scanserver=@scanserver and scantype=" + (scantype + 1).ToString(), DB.NewDBParameter("@target", context.Request["assetunique"]), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
                    if (ok != null) { Inprogress = true; return; }

                    //is there a scan busy of this type for this asset?
                    DataTable dt = DB.ExecuteDataset("select scanid,priority from tsyscurrentscans where  target=@target and scanserver=@scanserver and scantype=" + scantype.ToString(), DB.NewDBParameter("@target", context.Request["assetunique"]), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
                    object retval;
                    string scanid, pr;

                    if (dt.Rows.Count > 0)
                    {
                        //let's see if there's a scan of same type and lower priority id
                        scanid = dt.Rows[0]["scanid"].ToString();
                        pr = "0";
                        // The priority column is cast directly to bool, so a DBNull value would
                        // throw. pr mirrors it as "0" or "1".
                        if ((bool)dt.Rows[0]["priority"]) { pr = "1"; }
                        if (pr == "0")
                        {
                            // For a non-priority scan, lower scanids of the same type are counted
                            // along with every priority scan of that type. With lower ids 3 and 5
                            // and a priority scan 9, the place is 3.
                            retval = DB.ExecuteScalar("select count(*) from tsyscurrentscans  where scanserver=@scanserver and ((scanid < @scanid and scantype=" + scantype.ToString() + ") or (priority=1 and scantype=" + scantype.ToString() + "))", DB.NewDBParameter("@scanid", scanid), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
                        }
                        else
                        {
                            // For a priority scan, only earlier priority scans of the same type
                            // and server count.
                            retval = DB.ExecuteScalar("select count(*) from tsyscurrentscans  where scanid <@scanid and scanserver=@scanserver and priority=1 and scantype=" + scantype.ToString(), DB.NewDBParameter("@scanid", scanid), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
                        }

                        //placed in queue
                        if (retval != null) { Placeinqueue = Convert.ToInt32(retval.ToString()); return; }
                    }
                }//scanserver/Processservice down
                else { serverdown = true; }
            }
        }
    }
}
