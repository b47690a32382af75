using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using Microsoft.VisualBasic.FileIO;

namespace GARTATRO
{
    /// <summary>
    /// Shared helpers of the pages: paths, form checksums, version, search and small conversions.
    /// </summary>
    public static class General
    {
        /// <summary>
        /// The site's root path with a trailing slash, e.g. "/" or "/ralvorix/".
        /// </summary>
        public static string PathPrefix()
        {
            return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath ?? "/");
        }

        /// <summary>
        /// The page's script sends chksm: the sum of the character codes of the posted fields it
        /// covers. A post whose fields were altered on the way no longer matches.
        /// </summary>
        public static bool ValidChecksum(string chksm, string text)
        {
            long sum = 0;
            foreach (char c in text ?? "")
            {
                sum += c;
            }
            return chksm == sum.ToString();
        }

        /// <summary>
        /// The scanning service on the given server is down when it has not reported within
        /// the last ten minutes (tsysASServers.Lastseen).
        /// </summary>
        public static bool ServiceDown(string servername)
        {
            object lastseen = DB.ExecuteScalar("SELECT Lastseen FROM tsysASServers WHERE Servername=@p1", DB.NewDBParameter("@p1", servername ?? ""));
            return lastseen == null || lastseen == DBNull.Value || Convert.ToDateTime(lastseen) < DateTime.Now.AddMinutes(-10);
        }

        public static bool IsReport(string reportquery)
        {
            return DB.ExecuteScalar("SELECT Reportquery FROM tsysreports WHERE Reportquery=@p1", DB.NewDBParameter("@p1", reportquery ?? "")) != null;
        }

        /// <summary>
        /// The name part of an asset's unique key ("DOMAIN\NAME\1" gives "NAME", "10.0.0.1\1"
        /// gives "1"); a key without a backslash is returned as it is.
        /// </summary>
        public static string GetAssetID(string assetunique)
        {
            string[] parts = assetunique.Split('\\');
            return parts.Length > 1 ? parts[1] : assetunique;
        }

        public static DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek)
        {
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.Date.AddDays(-diff);
        }

        public static object IPtoIPnumeric(string ipAddress)
        {
            return CF.AssetgroupsActions.IPtoIPnumeric(ipAddress);
        }

        /// <summary>
        /// Comment text for display: line breaks become &lt;br /&gt; and web addresses links.
        /// </summary>
        public static string FixMessage(string message)
        {
            message = Regex.Replace(message, @"(https?://[^\s<]+)", "<a href='$1' target='_blank'>$1</a>");
            return message.Replace("\r\n", "<br />").Replace("\n", "<br />");
        }

        /// <summary>
        /// True when the request comes from a signed-in web user of this session.
        /// </summary>
        public static bool ValidStatus()
        {
            return HttpContext.Current.Session != null && HttpContext.Current.Session["Webuser"] != null;
        }

        /// <summary>
        /// Where the search box sends the user: t is the kind (asset, user, report), s the
        /// user domain, q the text searched.
        /// </summary>
        public static string ProcessSearch(string t, string s, string q)
        {
            if (t == "report")
            {
                return PathPrefix() + "report.aspx?det=" + HttpUtility.UrlEncode(q);
            }
            if (t == "user")
            {
                return PathPrefix() + "user.aspx?username=" + HttpUtility.UrlEncode(q) + "&userdomain=" + HttpUtility.UrlEncode(s);
            }
            DataTable dt = DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetName=@p1 OR IPAddress=@p1", DB.NewDBParameter("@p1", q));
            if (dt.Rows.Count == 1)
            {
                return PathPrefix() + "asset.aspx?AssetID=" + dt.Rows[0]["AssetID"];
            }
            return PathPrefix() + "assets.aspx?search=" + HttpUtility.UrlEncode(q);
        }

        public static List<string[]> ParseCSV(Stream fs)
        {
            List<string[]> rows = new List<string[]>();
            using (TextFieldParser parser = new TextFieldParser(fs))
            {
                parser.SetDelimiters(",", ";");
                parser.HasFieldsEnclosedInQuotes = true;
                while (!parser.EndOfData)
                {
                    rows.Add(parser.ReadFields());
                }
            }
            return rows;
        }

        public static void LogError(string source, string message)
        {
            string folder = HttpContext.Current.Server.MapPath("~/App_Data");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "web_errorlog.txt"), DateTime.Now + " " + source + " : " + message + Environment.NewLine);
        }

        public static string GetWebversion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The web console's version and the highest version a scanning server reports.
        /// </summary>
        public static void GetCurrentVersion(out string webversion, out string serviceversion)
        {
            webversion = GetWebversion();
            serviceversion = Convert.ToString(DB.ExecuteScalar("SELECT MAX(Version) FROM tsysASServers"));
        }

        /// <summary>
        /// "corp.example.com" gives "DC=corp,DC=example,DC=com".
        /// </summary>
        public static string ConvertDNSToADSI(string dnsDomainName)
        {
            return "DC=" + string.Join(",DC=", dnsDomainName.Split('.'));
        }
    }
}
