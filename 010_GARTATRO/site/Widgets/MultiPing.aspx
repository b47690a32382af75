<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<script runat="server">
  string ips = "";
  int timeout;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.MultiPing.Load(sender, e, ref WidgetForm, ref ips, ref timeout);
  }
</script>
<form id="WidgetForm" runat="server"></form>
<div class="multiping" data-timeout="<%= timeout %>"><%= HttpUtility.HtmlEncode(ips) %></div>
