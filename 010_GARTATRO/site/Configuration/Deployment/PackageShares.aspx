<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable iprangeLocations = new DataTable();
  DataRow packageShare;
  DataRow settings;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.PackageShares.Load(ref iprangeLocations, ref packageShare, ref settings);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="iprangeLocations"><% foreach (DataRow r in iprangeLocations.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <p id="packageShare"><% if (packageShare != null) foreach (object v in packageShare.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <p id="settings"><% if (settings != null) foreach (object v in settings.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
</form>
</body></html>
