/*
 * Gathers credential data in one call by filling each ref argument with a query result. Non-global
 * and global credentials come from tsysCredentials, split on GlobalKey. The domain, unique-IP,
 * unique-Windows and IP-range tables hold the links between credentials and their targets.
 * Distinct domain names and IP addresses from those results are appended to two caller-supplied
 * lists. A final union query merges the four link kinds into one ordered table, with an icon name
 * and type label per kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

namespace GARTATRO.CF
{
    public static class Credentials
    {
        /// <summary>
        /// Every DataTable argument is replaced, so its incoming value is ignored. Domains and
        /// UniqueIps are only appended to, keep what they already hold, and must be non-null
        /// whenever matching rows exist.
        /// </summary>
        public static void Load(ref DataTable credentials, ref DataTable globalcredentials, ref DataTable domaincredentials,
                                ref DataTable uniqueipcredentials, ref DataTable uniquewindowscredentials, ref List<string> Domains,
                                ref List<string> UniqueIps, ref DataTable tsysIPRangeCredentials, ref DataTable credentialMappings)
        {
            // The sorting column orders credential types 2, 5, 3, 4, 1 and then by name. A
            // Credtype outside 1 to 5 gets NULL, which SQL Server sorts first in ascending order.
            credentials = DB.ExecuteDataset(@"SELECT CredID, Credname, Username, Credtype, Blank, 
                                            CASE Credtype WHEN 1 THEN 5 WHEN 2 THEN 1 WHEN 3 THEN 3 WHEN 4 THEN 4 WHEN 5 THEN 2 END AS sorting
                                            FROM tsysCredentials WHERE GlobalKey = 0 ORDER BY sorting, Credname");

            // Global entries carry the password columns and Flags, which the non-global list
            // leaves out.
            globalcredentials = DB.ExecuteDataset(@"Select Credname, Username, Password, Credtype, Flags, Password2 FROM TsysCredentials Where GlobalKey = 1 ORDER BY Credtype");

            // Each domain row carries the credential's name and type plus Priority and
            // IsWorkgroup; the DomainName values also feed Domains below.
            domaincredentials = DB.ExecuteDataset(@"SELECT  tsysDomainCredentials.CredID,Credname,Username,Credtype,Priority, IsWorkgroup, DomainName FROM tsysDomainCredentials JOIN  tsysCredentials ON tsysDomainCredentials.CredID = tsysCredentials.CredID");
             
           // Inner joins drop links whose CredID has no matching credential row.
           uniqueipcredentials = DB.ExecuteDataset(@"SELECT     tsysUniqueIPCredentials.IPAddress, tsysUniqueIPCredentials.CredID, tsysUniqueIPCredentials.Priority, tsysCredentials.Credname, tsysCredentials.Username, tsysCredentials.Credtype, tsysCredentials.Blank FROM         tsysUniqueIPCredentials INNER JOIN tsysCredentials ON tsysUniqueIPCredentials.CredID = tsysCredentials.CredID");
         
            uniquewindowscredentials = DB.ExecuteDataset(@"SELECT     tsysUniqueWindowsCredentials.AssetUnique, tsysUniqueWindowsCredentials.CredID,  tsysCredentials.Credname, tsysCredentials.Username, tsysCredentials.Credtype, tsysCredentials.Blank FROM         tsysUniqueWindowsCredentials INNER JOIN tsysCredentials ON tsysUniqueWindowsCredentials.CredID = tsysCredentials.CredID");

            // Taken with all columns and not joined to tsysCredentials, unlike the other link
            // tables.
            tsysIPRangeCredentials = DB.ExecuteDataset(@"select * from tsysIPRangeCredentials");

            // Contains keeps each domain once, so two credentials on the same domain add one
            // entry. The check is case-sensitive, so names that differ only in case are both kept.
            foreach (DataRow row in domaincredentials.Rows)
            {
                string domain = row["DomainName"].ToString();

                if (Domains.Contains(domain) == false)
                    Domains.Add(domain);
            }

            // The DataRow indexer falls back to a case-insensitive column match, so "IpAddress"
            // reads the selected IPAddress column.
            foreach (DataRow row in uniqueipcredentials.Rows)
            {
                string uniqueip = row["IpAddress"].ToString();

                if (UniqueIps.Contains(uniqueip) == false)
                    UniqueIps.Add(uniqueip);

            }

            credentialMappings = DB.ExecuteDataset(@"SELECT * FROM (
                        SELECT icon, type, mapping, CredID, Credname, itemID, Credtype, Priority, firstorder
                        FROM (	
		                    SELECT TOP 100000 'network.png' AS icon, 'IP Address' AS type, tsysUniqueIPCredentials.IPAddress AS mapping, tsysCredentials.CredID, 
                                                    tsysCredentials.Credname, tsysUniqueIPCredentials.IPAddress AS itemID, tsysCredentials.Credtype, tsysUniqueIPCredentials.Priority,
                                                    CAST(SUBSTRING(tsysUniqueIPCredentials.IPAddress, 1, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) - 1) AS INT) 
                                                    + CAST(SUBSTRING(tsysUniqueIPCredentials.IPAddress, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) + 1, CHARINDEX('.', 
                                                    SUBSTRING(tsysUniqueIPCredentials.IPAddress, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) + 1, LEN(tsysUniqueIPCredentials.IPAddress))) - 1) 
                                                    AS INT) AS firstorder
		                    FROM tsysUniqueIPCredentials 
		                    JOIN tsysCredentials ON tsysUniqueIPCredentials.CredID = tsysCredentials.CredID
		                    WHERE tsysUniqueIPCredentials.IPAddress != '' AND tsysUniqueIPCredentials.IPAddress IS NOT NULL
                            UNION ALL
                            SELECT TOP 100000 'network.gif' AS icon, 'IP Range' AS type, tsysIPScanRanges.Ipstart + ' - ' + tsysIPScanRanges.Ipend AS mapping, 
                                                    CASE WHEN tsysIPRangeCredentials.CredID IS NULL THEN 0 ELSE tsysIPRangeCredentials.CredID END AS CredID, tsysCredentials_1.Credname, 
                                                    CONVERT(nvarchar, tsysIPScanRanges.IprangeID) AS itemID, tsysCredentials_1.Credtype, tsysIPRangeCredentials.Priority, 
                                                    CAST(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1) AS INT) AS firstorder
                            FROM tsysIPScanRanges 
		                    LEFT JOIN tsysIPRangeCredentials ON tsysIPRangeCredentials.IPrangeID = tsysIPScanRanges.IprangeID 
		                    LEFT JOIN tsysCredentials AS tsysCredentials_1 ON tsysCredentials_1.CredID = tsysIPRangeCredentials.CredID
		                    WHERE tsysIPScanRanges.Ipstart != '' AND tsysIPScanRanges.Ipstart IS NOT NULL AND tsysIPScanRanges.Ipend != '' AND tsysIPScanRanges.Ipend IS NOT NULL
		                    UNION ALL
		                    SELECT TOP 100000 'evsuccess.png' AS icon, 'Windows Computer' AS type, tsysUniqueWindowsCredentials.AssetUnique AS mapping, tsysCredentials_3.CredID, 
                                                    tsysCredentials_3.Credname, tsysUniqueWindowsCredentials.AssetUnique AS itemID, tsysCredentials_3.Credtype, 0 AS Priority, '' AS firstorder
                            FROM tsysUniqueWindowsCredentials 
		                    JOIN tsysCredentials AS tsysCredentials_3 ON tsysUniqueWindowsCredentials.CredID = tsysCredentials_3.CredID      
                            UNION ALL
                            SELECT TOP 100000 'domain.gif' AS icon, 'Workgroup or Domain' AS type, tsysDomainCredentials.DomainName AS mapping, tsysDomainCredentials.CredID, 
                                                    tsysCredentials_2.Credname, tsysDomainCredentials.DomainName AS itemID, tsysCredentials_2.Credtype, tsysDomainCredentials.Priority, '' AS firstorder
                            FROM tsysDomainCredentials 
		                    JOIN tsysCredentials AS tsysCredentials_2 ON tsysDomainCredentials.CredID = tsysCredentials_2.CredID
                        ) AS X
                    ) results ORDER BY firstorder, mapping,Priority");

        }

    }
}
