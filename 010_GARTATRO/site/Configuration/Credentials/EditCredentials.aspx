<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.EditCredentials.Load(ref name, ref login, ref lblType, ref txtCredID, ref password1, ref password2, ref credImage);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <input type="text" id="name" runat="server" />
  <input type="text" id="login" runat="server" />
  <span id="lblType" runat="server"></span>
  <input type="hidden" id="txtCredID" runat="server" />
  <input type="text" id="password1" runat="server" />
  <input type="text" id="password2" runat="server" />
  <img id="credImage" runat="server" />
</form>
</body></html>
