/*
 * Loads the package deployment log for one asset, chosen by the request's AssetID, into the
 * caller's DataTable with the newest entry first.
 */
using System;
using System.Web;
using System.Data;
using GARTATRO.WS;
using System.Data.SqlClient;
using GARTATRO;

namespace GARTATRO.CF
{
    public static class AssetDeployments
    {

        public static void Load(ref System.Data.DataTable deployments)
        {
            DeploymentsInformation(ref deployments);
        }

        /// <summary>
        /// This function lists all information of every package deployment for a specific asset
        /// </summary>
        private static void DeploymentsInformation(ref DataTable deployments)
        {
            HttpContext context = HttpContext.Current;
            // int.Parse throws when AssetID is missing or non-numeric, so no query runs and the
            // table is left unassigned.
            int assetID = int.Parse(context.Request["AssetID"]);
            // The inner join drops log rows whose PackageID has no tsysPackages entry. LastStepID
            // is returned under the name LastStep.
            deployments = DB.ExecuteDataset(@"SELECT p.PackageName, p.PackageID, pl.Success, pl.Errorcode, pl.Errormessage, pl.Added, pl.ServerName, pl.Version, pl.LastStepID AS LastStep, pl.Executor
                                            FROM tsysPackageLogs pl 
                                            JOIN tsysPackages p ON p.PackageID = pl.PackageID
                                            WHERE AssetID = @AssetID ORDER BY pl.Added DESC", DB.NewDBParameter("@AssetID", assetID));
        }

    }
}
