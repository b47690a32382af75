<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  List<string> icons = new List<string>();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.WidgetActions.Load(ref icons);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <ul id="icons"><% foreach (var v in icons) { %><li><%= HttpUtility.HtmlEncode(v) %></li><% } %></ul>
</form>
</body></html>
