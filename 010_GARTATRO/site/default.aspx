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
</asp:Content>
<asp:Content ContentPlaceHolderID="OutsideForm" runat="server">
  <div id="mainWidgets" runat="server"></div>
  <script type="text/javascript">
    function WidgetLoaded(id) { }
    <%= loadertext %>
    $(document).on('click', '.editb', function () { $(this).closest('.dragbox').find('.editpanel').toggle(); });
    $(document).on('click', '.DeleteWidget', function () { var box = $(this).closest('.dragbox'); $.get('WidgetHandler.aspx', { action: 'deletewidget', ID: box.attr('xml:lang') }, function () { box.remove(); }); });
    $(document).on('click', '.addwidget', function () {
      $.get('WidgetHandler.aspx', { action: 'getwidget', ID: $(this).attr('rel'), tabID: $('#tabinfo').data('tabid'), column: 1 }, function (data) {
        var w = data.split('|');
        if (w.length < 5) return alert(data);
        $('.column:first').prepend("<div class='dragbox drbox' xml:lang='" + w[0] + "' lang='1'><div class='box_top'><img src='" + w[2] + "' height='16' width='16'/> " + w[1] + " <img class='DeleteWidget' src='images/close.png' title='Delete' height='16' width='16'/>" + (w[3] == 'true' ? "<img class='editb' src='images/edit.png' title='Edit' height='16' width='16'/>" : "") + "</div><div class='box_main' id='drbox" + w[0] + "'></div></div>");
        $.get(w[4], { TabControlID: w[0] }, function (html) { $('#drbox' + w[0]).append(html); WidgetLoaded(w[0]); });
      });
    });
  </script>
</asp:Content>
