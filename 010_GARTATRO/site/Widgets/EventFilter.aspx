<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Xml.Linq" %>
<script runat="server">
  DataTable domainroles = new DataTable(), ntlogfiles = new DataTable(), result = new DataTable(), sources = new DataTable();
  XElement filters;
  string height = "", title = "";

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.Eventfilter.Load(sender, e, ref WidgetForm, ref domainroles, ref filters, ref height, ref ntlogfiles, ref result, ref sources, ref title, ref txtdays, ref txttitle, ref txttop, ref txtheight, ref nrFilters);
  }
</script>
<form id="WidgetForm" runat="server">
  <div class="editpanel" style="display:none"><asp:TextBox ID="txttitle" runat="server" /> <asp:TextBox ID="txtdays" runat="server" /> <asp:TextBox ID="txttop" runat="server" /> <asp:TextBox ID="txtheight" runat="server" /> <asp:TextBox ID="nrFilters" runat="server" /> <input type="submit" value="Save" /></div>
</form>
<h3><%= HttpUtility.HtmlEncode(title) %></h3>
<table class="events">
  <% foreach (DataRow r in result.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %>
</table>
