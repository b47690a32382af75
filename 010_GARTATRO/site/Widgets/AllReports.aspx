<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  int height;
  DataTable reports = new DataTable();
  bool empty;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.AllReports.Load(sender, e, ref WidgetForm, ref height, ref reports, ref empty);
  }
</script>
<form id="WidgetForm" runat="server">
  <div class="editpanel" style="display:none">Height <input type="text" name="allReportsHeight" value="<%= height %>" /> <input type="checkbox" name="allReportsNoEmpty" <%= empty ? "checked" : "" %> /> hide empty <input type="submit" value="Save" /></div>
</form>
<div class="allreports" style="height:<%= height %>px;overflow:auto">
  <% foreach (DataRow r in reports.Rows) { %><div class="report"><a href="report.aspx?det=<%= HttpUtility.UrlEncode(r["Reportquery"].ToString()) %>"><%= HttpUtility.HtmlEncode(r["Reporttitle"]) %></a> (<%= r["Total"] %>)</div><% } %>
</div>
