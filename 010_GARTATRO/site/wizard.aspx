<%@ Page Language="C#" %>
<script runat="server">
  string ServerName = "", DNSDomainName = "", NetbiosName = "", Currentuser = "";
  bool IsDomain;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Wizard.Load(sender, e, ref ServerName, ref DNSDomainName, ref NetbiosName, ref IsDomain, ref Currentuser, IPstart, IPend, lblDomain, ScanIP, ScanDom);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix set-up wizard</title>
<script src="js/jquery-1.9.1.min.js" type="text/javascript"></script></head>
<body>
  <form id="form1" runat="server">
    <p>Scanning server <strong id="servername"><%= HttpUtility.HtmlEncode(ServerName) %></strong>, <%= IsDomain ? "domain " + HttpUtility.HtmlEncode(DNSDomainName) : "workgroup " + HttpUtility.HtmlEncode(NetbiosName) %>, running as <%= HttpUtility.HtmlEncode(Currentuser) %></p>
    <p><asp:CheckBox ID="ScanDom" runat="server" Checked="true" /> <asp:Label ID="lblDomain" runat="server" /></p>
    <p><asp:CheckBox ID="ScanIP" runat="server" Checked="true" /> IP range scanning from <asp:TextBox ID="IPstart" runat="server" /> to <asp:TextBox ID="IPend" runat="server" /></p>
    <p>Windows credentials <input type="text" name="WinUsername" /> <input type="password" name="WinPass" /> <input type="checkbox" name="chkWinskip" /> skip</p>
    <p>SNMP community <input type="text" name="SNMPcom" value="public" /></p>
    <p>SSH credentials <input type="text" name="SSHUsername" /> <input type="password" name="SSHPass" /></p>
    <p>VMware credentials <input type="text" name="VMwareUsername" /> <input type="password" name="VMwarePass" /></p>
    <asp:RadioButtonList ID="dateformat" runat="server">
      <asp:ListItem Value="1">dd/MM/yyyy</asp:ListItem><asp:ListItem Value="2">MM/dd/yyyy</asp:ListItem><asp:ListItem Value="3">yyyy-MM-dd</asp:ListItem>
    </asp:RadioButtonList>
    <asp:Button ID="finish" runat="server" Text="Finish" />
    <% if (IsPostBack) { %><p id="done">Set-up saved. <a href="default.aspx">Go to the dashboard</a></p><% } %>
  </form>
</body></html>
