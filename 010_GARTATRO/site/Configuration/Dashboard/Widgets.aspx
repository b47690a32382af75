<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  List<string> icons = new List<string>();
  DataTable standardWidgets = new DataTable();
  DataTable widgets = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Widgets.Load(ref icons, ref standardWidgets, ref widgets);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <ul id="icons"><% foreach (var v in icons) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
  <table id="standardWidgets"><% foreach (DataRow r in standardWidgets.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="widgets"><% foreach (DataRow r in widgets.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
