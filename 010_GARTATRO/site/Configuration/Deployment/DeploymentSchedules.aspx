<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable schedules = new DataTable();
  DataTable configs = new DataTable();
  DataRow currentSchedule;
  DataRow currentConfig;
  DataTable packages = new DataTable();
  DataTable assetGroups = new DataTable();
  DataTable reports = new DataTable();
  DataTable assets = new DataTable();
  DataTable selectedAsset = new DataTable();
  Dictionary<int, List<string>> selectedAssets = new Dictionary<int, List<string>>();
  DataRow settings;
  Dictionary<string, DateTime> executions = new Dictionary<string, DateTime>();
  Dictionary<string, DateTime> execution = new Dictionary<string, DateTime>();
  DataTable scanningServers = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.DeploymentSchedules.Load(ref schedules, ref configs, ref currentSchedule, ref currentConfig, ref packages, ref assetGroups, ref reports, ref assets, ref selectedAsset, ref selectedAssets, ref settings, ref executions, ref execution, ref scanningServers);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="schedules"><% foreach (DataRow r in schedules.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="configs"><% foreach (DataRow r in configs.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <p id="currentSchedule"><% if (currentSchedule != null) foreach (object v in currentSchedule.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <p id="currentConfig"><% if (currentConfig != null) foreach (object v in currentConfig.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <table id="packages"><% foreach (DataRow r in packages.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="assetGroups"><% foreach (DataRow r in assetGroups.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="reports"><% foreach (DataRow r in reports.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="assets"><% foreach (DataRow r in assets.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="selectedAsset"><% foreach (DataRow r in selectedAsset.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <ul id="selectedAssets"><% foreach (var v in selectedAssets) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <p id="settings"><% if (settings != null) foreach (object v in settings.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <ul id="executions"><% foreach (var v in executions) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <ul id="execution"><% foreach (var v in execution) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <table id="scanningServers"><% foreach (DataRow r in scanningServers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
