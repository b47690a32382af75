/*
 * Fills the caller's DataTables for the asset group screen. It loads all IP locations plus three
 * group lists, split by the Builtin and dynamic flags, each with a member count. The
 * single-argument overload loads only the IP locations.
 */
using System.Linq;
using System.Web;
using System.Data;

namespace GARTATRO.CF
{
    public static class AssetGroups
    {
        public static void Load(ref System.Data.DataTable iprangeLocations, ref System.Data.DataTable assetgroups,ref System.Data.DataTable assetstandardgroups,ref System.Data.DataTable assetgroupsDynamic)
        {
            iprangeLocations = DB.ExecuteDataset("Select * from tsysIPLocations");
            // Non-builtin static groups. The LEFT JOIN with a count of the link column gives 0 for
            // a group with no members. Grouping on the link ID as well still yields one row per
            // group, since that ID equals the group ID or is null.
            assetgroups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, count(tblAssetGroupLink.AssetGroupID) AS NumberOfAssets
                    FROM tblAssetGroups
                    LEFT JOIN  tblAssetGroupLink
                    ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID 
                    WHERE (tblAssetGroups.Builtin <> 1 and dynamic <> 1)
                    GROUP BY tblAssetGroups.AssetGroup, tblAssetGroupLink.AssetGroupID,tblAssetGroups.AssetGroupID ORDER BY AssetGroup ASC ");

            // Same shape, for non-builtin groups whose dynamic flag is 1.
            assetgroupsDynamic = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, count(tblAssetGroupLink.AssetGroupID) AS NumberOfAssets
                  FROM tblAssetGroups 
                  LEFT JOIN tblAssetGroupLink 
                  ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID 
                  WHERE (tblAssetGroups.Builtin <> 1 and dynamic = 1) 
                  GROUP BY tblAssetGroups.AssetGroup, tblAssetGroupLink.AssetGroupID,tblAssetGroups.AssetGroupID ORDER BY AssetGroup ASC");

            // Builtin groups regardless of the dynamic flag. There is no ORDER BY, so row order is
            // left to the database.
            assetstandardgroups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, count(tblAssetGroupLink.AssetGroupID) AS NumberOfAssets 
                    FROM tblAssetGroups 
                    LEFT JOIN tblAssetGroupLink 
                    ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID 
                    WHERE (tblAssetGroups.Builtin = 1) 
                    GROUP BY tblAssetGroups.AssetGroup, tblAssetGroupLink.AssetGroupID,tblAssetGroups.AssetGroupID");
            
        }

        public static void Load(ref System.Data.DataTable iprangeLocations)
        {
            iprangeLocations = DB.ExecuteDataset("Select * from tsysIPLocations");
        }
    }
}
