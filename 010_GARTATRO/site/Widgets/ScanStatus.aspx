<%@ Page Language="C#" Inherits="GARTATRO.BaseControl" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  bool serverdown, assetRecommedation, showSizeWarning;
  long totalsize, used, free, barsize;
  string barcolor = "";
  DataTable DsScanqueue = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.Widgets.ScanStatus.Load(sender, e, ref serverdown, ref totalsize, ref used, ref free, ref barsize, ref barcolor, ref DsScanqueue, ref assetRecommedation, ref showSizeWarning);
  }
</script>
<div class="scanstatus">
  <% if (serverdown) { %><p class="serverdown">The scanning service is down.</p><% } %>
  <p class="dbsize">Database: <%= used %> of <%= totalsize %> used, <%= free %> free</p>
  <% if (showSizeWarning) { %><p class="sizewarning">The database is almost full.</p><% } %>
  <table class="queue">
    <% foreach (DataRow r in DsScanqueue.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %>
  </table>
</div>
