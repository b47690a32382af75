<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  string MyCount = "", MyUrl = "", chartoptions = "", charttypeselected = "", error = "", legend = "", legendposition = "", ticks = "", title = "";
  List<string> chartdata = new List<string>();
  DataTable data = new DataTable();
  int height;
  bool showdata, showlegend;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.Chart.Load(sender, e, ref WidgetForm, ref MyCount, ref MyUrl, ref chartdata, ref chartoptions, ref charttypeselected, ref data, ref error, ref height, ref legend, ref legendposition, ref showdata, ref showlegend, ref ticks, ref title, ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref tabledata);
  }
</script>
<form id="WidgetForm" runat="server">
  <div class="editpanel" style="display:none">
    <asp:DropDownList ID="report" runat="server" /> <asp:TextBox ID="txtheight" runat="server" />
    <asp:RadioButtonList ID="charttype" runat="server"><asp:ListItem>Pie</asp:ListItem><asp:ListItem>Column</asp:ListItem><asp:ListItem>Bar</asp:ListItem><asp:ListItem>Line</asp:ListItem></asp:RadioButtonList>
    <asp:CheckBox ID="chkdatatable" runat="server" /> <asp:CheckBox ID="chkShowlegend" runat="server" />
    <asp:DropDownList ID="drplegendposition" runat="server"><asp:ListItem>ne</asp:ListItem><asp:ListItem>nw</asp:ListItem><asp:ListItem>se</asp:ListItem><asp:ListItem>sw</asp:ListItem><asp:ListItem>e</asp:ListItem><asp:ListItem>w</asp:ListItem><asp:ListItem>n</asp:ListItem><asp:ListItem>s</asp:ListItem></asp:DropDownList>
    <input type="submit" value="Save" />
  </div>
</form>
<div class="chart" data-type="<%= charttypeselected %>" data-ticks="<%= HttpUtility.HtmlAttributeEncode(ticks) %>" data-legend="<%= HttpUtility.HtmlAttributeEncode(legend) %>">
  <h3><%= HttpUtility.HtmlEncode(title) %></h3><span class="error"><%= HttpUtility.HtmlEncode(error) %></span>
  <% foreach (string d in chartdata) { %><span class="series"><%= HttpUtility.HtmlEncode(d) %></span><% } %>
  <asp:DataGrid ID="tabledata" runat="server" />
</div>
