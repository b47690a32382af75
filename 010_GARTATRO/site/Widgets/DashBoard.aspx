<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  DataTable dspages = new DataTable(), dsreports = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.DashBoard.Load(sender, e, ref WidgetForm, ref SelectPage, ref dspages, ref dsreports);
  }
</script>
<form id="WidgetForm" runat="server"><div class="editpanel" style="display:none"><asp:DropDownList ID="SelectPage" runat="server" DataTextField="Pagename" DataValueField="PageID" /> <input type="submit" value="Save" /></div></form>
<table class="dashboard">
  <% foreach (DataRow r in dsreports.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %>
</table>
