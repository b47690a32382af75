<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataRow packageShare;
  bool passwordEmpty = false;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.PackageShares.Load(ref packageShare, ref passwordEmpty);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <p id="packageShare"><% if (packageShare != null) foreach (object v in packageShare.ItemArray) { %><span><%= HttpUtility.HtmlEncode(v) %></span> <% } %></p>
  <span id="passwordEmpty"><%= HttpUtility.HtmlEncode(passwordEmpty) %></span>
</form>
</body></html>
