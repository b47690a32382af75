/*
 * Loads the settings for an alert page into the caller's ref parameters: the servers, mail groups,
 * mail-enabled reports and event alert rows from the database, plus the name of the server to
 * scan.
 */
using System;
using System.Data;
using System.Web;

namespace GARTATRO.CF {
    public static class EmailAlerts {
        public static void Load(ref DataTable tsysEventAlerts, ref DataTable reports, ref DataTable mailgroups, ref DataTable servers, ref string scanserver) {
            
            
            
             servers = DB.ExecuteDataset("SELECT Servername,SendEventalerts,SendAlertreports FROM tsysASServers ORDER BY Servername");
             
             
             // Without a "server" request value, the first server in name order is used, so an
             // empty server table makes this index throw.
             scanserver = HttpContext.Current.Request["server"] ?? servers.Rows[0]["Servername"].ToString();

             mailgroups = DB.ExecuteDataset("SELECT * FROM tsysMailgroups");

             reports = DB.ExecuteDataset("SELECT * from tsysreports WHERE Sendmail=1");

             tsysEventAlerts = DB.ExecuteDataset("SELECT * FROM tsysEventAlerts");


        }
    }

}
