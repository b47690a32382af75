<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable result = new DataTable();
  int AlertID = 0;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Emailactions.Load(ref result, ref AlertID);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="result"><% foreach (DataRow r in result.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <span id="AlertID"><%= HttpUtility.HtmlEncode(AlertID) %></span>
  <asp:ListView ID="lstAlertDetails" runat="server"><LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate><ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate></asp:ListView>
  <asp:ListView ID="lstreports" runat="server"><LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate><ItemTemplate><li><%# Container.DataItem %></li></ItemTemplate></asp:ListView>
  <asp:DropDownList ID="txtMon" runat="server" />
  <asp:CheckBox ID="chMon" runat="server" />
  <asp:DropDownList ID="txtTue" runat="server" />
  <asp:CheckBox ID="chTue" runat="server" />
  <asp:DropDownList ID="txtWed" runat="server" />
  <asp:CheckBox ID="chWed" runat="server" />
  <asp:DropDownList ID="txtThu" runat="server" />
  <asp:CheckBox ID="chThu" runat="server" />
  <asp:DropDownList ID="txtFri" runat="server" />
  <asp:CheckBox ID="chFri" runat="server" />
  <asp:DropDownList ID="txtSat" runat="server" />
  <asp:CheckBox ID="chSat" runat="server" />
  <asp:DropDownList ID="txtSun" runat="server" />
  <asp:CheckBox ID="chSun" runat="server" />
  <asp:TextBox ID="SMTPserver" runat="server" />
  <asp:TextBox ID="SMTPport" runat="server" />
  <asp:TextBox ID="SMTPFROM" runat="server" />
  <asp:TextBox ID="SMTPFROMDISPLAY" runat="server" />
  <asp:TextBox ID="SMTPUsername" runat="server" />
  <asp:TextBox ID="SMTPPassword" runat="server" />
  <asp:CheckBox ID="SendAlertreports" runat="server" />
  <asp:CheckBox ID="SendEventalerts" runat="server" />
  <asp:CheckBox ID="SMTPAuthenticate" runat="server" />
  <asp:CheckBox ID="SMTPUseSSL" runat="server" />
</form>
</body></html>
