<%@ Page Language="C#" MasterPageFile="~/ConfigMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  string servername = "", scanserver = "";
  DataTable servers = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.DatabaseServer.Load(ref servername, ref scanserver, ref servers);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <span id="scanserver"><%= HttpUtility.HtmlEncode(scanserver) %></span>
  <table id="servers"><% foreach (DataRow r in servers.Rows) { %><tr><td><%= HttpUtility.HtmlEncode(r[0]) %></td></tr><% } %></table>
  <asp:TextBox ID="ConcurrentThreads" runat="server" />
  <asp:CheckBox ID="DELCOMP" runat="server" />
  <asp:TextBox ID="DELCOMPDAYS" runat="server" />
  <asp:TextBox ID="DELDEPLOYMENTLOGDAYS" runat="server" />
  <asp:CheckBox ID="DELETESCANLOGS" runat="server" />
  <asp:TextBox ID="DELEVENTDAYS" runat="server" />
  <asp:CheckBox ID="DELHIST" runat="server" />
  <asp:TextBox ID="DELHISTDAYS" runat="server" />
  <asp:TextBox ID="DELLOGONINFO" runat="server" />
  <asp:TextBox ID="DELSYSLOGDAYS" runat="server" />
  <asp:TextBox ID="DELUptimeDays" runat="server" />
  <asp:TextBox ID="IPscanThreads" runat="server" />
  <asp:CheckBox ID="KEEPSCANLOGS" runat="server" />
  <asp:TextBox ID="KEEPSCANLOGSDAYS" runat="server" />
  <asp:TextBox ID="Listenport" runat="server" />
  <asp:CheckBox ID="MAKEACTIVE" runat="server" />
  <asp:TextBox ID="MaxDeploymentThreads" runat="server" />
  <asp:CheckBox ID="NAADCOMP" runat="server" />
  <asp:CheckBox ID="NACOMP" runat="server" />
  <asp:TextBox ID="NACOMPDAYS" runat="server" />
  <asp:CheckBox ID="NADICOMP" runat="server" />
  <asp:CheckBox ID="REFRADCOMP" runat="server" />
  <asp:CheckBox ID="REFRADUSERS" runat="server" />
  <asp:CheckBox ID="RMADCOMP" runat="server" />
  <asp:CheckBox ID="RMADUSER" runat="server" />
  <asp:CheckBox ID="RMDICOMP" runat="server" />
  <asp:CheckBox ID="RMDIUSER" runat="server" />
  <asp:CheckBox ID="chkscanevfailure" runat="server" />
  <asp:CheckBox ID="chkscanevinformation" runat="server" />
  <asp:CheckBox ID="chkscanevsuccess" runat="server" />
  <asp:CheckBox ID="chkscanevwarning" runat="server" />
  <asp:CheckBox ID="enableProxy" runat="server" />
  <asp:CheckBox ID="enableProxyAuth" runat="server" />
  <asp:CheckBox ID="enableWarrantyScanning" runat="server" />
  <asp:TextBox ID="proxyDomain" runat="server" />
  <asp:TextBox ID="proxyLogin" runat="server" />
  <asp:TextBox ID="proxyName" runat="server" />
  <asp:TextBox ID="proxyPort" runat="server" />
  <asp:CheckBox ID="renamedComputerDetection" runat="server" />
</asp:Content>
