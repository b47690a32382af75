/*
 * Serves a scan-progress page. When action is "getdata", it writes a JSON snapshot of the scan
 * server to the response. Otherwise, given an asset type, it queries tsyscurrentscans and sets its
 * ref parameters: whether the asset's scan is running, its place in the queue, or that the scan
 * service is down. Each queued scan type has a running counterpart one higher (1 and 2, 3 and 4).
 * Both branches end with the same bu.ado call.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using GARTATRO.WS.Exclude;

namespace GARTATRO.WS {
  public static class FirstRunScan {

  public static void Load(object sender, EventArgs e, ref bool inprogress, ref int placeinqueue, ref bool serverdown) {
      HttpContext context = HttpContext.Current;
      #region getinfo

      if (context.Request["action"] == "getdata") {
        GetScanServerStatusInfo(context);
        #endregion

      } else {
        object res = null;
        object inque = null;
        if (context.Request["assettype"] != null) {
          // scantype is the queued type and scantype+1 the running one. Asset type "-1" maps to 1
          // and 2, and any other asset type maps to 3 and 4.
          int scantype = 3;
          if (context.Request["assettype"] == "-1") {
            scantype = 1;
          }

          if (General.ServiceDown(context.Request["scanserver"]) == false) {
            // A row of the running type means the scan is in progress, so no queue position is
            // worked out.
            String q = "select scanid from tsyscurrentscans where target=@target and scanserver=@scanserver and scantype=" + (scantype + 1).ToString(CultureInfo.InvariantCulture);
            res = DB.ExecuteScalar(q, DB.NewDBParameter("@target", context.Request["assetunique"]), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
            if (res != null) {
              inprogress = true;
            } else {
              String sqlgetid = "select scanid,priority from tsyscurrentscans  where target=@target and scanserver=@scanserver and scantype=" + scantype.ToString(CultureInfo.InvariantCulture);
              DataTable dt = DB.ExecuteDataset(sqlgetid, DB.NewDBParameter("@target", context.Request["assetunique"]), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
              if (dt.Rows.Count > 0) {
                String scanid = dt.Rows[0]["scanid"].ToString();
                String ispriority = "0";
                // The priority column is cast straight to bool, so a null value here throws.
                if ((bool)dt.Rows[0]["priority"] == true) {
                  ispriority = "1";
                }
                if (ispriority == "0") {
                  // A non-priority scan counts every entry of its type on the server with a lower
                  // scanid, plus every priority entry of that type. With scanid 10, non-priority
                  // rows 7 and 9 and a priority row 12, the count is 3; the scan's own row matches
                  // neither condition.
                  String sqlplace = "select count(*) from tsyscurrentscans  where scanserver=@scanserver and ((scanid < @scanid and scantype=" + scantype.ToString(CultureInfo.InvariantCulture) + ") or (priority=1 and scantype=" + scantype.ToString(CultureInfo.InvariantCulture) + "))";
                  inque = DB.ExecuteScalar(sqlplace, DB.NewDBParameter("@scanid", scanid), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
                } else {
                  // A priority scan counts only the priority entries of its type with a lower
                  // scanid.
                  String sqlplace = "select count(*) from tsyscurrentscans  where scanid <@scanid and scanserver=@scanserver and priority=1 and scantype=" + scantype.ToString(CultureInfo.InvariantCulture);
                  inque = DB.ExecuteScalar(sqlplace, DB.NewDBParameter("@scanid", scanid), DB.NewDBParameter("@scanserver", context.Request["scanserver"]));
                }
                if (inque != null) {
                  // placeinqueue is set only when a queued row exists; otherwise it keeps the
                  // caller's value.
                  placeinqueue = Convert.ToInt32(inque.ToString());
                }
              }
            }
          } else {
            serverdown = true;
          }
        }
      }

      bu.ado("Inno Setup CodeFile: CO", "1");
    }

    static void GetScanServerStatusInfo(HttpContext context) {
      Scanserverinfo ss = new Scanserverinfo();

      try {
        // Uses the first server row only. Any failure, such as a missing row or an unexpected
        // type, stops the filling early, and the partly filled object is still written below.
        DataRow serverRow = DB.ExecuteDataset("Select TOP 1 Servername, Computerscanned From tsysASservers").Rows[0];

        // Types 2 and 4 count as running and types 1 and 3 as queued, the same pairing Load uses.
        int scansInProgress = (int)DB.ExecuteDataset("SELECT Count(*) as c FROM tsysCurrentScans  WHERE (scantype=2 OR scantype=4)").Rows[0][0];

        int scansInQue = (int)DB.ExecuteDataset("SELECT Count(*) as c FROM tsysCurrentScans  WHERE (scantype=1 OR scantype=3)").Rows[0][0];

        // Takes at most five running scans, type 2 rows first because of the ascending order.
        DataTable lastScans = DB.ExecuteDataset("SELECT Top 5 * FROM tsysCurrentScans  WHERE (ScanType = 4 OR ScanType = 2) ORDER By ScanType asc");


        ss.Scanserver = (string)serverRow["Servername"];
        ss.TotalScans = int.Parse(serverRow["Computerscanned"].ToString());
        // The server counts as running when ServiceDown reports false for its name.
        ss.Isrunning = !General.ServiceDown(ss.Scanserver);
        ss.Totalscanproc = scansInProgress;
        ss.Totalscanqueue = scansInQue;

        foreach (DataRow sc in lastScans.Rows) {
          ss.lastscans.Add(sc["target"].ToString());
        }
      } catch (Exception) {
      }
      context.Response.Write(JSONHelper.ToJSON(ss));
    }

    

  }
}
