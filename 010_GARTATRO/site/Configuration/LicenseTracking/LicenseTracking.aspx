<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable tblLicenses = new DataTable();
  DataTable tbloslicenses = new DataTable();
  string CurrencySymbol = "";
  DataTable tblsqllicenses = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.LicenseTracking.Load(ref tblLicenses, ref tbloslicenses, ref CurrencySymbol, ref tblsqllicenses);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="tblLicenses"><% foreach (DataRow r in tblLicenses.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="tbloslicenses"><% foreach (DataRow r in tbloslicenses.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <span id="CurrencySymbol"><%= HttpUtility.HtmlEncode(CurrencySymbol) %></span>
  <table id="tblsqllicenses"><% foreach (DataRow r in tblsqllicenses.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
