/*
 * Gathers everything an asset detail or asset edit page shows for one asset, which the AssetID
 * request value picks, and hands it back through the ref and out parameters of Init. Init reads
 * the current HttpContext, rejects a non-numeric AssetID, and loads the main asset row. When that
 * row is missing, it redirects to the merged asset or to a not-found page. Otherwise it fills
 * counts, cached action and custom-name tables, tables chosen by asset type and page (network,
 * SNMP, VMware, printer, scan exclusions) and relation tables. Some lookups live in Application
 * state under "actionpath", "DsBasic", "DsAdvanced" and "DsCustomNames", so later requests reuse
 * them instead of querying again.
 */
namespace GARTATRO.WS
{
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Data;
  using System.Linq;
  using System.DirectoryServices.AccountManagement;

  /// <summary>
  /// Holds a single static entry point and no state of its own; the only state kept between calls
  /// is what Init stores in Application state.
  /// </summary>
  public static class AssetMaster
  {
    /// <summary>
    /// Callers pass their page fields by ref, so a table that a branch does not load keeps whatever
    /// value the caller gave it. The out parameters dsCustomNames, newasset, currentpage and
    /// assetimage are assigned on every path, including the branch with no AssetID.
    /// </summary>
    public static void Init(object sender, EventArgs e, ref string actionpath, ref DataTable dsActiveDirectory, ref DataTable dsAdvanced,
    ref DataTable dsAsset, ref DataTable dsAssetVendor, ref DataTable dsBasic, out DataTable dsCustomNames, ref DataTable dsDiskspace, ref DataTable dsErrors, ref DataTable dsToners,
    ref DataTable dsWindowsNetwork, ref DataTable dsOnlyIpAndMac, ref DataTable dsSNMPInterfaces, ref DataTable dsVmwareInfo, ref DataTable dsVmwareDisk, ref DataTable dsVmwareNetwork, ref DataTable dsVmwareGuest, ref DataTable dsDoNotScan,
    ref bool hasErrors, ref bool editing, out bool newasset, out string currentpage, ref ContentPlaceHolder assethead, ref DataTable dsSNMPInterfaces2, out string assetimage, ref DataTable dsLinuxNetwork,
    ref DataTable dsAssetRelationsChildren, ref DataTable dsAssetRelationsParents, ref DataTable dsUserRelations, ref DataTable location, ref DataTable coordinates, ref Boolean IsVistaOrLater, ref string relationoffset, ref DataTable combinedrelations, ref DataTable dsMacintoshNetwork,
    ref int docsCount, ref int commentCount, ref int deploymentCount, ref DataTable dsDomainExclude, ref DataTable dsTypeExclude, ref Boolean vproenabled, ref string vprourl, ref string vproversion)
    {
      // Needs the current handler to be a Page; a non-page handler makes this cast throw. The page
      // is used only to set the header title.
      Page currentpage1 = (Page)HttpContext.Current.Handler;
      HttpContext context = HttpContext.Current;
      var tempAssetId = 0;

      assetimage = string.Empty;
      // Compiled ASP.NET page classes are named like "ASP.asset_aspx", so after lowercasing, the
      // later comparisons with "asp.asset_aspx" and "asp.editasset_aspx" tell which page is being
      // served.
      currentpage = assethead.Page.GetType().FullName.ToLowerInvariant();
      // Despite its name, this receives the major OS version parsed from OScode further down and
      // is not used as an asset id.
      int assetId = 0;
      // A missing AssetID passes, because TryParse fails but the null check stops the throw; then
      // tempAssetId stays 0. "12" passes with tempAssetId 12, and "12a" throws.
      if (!int.TryParse(context.Request["AssetID"], out tempAssetId) && context.Request["AssetID"] != null)
      {
        // AssetID parameter is not valid
        throw new Exception("Invalid AssetID detected");
      }

      // Only ever sets editing to true, so on other pages the caller's existing value is kept.
      if (currentpage == "asp.editasset_aspx")
      {
        editing = true;
      }
      // vproenabled is reset on every call, but vprourl and vproversion keep the caller's values
      // unless a vPro row sets them.
      vproenabled = false;
      // True only when "new" is exactly "1"; a missing value or any other text gives false.
      newasset = context.Request["new"] == "1";
        if (context.Request["AssetID"] != null)
        {
          // The raw AssetID text is passed as the parameter, not the parsed number. The INNER
          // JOINs to tblState, tblAssetCustom and tsysAssetTypes mean an asset without a row in
          // any of them comes back empty and is treated as not found. AllLocations maps IPNumeric
          // into the StartIP..EndIP range of tsysIPLocations, and a missing vendor logo falls back
          // to 'space.gif'.
          dsAsset = DB.ExecuteDataset(
              "SELECT tblAssets.ipaddress, tblAssetCustom.LockSystemSKU, tblAssetCustom.SystemSKU, tblAssets.OScode,tblAssets.FQDN, tblAssets.Description, tblAssets.Uptime, tblOperatingsystem.Caption AS OS, tblAssets.SP, tblAssets.Memory, tblAssets.Processor AS [Processor type], tblAssets.NrProcessors AS Processors, tblAssets.Domain, tblAssets.IPAddress AS [IP Address], tblAssets.FQDN, tblAssets.Firstseen AS [First seen], tblAssets.Lastseen, tblAssets.Userdomain, tblAssets.Username, tblADusers.Displayname, tblAssets.AssetName, COALESCE (tsysvendorlogos.logo, N'space.gif') AS Vendorlogo, tblAssets.Scanserver, tblComputersystem.SystemType, tblAssets.Lasttried, AllLocations.IPLocation, tblAssets.Assettype, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.AssetTypeIcon48, tblAssets.Mac, tblAssets.AssetUnique, tblAssets.LastSaved, tblAssetCustom.CustID, tblAssetCustom.AssetID, tblAssetCustom.State, tblAssetCustom.PurchaseDate, tblAssetCustom.Warrantydate, tblAssetCustom.LastPatched, tblAssetCustom.SystemSKU, tblAssetCustom.LastFullbackup, tblAssetCustom.LastFullimage, tblAssetCustom.OrderNumber, tblAssetCustom.Comments, tblAssetCustom.Location, tblAssetCustom.LocationLock, tblAssetCustom.Building, tblAssetCustom.Department, tblAssetCustom.Branchoffice, tblAssetCustom.BarCode, tblAssetCustom.Manufacturer, tblAssetCustom.ManufacturerLock, tblAssetCustom.Contact, tblAssetCustom.ContactLock, tblAssetCustom.Model, tblAssetCustom.ModelLock, tblAssetCustom.HTTPTitle, tblAssetCustom.HttpServer, tblAssetCustom.HttpsServer, tblAssetCustom.SnmpOID, tblAssetCustom.SMTPheader, tblAssetCustom.FTPheader, tblAssetCustom.Lastchanged, tblAssetCustom.Serialnumber, tblAssetCustom.SerialnumberLock, tblAssetCustom.Printedpages, tblAssetCustom.Printerstatus, tblAssetCustom.Custom1, tblAssetCustom.Custom2, tblAssetCustom.Custom3, tblAssetCustom.Custom4, tblAssetCustom.Custom5, tblAssetCustom.Custom6, tblAssetCustom.Custom7, tblAssetCustom.Custom8, tblAssetCustom.Custom9, tblAssetCustom.Custom10, tblAssetCustom.Custom11, tblAssetCustom.Custom12, tblAssetCustom.Custom13, tblAssetCustom.Custom14, tblAssetCustom.Custom15, tblAssetCustom.Custom16, tblAssetCustom.Custom17, tblAssetCustom.Custom18, tblAssetCustom.Custom19, tblAssetCustom.Custom20, tblAssetCustom.DNSName,tblAssetCustom.PurchaseDateLock, tblAssetCustom.WarrantyDateLock, tblAssetCustom.SSHServer, tblState.Statename, tblAssets.AssetNameLock, tblAssets.AssetTypeLock, tblAssets.Descriptionlock, tblLinuxSystem.OSRelease, tblMacOSInfo.SystemVersion, tblAssetCustom.PreventCleanup FROM         tblState INNER JOIN tblAssetCustom ON tblState.State = tblAssetCustom.State INNER JOIN tsysAssetTypes INNER JOIN tblAssets INNER JOIN (SELECT     tblAssets_1.AssetID, tsysIPLocations.IPLocation FROM          tblAssets AS tblAssets_1 LEFT OUTER JOIN tsysIPLocations ON tblAssets_1.IPNumeric >= tsysIPLocations.StartIP AND tblAssets_1.IPNumeric <= tsysIPLocations.EndIP) AS AllLocations ON tblAssets.AssetID = AllLocations.AssetID ON tsysAssetTypes.AssetType = tblAssets.Assettype ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tblMacOSInfo ON tblAssets.AssetID = tblMacOSInfo.AssetID LEFT OUTER JOIN tblLinuxSystem ON tblAssets.AssetID = tblLinuxSystem.AssetID LEFT OUTER JOIN tsysvendorlogos ON tblAssetCustom.Manufacturer = tsysvendorlogos.Vendor LEFT OUTER JOIN tblComputersystem ON tblAssets.AssetID = tblComputersystem.AssetID LEFT OUTER JOIN tblADusers ON tblAssets.Userdomain = tblADusers.Userdomain AND tblAssets.Username = tblADusers.Username LEFT OUTER JOIN tblOperatingsystem ON tblAssets.AssetID = tblOperatingsystem.AssetID WHERE     (tblAssets.AssetID = @assetid)",
              DB.NewDBParameter("@assetid", context.Request["AssetID"])
              );
          // An empty result means the id may belong to an asset that was merged into another one.
          if (dsAsset.Rows.Count == 0)
          {
            // Looks up the merge link by the parsed tempAssetId. Despite its name, oldAssetimage
            // holds the NewAssetID value.
            object oldAssetimage = DB.ExecuteScalar(
                "SELECT NewAssetID FROM tblAssetMergeLinks WHERE OldAssetID=@OldAssetID",
                DB.NewDBParameter("@OldAssetID", tempAssetId)
                );

            // A null result maps to 0, which means no merge target.
            var newId = oldAssetimage == null ? 0 : int.Parse(oldAssetimage.ToString());
            // Response.Redirect with a single argument ends the response, so the not-found
            // redirect below is reached only when there is no merge target. Example: old id 15
            // merged into 42 leads to asset.aspx?AssetID=42.
            if (newId != 0)
            {
              //redirect to new assetid
              context.Response.Redirect("~/asset.aspx?AssetID=" + newId);
            }
            context.Response.Redirect("~/AssetNotFound.aspx");
          }

          // Only the row counts of these three queries are kept; the rows themselves are dropped.
          docsCount = DB.ExecuteDataset("SELECT * FROM tblAssetDocs where assetid=@assetid order by docname asc", DB.NewDBParameter("@assetid", context.Request["AssetID"])).Rows.Count;
          commentCount =
              DB.ExecuteDataset(
                  "SELECT * FROM tblAssetComments where assetid=@assetid order by commentid desc",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])).Rows.Count;
          // The join to tsysPackages means log rows whose package row no longer exists are not
          // counted.
          deploymentCount =
            DB.ExecuteDataset(
              "SELECT * FROM tsysPackageLogs pl JOIN tsysPackages p ON p.PackageID = pl.PackageID WHERE assetid = @assetid",
              DB.NewDBParameter("@assetid", context.Request["AssetID"])).Rows.Count;
          // Reset first, so an empty OScode or an exception while parsing leaves it false.
          IsVistaOrLater = false;
          try
          {
            if (dsAsset.Rows[0]["OScode"].ToString().Length > 0)
            {
              // Takes the text before the first dot as the major version. Example: "6.1.7601"
              // gives 6, so the result is true; "5.1" gives 5, so it is false; "abc" fails
              // TryParse, so it is false.
              IsVistaOrLater = int.TryParse((dsAsset.Rows[0]["OScode"].ToString().Split('.')[0]), out assetId) && assetId > 5;
            }
          }
          catch (Exception) { }

