<%@ Page Language="C#" MasterPageFile="~/MainMaster.master" %>
<%@ Register Assembly="ActiveDatabaseSoftware.ActiveQueryBuilder" Namespace="ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control" TagPrefix="aqb" %>
<script runat="server">
  string sql = "", currenterror = "", dbParams = "", javascript = "", repname = "", reptitle = "";
  bool run;

  void Page_Init(object sender, EventArgs e)
  {
    GARTATRO.WS.QuerybuilderReport.Init(ref QueryBuilderControl1, ref sql);
    QueryBuilderControl1.QueryBuilder.SQLUpdated += (s, a) => GARTATRO.WS.QuerybuilderReport.OnSQLUpdated(s, a, ref StatusBar1);
    QueryBuilderControl1.QueryBuilder.SQLError += (s, q, error, token, pos) => GARTATRO.WS.QuerybuilderReport.OnSQLError(s, q, error, token, pos, ref StatusBar1);
  }

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.WS.QuerybuilderReport.Page_Load(sender, e, ref QueryBuilderControl1, ref SQLEditor1);
  }

  void Save_Click(object sender, EventArgs e)
  {
    GARTATRO.WS.QuerybuilderReport.SaveQuery(ref currenterror, ref dbParams, ref javascript, ref repname, ref reptitle, ref run, ref QueryBuilderControl1, GetType());
  }

  void Run_Click(object sender, EventArgs e)
  {
    GARTATRO.WS.QuerybuilderReport.ExecuteQuery(ref dbParams, ref javascript, ref repname, ref reptitle, ref run, ref QueryBuilderControl1, ref currenterror);
  }

  void SaveAs_Click(object sender, EventArgs e)
  {
    reptitle = Request["reporttitle"];
    GARTATRO.WS.QuerybuilderReport.SaveAs(ref QueryBuilderControl1, ref reptitle);
  }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
  <input type="text" id="reporttitle" name="reporttitle" value="<%= HttpUtility.HtmlAttributeEncode(reptitle) %>" /> <input type="hidden" name="chksm" />
  <aqb:QueryBuilderControl ID="QueryBuilderControl1" runat="server" />
  <aqb:SqlEditor ID="SQLEditor1" runat="server" QueryBuilderControlID="QueryBuilderControl1" />
  <aqb:StatusBar ID="StatusBar1" runat="server" />
  <asp:Button ID="Save" runat="server" Text="Save" OnClick="Save_Click" /> <asp:Button ID="Run" runat="server" Text="Run" OnClick="Run_Click" /> <asp:Button ID="SaveAsButton" runat="server" Text="Save as" OnClick="SaveAs_Click" />
  <span id="currenterror"><%= HttpUtility.HtmlEncode(currenterror) %></span>
  <script type="text/javascript">
    // chksm is the sum of the character codes of the report title (General.ValidChecksum).
    $('#reporttitle').closest('form').on('submit', function () { for (var t = $('#reporttitle').val(), s = 0, i = 0; i < t.length; i++) s += t.charCodeAt(i); this.chksm.value = s; });
  </script>
  <script type="text/javascript"><%= javascript %></script>
</asp:Content>
