<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  DataTable customTypesTable = new DataTable(), states = new DataTable(), assettypes = new DataTable(), scanservers = new DataTable();
  bool showMassEditInfo, multipleScanservers;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Assets.Load(ref customTypesTable, ref states, ref showMassEditInfo, ref multipleScanservers, ref assettypes, ref scanservers);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <% if (showMassEditInfo) { %><p id="masseditinfo">Select several assets to edit them at once.</p><% } %>
  <select id="assettype"><% foreach (DataRow r in assettypes.Rows) { %><option value="<%= r["AssetType"] %>"><%= HttpUtility.HtmlEncode(r["AssetTypename"]) %></option><% } %></select>
  <select id="state"><% foreach (DataRow r in states.Rows) { %><option value="<%= r["State"] %>"><%= HttpUtility.HtmlEncode(r["Statename"]) %></option><% } %></select>
  <table id="assets" data-json="reportjson.aspx?det=web50repassets&amp;top=100&amp;page=1"></table>
</asp:Content>
