<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  string scanserver = "";
  DataTable serverDetails = new DataTable();
  DataTable domains = new DataTable();
  DataTable oUfilter = new DataTable();
  DataTable sitefilter = new DataTable();
  DataTable workgroups = new DataTable();
  DataTable ipscanranges = new DataTable();
  DataTable ipExclude = new DataTable();
  DataTable eventlogschedule = new DataTable();
  DataTable scheduledscan = new DataTable();
  DataTable Donotscan = new DataTable();
  DataTable ExcludeDomain = new DataTable();
  DataTable userschedule = new DataTable();
  DataTable servers = new DataTable();
  DataTable IPRangeCredentials = new DataTable();
  DataTable AssetGroupScan = new DataTable();
  DataTable AssetTypeScan = new DataTable();
  DataTable reportScan = new DataTable();
  DataTable ExcludeType = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.ScanningMethods.Load(ref scanserver, ref serverDetails, ref domains, ref oUfilter, ref sitefilter, ref workgroups, ref ipscanranges, ref ipExclude, ref eventlogschedule, ref scheduledscan, ref Donotscan, ref ExcludeDomain, ref userschedule, ref servers, ref IPRangeCredentials, ref AssetGroupScan, ref AssetTypeScan, ref reportScan, ref ExcludeType);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <span id="scanserver"><%= HttpUtility.HtmlEncode(scanserver) %></span>
  <table id="serverDetails"><% foreach (DataRow r in serverDetails.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="domains"><% foreach (DataRow r in domains.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="oUfilter"><% foreach (DataRow r in oUfilter.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="sitefilter"><% foreach (DataRow r in sitefilter.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="workgroups"><% foreach (DataRow r in workgroups.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="ipscanranges"><% foreach (DataRow r in ipscanranges.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="ipExclude"><% foreach (DataRow r in ipExclude.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="eventlogschedule"><% foreach (DataRow r in eventlogschedule.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="scheduledscan"><% foreach (DataRow r in scheduledscan.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="Donotscan"><% foreach (DataRow r in Donotscan.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="ExcludeDomain"><% foreach (DataRow r in ExcludeDomain.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="userschedule"><% foreach (DataRow r in userschedule.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="servers"><% foreach (DataRow r in servers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="IPRangeCredentials"><% foreach (DataRow r in IPRangeCredentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="AssetGroupScan"><% foreach (DataRow r in AssetGroupScan.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="AssetTypeScan"><% foreach (DataRow r in AssetTypeScan.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="reportScan"><% foreach (DataRow r in reportScan.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="ExcludeType"><% foreach (DataRow r in ExcludeType.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
