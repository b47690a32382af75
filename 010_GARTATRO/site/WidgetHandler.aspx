<%@ Page Language="C#" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    switch (Request["action"])
    {
      case "deletetab": GARTATRO.WS.WidgetHandler.DeleteTabs(Context); break;
      case "addtab": GARTATRO.WS.WidgetHandler.AddTabs(Context); break;
      case "deletewidget": GARTATRO.WS.WidgetHandler.DeleteWidgets(Context); break;
      case "savetemplate": GARTATRO.WS.WidgetHandler.SaveTemplate(Context); break;
      case "sort": GARTATRO.WS.WidgetHandler.Sort(Context); break;
      case "getwidget": GARTATRO.WS.WidgetHandler.GetWidgets(Context); break;
      case "changetaborder": GARTATRO.WS.WidgetHandler.ChangeTabOrder(Context); break;
    }
  }
</script>
