<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable Advancedsettings = new DataTable();
  DataTable Pages = new DataTable();
  DataTable Reportpages = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="Advancedsettings"><% foreach (DataRow r in Advancedsettings.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="Pages"><% foreach (DataRow r in Pages.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="Reportpages"><% foreach (DataRow r in Reportpages.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
