<%@ Application Language="C#" %>
<%-- The site's HttpApplication: hands each event on to the console's static GARTATRO.WS.Global. --%>
<script runat="server">
  void Application_Start(object sender, EventArgs e)
  {
    GARTATRO.WS.Global.SetDatabaseInfo();
    Application["webversion"] = GARTATRO.General.GetWebversion();
    GARTATRO.WS.Global.Application_Start(sender, e);
  }

  void Application_BeginRequest(object sender, EventArgs e)
  {
    GARTATRO.WS.Global.Application_BeginRequest(sender, e);
  }

  void Session_Start(object sender, EventArgs e)
  {
    GARTATRO.WS.Global.Session_Start(sender, e);
  }

  void Session_End(object sender, EventArgs e)
  {
    GARTATRO.WS.Global.Session_End(sender, e, Session, Application);
  }

  void Application_Error(object sender, EventArgs e)
  {
    GARTATRO.WS.Global.Application_Error(sender, e);
  }
</script>
