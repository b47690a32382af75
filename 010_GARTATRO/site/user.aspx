<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  DataTable dsAdvanced, dsBasic, dsuser, logoncomputers, dsAssetUserRelations = new DataTable(), dsADgroups = new DataTable(), manager = new DataTable(), underlings = new DataTable();
  string actionpath;
  bool existsInDatabase;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Useraspx.Load(sender, e, out dsAdvanced, out dsBasic, out actionpath, out dsuser, out logoncomputers, Page.Header, ref dsAssetUserRelations, ref existsInDatabase, ref dsADgroups, ref manager, ref underlings);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <% if (dsuser != null && dsuser.Rows.Count > 0) { %><h1 id="username"><%= HttpUtility.HtmlEncode(dsuser.Rows[0]["Username"]) %></h1><% } %>
  <h2>Logged on to</h2><ul id="logons"><% if (logoncomputers != null) foreach (DataRow r in logoncomputers.Rows) { %><li><%= HttpUtility.HtmlEncode(r["AssetName"]) %></li><% } %></ul>
  <h2>Assets</h2><ul id="relations"><% foreach (DataRow r in dsAssetUserRelations.Rows) { %><li><%= HttpUtility.HtmlEncode(r["AssetName"]) %></li><% } %></ul>
</asp:Content>
