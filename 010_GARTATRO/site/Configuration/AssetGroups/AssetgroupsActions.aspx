<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable filters = new DataTable();
  Dictionary<int, string> filterTypes = new Dictionary<int, string>();
  DataRow currentFilter;
  DataTable assetTypes = new DataTable();
  DataTable domainRoles = new DataTable();
  DataTable oss = new DataTable();
  DataTable states = new DataTable();
  DataTable scanServers = new DataTable();
  DataTable customFields = new DataTable();
  Dictionary<int, string> customNames = new Dictionary<int, string>();
  DataTable iplocations = new DataTable();
  DataTable chassiss = new DataTable();
  DataRow currentIPLocation;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.AssetgroupsActions.Load(ref filters, ref filterTypes, ref currentFilter, ref assetTypes, ref domainRoles, ref oss, ref states, ref scanServers, ref customFields, ref customNames, ref iplocations, ref chassiss, ref currentIPLocation);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="filters"><% foreach (DataRow r in filters.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <ul id="filterTypes"><% foreach (var v in filterTypes) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <p id="currentFilter"><% if (currentFilter != null) foreach (object v in currentFilter.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <table id="assetTypes"><% foreach (DataRow r in assetTypes.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="domainRoles"><% foreach (DataRow r in domainRoles.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="oss"><% foreach (DataRow r in oss.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="states"><% foreach (DataRow r in states.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="scanServers"><% foreach (DataRow r in scanServers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="customFields"><% foreach (DataRow r in customFields.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <ul id="customNames"><% foreach (var v in customNames) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <table id="iplocations"><% foreach (DataRow r in iplocations.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="chassiss"><% foreach (DataRow r in chassiss.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <p id="currentIPLocation"><% if (currentIPLocation != null) foreach (object v in currentIPLocation.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
</form>
</body></html>
