<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Xml.Linq" %>
<script runat="server">
  XElement bookmarks;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.Bookmarks.Load(sender, e, ref WidgetForm, ref bookmarks, ref nrBookmarks);
  }
</script>
<form id="WidgetForm" runat="server"><asp:HiddenField ID="nrBookmarks" runat="server" /></form>
<ul class="bookmarks">
  <% if (bookmarks != null) foreach (XElement b in bookmarks.Elements("b")) { %><li><a href="<%= HttpUtility.HtmlAttributeEncode((string)b.Element("link")) %>" target="_blank"><%= HttpUtility.HtmlEncode((string)b.Element("title")) %></a></li><% } %>
</ul>
