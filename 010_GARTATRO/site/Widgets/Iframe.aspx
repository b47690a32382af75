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
<form id="WidgetForm" runat="server">
  <div class="editpanel" style="display:none"><input name="siteURL" placeholder="Address" value="<%= HttpUtility.HtmlAttributeEncode(url) %>" /> <input name="siteHeight" placeholder="Height" value="<%= height %>" /> <input name="siteTitle" placeholder="Title" value="<%= HttpUtility.HtmlAttributeEncode(title) %>" />
    <label><input type="checkbox" name="dailyURL<%= TabControlID %>"<%= dailyURL ? " checked" : "" %> /> Daily</label> <% for (int i = 1; i < 8; i++) { string day = ((DayOfWeek)(i % 7)).ToString(); %><input name="<%= day.Substring(0, 3).ToLower() %>URL" placeholder="<%= day %>" value="<%= HttpUtility.HtmlAttributeEncode(URLs[i % 7]) %>" /> <% } %><input type="submit" value="Save" /></div>
</form>
<h3><%= HttpUtility.HtmlEncode(title) %></h3>
<iframe src="<%= HttpUtility.HtmlAttributeEncode(url) %>" height="<%= height %>" width="100%"></iframe>
