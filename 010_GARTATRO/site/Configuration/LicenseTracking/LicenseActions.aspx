<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  string currentsymbol = "";
  DataTable licensetypes = new DataTable();
  DataTable dtresults = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.LicenseActions.Load(ref currentsymbol, ref licensetypes, ref dtresults);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <span id="currentsymbol"><%= HttpUtility.HtmlEncode(currentsymbol) %></span>
  <table id="licensetypes"><% foreach (DataRow r in licensetypes.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="dtresults"><% foreach (DataRow r in dtresults.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <asp:FileUpload ID="fileupload" runat="server" />
  <asp:TextBox ID="doccomment" runat="server" />
  <asp:TextBox ID="docname" runat="server" />
</form>
</body></html>
