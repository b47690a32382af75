<%@ Page Language="C#" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.UserActions.Load();
  }
</script>
<form id="form1" runat="server" enctype="multipart/form-data"><asp:FileUpload ID="FileText" runat="server" /></form>
