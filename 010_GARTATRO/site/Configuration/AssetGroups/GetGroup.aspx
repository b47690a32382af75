<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable result = new DataTable();
  DataTable excluded = new DataTable();
  DataTable freeAssets = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.GetGroup.Load(ref result, ref excluded, ref freeAssets);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="result"><% foreach (DataRow r in result.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="excluded"><% foreach (DataRow r in excluded.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="freeAssets"><% foreach (DataRow r in freeAssets.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
