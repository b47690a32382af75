<%@ Page Language="C#" EnableEventValidation="false" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Emailactions.ServerMailOptionsLoad(sender, e);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <asp:CheckBox ID="chMon" runat="server" /> <asp:DropDownList ID="txtMon" runat="server" />
  <asp:CheckBox ID="chTue" runat="server" /> <asp:DropDownList ID="txtTue" runat="server" />
  <asp:CheckBox ID="chWed" runat="server" /> <asp:DropDownList ID="txtWed" runat="server" />
  <asp:CheckBox ID="chThu" runat="server" /> <asp:DropDownList ID="txtThu" runat="server" />
  <asp:CheckBox ID="chFri" runat="server" /> <asp:DropDownList ID="txtFri" runat="server" />
  <asp:CheckBox ID="chSat" runat="server" /> <asp:DropDownList ID="txtSat" runat="server" />
  <asp:CheckBox ID="chSun" runat="server" /> <asp:DropDownList ID="txtSun" runat="server" />
  <asp:TextBox ID="SMTPserver" runat="server" />
  <asp:TextBox ID="SMTPport" runat="server" />
  <asp:TextBox ID="SMTPFROM" runat="server" />
  <asp:TextBox ID="SMTPFROMDISPLAY" runat="server" />
  <asp:TextBox ID="SMTPUsername" runat="server" />
  <asp:TextBox ID="SMTPPassword" runat="server" />
  <asp:CheckBox ID="SMTPAuthenticate" runat="server" />
  <asp:CheckBox ID="SMTPUseSSL" runat="server" />
  <asp:CheckBox ID="SendAlertreports" runat="server" />
  <asp:CheckBox ID="SendEventalerts" runat="server" />
</form>
</body></html>
