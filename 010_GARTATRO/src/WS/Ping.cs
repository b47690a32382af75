/*
 * Answers a request with JSON giving the reachability of one asset, looked up by the AssetID
 * request value. It picks a target from the asset row: the IP address for most assets, or the FQDN
 * or asset name for type -1. It sends an ICMP ping with a four-second timeout and retries with the
 * asset name when an FQDN ping fails. An online name-based host can be reported as PingvProAmt,
 * based on the stored AMT DefaultTTL. The PingResult number is written as the Status of a
 * JsonPing.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Data;
using System.Web;
using GARTATRO.WS.Exclude;

namespace GARTATRO.WS
{
    public static class Ping
    {
        /// <summary>
        /// Buffered output is cleared first so the body holds only the JSON, and Response.End at
        /// the end stops any further page output.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            context.Response.Clear();
            context.Response.ContentType = "application/json";

            JsonPing PingStatus = new JsonPing();
            // Write default var integers
            bool useTtl = false;
            // The TTL is kept only for IPv4 replies, since PingReply.Options carries it only for
            // those; the address family check below guards this.
            int defaultTtl = 0;

            // Write default PingResult state
            PingStatus.Status = 0;

            // Initialize default strings
            string HostName = "";
            bool hostisname = false;
            bool hostisfqdn = false;

            // Without an AssetID nothing is pinged and Status stays 0, which is PingNeutral.
            if (context.Request["AssetID"] != null)
            {
                // Initialize ping
                System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();

                // Query database for pingable asset
                string sql = "SELECT tblAssets.IPAddress, tblAssets.Assettype, tblAssets.FQDN, tblAssets.AssetName, tblVproAMT.DefaultTTL, tblVproAMT.HTTPS, tblVproAMT.HTTPVersion,"
                                    + "tblVproAMT.RMCPPingVersion, tblVproAMT.RMCPPingStatus\r\n"
                                    + "                                         FROM  tblAssets LEFT OUTER JOIN tblVproAMT ON tblAssets.AssetID = tblVproAMT.AssetID WHERE (tblAssets.AssetID = @p1)";
                DataTable dt = DB.ExecuteDataset(sql,
                                                  DB.NewDBParameter("@p1", context.Request["AssetID"]));

                // With no matching row HostName stays empty, no ping is sent and the result stays
                // neutral.
                if (dt.Rows.Count > 0)
                {
                    // Assign IP or hostname to HostName depending on asset type
                    if (dt.Rows[0]["assettype"].ToString() != "-1")
                    {
                        HostName = dt.Rows[0]["ipaddress"].ToString();
                    }
                    else
                    {
                        if (dt.Rows[0]["fqdn"].ToString() != "")
                        {
                            hostisname = true;
                            HostName = dt.Rows[0]["fqdn"].ToString();
                            hostisfqdn = true;
                        }
                        else if (dt.Rows[0]["assetname"].ToString() != "")
                            {
                                hostisname = true;
                                HostName = dt.Rows[0]["assetname"].ToString();
                            }
                    }
                }

                // Try ipaddress OR FQDN
                try
                {
                    if (!String.IsNullOrEmpty(HostName))
                    {
                        // A host name is resolved before sending; a resolution failure throws and
                        // lands in the catch below as offline. The call blocks for up to 4000 ms.
                        PingReply reply = pingSender.Send(HostName, 4000);

                        // Comparing the status text to "Success" matches IPStatus.Success.
                        if (reply != null && (reply.Status).ToString() == "Success")
                        {
                            PingStatus.Status = (int)PingResult.PingOnline;

                            if (reply.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                useTtl = true;
                                defaultTtl = reply.Options.Ttl;
                            }
                        }
                        else
                        {
                            PingStatus.Status = (int)PingResult.PingOffline;
                        }
                    }
                }
                // If error occured, we set default Status of ping to offline
                catch
                {
                    PingStatus.Status = (int)PingResult.PingOffline;
                }

                // If pinging the FQDN failed, we retry with the asset name
                if (PingStatus.Status == (int)PingResult.PingOffline)
                {
                    if (hostisfqdn == true)
                    {
                        HostName = dt.Rows[0]["assetname"].ToString();
                        // An empty asset name skips the retry, leaving the result offline.
                        if (!String.IsNullOrEmpty(HostName))
                        {
                            try
                            {
                                PingReply reply = pingSender.Send(HostName, 4000);

                                if (reply != null && (reply.Status).ToString() == "Success")
                                {
                                    PingStatus.Status = (int)PingResult.PingOnline;

                                    if (reply.Address.AddressFamily == AddressFamily.InterNetwork)
                                    {
                                        useTtl = true;
                                        defaultTtl = reply.Options.Ttl;
                                    }
                                }
                                else
                                {
                                    PingStatus.Status = (int)PingResult.PingOffline;
                                }
                            }
                            // Set default ping result to offline if an error occured
                            catch
                            {
                                PingStatus.Status = (int)PingResult.PingOffline;
                            }
                        }
                    }
                }

                // One Ping instance serves both attempts, so it is disposed only after the retry.
                pingSender.Dispose();

                // The vPro check applies only to online name-based hosts. Status becomes
                // PingvProAmt when the reply TTL exceeds the stored DefaultTTL. Example:
                // DefaultTTL 64 with a reply TTL of 128 gives PingvProAmt, while a reply TTL of 64
                // stays PingOnline. A failed conversion leaves the status online.
                if (hostisname == true)
                {
                    // Perform vPro AMT custom setting TTL check
                    if (PingStatus.Status == (int)PingResult.PingOnline)
                    {
                        try
                        {
                            if (!Strings.IsDBNullOrEmpty(dt.Rows[0]["DefaultTTL"]))
                            {
                                if (useTtl && defaultTtl > Convert.ToInt32(dt.Rows[0]["DefaultTTL"]))
                                {
                                    PingStatus.Status = (int)PingResult.PingvProAmt;
                                }
                            }
                        }
                        catch
                        {
                            
                        }
                    }
                }
            }

            context.Response.Write(JSONHelper.ToJSON(PingStatus));
            context.Response.End();
        }

        /// <summary>
        /// The values run 0 to 3 in this order and are sent as plain integers, so reordering them
        /// changes the JSON clients receive; PingNeutral (0) matches the default Status.
        /// </summary>
        public enum PingResult
        {
            PingNeutral,
            PingOnline,
            PingOffline,
            PingvProAmt
        }
    }
}
