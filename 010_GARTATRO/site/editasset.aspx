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
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <div id="editasset" data-assetid="<%= asid %>">
    <select name="Assettype"><% foreach (DataRow r in dsAssetTypes.Rows) { %><option value="<%= r["AssetType"] %>"><%= HttpUtility.HtmlEncode(r["AssetTypename"]) %></option><% } %></select>
    <select name="state"><% foreach (DataRow r in dsStatelist.Rows) { %><option value="<%= r["State"] %>"><%= HttpUtility.HtmlEncode(r["Statename"]) %></option><% } %></select>
    <select name="scanserver"><% foreach (DataRow r in dsScanservers.Rows) { %><option><%= HttpUtility.HtmlEncode(r[0]) %></option><% } %></select>
    <ul id="manufacturers"><% foreach (string m in dsManufacturers) { %><li><%= HttpUtility.HtmlEncode(m) %></li><% } %></ul>
  </div>
</asp:Content>
