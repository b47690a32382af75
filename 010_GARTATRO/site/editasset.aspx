<%@ Page Language="C#" MasterPageFile="~/AssetMaster.master" %>
<%@ MasterType VirtualPath="~/AssetMaster.master" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable dsGroups = new DataTable(), dsStatelist = new DataTable(), dsAllGroups = new DataTable(), dsAssetTypes = new DataTable(), dsScanservers = new DataTable(), dsRelationTypes = new DataTable();
  int asid;
  List<string> dsManufacturers = new List<string>(), dsModels = new List<string>();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.EditAsset.Load(sender, e, ref dsGroups, ref dsStatelist, ref dsAllGroups, ref dsAssetTypes, ref dsScanservers, ref asid, ref dsRelationTypes, ref dsManufacturers, ref dsModels);
  }

  // The asset's stored value of a column ("" for a new asset); dates in the user's date format, the one the save reads.
  string V(string column)
  {
    object v = Master.dsAsset.Rows.Count > 0 ? Master.dsAsset.Rows[0][column] : "";
    return HttpUtility.HtmlAttributeEncode(v is DateTime ? GARTATRO.WS.EditAsset.FormatDateTime(v.ToString()) : v.ToString());
  }

  // A lock or flag checkbox, ticked when the stored value is set.
  string Box(string column)
  {
    return "<input type=\"checkbox\" name=\"" + column + "\"" + (V(column) == "1" || V(column) == "True" ? " checked=\"checked\"" : "") + " />";
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <div id="editasset" data-assetid="<%= asid %>" data-assetunique="<%= V("AssetUnique") %>">
    <p>Name <input type="text" name="AssetName" value="<%= V("AssetName") %>" /> <%= Box("AssetNameLock") %> locked, domain <input type="text" name="domain" value="<%= V("Domain") %>" /></p>
    <p>Type <select name="Assettype"><% foreach (DataRow r in dsAssetTypes.Rows) { %><option value="<%= r["AssetType"] %>"<%= r["AssetType"].ToString() == V("Assettype") ? " selected=\"selected\"" : "" %>><%= HttpUtility.HtmlEncode(r["AssetTypename"]) %></option><% } %></select> <%= Box("AssetTypeLock") %> locked,
    state <select name="state"><% foreach (DataRow r in dsStatelist.Rows) { %><option value="<%= r["State"] %>"<%= r["State"].ToString() == V("State") ? " selected=\"selected\"" : "" %>><%= HttpUtility.HtmlEncode(r["Statename"]) %></option><% } %></select>,
    scanning server <select name="scanserver"><% foreach (DataRow r in dsScanservers.Rows) { %><option<%= r[0].ToString() == V("Scanserver") ? " selected=\"selected\"" : "" %>><%= HttpUtility.HtmlEncode(r[0]) %></option><% } %></select></p>
    <p>IP address <input type="text" name="IPAddress" value="<%= V("IPAddress") %>" />, MAC address <input type="text" name="macaddress" value="<%= V("Mac") %>" />, FQDN <input type="text" name="FQDN" value="<%= V("FQDN") %>" />, DNS name <input type="text" name="DNSName" value="<%= V("DNSName") %>" /></p>
    <p>Description <input type="text" name="description" value="<%= V("Description") %>" /> <%= Box("Descriptionlock") %> locked</p>
    <p>Manufacturer <input type="text" name="manufacturer" list="manufacturers" value="<%= V("Manufacturer") %>" /> <%= Box("ManufacturerLock") %> locked, model <input type="text" name="model" value="<%= V("Model") %>" /> <%= Box("ModelLock") %> locked,
    serial number <input type="text" name="serial" value="<%= V("Serialnumber") %>" /> <%= Box("SerialnumberLock") %> locked, system SKU <input type="text" name="SystemSKU" value="<%= V("SystemSKU") %>" /> <%= Box("LockSystemSKU") %> locked</p>
    <datalist id="manufacturers"><% foreach (string m in dsManufacturers) { %><option><%= HttpUtility.HtmlEncode(m) %></option><% } %></datalist>
    <p>Location <input type="text" name="location" value="<%= V("Location") %>" /> <%= Box("LocationLock") %> locked, building <input type="text" name="building" value="<%= V("Building") %>" />, department <input type="text" name="department" value="<%= V("Department") %>" />, branch office <input type="text" name="branchoffice" value="<%= V("Branchoffice") %>" /></p>
    <p>Contact <input type="text" name="contact" value="<%= V("Contact") %>" /> <%= Box("ContactLock") %> locked, barcode <input type="text" name="barcode" value="<%= V("BarCode") %>" />, order number <input type="text" name="order" value="<%= V("OrderNumber") %>" /></p>
    <p>Purchased <input type="text" name="purchased" value="<%= V("PurchaseDate") %>" /> <%= Box("PurchaseDateLock") %> locked, warranty until <input type="text" name="warranty" value="<%= V("Warrantydate") %>" /> <%= Box("WarrantyDateLock") %> locked (as <%= DateTime.Today.ToString(GARTATRO.User.Current().DateFormat) %>)</p>
    <p>Last patched <input type="text" name="lastpatched" value="<%= V("LastPatched") %>" />, last full backup <input type="text" name="lastbackup" value="<%= V("LastFullbackup") %>" />, last full image <input type="text" name="lastimage" value="<%= V("LastFullimage") %>" /></p>
    <p>Comments <input type="text" name="comments" value="<%= V("Comments") %>" /> <%= Box("PreventCleanup") %> never cleaned up</p>
    <% for (int i = 0; i < 20; i++) { DataRow c = Master.dsCustomNames.Rows[i]; %>
    <p><%= HttpUtility.HtmlEncode(c["DisplayName"]) %> <% if (c["Type"].ToString() == "3") { %><input type="checkbox" name="customfield<%= i + 1 %>"<%= V("Custom" + (i + 1)) == "yes" ? " checked=\"checked\"" : "" %> /><% } else { %><input type="text" name="customfield<%= i + 1 %>" value="<%= c["Type"].ToString() == "2" ? GARTATRO.WS.EditAsset.FormatDateTime(V("Custom" + (i + 1))) : V("Custom" + (i + 1)) %>" /><% } %></p>
    <% } %>
    <p>Add to groups <select name="assetgroups" multiple="multiple"><% foreach (DataRow r in dsAllGroups.Rows) { %><option value="<%= r["AssetGroupID"] %>"><%= HttpUtility.HtmlEncode(r["AssetGroup"]) %></option><% } %></select>
    remove from groups <select name="assetgroupsavailable" multiple="multiple"><% foreach (DataRow r in dsGroups.Rows) { %><option value="<%= r["AssetGroupID"] %>"><%= HttpUtility.HtmlEncode(r["AssetGroup"]) %></option><% } %></select></p>
    <input type="hidden" name="chksm" /><input type="submit" value="Save" />
  </div>
  <script type="text/javascript">
    // chksm is the sum of the character codes of the asset's unique key (General.ValidChecksum): the stored key of an
    // asset, the key the form makes (EditAsset.MakeAssetUnique) for a new one.
    $('#editasset').closest('form').on('submit', function () {
      var f = this, u = $('#editasset').attr('data-assetunique'), s = 0;
      if (u == '') u = f.Assettype.value == '-1' ? f.domain.value + '\\' + f.AssetName.value + '\\1' : f.macaddress.value != '' ? f.macaddress.value.toUpperCase() : f.IPAddress.value + '\\1';
      for (var i = 0; i < u.length; i++) s += u.charCodeAt(i);
      f.chksm.value = s;
    });
  </script>
</asp:Content>
