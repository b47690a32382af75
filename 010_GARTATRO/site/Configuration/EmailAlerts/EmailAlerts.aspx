<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable tsysEventAlerts = new DataTable();
  DataTable reports = new DataTable();
  DataTable mailgroups = new DataTable();
  DataTable servers = new DataTable();
  string scanserver = "";

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.EmailAlerts.Load(ref tsysEventAlerts, ref reports, ref mailgroups, ref servers, ref scanserver);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="tsysEventAlerts"><% foreach (DataRow r in tsysEventAlerts.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="reports"><% foreach (DataRow r in reports.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="mailgroups"><% foreach (DataRow r in mailgroups.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="servers"><% foreach (DataRow r in servers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <span id="scanserver"><%= HttpUtility.HtmlEncode(scanserver) %></span>
</form>
</body></html>