          // The action path is cached for the whole application only when it is non-empty; an
          // empty path is read from TsysConfig again on every request.
          if (context.Application["actionpath"] == null)
          {
            DataTable actiondir = DB.ExecuteDataset("SELECT TOP 1 Actionpath FROM TsysConfig");
            actionpath = actiondir.Rows[0]["actionpath"].ToString();
            if (actionpath != "")
            {
              // Appends a backslash unless Strings.Right(actionpath, 1) returns a backslash or a
              // double quote. Example: "\\srv\actions" becomes "\\srv\actions\", so callers can
              // append file names directly.
              if (Strings.Right(actionpath, 1) != "\\" && Strings.Right(actionpath, 1) != "\"") { actionpath = actionpath + @"\"; }
              context.Application["actionpath"] = actionpath;
            }
          }
          else
          {
            actionpath = context.Application["actionpath"].ToString();
          }

          // Enabled actions whose Advanced flag is NULL or 0, in sortorder. After the first load,
          // every request gets the same cached DataTable instance, so changes a caller makes to it
          // are seen by all later requests.
          if (context.Application["DsBasic"] == null)
          {
            dsBasic = DB.ExecuteDataset("SELECT     Description, Action, Icon, confirmation,ishyperlink   FROM         tsysactions   WHERE     (enabled = 1) AND (Advanced IS NULL OR  Advanced = 0)   ORDER BY sortorder");
            context.Application["DsBasic"] = dsBasic;
          }
          else
          {
            dsBasic = (DataTable)context.Application["DsBasic"];
          }

          // Same caching as the basic actions, but only actions with Advanced = 1, so each enabled
          // action falls in at most one of the two lists.
          if (context.Application["DsAdvanced"] == null)
          {
            dsAdvanced = DB.ExecuteDataset("SELECT Description, Action, Icon, confirmation,ishyperlink   FROM  tsysactions   WHERE     (enabled = 1) AND (Advanced = 1)   ORDER BY sortorder");
            context.Application["DsAdvanced"] = dsAdvanced;
          }
          else
          {
            dsAdvanced = (DataTable)context.Application["DsAdvanced"];
          }

          // Custom names use the same Application key as the branch without an AssetID, so
          // whichever branch runs first fills the cache for both.
          if (context.Application["DsCustomNames"] == null)
          {
            dsCustomNames = DB.ExecuteDataset("select * from tsyscustomnames order by customname");
            context.Application["DsCustomNames"] = dsCustomNames;
          }
          else
          {
            dsCustomNames = (DataTable)context.Application["DsCustomNames"];
          }

          // Runs only when the main query returned the asset, because the empty case redirected
          // above.
          if (dsAsset.Rows.Count > 0)
          {
            currentpage1.Header.Title = dsAsset.Rows[0]["Assetname"].ToString();
            assetimage = dsAsset.Rows[0]["AssettypeIcon16"].ToString();
            if (currentpage == "asp.asset_aspx")
            {
              // The vendor link is loaded only on the asset view page, keyed by the Manufacturer
              // text.
              dsAssetVendor = DB.ExecuteObject("web50getassetlink", DB.NewDBParameter("@vendor", dsAsset.Rows[0]["Manufacturer"].ToString()));
            }

            // hasErrors is set on both paths, so it always reflects the current asset's error
            // rows.
            dsErrors = DB.ExecuteObject("web50errors", DB.NewDBParameter("@AssetID", context.Request["AssetID"]));
            if (dsErrors.Rows.Count > 0)
            {
              hasErrors = true;
            }
            else
            {
              hasErrors = false;
            }

            // Assettype is compared as text with the enum value formatted in invariant culture, so
            // the comparison does not depend on the server's culture.
            if (dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Windows.ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
              // The stored assetname is the LIKE pattern and the asset's own name is the value
              // tested, so a stored entry can use wildcards. Example: a stored "PC-%" matches
              // asset "PC-042" on the same scan server. Surrounding spaces in the stored entry are
              // trimmed first.
              dsDoNotScan = DB.ExecuteDataset(
                  "select * from TsysDonotscan where @assetname like RTRIM(LTRIM(assetname)) AND ServerName = @sn",
                  DB.NewDBParameter("@assetname", dsAsset.Rows[0]["assetname"].ToString()),
                  DB.NewDBParameter("@sn", dsAsset.Rows[0]["Scanserver"].ToString())
                  );

              if (currentpage == "asp.asset_aspx")
              {
                // Lists enabled adapters that have an IP address and joins each adapter's MAC to
                // the switch ports where that MAC was seen. One adapter can produce several rows,
                // and within each adapter description the newest LastSeen comes first.
                dsWindowsNetwork = DB.ExecuteDataset(
                    @"SELECT     tblNetwork.DefaultIPGateway, tblNetwork.Description, tblNetwork.IPAddress, tblNetwork.IPSubnet, tblNetwork.MACaddress, tblAssets.AssetID AS SwitchAssetID, 
                      tblAssets.AssetName AS switchassetname, tblSNMPAssetMac.IfIndex, tblSNMPInfo.Portname, tblSNMPInfo.ifDescription,tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                FROM tblSNMPInfo RIGHT OUTER JOIN
                                tblSNMPAssetMac ON tblSNMPInfo.AssetID = tblSNMPAssetMac.AssetID AND tblSNMPInfo.IfIndex = tblSNMPAssetMac.IfIndex LEFT OUTER JOIN
                                tblAssets ON tblSNMPAssetMac.AssetID = tblAssets.AssetID RIGHT OUTER JOIN
                                tblNetwork ON tblSNMPAssetMac.AssetMacAddress = tblNetwork.MACaddress
                                WHERE (NOT (tblNetwork.IPAddress IS NULL)) AND (tblNetwork.IPEnabled = 1) AND (tblNetwork.AssetID = @assetid)
ORDER BY tblNetwork.Description, tblSNMPAssetMac.LastSeen DESC",
                    DB.NewDBParameter("@assetid", context.Request["AssetID"])
                    );

                // Active Directory data and disk space are loaded with the request AssetID passed
                // as @comp.
                dsActiveDirectory = DB.ExecuteObject("Web50GetAD", DB.NewDBParameter("@comp", context.Request["AssetID"]));

                dsDiskspace = DB.ExecuteObject("web50getdiskspace", DB.NewDBParameter("@comp", context.Request["AssetID"]));

                // Without any Windows adapter rows, this falls back to the asset's own IP and Mac
                // from tblAssets. Assets with a NULL or empty Mac yield no rows.
                if (dsWindowsNetwork.Rows.Count == 0)
                {
                  dsOnlyIpAndMac = DB.ExecuteDataset(
                      @"SELECT tblAssets.IPAddress, COALESCE (tblAssets.Mac, '') AS Mac, tblSNMPAssetMac.IfIndex, tblAssets_1.AssetID AS Switchassetid, 
                      tblAssets_1.AssetName AS switchassetname, tblSNMPInfo.Portname, tblSNMPInfo.IfDescription,tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                 FROM tblSNMPAssetMac LEFT OUTER JOIN
                                                 tblAssets AS tblAssets_1 ON tblSNMPAssetMac.AssetID = tblAssets_1.AssetID RIGHT OUTER JOIN
                                                 tblAssets ON tblSNMPAssetMac.AssetMacAddress = tblAssets.Mac LEFT OUTER JOIN
                                                 tblSNMPInfo ON tblAssets_1.AssetID = tblSNMPInfo.AssetID AND tblSNMPInfo.IfIndex = tblSNMPAssetMac.IfIndex
WHERE     (COALESCE (tblAssets.Mac, '') <> '') AND (tblAssets.AssetID = @assetid) ORDER BY tblSNMPInfo.IfDescription, tblSNMPAssetMac.LastSeen DESC",
                      DB.NewDBParameter("@assetid", context.Request["AssetID"])
                      );
                }

   
              }
              
              // vPro data is loaded for Windows assets on every page type, keyed by the assetid of
              // the loaded row rather than by the request value.
              var dtVpro = DB.ExecuteDataset("select * from tblVproAMT where assetid=@assetid",
                DB.NewDBParameter("@assetid", dsAsset.Rows[0]["assetid"].ToString()));
              
              if (dtVpro.Rows.Count > 0) {
                // HTTPVersion takes precedence over RMCPPingVersion; for both, DBNull and an empty
                // string count as absent, and vproenabled stays false if both are absent.
                if(dtVpro.Rows[0]["HTTPVersion"] != DBNull.Value && dtVpro.Rows[0]["HTTPVersion"].ToString() != "")
                {
                  vproversion = dtVpro.Rows[0]["HTTPVersion"].ToString();
                  vproenabled = true;
                } else if (dtVpro.Rows[0]["RMCPPingVersion"] != DBNull.Value && dtVpro.Rows[0]["RMCPPingVersion"].ToString() != "")
                {
                  vproversion = dtVpro.Rows[0]["RMCPPingVersion"].ToString();
                  vproenabled = true;
                }

                if (vproenabled && dsAsset.Rows[0]["IP Address"] != DBNull.Value)
                {
                  vprourl = ((bool)dtVpro.Rows[0]["HTTPS"] ? "https://" + (string)dsAsset.Rows[0]["IP Address"] + ":16993" : "http://" + (string)dsAsset.Rows[0]["IP Address"] + ":16992");
                }
              }
            }
            else if (currentpage == "asp.asset_aspx")
            {
              // One row per interface of this asset (tblSNMPInfo_1), ordered by IfIndex, with its
              // type name, the MACs learned on it and any other switch port where its own MAC was
              // seen. ifName and ifAlias prefer that remote port's values over the local ones.
              dsSNMPInterfaces = DB.ExecuteDataset(
                  @"SELECT tblSNMPIfTypes.IfTypename, tblSNMPAssetMac.AssetMacAddress, tblSNMPAssetMac_1.IfIndex AS SwitchIfIndex, tblAssets_2.AssetName AS SwitchAssetname, 
                                               tblAssets_2.AssetID AS Switchassetid, tblSNMPInfo_1.IfIndex, tblSNMPInfo_1.Portname, tblSNMPInfo_1.IfDescription, tblSNMPInfo_1.IfType, tblSNMPInfo_1.Uplink, 
                                               tblSNMPInfo_1.IfMTU, tblSNMPInfo_1.IfSpeed, tblSNMPInfo_1.IfIPAddress, tblSNMPInfo_1.IfMask, tblSNMPInfo_1.IfMacaddress, tblSNMPInfo_1.IfAdminstatus, 
                                               tblSNMPInfo_1.IfOperstatus, tblSNMPAssetMac.LastSeen, tblSNMPInfo_1.Vlan, tblSNMPInfo.IfDescription AS descriptionpn, 
                                               coalesce(tblSNMPInfo.ifName, tblSNMPInfo_1.ifName) as ifName, coalesce(tblSNMPInfo.ifAlias, tblSNMPInfo_1.ifAlias) as ifAlias
                                               FROM tblSNMPIfTypes RIGHT OUTER JOIN
                                               tblSNMPAssetMac AS tblSNMPAssetMac_1 INNER JOIN
                                               tblSNMPInfo ON tblSNMPAssetMac_1.IfIndex = tblSNMPInfo.IfIndex AND tblSNMPAssetMac_1.AssetID = tblSNMPInfo.AssetID LEFT OUTER JOIN
                                               tblAssets AS tblAssets_2 ON tblSNMPAssetMac_1.AssetID = tblAssets_2.AssetID RIGHT OUTER JOIN
                                               tblSNMPInfo AS tblSNMPInfo_1 ON tblSNMPAssetMac_1.AssetMacAddress = tblSNMPInfo_1.IfMacaddress ON 
                                               tblSNMPIfTypes.IfType = tblSNMPInfo_1.IfType LEFT OUTER JOIN
                                               tblSNMPAssetMac ON tblSNMPInfo_1.IfIndex = tblSNMPAssetMac.IfIndex AND tblSNMPInfo_1.AssetID = tblSNMPAssetMac.AssetID
                                               WHERE (tblSNMPInfo_1.AssetID = @assetid)
                                               ORDER BY tblSNMPInfo_1.IfIndex",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])
                  );

              // Maps MACs seen on this asset's ports to known assets through tblAssetMacAddress.
              // The final INNER JOIN to tsysAssetTypes drops MACs that match no asset, even though
              // the earlier joins are outer joins.
              dsSNMPInterfaces2 = DB.ExecuteDataset(
                  @"SELECT tblAssets.AssetID AS deviceassetid, tblAssets.AssetName AS deviceassetname, tblAssets.Assettype AS deviceassettype, 
                                                tsysAssetTypes.AssetTypeIcon16 AS deviceAssetTypeIcon16, tsysAssetTypes.AssetTypeIcon10 AS deviceAssetTypeIcon10, tblSNMPAssetMac.AssetMacAddress, 
                                                tblSNMPAssetMac.AssetID, tblSNMPAssetMac.IfIndex
                                                FROM tblSNMPAssetMac LEFT OUTER JOIN
                                                tblAssetMacAddress ON tblAssetMacAddress.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                tblAssets ON tblAssetMacAddress.AssetID = tblAssets.AssetID INNER JOIN
                                                tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                                                WHERE (tblSNMPAssetMac.AssetID = @assetid) ORDER BY tblSNMPAssetMac.IfIndex ASC",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])
                  );

              // Toner rows are loaded only for printers, ordered by tonernr.
              if (dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Printer.ToString(System.Globalization.CultureInfo.InvariantCulture))
              {
                dsToners = DB.ExecuteDataset("select * from tblcustdevprinter where assetid=@assetid order by tonernr", DB.NewDBParameter("@assetid", context.Request["AssetID"]));
              }

              // VMware tables need both a licence edition other than Undefined and Standard250 and
              // the Vmwareserver asset type; otherwise they keep the caller's values.
              if (User.Current().License.Edition != LicenseType.Undefined && User.Current().License.Edition != LicenseType.Standard250
                  && dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Vmwareserver.ToString(System.Globalization.CultureInfo.InvariantCulture))
              {
                dsVmwareInfo = DB.ExecuteDataset("select * from tblvmwareinfo where assetid=@assetid", DB.NewDBParameter("@assetid", context.Request["AssetID"]));

                dsVmwareDisk = DB.ExecuteDataset("select * from tblvmwaredisk where assetid=@assetid", DB.NewDBParameter("@assetid", context.Request["AssetID"]));

                // Lists host network entries with the switch port where each MAC was seen, newest
                // LastSeen first within each name.
                dsVmwareNetwork = DB.ExecuteDataset(
                    @"SELECT tblSNMPAssetMac.IfIndex, tblAssets.AssetID AS Switchassetid, tblAssets.AssetName AS switchassetname, tblVmwareNetwork.MAC, 
                      tblVmwareNetwork.IPAddress, tblVmwareNetwork.Subnet, tblVmwareNetwork.Name, tblSNMPInfo.Portname, tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                                        FROM tblVmwareNetwork 
                                                                        LEFT OUTER JOIN tblSNMPAssetMac ON tblVmwareNetwork.MAC = tblSNMPAssetMac.AssetMacAddress
                                                                        LEFT OUTER JOIN tblAssets
                                                                        LEFT OUTER JOIN tblSNMPInfo 
                                                                        ON tblAssets.AssetID = tblSNMPInfo.AssetID  
                                                                        ON tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex AND tblSNMPAssetMac.AssetID = tblAssets.AssetID 
WHERE     (tblVmwareNetwork.AssetID = @assetid) ORDER BY tblVmwareNetwork.Name, tblSNMPAssetMac.LastSeen DESC",
                    DB.NewDBParameter("@assetid", context.Request["AssetID"])
                    );

                // show is 0 for a row that matched no asset when its guest has more than one MAC;
                // otherwise it is 1. DISTINCT collapses rows that are identical, for example two
                // unmatched MACs of the same guest.
                dsVmwareGuest = DB.ExecuteDataset(
                    @"SELECT DISTINCT tblVmwareGuest.Name, tblVmwareGuest.Memory, tblVmwareGuest.IsRunning, tblVmwareGuest.ToolsRunningStatus, 
                                                                        tblVmwareGuest.ToolsVersion, tblVmwareGuest.ToolsVersionStatus, tblVmwareGuest.ToolsStatus, tblAssets.AssetID AS GuestAssetID, 
                                                                        tsysAssetTypes.AssetTypeIcon16, tblAssets.Description, tblAssets.Domain, tblVmwareGuest.GuestID, 
                                                                        CASE WHEN GGG.cnt > 1 AND tblAssets.AssetID IS NULL THEN 0 ELSE 1 END AS show FROM tblVmwareGuest LEFT OUTER JOIN
                                                                        tblVmwareGuestNetwork LEFT OUTER JOIN
                                                                        tblAssetMacAddress ON tblVmwareGuestNetwork.MacAddress = tblAssetMacAddress.Mac LEFT OUTER JOIN
                                                                        tsysAssetTypes RIGHT OUTER JOIN
                                                                        tblAssets ON tsysAssetTypes.AssetType = tblAssets.Assettype ON tblAssetMacAddress.AssetID = tblAssets.AssetID ON 
                                                                        tblVmwareGuest.GuestID = tblVmwareGuestNetwork.GuestID LEFT OUTER JOIN
                                                                            (SELECT     COUNT(MacAddress) AS cnt, GuestID
                                                                            FROM          tblVmwareGuestNetwork AS tblVmwareGuestNetwork_1
                                                                            GROUP BY GuestID) AS GGG ON GGG.GuestID = tblVmwareGuestNetwork.GuestID
                                                                        WHERE     (tblVmwareGuest.AssetID = @assetid)
                                                                        ORDER BY tblVmwareGuest.Name",
                    DB.NewDBParameter("@assetid", context.Request["AssetID"])
                    );

                // Compares only neighbouring rows, so it relies on the ORDER BY Name keeping each
                // guest's rows together.
                for (var i = 0; i < dsVmwareGuest.Rows.Count; i++)
                {
                  if (dsVmwareGuest.Rows[i]["show"].ToString() == "0")
                  {
                    if (i == 0 || dsVmwareGuest.Rows[i]["GuestID"].ToString() != dsVmwareGuest.Rows[i - 1]["GuestID"].ToString())
                    {
                      // A show-0 row is set back to 1 when it is the only row for its GuestID.
                      // Example: a guest with two unmatched MACs collapses to one row with show 0,
                      // and this restores it so the guest still appears. A guest with one matched
                      // and one unmatched MAC keeps the unmatched row hidden.
                      if (i + 1 >= dsVmwareGuest.Rows.Count ||
                          dsVmwareGuest.Rows[i]["GuestID"].ToString() != dsVmwareGuest.Rows[i + 1]["GuestID"].ToString())
                      {
                        dsVmwareGuest.Rows[i]["show"] = 1;
                      }
                    }
                  }
                }
              }

              if (dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Linux.ToString(System.Globalization.CultureInfo.InvariantCulture) ||
                  dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Unix.ToString(System.Globalization.CultureInfo.InvariantCulture))
              {
                dsLinuxNetwork = DB.ExecuteDataset(
                    @"SELECT tblLinuxNetworkDetection.Name, tblLinuxNetworkDetection.Ipv4 + CASE WHEN tblLinuxNetworkDetection.Ipv6 IS NULL 
                                                 THEN '' ELSE ' . ' + tblLinuxNetworkDetection.Ipv6 END AS ipaddress, tblLinuxNetworkDetection.Subnetmask, tblLinuxNetworkDetection.Mac, 
                                                 tblAssets.AssetID AS SwitchAssetID, tblAssets.AssetName AS switchassetname, tblSNMPAssetMac.IfIndex, tblSNMPInfo.Portname, 
                        tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                 FROM tblLinuxNetworkDetection LEFT OUTER JOIN
                                                 tblSNMPAssetMac ON tblLinuxNetworkDetection.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                 tblSNMPInfo ON tblSNMPAssetMac.AssetID = tblSNMPInfo.AssetID AND 
                                                 tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex LEFT OUTER JOIN
                                                 tblAssets ON tblSNMPAssetMac.AssetID = tblAssets.AssetID
                                                 WHERE (tblLinuxNetworkDetection.AssetID = @assetid) AND 
                                                 (NOT (tblLinuxNetworkDetection.Ipv4 + CASE WHEN tblLinuxNetworkDetection.Ipv6 IS NULL 
                                                 THEN '' ELSE ' . ' + tblLinuxNetworkDetection.Ipv6 END IS NULL)) AND (COALESCE (tblLinuxNetworkDetection.Mac, N'') <> '')
ORDER BY tblLinuxNetworkDetection.Name, tblSNMPAssetMac.LastSeen DESC",
                    DB.NewDBParameter("@assetid", context.Request["AssetID"])
                    );
              }
              else if (dsAsset.Rows[0]["Assettype"].ToString() == AssetType.Macintosh.ToString(System.Globalization.CultureInfo.InvariantCulture))
              {
                // Keeps only Mac network entries that have both a non-empty Ipv4 and a non-empty
                // Mac, matched to switch ports by MAC.
                dsMacintoshNetwork = DB.ExecuteDataset(
                    @"SELECT tblMacNetwork.Name, COALESCE (tblMacNetwork.Ipv4, N'') AS ipaddress, tblMacNetwork.Ipv4Mask AS Subnetmask, 
                                                     tblMacNetwork.Mac, tblMacNetwork.Gateway, tblAssets.AssetID AS SwitchAssetID, tblAssets.AssetName AS switchassetname, 
                        tblSNMPAssetMac.IfIndex, tblSNMPInfo.Portname, tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                     FROM tblMacNetwork LEFT OUTER JOIN
                                                     tblSNMPAssetMac ON tblMacNetwork.Mac = tblSNMPAssetMac.AssetMacAddress LEFT OUTER JOIN
                                                     tblSNMPInfo ON tblSNMPAssetMac.AssetID = tblSNMPInfo.AssetID AND 
                                                     tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex LEFT OUTER JOIN
                                                     tblAssets ON tblSNMPAssetMac.AssetID = tblAssets.AssetID
                                                     WHERE (COALESCE (tblMacNetwork.Ipv4, N'') <> '') AND (tblMacNetwork.AssetID = @assetid) AND (COALESCE (tblMacNetwork.Mac, N'') <> '')
ORDER BY tblMacNetwork.Name, tblSNMPAssetMac.LastSeen DESC",
                    DB.NewDBParameter("@assetid", context.Request["AssetID"])
                    );
              }
              else if (dsSNMPInterfaces.Rows.Count == 0 && dsVmwareNetwork.Rows.Count == 0)
              {
                // Same IP/MAC fallback as for Windows, used for other asset types when neither
                // SNMP interface rows nor VMware network rows were found.
                dsOnlyIpAndMac = DB.ExecuteDataset(
                  @"SELECT tblAssets.IPAddress, COALESCE (tblAssets.Mac, '') AS Mac, tblSNMPAssetMac.IfIndex, tblAssets_1.AssetID AS Switchassetid, 
                      tblAssets_1.AssetName AS switchassetname, tblSNMPInfo.Portname, tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                 FROM tblSNMPAssetMac LEFT OUTER JOIN
                                                 tblAssets AS tblAssets_1 ON tblSNMPAssetMac.AssetID = tblAssets_1.AssetID RIGHT OUTER JOIN
                                                 tblAssets ON tblSNMPAssetMac.AssetMacAddress = tblAssets.Mac LEFT OUTER JOIN
                                                 tblSNMPInfo ON tblAssets_1.AssetID = tblSNMPInfo.AssetID AND tblSNMPInfo.IfIndex = tblSNMPAssetMac.IfIndex
WHERE     (COALESCE (tblAssets.Mac, '') <> '') AND (tblAssets.AssetID = @assetid) ORDER BY tblSNMPInfo.IfDescription, tblSNMPAssetMac.LastSeen DESC",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])
                  );
              }
            }

            // The exclusion checks run as a cascade: the domain exclusion is queried only when no
            // do-not-scan entry matched.
            if (dsDoNotScan.Rows.Count == 0)
            {
              dsDomainExclude = DB.ExecuteDataset(
                  "SELECT * FROM tsysDomainExclude WHERE DomainName = @dom AND ServerName = @sn",
                  DB.NewDBParameter("@dom", dsAsset.Rows[0]["Domain"].ToString()),
                  DB.NewDBParameter("@sn", dsAsset.Rows[0]["Scanserver"].ToString())
                  );
            }

            // The type exclusion is queried only when neither of the two earlier checks matched,
            // so a caller can stop at the first non-empty table.
            if (dsDoNotScan.Rows.Count == 0 && dsDomainExclude.Rows.Count == 0)
            {
              dsTypeExclude = DB.ExecuteDataset(
                  "SELECT * FROM tsysAssetTypeExclude WHERE AssetType = @type AND ServerName = @sn",
                  DB.NewDBParameter("@type", dsAsset.Rows[0]["Assettype"].ToString()),
                  DB.NewDBParameter("@sn", dsAsset.Rows[0]["Scanserver"].ToString())
                  );
            }
          }

          // Relations where this asset is the child, shown with the relation type's Name. Relation
          // type 14, which the location and coordinates queries below select, is left out here.
          dsAssetRelationsParents =
              DB.ExecuteDataset(
                  "SELECT tblAssetRelations.StartDate, tblAssetRelations.RelationID, tblAssetRelations.Comments, tblAssetRelations.ParentAssetID, tblAssets.AssetName AS ParentAssetName, tsysAssetTypes.AssetTypeIcon16 AS iconParent, tsysAssetRelationTypes.Name AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType FROM tblAssets INNER JOIN tblAssetRelations ON tblAssets.AssetID = tblAssetRelations.ParentAssetID INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType INNER JOIN tsysAssetRelationTypes ON tblAssetRelations.Type = tsysAssetRelationTypes.RelationTypeID WHERE tblAssetRelations.ChildAssetID = @assetid AND tsysAssetRelationTypes.RelationTypeID <> 14",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])
                  );

