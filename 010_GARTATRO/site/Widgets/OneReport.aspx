<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">
  int count, top;
  DataTable dschanges = new DataTable(), result = new DataTable();
  string errormessage = "", height = "", title = "";
  bool hasassetid, hasthestate;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.OneReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txttop, ref top);
    // The chosen report's rows, run as report.aspx runs it; the first top rows are shown.
    if (title != "") { result = GARTATRO.DB.ExecuteReport(report.SelectedValue, out errormessage); count = result.Rows.Count; }
  }
</script>
<form id="WidgetForm" runat="server">
  <div class="editpanel" style="display:none"><asp:DropDownList ID="report" runat="server" /> <asp:TextBox ID="txtheight" runat="server" /> <asp:TextBox ID="txttop" runat="server" /> <input type="submit" value="Save" /></div>
</form>
<h3><%= HttpUtility.HtmlEncode(title) %> (<%= count %>)</h3><span class="error"><%= HttpUtility.HtmlEncode(errormessage) %></span>
<table class="report">
  <tr><% foreach (DataColumn c in result.Columns) { %><th><%= HttpUtility.HtmlEncode(c.ColumnName) %></th><% } %></tr>
  <% foreach (DataRow r in result.Select().Take(top)) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %>
</table>
