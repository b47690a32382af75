<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<script runat="server">
  string url = "", title = "";
  int height;
  string[] URLs = new string[7];
  bool dailyURL;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.Iframe.Load(sender, e, ref WidgetForm, ref url, ref height, ref title, ref URLs, ref dailyURL);
  }
</script>
<form id="WidgetForm" runat="server"></form>
<h3><%= HttpUtility.HtmlEncode(title) %></h3>
<iframe src="<%= HttpUtility.HtmlAttributeEncode(url) %>" height="<%= height %>" width="100%"></iframe>
