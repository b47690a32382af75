<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable tsysactions = new DataTable();
  DataTable tsysCustomNames = new DataTable();
  DataTable tsysassetlinks = new DataTable();
  FileInfo[] iconlist;
  DataTable tsysconfig = new DataTable();
  DataTable dsStates = new DataTable();
  DataTable customTypes = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.AssetPages.Load(ref tsysactions, ref tsysCustomNames, ref tsysassetlinks, ref iconlist, ref tsysconfig, ref dsStates, ref customTypes);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="tsysactions"><% foreach (DataRow r in tsysactions.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="tsysCustomNames"><% foreach (DataRow r in tsysCustomNames.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="tsysassetlinks"><% foreach (DataRow r in tsysassetlinks.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="tsysconfig"><% foreach (DataRow r in tsysconfig.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="dsStates"><% foreach (DataRow r in dsStates.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="customTypes"><% foreach (DataRow r in customTypes.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
