<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  int dayss, thedomainrole;
  string displaydomainrole = "", domain = "";
  DataTable result = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.EventSummary.Load(sender, e, ref WidgetForm, ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole);
  }
</script>
<form id="WidgetForm" runat="server">
  <div class="editpanel" style="display:none"><asp:TextBox ID="txtdomain" runat="server" /> <asp:TextBox ID="days" runat="server" /> <asp:DropDownList ID="domainrole" runat="server" /> <input type="submit" value="Save" /></div>
</form>
<p class="summary"><%= HttpUtility.HtmlEncode(displaydomainrole) %> <%= HttpUtility.HtmlEncode(domain) %>, last <%= dayss %> days</p>
<table class="events">
  <% foreach (DataRow r in result.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %>
</table>
