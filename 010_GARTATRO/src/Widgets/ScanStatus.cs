/*
 * Works out the scan queue and the database size figures for a status widget: megabytes used and
 * free, a bar length of up to 140 pixels, and warning flags. On SQL Server, sizes are computed
 * only for edition 4 (Express in SERVERPROPERTY's numbering), using a per-version maximum from the
 * query. For the file-based database, the .sdf file size is measured against a fixed 4090 MB
 * limit, and an asset count of 1000 or more sets a recommendation flag.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace GARTATRO.Widgets
{
    public static class ScanStatus
    {
        public static void Load(object sender, EventArgs e, ref bool serverdown,
                   ref long totalsize, ref long used, ref long free, ref long barsize,
                   ref string barcolor, ref DataTable DsScanqueue, ref bool assetRecommedation, ref bool showSizeWarning)
        {
            var context = HttpContext.Current;

            // The scan queue is fetched before the size checks, so it is still returned when any
            // size step fails.
            DsScanqueue = DB.ExecuteObject("web50GetScanQueue");
             //check db size
            string dbfile;
            // Any exception below is caught and ignored, leaving the outputs it had not yet set
            // with the values the caller passed in.
            try
            {
                // check if sqlc
                if ((bool) HttpContext.Current.Application["IsSqlServer"])
                { //sqlserver
                    //check to where the queries are pointing
                    DataTable dt = DB.ExecuteDataset(
                        "SELECT d.engine_edition " +
                        ", maxsize = CASE WHEN engine_edition = 4 THEN " +
                        "CASE WHEN d.sversion_name LIKE '%2012%' THEN 10 " +
                        "WHEN d.sversion_name LIKE '%2008 R2%' THEN 10 " +
                        "WHEN d.sversion_name LIKE '%2008%' THEN 4 " +
                        "WHEN d.sversion_name LIKE '%2005%' THEN 4 " +
                        "WHEN d.sversion_name LIKE '%2014%' OR d.sversion_name LIKE '%2016%' OR d.sversion_name LIKE '%2017%' " +
                        "OR d.sversion_name LIKE '%2019%' OR d.sversion_name LIKE '%2022%' THEN 10 " +
                        "WHEN d.sversion_name LIKE '%2025%' THEN 50 END ELSE -1 END " +
                        "FROM (SELECT sversion_name = SUBSTRING(v.ver, 0, CHARINDEX('-', v.ver) - 1) " +
                        ", engine_edition = SERVERPROPERTY('EngineEdition') " +
                        ", edition = SERVERPROPERTY('Edition') " +
                        ", server_name = SERVERPROPERTY('ServerName') " +
                        "FROM (SELECT ver = @@VERSION) v ) d");

                    // Size and Available are in MB, because each page is 8 KB and 128 pages make 1
                    // MB.
                    DataTable dtsize = DB.ExecuteDataset(
                        "SELECT name AS 'File Name' , physical_name AS 'Physical Name' , " +
                        "size/128 AS 'Size',size/128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') " +
                        "AS int)/128.0 AS 'Available'" +
                        "FROM sys.database_files;");
                    // Only edition 4 gets size figures, and maxsize is in GB, so 10 becomes 10240
                    // MB. A version that matches no CASE branch yields NULL, the cast then throws,
                    // and the outer catch leaves the size outputs unset.
                    if (dt.Rows.Count > 0 && dt.Rows[0]["engine_edition"].ToString() == "4")
                    { 
                        //there is a max size to the db
                        totalsize = (int) dt.Rows[0]["maxsize"]*1024;
                        if (totalsize > 0)
                        {
                            foreach (DataRow dr in dtsize.Rows)
                            {
                                // used is added to the value passed in by the caller, so it must
                                // start at 0. Each file adds its size minus its whole MB of free
                                // space, for example 500 MB with 120.7 MB free adds 380.
                                used = used + Convert.ToInt32(dr["Size"].ToString());
                                used = used - Convert.ToInt32(Math.Truncate((decimal)dr["Available"]));
                            }
                            // free is at most 300 MB raises the size warning.
                            free = totalsize - used;
                            if (free <= 300)
                            {
                                showSizeWarning = true;
                            }
                            // The bar length is the used share of 140 pixels, cut down to a whole
                            // number and kept at least 1. For example, 9000 of 10240 MB gives
                            // 123.04, so the bar is 123 and turns red because it is 120 or more.
                            var pct2 = ((decimal) used/(decimal) totalsize)*140;
                            barsize = (int) (Math.Truncate(pct2)); //journey of 140 pixels
                            if (barsize == 0)
                            {
                                barsize = 1;
                            }
                            if (barsize >= 120)
                            {
                                barcolor = "diskred";
                            }
                        }
                    }
                }
                else
                {
                    // The database file path is the text after the first '=' in the connection
                    // string, up to and including ".sdf", with |DataDirectory| replaced by the
                    // SQLDATA folder next to the site root.
                    dbfile = HttpContext.Current.Application["connectionstring"].ToString();
                    dbfile = dbfile.Substring(dbfile.IndexOf('=') + 1);
                    dbfile = dbfile.Substring(0, dbfile.IndexOf(".sdf", StringComparison.Ordinal) + 4);
                    string mapstring = (HttpContext.Current.Server.MapPath("/")) + "..\\SQLDATA";
                    dbfile = dbfile.Replace("|DataDirectory|", mapstring);
                    var dbfileinfo = new FileInfo(dbfile);
                    totalsize = 4090;
                    // The byte length is divided by 1048576 with integer division, so the result
                    // is whole MB rounded down.
                    used = dbfileinfo.Length/1048576;
                    free = totalsize - used;
                    if (free <= 300)
                    {
                        showSizeWarning = true;
                    }
                    var pct2 = ((decimal) used/(decimal) totalsize)*140;
                    barsize = (int) (Math.Truncate(pct2));
                    if (barsize == 0)
                    {
                        barsize = 1;
                    }
                    // For this database the red bar depends on used MB rather than bar length;
                    // 3700 of 4090 MB is about 126 pixels.
                    if (used >= 3700)
                    {
                        barcolor = "diskred";
                    }
                    try
                    {
                        // check if assets are more then 1000 in this database
                        int count = (int) (DB.ExecuteScalar("select count(*) from tblassets"));
                        // The count runs in its own try block, so a failure here leaves the
                        // recommendation flag unchanged while the size figures stay set.
                        if (count >= 1000)
                        {
                            assetRecommedation = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
