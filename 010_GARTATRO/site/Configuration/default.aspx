<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  bool FreeOrTrial, updates;
  DataTable dsservices = new DataTable();
  string licenseEdition = "", serviceversion = "", validuntil = "", webversion = "";
  GARTATRO.LicenseStatus licenseStatus;
  int licensedAssets;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Default.Load(ref FreeOrTrial, ref dsservices, ref licenseEdition, ref licenseStatus, ref serviceversion, ref validuntil, ref webversion, ref updates, ref licensedAssets);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h1>Configuration</h1>
  <p id="licence">Edition <span id="licenseEdition"><%= licenseEdition %></span>, licence <span id="licenseStatus"><%= licenseStatus %></span>, valid until <span id="validuntil"><%= validuntil %></span><%= FreeOrTrial ? " (free or trial)" : "" %>; <span id="licensedAssets"><%= licensedAssets %></span> assets</p>
  <p id="versions">Web console <%= HttpUtility.HtmlEncode(webversion) %>, scanning service <%= HttpUtility.HtmlEncode(serviceversion) %>, update check <%= updates ? "on" : "off" %></p>
  <table id="services"><% foreach (DataRow r in dsservices.Rows) { %><tr><td><%= HttpUtility.HtmlEncode(r["servername"]) %></td><td><%= HttpUtility.HtmlEncode(r["version"]) %></td></tr><% } %></table>
  <a href="License/LicenseSaveKey.aspx">Enter a licence key</a>
</asp:Content>
