<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable Ipscanp = new DataTable();
  int Ipscanproc = 0;
  string Scanserver = "";
  DataRow Serverinfo;
  DataTable Servers = new DataTable();
  DataTable Windowsscanning = new DataTable();
  int Windowsscanproc = 0;
  string license = "";

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.ScanningQueue.Load(ref Ipscanp, ref Ipscanproc, ref Scanserver, ref Serverinfo, ref Servers, ref Windowsscanning, ref Windowsscanproc, ref license);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="Ipscanp"><% foreach (DataRow r in Ipscanp.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <span id="Ipscanproc"><%= HttpUtility.HtmlEncode(Ipscanproc) %></span>
  <span id="Scanserver"><%= HttpUtility.HtmlEncode(Scanserver) %></span>
  <p id="Serverinfo"><% if (Serverinfo != null) foreach (object v in Serverinfo.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <table id="Servers"><% foreach (DataRow r in Servers.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="Windowsscanning"><% foreach (DataRow r in Windowsscanning.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <span id="Windowsscanproc"><%= HttpUtility.HtmlEncode(Windowsscanproc) %></span>
  <span id="license"><%= HttpUtility.HtmlEncode(license) %></span>
</form>
</body></html>
