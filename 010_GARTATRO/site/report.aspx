<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  string url = "", title = "", reportname = "", dbparams = "";
  bool isreadonly;
  DataTable dschanges = new DataTable(), scanServers = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref scanServers);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <h1 id="reporttitle"><%= HttpUtility.HtmlEncode(title) %></h1>
  <% if (!isreadonly) { %><a id="editreport" href="editreport.aspx?det=<%= HttpUtility.UrlEncode(reportname) %>">Edit report</a><% } %>
  <table id="report" data-json="reportjson.aspx?det=<%= HttpUtility.UrlEncode(reportname) %><%= HttpUtility.HtmlAttributeEncode(dbparams) %>&amp;top=100&amp;page=1"></table>
  <script type="text/javascript">
    $(function () {
      $.getJSON($('#report').data('json'), function (o) {
        var head = $('<tr/>').appendTo('#report');
        $.each(o.Columns || [], function (i, c) { $('<th/>').text(c).appendTo(head); });
        $.each(o.AddedRows || [], function (i, r) { var tr = $('<tr/>').appendTo('#report'); $.each(r, function (j, v) { $('<td/>').html(v).appendTo(tr); }); });
      });
    });
  </script>
</asp:Content>
