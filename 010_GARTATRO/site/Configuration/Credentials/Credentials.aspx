<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable credentials = new DataTable();
  DataTable globalcredentials = new DataTable();
  DataTable domaincredentials = new DataTable();
  DataTable uniqueipcredentials = new DataTable();
  DataTable uniquewindowscredentials = new DataTable();
  List<string> Domains = new List<string>();
  List<string> UniqueIps = new List<string>();
  DataTable tsysIPRangeCredentials = new DataTable();
  DataTable credentialMappings = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Credentials.Load(ref credentials, ref globalcredentials, ref domaincredentials, ref uniqueipcredentials, ref uniquewindowscredentials, ref Domains, ref UniqueIps, ref tsysIPRangeCredentials, ref credentialMappings);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="credentials"><% foreach (DataRow r in credentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="globalcredentials"><% foreach (DataRow r in globalcredentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="domaincredentials"><% foreach (DataRow r in domaincredentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="uniqueipcredentials"><% foreach (DataRow r in uniqueipcredentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="uniquewindowscredentials"><% foreach (DataRow r in uniquewindowscredentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <ul id="Domains"><% foreach (var v in Domains) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <ul id="UniqueIps"><% foreach (var v in UniqueIps) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <table id="tsysIPRangeCredentials"><% foreach (DataRow r in tsysIPRangeCredentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="credentialMappings"><% foreach (DataRow r in credentialMappings.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
