/*
 * Load checks website access for the current user, then fills the caller's variables with lookup
 * tables: custom field names, states, asset types and scan servers. The mass-edit notice flag is
 * read from TsysConfig, and multipleScanservers is set only when tsysASServers returns more than
 * one row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Data.Common;

using System.Security.Cryptography;

namespace GARTATRO.WS
{
	public static class Assets
	{
		public static void Load(ref DataTable customTypesTable, 
            ref DataTable states, 
            ref bool showMassEditInfo, 
            ref bool multipleScanservers, 
            ref DataTable assettypes,
            ref DataTable scanservers)
		{
            User.Current().CheckWebsiteAccess();
            
            customTypesTable = DB.ExecuteDataset("SELECT Customname, Displayname, [Type], [Values]  FROM tsysCustomNames ORDER BY Customname ASC");
            states = DB.ExecuteDataset("SELECT * FROM tblState");
            showMassEditInfo = false;
            // If the stored value does not parse as a boolean, the notice is shown.
            if (!bool.TryParse(DB.ExecuteScalar("SELECT MassEditInfo FROM TsysConfig").ToString(), out showMassEditInfo))
            {
                showMassEditInfo = true;
            }

            assettypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC");
            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers");

            multipleScanservers = false;
            if (scanservers.Rows.Count > 1)
            {
                multipleScanservers = true;
            }
		}
	}
}
