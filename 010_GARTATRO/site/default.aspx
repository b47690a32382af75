<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ MasterType VirtualPath="~/MainMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  int tabID, templateID, numberOfWidgets;
  string loadertext = "";
  bool isGlobal;

  void Page_Load(object sender, EventArgs e)
  {
    DataTable dsTabs = Master.dsTabs;
    GARTATRO.WS.Default.Load(sender, e, ref tabID, ref templateID, out numberOfWidgets, ref loadertext, ref dsTabs, template, pageHeader, mainWidgets, listDiv, ref isGlobal);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <div id="pageHeader" runat="server">
    <span id="tabinfo" data-tabid="<%= tabID %>" data-global="<%= isGlobal %>"><%= numberOfWidgets %> widgets</span>
    <asp:RadioButtonList ID="template" runat="server" RepeatDirection="Horizontal" AutoPostBack="true">
      <asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem>
      <asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem>
    </asp:RadioButtonList>
  </div>
  <asp:DataList ID="listDiv" runat="server">
    <ItemTemplate><a class="addwidget" rel="<%# Eval("ControlID") %>"><img src="<%# Eval("Icon") %>" /> <%# Eval("ControlName") %></a></ItemTemplate>
  </asp:DataList>
  <div id="loader"><%= loadertext %></div>
  <div id="mainWidgets" runat="server"></div>
  <script type="text/javascript">$(document).on('click', '.editb', function () { $(this).closest('.dragbox').find('.editpanel').toggle(); });</script>
</asp:Content>
