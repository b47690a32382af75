<%@ Page Language="C#" %>
<script runat="server">
  bool inprogress, serverdown;
  int placeinqueue;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.FirstRunScan.Load(sender, e, ref inprogress, ref placeinqueue, ref serverdown);
  }
</script>
<% if (Request["action"] != "getdata") { %><span id="scanstatus"><% if (serverdown) { %>The scanning service is down.<% } else if (inprogress) { %>Scanning in progress.<% } else { %>Place in queue: <%= placeinqueue %><% } %></span><% } %>
