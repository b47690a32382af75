<%@ Page Language="C#" EnableEventValidation="false" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.Emailactions.Addreport(sender, e);
  }
</script>
