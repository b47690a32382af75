<%@ Page Language="C#" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Reportaspx.JSON_Load(sender, e);
  }
</script>
