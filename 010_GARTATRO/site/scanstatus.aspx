<%@ Page Language="C#" %>
<script runat="server">
  bool Inprogress, serverdown;
  int Placeinqueue;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Scanstatus.Load(sender, e, out Inprogress, ref Placeinqueue, ref serverdown);
  }
</script>
<span id="scanstatus"><% if (serverdown) { %>The scanning service is down.<% } else if (Inprogress) { %>Scanning in progress.<% } else if (Placeinqueue > 0) { %>Place in queue: <%= Placeinqueue %><% } else { %>Not queued.<% } %></span>
