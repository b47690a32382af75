<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
  DataTable customTypesTable = new DataTable(), states = new DataTable(), assettypes = new DataTable(), scanservers = new DataTable();
  bool showMassEditInfo, multipleScanservers;

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.Assets.Load(ref customTypesTable, ref states, ref showMassEditInfo, ref multipleScanservers, ref assettypes, ref scanservers);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <% if (showMassEditInfo) { %><p id="masseditinfo">Select several assets to edit them at once.</p><% } %>
  <select id="assettype"><% foreach (DataRow r in assettypes.Rows) { %><option value="<%= r["AssetType"] %>"><%= HttpUtility.HtmlEncode(r["AssetTypename"]) %></option><% } %></select>
  <select id="state"><% foreach (DataRow r in states.Rows) { %><option value="<%= r["State"] %>"><%= HttpUtility.HtmlEncode(r["Statename"]) %></option><% } %></select>
  <table id="assets" data-json="AssetActions.aspx?action=getallassets&amp;top=100&amp;page=1&amp;orderby=1&amp;order=asc&amp;s51=-1"></table>
  <script type="text/javascript">
    // The grid source takes the search fields s1..s52 (s51: prevent cleanup, -1 for any); all are left empty.
    $(function () {
      var search = {};
      for (var i = 1; i <= 52; i++) if (i != 51) search['s' + i] = '';
      $.getJSON($('#assets').data('json'), search, function (o) {
        $.each(o.AddedRows || [], function (i, r) {
          var tr = $('<tr/>').appendTo('#assets').append($('<td/>').append($('<a/>').attr('href', 'asset.aspx?AssetID=' + r[0]).html(r[2])));
          $.each([3, 4, 5, 8, 12], function (j, c) { $('<td/>').html(r[c]).appendTo(tr); });
        });
      });
    });
  </script>
</asp:Content>
