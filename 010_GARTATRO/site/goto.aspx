<%@ Page Language="C#" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Goto.Load(sender, e);
  }
</script>
