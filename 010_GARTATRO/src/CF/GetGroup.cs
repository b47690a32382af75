/*
 * Builds three asset tables for the group whose ID comes from the request's GID value: its
 * members, assets linked to other groups but not to it, and assets whose only group links have ID
 * 0. The AD computer table is read once and passed to Processing with each list, which appends an
 * OU column.
 */
using System;
using System.Data;
using System.Web;

namespace GARTATRO.CF
{
    public static class GetGroup
    {
        public static void Load(ref DataTable result, ref DataTable excluded, ref DataTable freeAssets)
        {
            string sql = "SELECT AssetID, OU FROM tblADComputers";
            // Read once so all three lists share the same AssetID-to-OU lookup.
            DataTable dtAD = DB.ExecuteDataset(sql);
            sql = "SELECT DISTINCT tsysAssetTypes.AssetTypeIcon16 AS icon, tblAssets.AssetName, tblAssets.AssetID, tblAssets.Domain, tsysAssetTypes.AssetTypename " +
                  "FROM tblAssets, tblAssetGroupLink, tsysAssetTypes WHERE tblAssetGroupLink.AssetGroupID=@groupID AND tblAssetGroupLink.AssetID=tblAssets.AssetID " +
                  "AND tsysAssetTypes.AssetType=tblAssets.AssetType";

            result = DB.ExecuteDataset(sql, DB.NewDBParameter("@groupID", HttpContext.Current.Request["GID"]));
            result = Processing(result, dtAD);

            // The NOT IN subquery drops assets also in the requested group, so an asset linked to
            // both appears only in result.
            sql = "SELECT DISTINCT tsysAssetTypes.AssetTypeIcon16 AS icon, tblAssets.AssetName, tblAssets.AssetID, tblAssets.Domain, tsysAssetTypes.AssetTypename " +
                  "FROM tblAssets, tblAssetGroupLink, tsysAssetTypes WHERE tblAssetGroupLink.AssetGroupID!=@groupID AND tblAssetGroupLink.AssetID=tblAssets.AssetID " +
                  "AND tsysAssetTypes.AssetType=tblAssets.AssetType AND tblAssets.AssetID NOT IN (SELECT tblAssets.AssetID FROM tblAssets, tblAssetGroupLink, tsysAssetTypes " +
                  "WHERE tblAssetGroupLink.AssetGroupID=@groupID AND tblAssetGroupLink.AssetID=tblAssets.AssetID AND tsysAssetTypes.AssetType=tblAssets.AssetType)";
            
            excluded = DB.ExecuteDataset(sql, DB.NewDBParameter("@groupID",HttpContext.Current.Request["GID"]));
            excluded = Processing(excluded, dtAD);

            // The outer join needs at least one link row; the subquery removes assets linked to
            // any nonzero group.
            sql = "SELECT DISTINCT tsysAssetTypes.AssetTypeIcon16 AS icon, tblAssets.AssetName, tblAssets.AssetID, tblAssets.Domain, tsysAssetTypes.AssetTypename " +
                  "FROM tblAssets, tblAssetGroupLink, tsysAssetTypes WHERE tblAssetGroupLink.AssetID=tblAssets.AssetID " +
                  "AND tsysAssetTypes.AssetType=tblAssets.AssetType AND tblAssets.AssetID NOT IN (SELECT tblAssets.AssetID FROM tblAssets, tblAssetGroupLink, tsysAssetTypes " +
                  "WHERE tblAssetGroupLink.AssetGroupID!=0 AND tblAssetGroupLink.AssetID=tblAssets.AssetID AND tsysAssetTypes.AssetType=tblAssets.AssetType)";

            freeAssets = Processing(DB.ExecuteDataset(sql), dtAD);
        }

        /// <summary>
        /// Changes the passed table in place and returns that same table; each row scans dtAD
        /// linearly.
        /// </summary>
        private static DataTable Processing(DataTable result, DataTable dtAD)
        {
            result.Columns.Add("OU", typeof(string));
            for (int i = 0; i < result.Rows.Count; i++)
            {
                // The query aliases the column AssetTypename; DataTable name lookup ignores case.
                // Only "windows" rows, in any case, get an OU looked up.
                if (result.Rows[i]["AssetTypeName"].ToString().ToLower() == "windows")
                {
                    bool exists = false;
                    foreach (DataRow dataRow in dtAD.Rows)
                    {
                        // IDs compare as lowercased strings, so result AssetID 42 matches AD row
                        // 42 and copies its OU, stopping there.
                        if (dataRow["AssetID"].ToString().ToLower() == result.Rows[i]["AssetID"].ToString().ToLower())
                        {
                            result.Rows[i]["OU"] = dataRow["OU"];
                            exists = true;
                            break;
                        }
                    }
                    // Every row ends with an OU value set, empty when no AD row matches.
                    if (!exists)
                    {
                        result.Rows[i]["OU"] = "";
                    }
                }
                else
                {
                    result.Rows[i]["OU"] = "";
                }
            }
            return result;
        }
    }
}
