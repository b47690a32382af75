/*
 * Fills the data tables that an asset detail page shows, using the asset ID from the request and
 * the asset row already in dsAsset. Which queries run depends on that row. Windows assets add
 * events and SQL Server data, plus Hyper-V links on editions other than Standard250 and
 * Starter100. Manufacturer and SSH fields choose the VMware host and partition queries. Tables
 * whose condition fails are left as the caller passed them. GetTonerImg turns a toner colour
 * number into an image number.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using Microsoft.VisualBasic;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Data;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Linq;
using System.Web.UI.WebControls;
using Encoder = System.Drawing.Imaging.Encoder;
using System.Data.Common;
using GARTATRO;
using System.IO.Compression;

namespace GARTATRO.WS
{
    public static class Asset
    {
        /// <summary>
        /// dsGroups must be non-null, otherwise ArgumentNullException is thrown; its contents are
        /// replaced by the asset's groups. dsAsset must hold at least one row, since every branch
        /// reads Rows[0].
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable dsEvents, ref DataTable dsEvents1Comp, ref DataTable dsGroups, out bool assetDashboard, ref DataTable dsWhichVmwareHost, ref DataTable dsWhichHyperVHost, ref DataTable DsSSHvolumes, ref DataTable dsMacPartition, ref DataTable dsHyperVGuest, ref DataTable dsWarranty, ref DataTable dsSqlServer, ref DataTable dsAsset, ref DataTable dsUps)
        {
            if (dsGroups != null)
            {
                HttpContext context;
                context = (System.Web.HttpContext)System.Web.HttpContext.Current;
                User.Current().CheckWebsiteAccess();
                // The dashboard flag defaults to false and is read from the configuration only for
                // Windows assets. A stored value that does not parse as a boolean also leaves it
                // false.
                assetDashboard = false;

                if (dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Windows.ToString(CultureInfo.InvariantCulture))
                {
                    // Most queries take the asset ID from the request, while the host lookups
                    // below use the AssetID column of dsAsset.
                    dsEvents = DB.ExecuteObject("web50eventsummary",DB.NewDBParameter("@comp", context.Request["AssetID"]));
                    dsEvents1Comp = DB.ExecuteObject("web50getEvent1comp", DB.NewDBParameter("@comp", context.Request["AssetID"]));
                    bool.TryParse(DB.ExecuteScalar("select top 1 assetdashboard from tsysconfig").ToString(), out assetDashboard);


                    if (User.Current().License.Edition != LicenseType.Standard250 && User.Current().License.Edition != LicenseType.Starter100)
                    {
                        if (dsAsset.Rows[0]["Model"].ToString().ToLowerInvariant() == "virtual machine" || dsAsset.Rows[0]["manufacturer"].ToString().ToLowerInvariant() == "microsoft corporation")
                        {
                            // Finds the Hyper-V host by matching the MAC addresses of the host's
                            // guest network adapters with this asset's MAC addresses. hyperid and
                            // hypername identify the host.
                            dsWhichHyperVHost = DB.ExecuteDataset(@"SELECT     tblAssets.AssetID AS hyperid, tblAssets.AssetName AS hypername, tblAssets_1.AssetID, tblAssets_1.AssetName
FROM         tblAssets INNER JOIN
                      tblHyperVGuest ON tblAssets.AssetID = tblHyperVGuest.AssetID INNER JOIN
                      TblHyperVGuestNetwork ON tblHyperVGuest.hypervguestID = TblHyperVGuestNetwork.HyperVGuestID INNER JOIN
                      tblAssetMacAddress ON TblHyperVGuestNetwork.MacAddress = tblAssetMacAddress.Mac INNER JOIN
                      tblAssets AS tblAssets_1 ON tblAssetMacAddress.AssetID = tblAssets_1.AssetID 
WHERE tblAssets_1.AssetID=@assetid", DB.NewDBParameter("@assetid", dsAsset.Rows[0]["AssetID"].ToString()));


                        }
                        dsHyperVGuest = DB.ExecuteObject("web50HyperVguests",DB.NewDBParameter("@assetid", context.Request["AssetID"]));
                    }

                    // The left join keeps SQL Server instances that have no database rows, leaving
                    // their database columns empty.
                    dsSqlServer = DB.ExecuteDataset("SELECT tblSqlServers.sqlServerId, tblSqlServers.dataPath, tblSqlServers.fileVersion, "
                              + "tblSqlServers.displayVersion,tblSqlServers.installPath, tblSqlServers.isWow64, tblSqlServers.language, tblSqlServers.skuName, tblSqlServers.spLevel, tblSqlServers.version, tblSqlServers.serviceName, "
                              + "tblSqlDatabases.dataFilesSizeKb, tblSqlDatabases.logFilesSizeKb, tblSqlDatabases.logFilesUsedSizeKb, tblSqlDatabases.name FROM "
                              + "tblSqlServers LEFT OUTER JOIN tblSqlDatabases ON tblSqlServers.sqlServerId = tblSqlDatabases.sqlServerId "
                              + "WHERE (tblSqlServers.AssetID = @assetid) ORDER BY tblSqlServers.sqlServerId, tblSqlDatabases.name", DB.NewDBParameter("@assetid", context.Request["AssetID"]));
                }


                if (User.Current().License.Edition != LicenseType.Standard250 && User.Current().License.Edition != LicenseType.Starter100 && dsAsset.Rows[0]["Manufacturer"].ToString().ToLowerInvariant().Contains("vmware"))
                {

                    // Matches this asset's MAC addresses with VMware guest network MACs. It
                    // returns the AssetID held by the matching tblVmwareGuest row, with that
                    // asset's name, as vmassetid and vmname.
                    dsWhichVmwareHost = DB.ExecuteDataset(@"SELECT     tblAssets.AssetID, tblAssets.AssetName, tblVmwareGuest.AssetID AS vmassetid, tblAssets_1.AssetName AS vmname
FROM         tblVmwareGuestNetwork right outer JOIN
                      tblVmwareGuest ON tblVmwareGuestNetwork.GuestID = tblVmwareGuest.GuestID INNER JOIN
                      tblAssets INNER JOIN
                      tblAssetMacAddress ON tblAssets.AssetID = tblAssetMacAddress.AssetID ON 
                      tblVmwareGuestNetwork.MacAddress = tblAssetMacAddress.Mac INNER JOIN
                      tblAssets AS tblAssets_1 ON tblVmwareGuest.AssetID = tblAssets_1.AssetID WHERE tblAssets.AssetID=@assetid", DB.NewDBParameter("@assetid", dsAsset.Rows[0]["AssetID"].ToString()));

                }

                // Assets with an SSH server get partition data. Type "13" reads tblMacPartitions
                // below; any other type uses the Linux disk partition procedure.
                if (dsAsset.Rows[0]["sshserver"].ToString() != "" && dsAsset.Rows[0]["Assettype"].ToString() != "13")
                {
                    DsSSHvolumes = DB.ExecuteObject("web50hwlinuxDiskpartition",DB.NewDBParameter("@AssetID", context.Request["AssetID"]));


                }



                if (dsAsset.Rows[0]["sshserver"].ToString() != "" && dsAsset.Rows[0]["Assettype"].ToString() == "13")
                {
                    dsMacPartition = DB.ExecuteDataset("select * from tblMacPartitions where assetid=@assetid", DB.NewDBParameter("@assetid", context.Request["AssetID"]));

                }


                // Groups for this asset

                dsGroups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroup, tblAssetGroups.AssetGroupID FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID WHERE (tblAssetGroupLink.AssetID = @assetid) ORDER BY tblAssetGroups.AssetGroupID", DB.NewDBParameter("@assetid", context.Request["AssetID"]));

                // Only warranties with a recorded LastWarrantySuccess are returned, latest end
                // date first.
                dsWarranty = DB.ExecuteDataset(@"SELECT tblWarranty.PurchaseCountry, tblWarranty.ShipDate, tblWarrantyDetails.WarrantyStartDate, tblWarrantyDetails.WarrantyEndDate,tblWarrantyDetails.ServiceType FROM tblWarranty INNER JOIN tblWarrantyDetails ON tblWarranty.WarrantyId = tblWarrantyDetails.WarrantyId WHERE (NOT (tblWarranty.LastWarrantySuccess IS NULL)) AND (tblWarranty.AssetId = @assetid) ORDER BY tblWarrantyDetails.WarrantyEndDate DESC", DB.NewDBParameter("@assetid", context.Request["AssetID"]));

                dsUps = DB.ExecuteDataset("SELECT UpsSoftwareVersion, AgentSoftwareVersion, BatteryStatus, SecondsOnBattery, EstimatedMinutesRemaining, EstimatedChargeRemaining, BatteryVoltage, BatteryCurrent, BatteryTemperature, AlarmsPresent FROM tblUps WHERE AssetId=@assetid", DB.NewDBParameter("@assetid", context.Request["AssetID"]));
            }
            else
            {
                throw new ArgumentNullException("dsGroups");

            }
        }


        /// <summary>
        /// Returns the colour number as text when it parses and is at most 6. Larger numbers and
        /// unparsable or null input give "1". For example, "4" gives "4" and "9" gives "1".
        /// </summary>
        public static string GetTonerImg(object tonercolornr)
        {
            string retc = "1";

            try
            {

                int c = int.Parse(tonercolornr.ToString());
                if (c > 6)
                {
                    c = 1;
                }
                retc = c.ToString();
            }
            catch
            {
            }
            return retc;

        }


    }
}
