<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  DataTable credentials = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    credentials = GARTATRO.CF.Credentialsactions.SelectLoad(sender, e) ?? credentials;
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="credentials"><% foreach (DataRow r in credentials.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
</form>
</body></html>
