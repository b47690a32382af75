<%@ Page Language="C#" %>
<script runat="server">
  string dateformat = "", webusername = "";

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Usersettings.Load(sender, e, out dateformat, out webusername);
  }
</script>
<form id="form1" runat="server">
  <p>User <span id="webusername"><%= HttpUtility.HtmlEncode(webusername) %></span>, date format <span id="dateformat"><%= HttpUtility.HtmlEncode(dateformat) %></span></p>
</form>
