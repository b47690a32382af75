<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
  DataTable assettypes = new DataTable();
  DataTable assetGroups = new DataTable();
  DataTable reports = new DataTable();

  void Page_Load(object sender, EventArgs e)
  {
    GARTATRO.CF.ScanningServerActions.Load(ref assettypes, ref assetGroups, ref reports);
  }
</script>
<!DOCTYPE html>
<html><head runat="server"><title>Ralvorix configuration</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
  <table id="assettypes"><% foreach (DataRow r in assettypes.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="assetGroups"><% foreach (DataRow r in assetGroups.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <table id="reports"><% foreach (DataRow r in reports.Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= HttpUtility.HtmlEncode(v) %></td><% } %></tr><% } %></table>
  <asp:HiddenField ID="ttype" runat="server" />
  <asp:HiddenField ID="att" runat="server" />
  <asp:HiddenField ID="ipstart" runat="server" />
  <asp:HiddenField ID="ipend" runat="server" />
  <input type="text" id="txtRecurringg" runat="server" />
  <input type="checkbox" id="chRecurring" runat="server" />
  <select id="minhour" runat="server"></select>
  <asp:HiddenField ID="ScheduleID" runat="server" />
  <asp:HiddenField ID="assetgroupid" runat="server" />
  <asp:HiddenField ID="assetgroupscanid" runat="server" />
  <input type="text" id="txtMon" runat="server" />
  <asp:CheckBox ID="chMon" runat="server" />
  <input type="text" id="txtTue" runat="server" />
  <asp:CheckBox ID="chTue" runat="server" />
  <input type="text" id="txtWed" runat="server" />
  <asp:CheckBox ID="chWed" runat="server" />
  <input type="text" id="txtThu" runat="server" />
  <asp:CheckBox ID="chThu" runat="server" />
  <input type="text" id="txtFri" runat="server" />
  <asp:CheckBox ID="chFri" runat="server" />
  <input type="text" id="txtSat" runat="server" />
  <asp:CheckBox ID="chSat" runat="server" />
  <input type="text" id="txtSun" runat="server" />
  <asp:CheckBox ID="chSun" runat="server" />
  <asp:HiddenField ID="servername" runat="server" />
  <asp:FileUpload ID="FileText" runat="server" />
</form>
</body></html>
