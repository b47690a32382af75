<%@ Page Language="C#" MasterPageFile="~/AssetMaster.master" %>
<%@ MasterType VirtualPath="~/AssetMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  DataTable dsEvents = new DataTable(), dsEvents1Comp = new DataTable(), dsGroups = new DataTable(), dsWhichVmwareHost = new DataTable(), dsWhichHyperVHost = new DataTable(), DsSSHvolumes = new DataTable(),
    dsMacPartition = new DataTable(), dsHyperVGuest = new DataTable(), dsWarranty = new DataTable(), dsSqlServer = new DataTable(), dsAsset, dsUps = new DataTable();
  bool assetDashboard;

  void Page_Load(object sender, EventArgs e)
  {
    dsAsset = Master.dsAsset;
    GARTATRO.WS.Asset.Load(sender, e, ref dsEvents, ref dsEvents1Comp, ref dsGroups, out assetDashboard, ref dsWhichVmwareHost, ref dsWhichHyperVHost, ref DsSSHvolumes, ref dsMacPartition, ref dsHyperVGuest, ref dsWarranty, ref dsSqlServer, ref dsAsset, ref dsUps);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <div id="assetdetails">
    <h2>Groups</h2><ul id="groups"><% foreach (DataRow r in dsGroups.Rows) { %><li><%= HttpUtility.HtmlEncode(r["AssetGroup"]) %></li><% } %></ul>
    <h2>Events</h2><table id="events"><% foreach (DataRow r in dsEvents.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
    <h2>Warranty</h2><table id="warranty"><% foreach (DataRow r in dsWarranty.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
    <h2>VMware host</h2><table id="vmwarehost"><% foreach (DataRow r in dsWhichVmwareHost.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
    <h2>Hyper-V</h2><table id="hyperv"><% foreach (DataRow r in dsHyperVGuest.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  </div>
</asp:Content>
