<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable iprangeLocations = new DataTable();
  DataTable assetgroups = new DataTable();
  DataTable assetstandardgroups = new DataTable();
  DataTable assetgroupsDynamic = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.AssetGroups.Load(ref iprangeLocations, ref assetgroups, ref assetstandardgroups, ref assetgroupsDynamic);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="iprangeLocations"><% foreach (DataRow r in iprangeLocations.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="assetgroups"><% foreach (DataRow r in assetgroups.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="assetstandardgroups"><% foreach (DataRow r in assetstandardgroups.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="assetgroupsDynamic"><% foreach (DataRow r in assetgroupsDynamic.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