          // Relations where this asset is the parent, labelled with ReverseName, so each relation
          // reads from this asset's side. No relation type is excluded here.
          dsAssetRelationsChildren =
              DB.ExecuteDataset(
                  "SELECT tblAssetRelations.StartDate, tblAssetRelations.RelationID, tblAssetRelations.Comments, tblAssetRelations.ChildAssetID, tblAssets.AssetName AS ChildAssetName, tsysAssetTypes.AssetTypeIcon16 AS iconChild, tsysAssetRelationTypes.ReverseName AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType FROM tblAssetRelations INNER JOIN tblAssets AS tblAssets ON tblAssetRelations.ChildAssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes AS tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType INNER JOIN tsysAssetRelationTypes ON tblAssetRelations.Type = tsysAssetRelationTypes.RelationTypeID WHERE tblAssetRelations.ParentAssetID = @assetid ORDER by tsysAssetRelationTypes.ReverseName ASC, tblAssets.AssetName DESC ",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])
                  );

          // The INNER JOIN to tblADusers drops user relations whose user and domain pair has no
          // row there.
          dsUserRelations =
              DB.ExecuteDataset(
                  "SELECT tblAssetUserRelations.StartDate, tblAssetUserRelations.RelationID, tblAssetUserRelations.Comments, tblADusers.Name AS [User], tblAssetUserRelations.Username, tblAssetUserRelations.Userdomain, tsysAssetRelationTypes.Name AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType FROM tblAssetUserRelations INNER JOIN tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN tblADusers ON tblAssetUserRelations.Username = tblADusers.Username AND tblAssetUserRelations.Userdomain = tblADusers.Userdomain WHERE tblAssetUserRelations.AssetID = @assetid ORDER BY tsysAssetRelationTypes.ReverseName ASC, tblADusers.Name",
                  DB.NewDBParameter("@assetid", context.Request["AssetID"])
                  );

          // Parent assets this asset is linked to through relation type 14, with the RelationID of
          // each link.
          location = DB.ExecuteDataset(
              @"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssetRelations.RelationID FROM tblAssets INNER JOIN
                                             tblAssetRelations ON tblAssets.AssetID = tblAssetRelations.ParentAssetID
                                             WHERE (tblAssetRelations.Type = 14) AND (tblAssetRelations.ChildAssetID = @id)",
              DB.NewDBParameter("@id", context.Request["AssetID"])
              );

          // Up to 200 child assets linked to this asset through type 14, with their stored posX
          // and posY. Request keys are case-insensitive, so "assetid" reads the same value as
          // "AssetID".
          coordinates = DB.ExecuteDataset(
              @"SELECT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssetRelations.posX, tblAssetRelations.posY, tblAssetRelations.RelationID
                                                FROM tblAssetRelations INNER JOIN
                                                tblAssets AS tblAssets_1 ON tblAssetRelations.ParentAssetID = tblAssets_1.AssetID INNER JOIN
                                                tblAssets ON tblAssetRelations.ChildAssetID = tblAssets.AssetID INNER JOIN
                                                tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                                                WHERE (tblAssetRelations.Type = 14) AND (tblAssets_1.AssetID = @assetid)",
              DB.NewDBParameter("@assetid", context.Request["assetid"])
              );

          // rid picks one relation whose stored position is returned as "posX;posY", for example
          // "120;45". If the relation ID is unknown, the offset is left empty.
          if (context.Request["rid"] != null)
          {
            // Convert.ToString turns a null scalar into an empty string. When rid is absent,
            // relationoffset keeps the caller's value.
            relationoffset =
                    Convert.ToString(DB.ExecuteScalar(
                        "SELECT convert(nvarchar(10),posX) + ';' + convert(nvarchar(10),posY) AS [offset] FROM tblAssetRelations WHERE RelationID=@p1",
                        DB.NewDBParameter("@p1", context.Request["rid"])));
          }

          // Three result sets with the same column shape are unioned: parents (excluding type 14),
          // children and users. Asset rows carry empty uname and udom with isuser 0; user rows
          // carry otherassetid 0, an empty icon and isuser 1. UNION also removes rows that are
          // exact duplicates.
          combinedrelations = DB.ExecuteDataset(
              @"SELECT tblAssetRelations.StartDate, tblAssets_1.AssetName AS assetname, '' AS uname, '' AS udom, tblAssetRelations.Comments, tblAssetRelations.ParentAssetID AS otherassetid, 
                                                      tsysAssetTypes_1.AssetTypeIcon16 AS icon, tsysAssetRelationTypes.Name AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType, 0 AS isuser
                                                      FROM tblAssets AS tblAssets_1 INNER JOIN
                                                      tblAssetRelations ON tblAssets_1.AssetID = tblAssetRelations.ParentAssetID INNER JOIN
                                                      tsysAssetTypes AS tsysAssetTypes_1 ON tblAssets_1.Assettype = tsysAssetTypes_1.AssetType INNER JOIN
                                                      tsysAssetRelationTypes ON tblAssetRelations.Type = tsysAssetRelationTypes.RelationTypeID
                                                      WHERE (tblAssetRelations.ChildAssetID = @assetid) AND (tsysAssetRelationTypes.RelationTypeID <> 14)
                                                      UNION
                                                      SELECT tblAssetRelations_1.StartDate, tblAssets.AssetName AS assetname, '' AS uname, '' AS udom, tblAssetRelations_1.Comments, tblAssetRelations_1.ChildAssetID AS otherassetid, 
                                                      tsysAssetTypes.AssetTypeIcon16 AS icon, tsysAssetRelationTypes_1.ReverseName AS Type, tsysAssetRelationTypes_1.RelationTypeIcon16 AS iconType, 
                                                      0 AS isuser
                                                      FROM tblAssetRelations AS tblAssetRelations_1 INNER JOIN
                                                      tblAssets AS tblAssets ON tblAssetRelations_1.ChildAssetID = tblAssets.AssetID INNER JOIN
                                                      tsysAssetTypes AS tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType INNER JOIN
                                                      tsysAssetRelationTypes AS tsysAssetRelationTypes_1 ON tblAssetRelations_1.Type = tsysAssetRelationTypes_1.RelationTypeID
                                                      WHERE (tblAssetRelations_1.ParentAssetID = @assetid)
                                                      UNION
                                                      SELECT tblAssetUserRelations.StartDate, tblADusers.Name AS assetname, tblAssetUserRelations.Username AS uname, tblAssetUserRelations.Userdomain AS udom, tblAssetUserRelations.Comments, 
                                                      0 AS otherassetid, '' AS icon, tsysAssetRelationTypes_2.Name AS Type, tsysAssetRelationTypes_2.RelationTypeIcon16 AS iconType, 1 AS isuser
                                                      FROM tblAssetUserRelations INNER JOIN
                                                      tsysAssetRelationTypes AS tsysAssetRelationTypes_2 ON tblAssetUserRelations.Type = tsysAssetRelationTypes_2.RelationTypeID INNER JOIN
                                                      tblADusers ON tblAssetUserRelations.Username = tblADusers.Username AND tblAssetUserRelations.Userdomain = tblADusers.Userdomain
                                                      WHERE (tblAssetUserRelations.AssetID = @assetid)",
              DB.NewDBParameter("@assetid", context.Request["assetid"])
              );

          // The UNION query has no ORDER BY, so sorting is done in memory on the default view.
          DataView dataView = combinedrelations.DefaultView;
          dataView.Sort = "StartDate ASC, Type ASC, assetname ASC";
          // ToTable builds a new table in view order and replaces combinedrelations. Example: two
          // relations with the same StartDate are ordered by Type, then by assetname.
          combinedrelations = dataView.ToTable();
        }
        else
        {
          // Without an AssetID, only the title and the custom names are set, on any page; every
          // other ref parameter keeps the caller's value.
          currentpage1.Header.Title = "Edit Asset";
          // Shares the "DsCustomNames" cache entry with the branch that loads an asset.
          if (context.Application["DsCustomNames"] == null)
          {
            dsCustomNames = DB.ExecuteDataset("select * from tsyscustomnames order by customname");
            context.Application["DsCustomNames"] = dsCustomNames;
          }
          else
          {
            dsCustomNames = (DataTable)context.Application["DsCustomNames"];
          }
        }
    }
  }
}
